using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;
using Object = UnityEngine.Object;

// A tool's details, model and video (the basics' Tool stage, the exercise overview's video),
// and the registry of what solution each tool holds.
public class ToolInfoTests : LabSession
{
    [Fact]
    public void AToolsModelComesToTheCentreAndItsVideoPlaysToTheEnd()
    {
        StartCourse("UV-VIS Basics", "CourseSummary", 3, "TheoryScene");
        RunUntil(() => Host.FindAny("HotPlateModel/HotPlate").GetComponent<ModelClickControl>());
        Click("HotPlateModel/HotPlate");
        Host.Step(120);
        Assert.Equal("HotPlate", GStoryteller.G.m_StoryOutlineName);
        var model = Object.FindObjectOfType<ObjectRotateControl>();
        Assert.NotNull(model);
        AssertNear(Host.FindAny("HotPlateCenter").transform.position, model.transform.position);
        Assert.True(Host.FindAny("HotPlateTheoryPanel").activeInHierarchy);

        var video = Host.FindAny("HotPlateVideo");
        Host.PointerOver = video;
        Assert.True(Host.FindAny("HotPlateVideoPlay").activeSelf);
        Click("HotPlateVideoPlay");
        var player = video.GetComponent<VideoPlayer>();
        Assert.True(player.isPlaying);
        Assert.True(Host.FindAny("HotPlateVideoStop").activeSelf);
        Assert.Equal(Color.white, video.GetComponent<RawImage>().color);
        Host.Step(Mathf.CeilToInt((float)player.clip.length * 60f) + 2);
        Assert.Equal(Color.black, video.GetComponent<RawImage>().color);
        Host.PointerOver = null;

        Click("HotPlateCloseButton");
        Host.Step(120);
        Assert.Equal("PROLOGUE", GStoryteller.G.m_StoryOutlineName);
        Assert.Null(Object.FindObjectOfType<ObjectRotateControl>());
    }

    // A centred model turns with a left drag, the opposite way to the mouse, easing to a stop: each
    // frame keeps 85% of the turn still to come; without the button held the mouse turns nothing.
    [Fact]
    public void ACentredModelTurnsWithALeftDragAndEasesToAStop()
    {
        OpenCourse("TheoryScene", StoryType.BASICS, 3);
        RunUntil(() => Host.FindAny("HotPlateModel/HotPlate").GetComponent<ModelClickControl>());
        Click("HotPlateModel/HotPlate");
        Host.Step(120);
        var model = Object.FindObjectOfType<ObjectRotateControl>().transform;
        float yaw = model.eulerAngles.y;

        Host.Axis("Mouse X", 2f);
        Host.Step(60);
        Assert.Equal(yaw, model.eulerAngles.y, 3);

        Host.MouseButton(0, true);
        Host.Axis("Mouse X", 2f);
        Host.Step(120);
        Host.MouseButton(0, false);
        Assert.Equal(Mathf.Repeat(yaw - 2f * 0.85f / 0.15f, 360f), model.eulerAngles.y, 2);
    }

    // The overview's video plays the named clip from Resources/Video; its buttons show over it only,
    // stop while it plays and play while it does not.
    [Fact]
    public void TheOverviewVideoShowsTheButtonOfItsPlayState()
    {
        OpenExercise(0);
        var video = Host.FindAny("PrologueVideo").GetComponent<VideoPlayControl>();
        var play = video.transform.Find("PlayButton").gameObject;
        var stop = video.transform.Find("StopButton").gameObject;
        Assert.False(play.activeSelf || stop.activeSelf);

        Host.PointerOver = video.gameObject;
        Assert.True(play.activeSelf);
        Click("PrologueVideo/PlayButton");
        Assert.True(video.m_VideoPlayer.isPlaying);
        Assert.Equal("실험준비", video.m_VideoPlayer.clip.name);
        Assert.True(stop.activeSelf && !play.activeSelf);
        Host.PointerOver = null;
        Assert.False(play.activeSelf || stop.activeSelf);

        Host.PointerOver = video.gameObject;
        Assert.True(stop.activeSelf);
        Click("PrologueVideo/StopButton");
        Assert.False(video.m_VideoPlayer.isPlaying);
        Assert.True(play.activeSelf && !stop.activeSelf);
        Host.PointerOver = null;
    }

    // What a tool holds: solutions of one name add up (distilled water is refilled, not added);
    // pouring copies the source's solutions into the target, whose entry is made when it has none.
    [Fact]
    public void AToolsSolutionsAddUpAndPourIntoAnother()
    {
        OpenExercise(0);
        var tools = GLaboratoryToolInfo.G;
        var pipette = new GameObject("Pipette5000");
        var flask = new GameObject("Flask100ml");
        tools.AddLaboratoryToolInfo(pipette, new SolutionInfo("NitricAcid", 5f));
        tools.AddLaboratoryToolInfo(pipette, new SolutionInfo("NitricAcid", 3f));
        tools.AddLaboratoryToolInfo(pipette, new SolutionInfo("DistilledWater", 10f));
        tools.AddLaboratoryToolInfo(pipette, new SolutionInfo("DistilledWater", 20f));
        var held = tools.GetLaboratoryToolInfo("Pipette5000").GetAllSolutionInfo();
        Assert.Equal(new[] { ("NitricAcid", 8f), ("DistilledWater", 20f) }, held.Select(s => (s.Name, s.Capacity)));

        tools.CombineLaboratoryToolInfo(pipette, flask);
        tools.RemoveLaboratoryToolInfo("Pipette5000");
        Assert.Null(tools.GetLaboratoryToolInfo("Pipette5000"));
        tools.AddLaboratoryToolInfo(pipette, new SolutionInfo("NitricAcid", 2f));
        tools.CombineLaboratoryToolInfo(pipette, flask);
        var poured = tools.GetLaboratoryToolInfo("Flask100ml").GetAllSolutionInfo();
        Assert.Equal(new[] { ("NitricAcid", 10f), ("DistilledWater", 20f) }, poured.Select(s => (s.Name, s.Capacity)));

        tools.CombineLaboratoryToolInfo(new GameObject("EmptyBeaker"), flask);
        Assert.Equal(2, tools.GetAllLaboratoryToolInfo().Count);
    }
}
