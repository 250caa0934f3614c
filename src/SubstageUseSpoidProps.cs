/*
 * A story prop that passes custom play commands to the SubstageUseSpoid component on the same
 * object. Before any step runs, it hands that component the completion callback.
 */
using StoryMaker;
using UnityEngine;
using UnityEngine.Events;

public class SubstageUseSpoidProps : StageProps
{
    private SubstageUseSpoid m_SubstageUseSpoidScript;

    public SubstageUseSpoidProps()
    {
        
    }

    void Start ()
    {
        // This is set only in Start, so PropsPlayActor needs Start to have run first.
        m_SubstageUseSpoidScript = gameObject.GetComponent<SubstageUseSpoid>();
    }

    public override void Resotre()
    {

    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.Log("SubstageUseSpoidProps Custom Props PlayActor playActor.CustomCommand = " + playActor.CustomCommand);
        // The callback is handed over even when the command matches no case; then no step runs and
        // nothing here calls done.
        m_SubstageUseSpoidScript.SetCallback(done);

        switch (playActor.CustomCommand)
        {
            // Command strings must match exactly, including case and spaces.
            case "Select Spoid":
                m_SubstageUseSpoidScript.SelectSpoid();
                break;

            case "Setting Volume Value":
                m_SubstageUseSpoidScript.SettingVolumeValue();
                break;

            case "Spoid First Press":
                m_SubstageUseSpoidScript.SpoidFirstPress();
                break;

            case "Move To Blank Beaker":
                m_SubstageUseSpoidScript.MoveToBlankBeaker();
                break;

            case "Spoid Second Press":
                m_SubstageUseSpoidScript.SpoidSecondPress();
                break;

            default:
                break;
        }


    }





}
