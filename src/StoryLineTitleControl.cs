/*
 * Drives one row of the storyline list: opening and closing its sub-rows, and marking it as
 * selected by sprite or button colour. OnStorySelected first unselects every sibling under the
 * same parent, which also closes the sub-list of a selected sub-row being cleared. It then marks
 * this row, opens its parent row's sub-list and passes the row's object name to
 * PelraRixManager.G.ActiveStoryOutlineName.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 스토리라인을 구성합니다.
/// </summary>
public class StoryLineTitleControl : MonoBehaviour {

    public GameObject OpenSubButton;
    public GameObject CloseSubButton;
    public List<GameObject> SubStories;

    public GameObject ParentStory;

    [Header("[선택된 스토리라인 하이라이트]")]
    public bool IsStorySelected = false;
    public Color StorySelectedColor = Color.white;
    public Color StoryNormalColor = Color.white;
    public bool IsSpriteSwap = false;
    public Sprite SelectedSprite = null;
    public Sprite NormalSprite = null;

    private bool SubIsOpened = false;

    private void Start()
    {
        // Rows without sub-rows leave their buttons as they were set in the scene.
        if(SubStories.Count > 0)
        {
            UpdateButton();
        }
    }

    public void OpenChild()
    {
        if(SubStories.Count < 1) return;
        foreach(var stories in SubStories)
        {
            stories.SetActive(true);
        }

        SubIsOpened = true;
        UpdateButton();
    }

    public void CloseChild()
    {
        if(SubStories.Count < 1) return;

        foreach(var stories in SubStories)
        {
            stories.SetActive(false);
        }

        SubIsOpened = false;
        UpdateButton();
    }

    private void UpdateButton()
    {
        if(OpenSubButton)
        {
            // When sub-rows exist, exactly one of the two buttons shows; with an empty list
            // neither does.
            OpenSubButton.SetActive(SubStories.Count > 0 && !SubIsOpened);
        }

        if(CloseSubButton)
        {
            CloseSubButton.SetActive(SubStories.Count > 0 && SubIsOpened);
        }
    }

    public void OnStorySelected()
    {
        // Every sibling, this row included, needs a StoryLineTitleControl. Clearing all of them
        // first leaves this row as the only selected one.
        foreach(RectTransform storyTitle in this.transform.parent)
        {
            var other = storyTitle.gameObject.GetComponent<StoryLineTitleControl>();
            other.OnStoryUnselected();
        }

        IsStorySelected = true;
        if(IsSpriteSwap == true)
        {
            this.GetComponent<Image>().sprite = SelectedSprite;
        }
        else
        {
            // Button.colors is a struct, so the copy is edited and assigned back for the change to
            // take effect.
            var color = GetComponent<Button>().colors;
            color.normalColor = StorySelectedColor;
            GetComponent<Button>().colors = color;
        }

        if(ParentStory)
        {
            ParentStory.GetComponent<StoryLineTitleControl>().OpenChild();
        }

        //소스 바꾸기
        PelraRixManager.G.ActiveStoryOutlineName = this.gameObject.name;
    }

    public void OnStoryUnselected()
    {

        // Only a row that was selected closes its parent's sub-list, so unselecting an untouched
        // sibling does not collapse an open group.
        if(IsStorySelected && ParentStory)
        {
            ParentStory.GetComponent<StoryLineTitleControl>().CloseChild();
        }

        IsStorySelected = false;
        if(IsSpriteSwap == true)
        {
            this.GetComponent<Image>().sprite = NormalSprite;
        }
        else
        {
            var color = GetComponent<Button>().colors;
            color.normalColor = StoryNormalColor;
            GetComponent<Button>().colors = color;
        }

    }

    public void OnStorySelectedButton()
    {
        // Selection by button is ignored until the storyteller is ready.
        if(GStoryteller.G.m_State < GStoryteller.EStatus.READY)
        {
            return;
        }

        OnStorySelected();
    }
}
