/*
 * Runs the loading screen. Awake saves the current screen size to PlayerPrefs, shows the progress
 * indicator and starts a one-second wait. After the wait, the tutorial prompt appears if
 * Tutorial_Start is 0; any other value goes straight to the home scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LoadingManager : MonoBehaviour {
	public GameObject LoadingProgress;
	public GameObject TutorialCheck;
	public Image m_LoadingBackgroundImg;
	public Text m_ConfirmMessageBoxText;

	// Use this for initialization
	void Awake () {
		// Writes back the stored value, or 0 if none exists, so the key always exists from here
		// on.
		PlayerPrefs.SetInt("Tutorial_Start", PlayerPrefs.GetInt("Tutorial_Start", 0));
		PlayerPrefs.SetInt("Screen.Width", Screen.width);
		PlayerPrefs.SetInt("Screen.Height", Screen.height);
		ShowLoadingProgress(true);
		StartCoroutine(StopLoadingProgress(1.0f));
		Debug.Log(string.Empty);
	}

	void Start()
	{
		m_ConfirmMessageBoxText.text = "분광분석(UV-VIS, FT-IR, AAS) 콘텐츠의 기본 조작 방법 학습을 위한 튜토리얼 모드를 진행하시겠습니까?";
	}

	// Update is called once per frame
	void Update () {
	}

	public void ShowLoadingProgress(bool show) { LoadingProgress.SetActive(show); }

	IEnumerator StopLoadingProgress(float elapsed)
	{
		yield return new WaitForSeconds(elapsed);
		// Any nonzero Tutorial_Start skips the prompt.
		if (PlayerPrefs.GetInt("Tutorial_Start") == 0)
		{
			//튜토리얼 시작하기 Check 보여주기
			ShowLoadingProgress(false);
			Debug.Log("Tutorial Check Start");
			TutorialCheck.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("Tutorial_Start") != 0)
		{
			StartMainScene();
		}
	}

	public void StartTutorial()
	{
		STransitionManager.S.m_StoryType = StoryType.TURORIAL;
		GSceneLoader.G.StartSceneTransition(SpectroscopicAnalysisScene.TUTORIAL);
	}

	public void StartMainScene()
	{
		GSceneLoader.G.StartSceneTransition(SpectroscopicAnalysisScene.HOME);
	}
}
