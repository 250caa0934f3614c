/*
 * Maps story command names to actions on the SubStageMicroScale component on the same object:
 * moving the dish, pressing the zero button, and moving the spoon. Each call first gives that
 * component the done callback.
 */
using UnityEngine;
using StoryMaker;
using UnityEngine.Events;

public class MicroScaleProps : StageProps
{
    private SubStageMicroScale m_MicroScaleScript;

    private bool m_InteractionMode = true;

    private void Start()
    {
        m_MicroScaleScript = gameObject.GetComponent<SubStageMicroScale>();
    }

    public override void Resotre()
    {

    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.LogWarning("Prologue Custom Props PlayActor");

        // The callback is set for every command, including unmatched ones, and it replaces any
        // earlier callback.
        m_MicroScaleScript.SetCallback(done);

        // Names must match exactly; anything else falls through and does nothing.
        switch (playActor.CustomCommand)
        {
            case "Dish MoveTo MicroScale":
                m_MicroScaleScript.DishMoveToMicroScale();
                break;

            case "Click MicroScale ZeroButton":
                m_MicroScaleScript.ClickZeroButton();
                break;

            case "Spoon MoveTo Sample":
                m_MicroScaleScript.SpoonMoveToSample();
                break;

            case "Spoon MoveTo Dish":
                m_MicroScaleScript.SpoonMoveToDish();
                break;

            default:
                break;
                
        }

    }
}
