/*
 * Tests the story content a course scene loads and how the story manager moves through it, with
 * outlines indexed flat across stories and their sub-stories. The first test opens a course at a
 * main story and checks each level down to the outline's storyboard. The second walks one tutorial
 * storyline by name and index. The third crosses main story boundaries with the arrows and by
 * direct index.
 */
using UnityEngine;
using Xunit;

// The story content from Resources (content story, main story, storyline, outline) and moving
// between them.
public class StoryContentTests : StorySession
{
    [Fact]
    public void ACourseLoadsItsContentMainStoryStorylineAndOutline()
    {
        // Main story 3 is passed here, so the checks below expect MainStories[3] to be active and
        // the storyline to carry its name.
        OpenCourse("AAS Basics", "AASCourseSummary", 3, "AASTheoryScene");
        // The outline is set some frames after the scene starts, so the checks wait for it first.
        RunUntil(() => Manager.ActiveStoryOutline != null, "an outline");
        var content = Manager.ActiveContentStory;
        Assert.Equal("AAS_Basics", content.Name);
        Assert.Equal(content.MainStories.Length, Manager.MainStoryCount);
        Assert.Equal("AAS_Basics", Manager.ActiveStoryName);
        Assert.Same(content.MainStories[3], Manager.ActiveMainStory);
        Assert.True(Manager.m_StorylineConnected);
        Assert.Equal(Manager.ActiveMainStory.Name, Manager.ActiveStoryline.Name);
        Assert.Same(Manager.ActiveStoryline.StoryAt(0), Manager.ActiveStoryOutline);
        Assert.NotNull(Manager.GetStoryboard(Manager.ActiveStoryOutline.Name));
    }

    [Fact]
    public void OutlinesRunThroughEachStoryAndItsSubStoriesInOrder()
    {
        OpenTutorial();
        RunUntilTelling("TutorialStart");
        var line = Manager.ActiveStoryline;
        // TutorialStart; ScreenGuide and its six screens; ScreenComponent and its eight parts.
        Assert.Equal(17, line.StoryOutlineCount());
        Assert.Equal("ScreenGuide", line.StoryAt(1).Name);
        Assert.Equal("MainScreen", line.StoryAt(2).Name);
        Assert.Equal("ScreenComponent", line.StoryAt(8).Name);
        // The flat indices run from 0 to 16, so 17 is one past the last outline.
        Assert.Null(line.StoryAt(17));
        // Practice is the last of ScreenGuide's six screens (indices 2 to 7), so the story after
        // it is ScreenComponent at 8.
        Assert.Equal(7, line.StoryIndex("Practice"));
        Assert.Equal("ScreenComponent", line.FindNextStory("Practice").Name);
        Assert.Equal("Practice", line.FindPreviousStory("ScreenComponent").Name);
        Assert.Null(line.FindPreviousStory("TutorialStart"));
        // MessageBox is this storyline's last outline, as the next test's HasNextStoryOutline
        // check also shows.
        Assert.Null(line.FindNextStory("MessageBox"));

        // A name selects its flat index, an unknown one none.
        Manager.ActiveStoryOutlineName = "Practice";
        Assert.Equal(7, Manager.ActiveStoryOutlineIndex);
        // Stepping on from index 7 lands on index 8.
        Teller.StoryNext();
        Assert.Equal("ScreenComponent", Manager.ActiveStoryOutline.Name);
        Manager.ActiveStoryOutlineName = "NoSuchOutline";
        Assert.Equal(-1, Manager.ActiveStoryOutlineIndex);
        Assert.Null(Manager.ActiveStoryOutline);
    }

    [Fact]
    public void TheMainStoryArrowsGoOnToTheNextMainStoryAfterItsLastOutline()
    {
        OpenTutorial();
        RunUntilTelling("TutorialStart");
        // Jumping to the last outline leaves no next outline, so NextStory must cross to main
        // story 1.
        Manager.ActiveStoryOutlineName = "MessageBox";
        Assert.False(Manager.HasNextStoryOutline);
        Assert.True(Manager.HasNextMainStory);
        Click("NextStory");
        Assert.Equal(1, Manager.ActiveMainStoryIndex);
        Assert.Equal("MoveGuide", Manager.ActiveStoryline.Name);
        // The new storyline's title is shown first; its first outline follows.
        Assert.Equal(-1, Manager.ActiveStoryOutlineIndex);
        RunUntil(() => Manager.ActiveStoryOutlineIndex == 0, "the first outline");
        Assert.Equal("이동 방법 안내", GMainStoryBrowser.G.MainStoryTitle.TargetText.text);

        // Back from the first outline is the previous main story.
        Click("PreviousStory");
        Assert.Equal(0, Manager.ActiveMainStoryIndex);
        Assert.Equal("ScreenGuide", Manager.ActiveStoryline.Name);
        Assert.False(Manager.HasPreviousMainStory);

        // Past the last main story there is none.
        Manager.MainStoryTo(3);
        Assert.Equal(-1, Manager.ActiveMainStoryIndex);
        Assert.Null(Manager.ActiveStoryline);
        // The name field holds this range text rather than a story name.
        Assert.Equal("Range -1 ~3", Manager.m_MainStoryName);
    }
}
