/*
 * Rebuilds the storyline list as title rows with hidden sub-rows, registering rows with
 * GStorylineBrowser.G for highlighting. If the browser is showing, SetStoryline stores the
 * storyline, hides the browser and returns; OnStoryLineHided then repeats the call with shouldShow
 * true. Each rebuild clears the old rows and the browser's selection first.
 */
using UnityEngine;
using UnityEngine.UI;
using StoryMaker;

/// <summary>
/// 스토리라인을 컨트롤 합니다.
/// </summary>
public class StoryLineListControl : MonoBehaviour
{
    public GameObject StoryLineTitlePrefab;
    public GameObject SubStoryLineTitlePrefab;

    private Storyline PendingStoryLine;

    public void SetStoryline(Storyline sl, bool shouldShow = false)
    {
        PendingStoryLine = null;
        // While the browser is shown, the rebuild waits in PendingStoryLine until the hide
        // finishes.
        if(GStorylineBrowser.G.m_ShowState == EShowHide.SHOW)
        {
            PendingStoryLine = sl;
            GStorylineBrowser.G.m_OnStoryLineHided.AddListener(OnStoryLineHided);
            GStorylineBrowser.G.ShowHideStoryline(false);
            return;
        }

        // A browser in the NONE state is also shown after the rebuild, even when the caller passed
        // false.
        shouldShow |= GStorylineBrowser.G.m_ShowState == EShowHide.NONE;

        //스토리라인을 설정할때 정보를 비워주어야 합니다.
        RemoveAllChildren();

        if(sl == null) return;

        if(sl.Stories == null)
        {
            var storyTitleCtrl = Instantiate(StoryLineTitlePrefab, this.transform);
            storyTitleCtrl.name = storyTitleCtrl.GetComponentInChildren<Text>().text = "스토리 없음";
            if(shouldShow)
            {
                GStorylineBrowser.G.ShowHideStoryline(true);
            }

            return;
        }

        foreach(var story in sl.Stories)
        {
            var storyTitleCtrl = Instantiate(StoryLineTitlePrefab, this.transform);
            storyTitleCtrl.GetComponentInChildren<Text>().text = story.Content.ShortTitle;
            storyTitleCtrl.name = story.Name;
            if(story.SubStories == null) continue;

            var storyTitle = storyTitleCtrl.GetComponent<StoryLineTitleControl>();
            GStorylineBrowser.G.m_ItemHighlighting.Add(storyTitle);
            foreach(var subStory in story.SubStories)
            {
                var subTitle = Instantiate(SubStoryLineTitlePrefab, this.transform);
                subTitle.GetComponentInChildren<Text>().text = subStory.ShortTitle;
                storyTitle.SubStories.Add(subTitle);

                var subTitleCtrl = subTitle.GetComponent<StoryLineTitleControl>();
                // Each sub-row keeps its parent row, so selecting the sub-row can open the
                // parent's sub-list.
                subTitleCtrl.ParentStory = storyTitleCtrl;
                GStorylineBrowser.G.m_ItemHighlighting.Add(subTitleCtrl);
                subTitle.name = subStory.Name;
                // Sub-rows start hidden, and the open button is turned on only when at least one
                // sub-row exists.
                subTitle.SetActive(false);
            }
        
            if(story.SubStories.Length > 0)
            {
                storyTitle.OpenSubButton.SetActive(true);
            }
        }
        
        if(shouldShow)
        {
            GStorylineBrowser.G.ShowHideStoryline(true);
        }
    }

    public void OnStoryLineHided()
    {
        // Removing every listener keeps the next hide from calling this method again.
        GStorylineBrowser.G.m_OnStoryLineHided.RemoveAllListeners();
        SetStoryline(PendingStoryLine, true);
    }

    private void RemoveAllChildren()
    {
        while(this.transform.childCount != 0)
        {
            // DestroyImmediate detaches the child at once, so childCount drops and the loop ends;
            // Destroy would leave the child counted until the end of the frame.
            DestroyImmediate(this.transform.GetChild(0).gameObject);
        }

        GStorylineBrowser.G.m_ItemHighlighting.Clear();

        GStorylineBrowser.G.SelectStory(null);
    }
}
