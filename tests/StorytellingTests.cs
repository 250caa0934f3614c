/*
 * Drives the storyteller through the tutorial and a basics course, checking the status sequence it
 * reports, the object tree it builds for each scenario, shot and action, and how an outline ends,
 * moves on, is replaced or is replayed. Each test runs frames until an outline is being told, then
 * watches the teller's status events, the director's active stage and the actions' statuses. One
 * test builds a small storyboard by hand and calls Prepare, Expand and LinkToData before
 * StartTelling, so that conditions are joined to actions before any action runs.
 */
using System.Collections.Generic;
using StoryMaker;
using UnityEngine;
using Xunit;

// Telling an outline: storyboard, scenarios, shots and actions with their conditions.
public class StorytellingTests : StorySession
{
    [Fact]
    public void AnOutlineIsToldThroughItsScenariosShotsAndActions()
    {
        OpenTutorial();
        var seen = new List<GStoryteller.EStatus>();
        // The listener is added before telling starts so that PREPARING is recorded; added after
        // RunUntilTelling, it would see only later statuses.
        Teller.OnStatusChanged.AddListener(seen.Add);
        RunUntilTelling("TutorialStart");
        Assert.Equal(new[] { GStoryteller.EStatus.PREPARING, GStoryteller.EStatus.PREPARED, GStoryteller.EStatus.TELLING }, seen);

        // The teller expands the storyboard into one object per scenario, shot and action.
        var script = Teller.transform.Find("TutorialStart Storyboard/Scenarios/0-TutorialStart/ShotTimeline/0-Shot01/StoryScripts/0-Script");
        // The lookup path follows the expanded tree, where each child name starts with its index
        // (0-TutorialStart, 0-Shot01, 0-Script), so a change to that naming or order makes this
        // lookup fail.
        Assert.NotNull(script);
        var action = script.GetComponent<StoryScriptTeller>().m_StoryScript;
        Assert.Equal(EActionStatus.PLAYING, action.Status);

        // The script's message ends the action, the shot, the scenario and the storyboard; a
        // tutorial outline then goes on to the next one.
        RunUntil(() => action.Status == EActionStatus.DONE, "the script done");
        Assert.Contains(GStoryteller.EStatus.DONE, seen);
        // One more frame lets the teller move from the finished TutorialStart to the next tutorial
        // outline.
        Host.Step();
        Assert.Equal("ScreenGuide", Teller.m_StoryOutlineName);
    }

    [Fact]
    public void ABasicsOutlineStaysDoneWhenTold()
    {
        OpenCourse("UV-VIS Basics", "CourseSummary", 0, "TheoryScene");
        RunUntilTelling("Synopsis");
        // Unlike the tutorial, a basics outline stays DONE through 120 more frames and the active
        // outline index stays 0, so nothing moves on by itself.
        RunUntil(() => Teller.Status == GStoryteller.EStatus.DONE, "the outline told");
        Host.Step(120);
        Assert.Equal(GStoryteller.EStatus.DONE, Teller.Status);
        Assert.Equal(0, Manager.ActiveStoryOutlineIndex);
    }

    /// <summary>
    /// Builds a condition that is met when the named story script is DONE; with no shot name it
    /// looks in the action's own shot, and with a name it reaches back to that shot, as the
    /// LinkToData asserts show.
    /// </summary>
    static StoryCondition Condition(string action, string shot = "")
    {
        return new StoryCondition { Name = "After" + action, Condition = EActionType.STORY_SCRIPT, ActionName = action, TakeShotName = shot, State = EActionStatus.DONE };
    }

    static StoryPlayActor Actor(string name, params StoryCondition[] preconditions)
    {
        return new StoryPlayActor { Name = name, Category = StoryPlayActor.EActionCategory.PUBLIC, TargetName = "TOOLBAR", Command = EActionCommand.ACTION,
            Precoditions = preconditions, Postcoditions = new StoryCondition[0] };
    }

    static StoryTakeShot Shot(string name, StoryScript[] scripts, params StoryPlayActor[] actors)
    {
        return new StoryTakeShot { Name = name, ScreenPlays = new StoryScreenPlay[0], StoryScripts = scripts, PlayActors = actors };
    }

    [Fact]
    public void AnActionWaitsForItsPreconditionsLinkedInItsShotOrAnEarlierOne()
    {
        OpenTutorial();
        RunUntilTelling("TutorialStart");
        var script = new StoryScript { Name = "Script", Command = StoryScript.EScriptCommand.STEP, Operation = StoryScript.EScriptOperation.SHOW,
            ScriptText = "Wait", Duration = 1, Precoditions = new StoryCondition[0], Postcoditions = new StoryCondition[0] };
        var gated = Actor("Gated", Condition("Script"));
        // Late sits in Shot02 and waits on Shot01's Script and on Missing, an action that no shot
        // holds.
        var late = Actor("Late", Condition("Script", "Shot01"), Condition("Missing"));
        var board = new Storyboard { Name = "Gate", Title = "Gate", StageName = "Tutorial", Scenarios = new[]
        {
            new Scenario { Name = "Gate", ShotTimeline = new[] { Shot("Shot01", new[] { script }, gated), Shot("Shot02", new StoryScript[0], late) } },
        } };
        var teller = new GameObject("GateTeller").AddComponent<StoryboardTeller>();
        teller.m_Storyboard = board;
        // Prepare comes first, then Expand builds the child objects, then LinkToData joins
        // conditions to actions; the IsConnected checks below need all three to have run.
        board.Prepare();
        teller.Expand();
        teller.LinkToData();
        // The later shot's condition reaches the first shot's script; one naming no action stays
        // unlinked.
        Assert.True(late.Precoditions[0].IsConnected);
        Assert.False(late.Precoditions[1].IsConnected);

        bool told = false;
        teller.StartTelling(() => told = true);
        // After thirty frames the one-second script is showing its Wait message, gated is held in
        // PRECONDITION by it, and late is still NONE because Shot02 has not started.
        Host.Step(30);
        Assert.Equal(EActionStatus.PLAYING, script.Status);
        Assert.Equal(EActionStatus.PRECONDITION, gated.Status);
        Assert.Equal(EActionStatus.NONE, late.Status);
        Assert.Equal("Wait", GMessageBoxStep.G.ActiveMessage.Message);

        RunUntil(() => told, "the storyboard told");
        Assert.Equal(EActionStatus.DONE, script.Status);
        Assert.Equal(EActionStatus.DONE, gated.Status);
        // Late ends DONE even though its Missing condition never connected, so an unlinked
        // condition does not hold an action back.
        Assert.Equal(EActionStatus.DONE, late.Status);
    }

    [Fact]
    public void ANewOutlineWhileTellingStopsTheStageAndIsToldNext()
    {
        OpenTutorial();
        RunUntilTelling("TutorialStart");
        var stage = GStageDirector.G.ActiveStage;
        var stages = new List<StoryStage.EStatus>();
        stage.m_StatusEvent.AddListener(stages.Add);
        var old = Teller.GetComponentInChildren<StoryboardTeller>();

        Click("PelraRixBrowser/NEXT");
        // These are checked right after the click: the old board is stopped, nothing is left
        // pending, and the stage has already gone through STOPPING, INIT and PREPARING for
        // ScreenGuide.
        Assert.True(old.m_bStopped);
        Assert.Null(Teller.PendingStoryOutline);
        Assert.Equal("ScreenGuide", Teller.m_StoryOutlineName);
        Assert.Equal(new[] { StoryStage.EStatus.STOPPING, StoryStage.EStatus.INIT, StoryStage.EStatus.PREPARING }, stages);
        RunUntilTelling("ScreenGuide");
        Assert.Equal(StoryStage.EStatus.READY, stage.Status);
        // Once ScreenGuide is being told, the stopped StoryboardTeller is no longer among the
        // teller's children.
        Assert.DoesNotContain(Teller.GetComponentsInChildren<StoryboardTeller>(), t => t == old);
    }

    [Fact]
    public void ReplayTellsTheActiveOutlineAgainFromItsStart()
    {
        OpenTutorial();
        RunUntilTelling("TutorialStart");
        var old = Teller.GetComponentInChildren<StoryboardTeller>();
        var seen = new List<GStoryteller.EStatus>();
        Teller.OnStatusChanged.AddListener(seen.Add);

        Click("PelraRixBrowser/REPLAY");
        Assert.True(old.m_bStopped);
        RunUntilTelling("TutorialStart");
        // Replay goes through STOPPING and READY before it prepares again, keeps outline index 0,
        // and expands a new StoryboardTeller whose script plays from the start.
        Assert.Equal(new[] { GStoryteller.EStatus.STOPPING, GStoryteller.EStatus.READY, GStoryteller.EStatus.PREPARING,
            GStoryteller.EStatus.PREPARED, GStoryteller.EStatus.TELLING }, seen);
        Assert.Equal(0, Manager.ActiveStoryOutlineIndex);
        var script = Teller.transform.Find("TutorialStart Storyboard/Scenarios/0-TutorialStart/ShotTimeline/0-Shot01/StoryScripts/0-Script");
        Assert.NotSame(old, script.GetComponentInParent<StoryboardTeller>());
        Assert.Equal(EActionStatus.PLAYING, script.GetComponent<StoryScriptTeller>().m_StoryScript.Status);
    }
}
