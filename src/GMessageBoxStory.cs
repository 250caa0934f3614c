/*
 * A message box controller whose GetMessageType returns "STORY". Its explicit IRunPlayActor and
 * IRunStoryScript members forward to the RunPlayActor, GetRunnerName and RunStoryScript inherited
 * from MessageBoxController, so the box can be driven through either interface.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class GMessageBoxStory : MessageBoxController<GMessageBoxStory>, IRunPlayActor, IRunStoryScript
{
    protected override string GetMessageType()
    {
        return "STORY";
    }

    #region Interface Implemenation

    void IRunPlayActor.RunPlayActor(StoryMaker.StoryPlayActor playActor, UnityAction done)
    {
        RunPlayActor(playActor, done);
    }
    string IRunPlayActor.GetRunnerName()
    {
        return GetRunnerName();
    }

    void IRunStoryScript.RunStoryScript(StoryMaker.StoryScript storyScript, UnityAction done)
    {
        RunStoryScript(storyScript, done);
    }

    #endregion
}
