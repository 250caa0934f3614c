/*
 * Checks the three message boxes of a story session: the title box that fades in a storyline's
 * name and then lets its first outline start, the step box that queues messages and shows them in
 * turn, and the story box whose scripted messages stay until closed. Each test opens the tutorial,
 * then runs frames and checks a box's state, text, queue and hide callbacks.
 */
using System.Collections.Generic;
using StoryMaker;
using UnityEngine;
using Xunit;

// The script and message boxes.
public class MessageBoxTests : StorySession
{
    [Fact]
    public void TheStorylineTitleFadesInAndItsCloseStartsTheFirstOutline()
    {
        OpenTutorial();
        var box = GMessageBoxTitle.G;
        // While the title shows, the outline index stays at -1; it moves to 0 only after the box
        // has hidden.
        RunUntil(() => box.m_State == GMessageBoxTitle.EBoxShowHideState.SHOW, "the title shown");
        Assert.Equal("화면 구성 안내", box.m_TargetText.text);
        Assert.True(box.m_CanvasPanel.gameObject.activeSelf);
        Assert.Equal(1f, box.m_CanvasPanel.alpha);
        Assert.Equal(-1, Manager.ActiveStoryOutlineIndex);

        RunUntil(() => box.m_State == GMessageBoxTitle.EBoxShowHideState.HIDE, "the title hidden", 400);
        Assert.False(box.m_CanvasPanel.gameObject.activeSelf);
        Assert.Equal(0, Manager.ActiveStoryOutlineIndex);
        Assert.Equal("TutorialStart", Teller.m_StoryOutlineName);
    }

    [Fact]
    public void MessagesQueueAndShowOneAfterAnother()
    {
        OpenTutorial();
        var box = GMessageBoxStep.G;
        var hidden = new List<string>();
        var first = box.ShowMessage("First", m => hidden.Add(m.Message), 1f);
        var second = box.ShowMessage("Second", m => hidden.Add(m.Message), 1f);
        var third = box.ShowMessage("Third", m => hidden.Add(m.Message), 1f);
        Host.Step();
        Assert.Same(first, box.ActiveMessage);
        // The active message still counts in m_Messages, so all three are there before any hides.
        Assert.Equal(3, box.m_Messages.Count);

        // A queued message closed before its turn is dropped without its hide callback.
        box.CloseMessage(second);
        Assert.Equal(2, box.m_Messages.Count);

        // When Third becomes active, only First's callback has run, because Second was dropped
        // without one.
        RunUntil(() => box.ActiveMessage == third, "the third message");
        Assert.Equal(new[] { "First" }, hidden);
        Assert.Equal("Third", box.m_TargetText.text);
        // Third's hide callback runs once the box hides, which leaves the queue empty.
        RunUntil(() => box.m_State == GMessageBoxStep.EBoxShowHideState.HIDE, "the box hidden", 300);
        Assert.Equal(new[] { "First", "Third" }, hidden);
        Assert.Empty(box.m_Messages);
    }

    [Fact]
    public void AStoryMessageStaysUntilClosedUnlessItsScriptSaysAuto()
    {
        OpenTutorial();
        var box = GMessageBoxStory.G;
        bool hidden = false;
        var script = new StoryScript { Name = "Script", Command = StoryScript.EScriptCommand.STORY, Operation = StoryScript.EScriptOperation.SHOW,
            CustomCommand = string.Empty, ScriptText = "Stay", Duration = 1 };
        var message = box.ShowMessage(script, m => hidden = true);
        // The script's Duration is 1, yet after 180 frames its STORY message is still the active
        // one and the box still shows.
        Host.Step(180);
        Assert.Same(message, box.ActiveMessage);
        Assert.Equal(GMessageBoxStory.EBoxShowHideState.SHOW, box.m_State);

        // Closing everything hides the box, empties the queue and calls no hide callback.
        box.ShowMessage("Queued", null, 1f);
        box.CloseAllMessage();
        Assert.Empty(box.m_Messages);
        RunUntil(() => box.m_State == GMessageBoxStory.EBoxShowHideState.HIDE, "the box hidden");
        Assert.False(hidden);
        Assert.False(box.m_CanvasPanel.gameObject.activeSelf);

        // The storyline's own script says Auto and closes after its time.
        RunUntil(() => box.ActiveMessage != null, "the tutorial's script", 600);
        RunUntil(() => box.ActiveMessage == null && box.m_State == GMessageBoxStory.EBoxShowHideState.HIDE, "the script closed", 600);
    }
}
