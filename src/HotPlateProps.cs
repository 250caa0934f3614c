/*
 * Passes story-script actor commands to the hot plate controller on the same GameObject. Each call
 * first hands over the done callback, then matches the command text and invokes one controller
 * method. A command not listed here reaches no controller method.
 */
using UnityEngine;
using StoryMaker;
using UnityEngine.Events;

public class HotPlateProps : StageProps
{
    private SubStageHotPlate m_HotPlateScript;

    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    private bool m_InteractionMode = true;

    void Start()
    {
        // Fetched in Start, so PropsPlayActor relies on Start having run first.
        m_HotPlateScript = gameObject.GetComponent<SubStageHotPlate>();
    }

    public override void Resotre()
    {

    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.Log("Prologue Custom Props PlayActor");
        m_HotPlateScript.SetCallback(done);
        switch (playActor.CustomCommand)
        {
            case "Power On HotPlate":
                // Both power commands call the same method, so the command text does not decide
                // the power direction.
                m_HotPlateScript.SetPowerHotPlate();
                break;
            case "Power Off HotPlate":
                m_HotPlateScript.SetPowerHotPlate();
                break;
            case "Beaker MoveTo HotPlate":
                m_HotPlateScript.StartBeakerMoveToHotPlate();
                break;
            case "Setting HotPlate Temperature":
                m_HotPlateScript.SettingHotPlateTemperature();
                break;
        }
    }
}
