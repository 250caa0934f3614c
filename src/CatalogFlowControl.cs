/*
 * Builds a scrolling catalogue of cover cards, one for each main story in PelraRixManager, and
 * keeps the highlight, the narration and the prev/next buttons in step with the selected card.
 * Awake starts a coroutine that fills the EasyFlow_UGUI list at the end of the first frame. Update
 * compares flow.currentIndex with the cached flowIndex and runs OnChangeIndex whenever they
 * differ. Starting a card by Enter or by the start methods opens a confirmation popup, and
 * confirming passes the story type and current index to GSceneLoader. The resolution handler fits
 * the flow camera's viewport and field of view to the viewport panel.
 */
using UnityEngine;
using NAsoft_EasyFlow;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using StoryMaker;

public class CatalogFlowControl : MonoBehaviour {
	/// <summary>
	/// 가운데 정렬되는 뷰포트 판넬 영역.
	/// </summary>
	public RectTransform viewportPanel;

    /// <summary>
    /// 리스트 아이템을 서로 다른 레이어로 그리고자 할 때 사용하는 별도의 카메라
    /// </summary>
    public Camera flowCamera;

    /// <summary>
    /// 오른쪽 스토리를 이동하는 버튼
    /// </summary>
    public GameObject prevButton, nextButton;

    /// <summary>
    /// 기사 표현 부분 간소화
    /// </summary>
    public GameObject ArticleFrame;
    
	/// <summary>
	/// 현재 인덱스를 기억해둔다. 변경이 감지되면 OnChangeIndex() 를 호출해준다.
	/// </summary>
	public int flowIndex = 0;

    public AudioSource m_AudioSource;

    [ReadOnly(false)]
    public EasyFlow_UGUI flow;

    /// <summary>
    /// Story data of the focused card. OnChangeIndex sets it and both narration steps read it;
    /// while it is null no narration plays.
    /// </summary>
    StoryMaker.MainStory StoryView;

    void Awake() {
        flow = GetComponent<EasyFlow_UGUI>();
		StartCoroutine(RecomposeCatalog(0));
	}

	IEnumerator RecomposeCatalog(int index) {
		// Waiting for the end of the frame lets Start run first, so Start caches the list index
		// before any covers exist.
		yield return new WaitForEndOfFrame();
		try {
            PelraRixManager sm = PelraRixManager.G;
            
            int contentCount = sm.MainStoryCount;
            // With no stories the list stays as it is and no card is selected.
            if(contentCount == 0) {
                yield break;
            }
            // 컨텐츠 카운터 리스트 초기화

            flow.ChangeCoverCount(contentCount);

			// 리스트뷰 커버 리프레시
			flow.UpdateCover();


			for(int i=0; i<contentCount; i++) {
                // Cover i gets an ArticleFrame clone bound to main story i. This relies on
                // ChangeCoverCount having created exactly contentCount covers.
                var ir = Instantiate<GameObject>(ArticleFrame, flow.coverList[i].transform);
                var article = sm.MainStoryAt(i);
                ir.GetComponent<CatalogCoverFrameEffect>().SetArticle(article);

                /// 더 이상 UI 연출에 관여하지 않는다. 다만 전체화면 레이캐스트를 활성화해두기 때문에 아티클 액션
                /// 함수는 구현해야만 한다.
				flow.coverList[i].SetClickMode(flow, CLICK_MODE.MoveToAndClickCenter);
                flow.coverList[i].gameObject.AddComponent<UXHover>();
            }

			// 강제로 첫번째 선택되도록 시퀀스 꼬아준다.
			flowIndex = -1;

			// 카운터 리스트뷰 리프레시. 첫번째 카운터 자동 선택
			flow.MoveToFirst();

		} catch(Exception e) {
			// Only the message is logged, and any covers built before the failure stay in place.
			Debug.LogError(e.Message);
		}
    }

    private void Start() {
		flowIndex = flow.currentIndex;
        ShowHidePrevNext();
	}

	/// <summary>
	/// 현재 플로우 인덱스가 변경되었는지 체크하고, 변경 적용되면 OnChangeIndex() 을 호출한다.
	/// </summary>
	void Update () {
        // 인덱스 변경 감지
		if(flowIndex != flow.currentIndex)
			OnChangeIndex();

        // Keyboard navigation is skipped while a UI element is being selected or stays selected,
        // or while the confirm popup shows, so those keys do not also move the list.
        if (EventSystem.current.alreadySelecting == true)
        {
            return;
        }
        if(EventSystem.current.currentSelectedGameObject && EventSystem.current.currentSelectedGameObject.activeInHierarchy)
        {
            return;
        }
        if (SingleSceneObject<UserConfirmPopupControl>.G.IsShowing == true) { return; }
        if (UnityEngine.Input.GetKeyDown(KeyCode.LeftArrow))
        {
            flow.MovePrev(1);
        }
        if (UnityEngine.Input.GetKeyDown(KeyCode.RightArrow))
        {
            flow.MoveNext(1);
        }
        if (UnityEngine.Input.GetKeyDown(KeyCode.Return) ||
            UnityEngine.Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            OnStartCurrent();
        }
	}

	// 해상도가 변경되었는지 싱글턴 매니저가 감지하고 이 함수를 실행한다.
	public void OnChangeResolution() {
		float screenW = Screen.width;
		float screenH = Screen.height;

		Debug.Log("Resolution Changed " + screenW + "x" + screenH);

		RectTransform myRect = viewportPanel.GetComponent<RectTransform>();

		Rect vpRect = myRect.rect;
		Vector3 rectScale = viewportPanel.GetComponent<RectTransform>().lossyScale;

        // The viewport fractions treat the panel's anchoredPosition as an offset from the screen
        // centre. On a 1920x1080 screen with scale 1, anchoredPosition.x 0 and rect.x -400, vpX =
        // (960 - 400) / 1920 ≈ 0.29, and a width of 800 gives vpW ≈ 0.42.
        float vpX = ((screenW / 2f) + (vpRect.x + myRect.anchoredPosition.x) * rectScale.x) / screenW;
        float vpY = ((screenH / 2f) + (vpRect.y + myRect.anchoredPosition.y) * rectScale.y) / screenH;
		float vpW = (vpRect.width) * rectScale.x / screenW;
		float vpH = vpRect.height * rectScale.y / screenH;

		Camera cam = flowCamera.GetComponent<Camera>();
		cam.rect = new Rect(vpX, vpY, vpW, vpH);

		// 루프 카탈로그 상호 드래그 끌어주는 보조 객체
		if(GetComponent<Drag_onScreen>() != null) {
            // The drag helper gets the same rect, except that anchoredPosition.y is subtracted
            // instead of added.
            vpY = ((screenH / 2f) + (vpRect.y - myRect.anchoredPosition.y) * rectScale.y) / screenH;
            GetComponent<Drag_onScreen>().ResolutionChanged(new Rect(vpX, vpY, vpW, vpH));
		}

		float ration = (screenW / screenH);

		// Wider screens get a narrower field of view. 16:9 (1.78) gives 35. 16:10 (exactly 1.6)
		// fails the first test and gives 40. 4:3 (1.33) gives 52, and 5:4 (1.25) gives 55.
		if(ration > 1.6)
			cam.fieldOfView = 35;
		else if(ration > 1.5)
			cam.fieldOfView = 40;
		else if(ration > 1.4)
			cam.fieldOfView = 46;
		else if(ration > 1.3)
			cam.fieldOfView = 52;
		else
			cam.fieldOfView = 55f;
	}

    string GetConfirmText(string title) {
        return "<color=orange>[" + title + "]</color> 과정을 시작하시겠습니까?";
    }

	/// <summary>
	/// 스크롤 뷰에서 카드 하나가 선택되었음을 알리는 이벤트 핸들러
	/// </summary>
	/// <param name="index">Index.</param>
	public void OnSelectionChanged(int index) {
		Debug.Log("Selection Changed " + index);

        // index must be a valid main story index, since it goes straight to MainStoryAt.
        string confirmText = GetConfirmText(PelraRixManager.G.MainStoryAt(index).Title);
        // Confirming calls UserConfirmed; no cancel callback is passed.
        SingleSceneObject<UserConfirmPopupControl>.G.RequestConfirm(confirmText, UserConfirmed, null);
	}

    public void OnStartCurrent() {
        OnSelectionChanged(flow.currentIndex);
    }

	/// <summary>
	/// 첫번째 카드로 이동합니다.
	/// </summary>
	public void OnStartFirst() {
        // 선택을 첫번째 카드로 이동합니다.
		flow.MoveToFirst();
		OnSelectionChanged(0);
    }

    public void UserConfirmed() {
        Debug.Log("User Confirmed!");
        // Any card index other than -1 makes GSceneLoader choose the scene for the story type
        // rather than the summary scene.
        SingleSceneObject<GSceneLoader>.G.StartSceneTransition(Singleton<STransitionManager>.S.m_StoryType, flow.currentIndex);
    }

    void StartNarration() {
        if (StoryView == null) { return; }
        m_AudioSource.Stop();
        // The title clip plays first and the synopsis follows 1 second after it ends. With no
        // title, the synopsis plays at once. If the title clip fails to load, neither clip plays.
        if(string.IsNullOrEmpty(StoryView.NarrationTitle) == false) {
            string nPath = "Narration/" + StoryView.NarrationTitle;
            AudioClip narrClip = Resources.Load<AudioClip>(nPath);
            if(narrClip == null) {
                Debug.LogWarning("Failed to load narration clip : " + nPath);
                return;
            }
            m_AudioSource.PlayOneShot(narrClip);
            Invoke("PlayNarration", narrClip.length + 1f);
        } else {
            PlayNarration();
        }
    }


    void PlayNarration() {
        if (StoryView == null) { return; }
        m_AudioSource.Stop();
        if (string.IsNullOrEmpty(StoryView.NarrationSynopsis)) {
            return;
        }
        string path = "Narration/" + StoryView.NarrationSynopsis;
        AudioClip clip = Resources.Load<AudioClip>(path);
        if (clip == null) {
            Debug.LogWarning("Failed to load narration clip : " + path);
            return;
        }
        m_AudioSource.PlayOneShot(clip);
    }

    public void OnChangeIndex() {
        m_AudioSource.Stop();
        // 이전 포커스에 해당됐던 카드를 포커스 해제한다.
        CatalogCoverFrameEffect pf = flow.coverList[flowIndex>0?flowIndex:0].GetComponentInChildren<CatalogCoverFrameEffect>();
        if(pf) {
            pf.CoverHighlighted(false);
        }

        flowIndex = flow.currentIndex;

        // 새로 포커스하게 될 카탈로그 카드에서 이벤트 핸들러를 호출해준다.
        pf = flow.coverList[flowIndex].GetComponentInChildren<CatalogCoverFrameEffect>();
        if(pf) {
            pf.CoverHighlighted(true);
            StoryView = pf.StoryData;

            // Cancelling pending Invokes drops narration still queued for the previous card before
            // this card's narration is queued 1 second later.
            CancelInvoke();
            Invoke("StartNarration", 1f);
        }

        ShowHidePrevNext();
        Debug.Log("Current Index Changed " + flowIndex);

    }

    public void OnPrevious() {
        if(flow.currentIndex == 0) return;
        if (SingleSceneObject<UserConfirmPopupControl>.G.IsShowing == true) { return; }
        flow.MovePrev(1);
    }

    public void OnNext() {
        // Both bound checks stop at the ends of the list, which matches the buttons hidden by
        // ShowHidePrevNext.
        if(flow.currentIndex >= flow.coverList.Count-1) return;
        if (SingleSceneObject<UserConfirmPopupControl>.G.IsShowing == true) { return; }
        flow.MoveNext(1);
    }
    
    void ShowHidePrevNext() {
        prevButton.SetActive(flowIndex != 0);
        nextButton.SetActive(flow.coverList.Count - 1 != flowIndex);
    }

    public void OnArticleClicked() {
        Debug.Log("Clicked " + flow.currentIndex);
    }
    
}
