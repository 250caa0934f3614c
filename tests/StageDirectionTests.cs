using System.Collections.Generic;
using HighlightingSystem;
using StoryMaker;
using UnityEngine;
using Xunit;

// The stage director prepares, activates and stops stages; props carry out play actor commands.
public class StageDirectionTests : StorySession
{
    [Fact]
    public void TheDirectorActivatesInitializesAndPreparesTheStoryboardsStage()
    {
        OpenTutorial();
        var stage = Object.FindObjectOfType<StageTutorial>();
        var seen = new List<StoryStage.EStatus>();
        stage.m_StatusEvent.AddListener(seen.Add);
        Assert.Null(GStageDirector.G.ActiveStage);
        RunUntilTelling("TutorialStart");
        Assert.Same(stage, GStageDirector.G.ActiveStage);
        Assert.Equal(new[] { StoryStage.EStatus.INITIALIZING, StoryStage.EStatus.INIT, StoryStage.EStatus.PREPARING, StoryStage.EStatus.READY }, seen);
        Assert.Equal("TutorialStart", stage.ActiveStoryboard);

        // The next storyboard on the same stage stops it and prepares it again, without a second
        // initialization.
        seen.Clear();
        RunUntilTelling("ScreenGuide");
        Assert.Equal(new[] { StoryStage.EStatus.STOPPING, StoryStage.EStatus.INIT, StoryStage.EStatus.PREPARING, StoryStage.EStatus.READY }, seen);
        Assert.Equal("ScreenGuide", stage.ActiveStoryboard);
    }

    [Fact]
    public void ABusyStageRefusesCommandsAndTheDirectorDropsTheRequest()
    {
        OpenTutorial();
        RunUntil(() => GStageDirector.G.ActiveStage != null, "an active stage");
        // The stage waits for the camera to reach its location before it is ready.
        var stage = GStageDirector.G.ActiveStage;
        Assert.True(stage.IsBusy);
        Assert.Equal(StoryStage.EStatus.PREPARING, stage.Status);
        bool called = false;
        Assert.False(stage.StageStop("TutorialStart", s => called = true));
        Assert.False(stage.StagePrepare("ScreenGuide", s => called = true));
        GStageDirector.G.PrepareStage("ScreenGuide", "Tutorial", () => called = true);
        Assert.Equal(StoryStage.EStatus.PREPARING, stage.Status);

        RunUntil(() => !stage.IsBusy, "the stage ready");
        Assert.False(called);
        Assert.Equal("TutorialStart", stage.ActiveStoryboard);
        Assert.False(GStageDirector.G.StageExist("Principle"));
    }

    static StoryPlayActor PropsActor(string target, EActionCommand command, string param = null)
    {
        return new StoryPlayActor { Name = "Actor", Category = StoryPlayActor.EActionCategory.PROPS, TargetName = target, Command = command,
            Params = param == null ? new string[0] : new[] { param } };
    }

    static void Run(StoryStage stage, StoryPlayActor actor)
    {
        bool done = false;
        stage.RunPlayActor(actor, () => done = true);
        Host.Step(2);
        Assert.True(done, actor.ToLog + " not done");
    }

    [Fact]
    public void PropsCarryOutTheirCommandsAndStoppingClearsTheirHighlight()
    {
        OpenTutorial();
        RunUntilTelling("TutorialStart");
        var stage = GStageDirector.G.ActiveStage;
        var props = stage.FindProps("SubstageUsePipet");
        Assert.NotNull(props);
        Assert.Null(props.GetComponent<Highlighter>());

        Run(stage, PropsActor("SubstageUsePipet", EActionCommand.HIGHLIGHT, "true"));
        Assert.True(props.GetComponent<Highlighter>().enabled);
        Run(stage, PropsActor("SubstageUsePipet", EActionCommand.SHOW, "false"));
        Assert.False(props.gameObject.activeSelf);
        Run(stage, PropsActor("SubstageUsePipet", EActionCommand.SHOW, "true"));
        // Commands the props can't carry out, and props the stage doesn't hold, still end the action.
        Run(stage, PropsActor("SubstageUsePipet", EActionCommand.ACTION));
        Run(stage, PropsActor("NoSuchProps", EActionCommand.HIGHLIGHT, "true"));

        // Stopping the stage (the next outline) removes the highlight the command added.
        Click("PelraRixBrowser/NEXT");
        Host.Step();
        Assert.Null(props.GetComponent<Highlighter>());
    }
}
