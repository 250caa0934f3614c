/*
 * Forwards the string events "start" and "end" to the active stage's SetAnimationState. This only
 * happens when that stage is named "Stage Tool", and it is then cast to StageTool.
 */
using UnityEngine;

public class ReceiveAnimationEvent : MonoBehaviour
{
    public void EventString(string eventString)
    {
        StoryStage stage = GStageDirector.G.ActiveStage;

        // Both handled cases forward the same string, and any other event string is ignored.
        switch (eventString)
        {
            case "start":
                if (stage.name.Equals("Stage Tool"))
                {
                    ((StageTool)stage).SetAnimationState(eventString);
                }
                break;

            case "end":
                if (stage.name.Equals("Stage Tool"))
                {
                    ((StageTool)stage).SetAnimationState(eventString);
                }
                break;

            default:
                break;
        }
    }
}
