/*
 * Turns story custom commands into SampleMake sub-stage steps on the same GameObject. It passes
 * the story's done callback to the sub-stage through SetCallback and does not call it here.
 */
using UnityEngine;

public class AASSampleMakeProps : StageProps
{
    private SubStageAASSampleMake m_SubStageControlScript;

    private void Start()
    {
        m_SubStageControlScript = gameObject.GetComponent<SubStageAASSampleMake>();
    }

    public override void Resotre()
    {
        
    }

    public override void PropsPlayActor(StoryMaker.StoryPlayActor playActor, UnityEngine.Events.UnityAction done)
    {
        Debug.LogWarning("AASSampleMakeProps Custom Props PlayActor = " + playActor.CustomCommand);
        if (m_SubStageControlScript)
        {
            m_SubStageControlScript.SetCallback(done);
        }

        switch (playActor.CustomCommand)
        {
            // All four beaker-to-flask commands run the same InsertFilterPaper step. No beaker or
            // flask index is passed, so this method does not tell the four apart.
            case "Move BlankBeaker To BlankFlask":
            case "Move FirstBeaker To FirstFlask":
            case "Move SecondBeaker To SecondFlask":
            case "Move ThirdBeaker To ThirdFlask":
                m_SubStageControlScript.InsertFilterPaper();
                break;
            case "Move DistilledWater To Funnel":
                m_SubStageControlScript.MoveDistilledWaterToFunnel();
                break;
            // The fill-to-flask command maps to moving the funnel glass to its back position.
            case "Full DistilledWater To Flask":
                m_SubStageControlScript.MoveFunnelGlassToBackPosition();
                break;
            case "Close Flask Cap":
                m_SubStageControlScript.CloseFlaskCap();
                break;

        }
    }
}
