/*
 * Builds the list of main stories for one content story type. Start looks the story up in
 * PelraRixManager, clears the scroll content and creates one numbered button per main story,
 * tinting the active one. A click stores the button's index and asks for confirmation. Only
 * UserConfirmed starts the scene transition, using the stored type and index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using StoryMaker;

public class CatalogStoryControl : MonoBehaviour {
	public StoryType mStoryType;
	public Text mContentStoryNameTarget;
	public GameObject mScrollViewContent;
	public GameObject mMainStoryButtonPrefab;

	// 선택된 아이템의 순서.
	int mSelectedIndex = 0;
	string mContentStoryTitle;

	// Use this for initialization
	void Start () {
		// NONE means the inspector field was left unset, so nothing is built.
		if(mStoryType == StoryType.NONE)
		{
			Debug.LogWarning("아이템의 스토리 타입이 지정되지 않았습니다.");
			return;
		}

		ContentStory contentStory = PelraRixManager.G.ContentStoryAt(mStoryType);
		if(contentStory == null)
			return;

		int activeStoryIndex = -1;

		// The highlight applies only when this catalog's type is the active content story.
		if(PelraRixManager.G.ActiveContentStoryType == mStoryType)
			activeStoryIndex = PelraRixManager.G.ActiveMainStoryIndex;
		
		mContentStoryNameTarget.text = contentStory.Title;
		mContentStoryTitle = contentStory.Title;

		RemoveAllChild(mScrollViewContent);

		int count = 0;
		foreach(MainStory mainStory in contentStory.MainStories)
		{
			GameObject mainStoryButton = Instantiate(mMainStoryButtonPrefab, mScrollViewContent.transform) as GameObject;

			mainStoryButton.name = mainStory.Name;
			// Buttons are numbered from 1, so the third main story is shown as "[3] " followed by
			// its title.
			mainStoryButton.GetComponentInChildren<Text>().text = string.Format("[{0}] ", count + 1) + mainStory.Title;
			// Passing count through a method parameter gives each button's lambda its own copy of
			// the index.
			AddButtonListener(mainStoryButton.GetComponent<Button>().onClick, count, GetConfirmText(mainStory.Title));

			if(activeStoryIndex == count)
			{
				Button button = mainStoryButton.GetComponent<Button>();
				ColorBlock colors = button.colors;
				colors.normalColor = new Color32(205, 69, 01, 255);
				button.colors = colors;
			}
			count++;
		}
	}

	string GetConfirmText(string title)
	{
		return string.Format("<color=orange>[{0} - {1}]</color>\n과정을 시작하시겠습니까?", mContentStoryTitle, title);
	}

	void AddButtonListener(Button.ButtonClickedEvent onClick, int value, string confirmText)
	{
		onClick.AddListener(() => {OnCatalogItemClickd(value, confirmText);});
	}

	public void OnCatalogItemClickd(int index, string confirmText)
	{
		mSelectedIndex = index;

		SingleSceneObject<UserConfirmPopupControl>.G.RequestConfirm(confirmText, UserConfirmed);
	}

	public void UserConfirmed()
	{
		GSceneLoader.G.StartSceneTransition(mStoryType, mSelectedIndex);
	}

	void RemoveAllChild(GameObject g)
	{
		// DestroyImmediate detaches the child at once, so childCount drops and the loop can end.
		while(g.transform.childCount != 0)
		{
			DestroyImmediate(g.transform.GetChild(0).gameObject);
		}
	}
}
