using UnityEngine;

// STORY 모드 에서의 시험관 버튼들 할당을 위한 클래스

[System.Serializable]
public class StoryToolbarButton
{
    #region Public Members

    public string             ToolTip;

    public bool         NoUse;

    public int          SortOrder;                              // 우선순위

    public ToolbarItemType    ItemType;

    public StoryToolbarID        ActionID;                               // 버튼 ID

    public ToolBarPanelType PanelType; // 버튼 타입 패널이 있는 경우 버튼 타입 지정

    /// <summary>
    /// Index 0 is the On sprite and index 1 is the Off sprite.
    /// </summary>
    public Sprite[]     SpriteObject;   // [On/Off] Use Index 0,1

    [ReadOnly(false)]
    public ToolTipButtonControl  IconControl;
    #endregion
}
