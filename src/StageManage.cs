using UnityEngine;

/// <summary>
/// Scene-wide step of the reference-material work at the lab table. AnimationControl reads the
/// step to choose how a liquid fills or drains and moves it on when a level is reached; movers
/// report the end of an animation through ObjectAnimationCompleteHandler.
/// </summary>
public class StageManage : SingleSceneObject<StageManage>
{
    public delegate void ObjectAnimationCompleteHandler();

    /// <summary>
    /// The work steps in the order they are carried out; NONE until the work has begun.
    /// </summary>
    public enum StageState
    {
        NONE,
        H20OpenerClick,                         // 증류수 개폐기로 1000ml 플라스크에 물 받기
        FillH20SpoidClick,                      // 스포이드로 플라스크에 물 추가
        Flask1000Click_100mg,                   // 플라스크의 물을 100ml 실린더에 붓기
        OverMassCylinder100Click_100mg,         // 실린더가 눈금을 넘김
        FillSpoidClick_100mg,                   // 스포이드로 실린더의 물 덜어내기
        EmptySpoidClick_100mg,                  // 스포이드의 물을 실린더에 넣기
        Beaker1000Click_100mg,                  // 실린더의 물을 1000ml 비커에 붓기
        Cylinder100Return_100mg,                // 실린더 되돌려 놓기
        H20Opener_OnHood1_Click,                // 후드에서 500ml 플라스크에 물 받기
        NitricAcid_Sample_Fill,                 // 검액에 질산 넣기
        OnMetaVanadate_NitricAcid_Beaker_Click, // 플라스크에 메타바나드산암모늄 질산 용액 넣기
        OnMolybdate_Beaker_Click,               // 플라스크에 몰리브덴산암모늄 넣기
    }

    public StageState state = StageState.NONE;

    /// <summary>
    /// Called when the work-table (Table1) location changes its activation. Reaching the table for
    /// the first time starts the work at its first step; later calls leave the step alone.
    /// </summary>
    public void CheckChangeWorkStage()
    {
        if (state != StageState.NONE)
            return;

        state = StageState.H20OpenerClick;
        Debug.Log("StageManage - work stage " + state);
    }
}
