/*
 * Turns story custom commands into SampleWeight sub-stage steps on the same GameObject, after
 * handing it the done callback.
 */
using UnityEngine;

public class AASSampleWeightProps : StageProps
{
    private SubStageAASSampleWeight m_SubStageControlScript;

    private void Start()
    {
        m_SubStageControlScript = gameObject.GetComponent<SubStageAASSampleWeight>();
    }

    public override void Resotre()
    {
        
    }

    public override void PropsPlayActor(StoryMaker.StoryPlayActor playActor, UnityEngine.Events.UnityAction done)
    {
        Debug.LogWarning("AASSampleWeight Custom Props PlayActor");
        if (m_SubStageControlScript)
        {
            m_SubStageControlScript.SetCallback(done);
        }

        switch (playActor.CustomCommand)
        {
            case "Move Beaker To Table":
                m_SubStageControlScript.MoveFirstBeakerToTable();
                break;
            case "MicroScale Power On":
                m_SubStageControlScript.MicroScalePowerOn();
                break;
            // The copper weighing command starts by opening the copper cap.
            case "Copper SampleWeight":
                m_SubStageControlScript.OpenCopperCap();
                break;
        }
    }
}
