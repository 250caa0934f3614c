/*
 * Runs the auxiliary toolbar. It keeps the fullscreen toggle buttons, the window mode and the
 * saved window size in step, and sends the home, tutorial, catalog, settings and exit buttons to
 * scene transitions or confirm popups. It also acts as a story runner that accepts play actors
 * without changing anything. Start syncs the display once and subscribes OnFullScreenChanged to
 * SETTING.CHANGED when GEvents exists. Update then watches Screen.fullScreen and the window size
 * every frame, so the buttons follow mode changes made here or elsewhere.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class AuxiliaryControl : SingleSceneObject<AuxiliaryControl> , IRunPlayActor {
	/// <summary>
	/// Last windowed size seen; Update compares against it so PlayerPrefs is written only when the
	/// size really changes.
	/// </summary>
	Vector2 resolution;
	public GameObject Back;
	public GameObject Home;
	public GameObject Tutorial;
	public GameObject Catalog;
	public GameObject Settings;
	public GameObject EnterFullScreen;
	public GameObject ExitFullScreen;
	public GameObject Exit;
	public GameObject ToolTip;

	public GameObject CatalogLayer;
	public GameObject SettingsLayer;

	public GameObject FullScreenTextObj;

	/// <summary>
	/// Mode the toggle buttons were last set for: outside the editor it copies Screen.fullScreen in
	/// OnFullScreenChanged, in the editor only OnFullScreen sets it.
	/// </summary>
	bool m_FullScreen; 
	GameObject m_MarkTargetObj;
	// Use this for initialization
	void Awake () 
	{
		resolution = new Vector2(Screen.width, Screen.height);
	}

	// Use this for initialization
	void Start () {
		OnFullScreenChanged();

		ToolTip.SetActive(false);

		// A GameObject converts to true only when assigned, so each menu button shows only if its
		// layer exists.
		Catalog.SetActive(CatalogLayer);

		Settings.SetActive(SettingsLayer);

		if(GEvents.Exist)
			GEvents.G.Subscribe("SETTING.CHANGED", OnFullScreenChanged);
	}

	// Update is called once per frame
	void Update () 
	{
		// Outside the editor any mode change shows up here as a mismatch; the size check then
		// waits until the next frame.
		if(!Application.isEditor && m_FullScreen != Screen.fullScreen)
		{
			OnFullScreenChanged();
			return;
		}

		// Only windowed sizes are saved, so a fullscreen resolution never replaces the size
		// restored when leaving fullscreen.
		if(!Screen.fullScreen && (resolution.x != Screen.width || resolution.y != Screen.height))
		{
			PlayerPrefs.SetInt("Screen.Width", Screen.width);
			PlayerPrefs.SetInt("Screen.Height", Screen.height);
			resolution.x = Screen.width;
			resolution.y = Screen.height;
		}
	}

	void OnFullScreenChanged()
	{
		// In the editor the real screen mode is untouched; only the buttons follow m_FullScreen.
		if(Application.isEditor)
		{
			if(!EnterFullScreen || !ExitFullScreen)
				return;

			EnterFullScreen.SetActive(!m_FullScreen);
			ExitFullScreen.SetActive(m_FullScreen);
			return;
		}
		
		m_FullScreen = Screen.fullScreen;
		// Resolution.Optimize defaults to 1; a value of 0 keeps the current size and only switches
		// the mode.
		if(PlayerPrefs.GetInt("Resolution.Optimize", 1) == 0)
			Screen.SetResolution(Screen.width, Screen.height, m_FullScreen);
		else
		{
			Resolution[] resolutions = Screen.resolutions;
			// Fullscreen takes the last entry of Screen.resolutions, windowed the saved size
			// (default 1280x720); both are clamped from below, so a saved 1024x600 becomes
			// 1280x720.
			int width = m_FullScreen ? resolutions[resolutions.Length - 1].width : PlayerPrefs.GetInt("Screen.Width", 1280);
			int height = m_FullScreen ? resolutions[resolutions.Length - 1].height : PlayerPrefs.GetInt("Screen.Height", 720);

			if(width < 1280)
				width = 1280;

			if(height < 720)
				height = 720;

			Screen.SetResolution(width, height, m_FullScreen);
		}

		if(!EnterFullScreen || !ExitFullScreen)
			return;

		EnterFullScreen.SetActive(!m_FullScreen);
		ExitFullScreen.SetActive(m_FullScreen);
	}

	/// <summary>
	/// Adds the blink component at most once and ignores null; the Destroy counterpart removes it
	/// only if present.
	/// </summary>
	void AddInstantImageBlinkControl(GameObject obj)
	{
		if(obj == null)
			return;

		InstantImageBlink control = obj.GetComponent<InstantImageBlink>();
		if(control == null)
			obj.AddComponent<InstantImageBlink>();
	}

	void DestroyInstantImageBlinkControl(GameObject obj)
	{
		if(obj == null)
			return;

		InstantImageBlink control = obj.GetComponent<InstantImageBlink>();
		if(control != null)
			Destroy(control);
	}

	void AddInstantTextBlinkControl(GameObject obj)
	{
		if(obj == null)
			return;

		InstantTextBlink control = obj.GetComponent<InstantTextBlink>();
		if(control == null)
			obj.AddComponent<InstantTextBlink>();
	}

	void DestroyInstantTextBlinkControl(GameObject obj)
	{
		if(obj == null)
			return;

		InstantTextBlink control = obj.GetComponent<InstantTextBlink>();
		if(control != null)
			Destroy(control);
	}

	public void OnPreFullScreen()
	{
	}

	/// <summary>
	/// Outside the editor this only requests the mode, with the same size rules as
	/// OnFullScreenChanged; Update syncs m_FullScreen and the buttons once Screen.fullScreen
	/// changes.
	/// </summary>
	public void OnFullScreen(bool fullScreen)
	{
		// 전체화면 전환.
		if(Application.isEditor)
		{
			m_FullScreen = fullScreen;
			OnFullScreenChanged();
			return;
		}

		if(PlayerPrefs.GetInt("Resolution.Optimize", 1) == 0)
			Screen.SetResolution(Screen.width, Screen.height, fullScreen);
		else
		{
			Resolution[] resolutions = Screen.resolutions;
			int width = fullScreen ? resolutions[resolutions.Length - 1].width : PlayerPrefs.GetInt("Screen.Width", 1280);
			int height = fullScreen ? resolutions[resolutions.Length - 1].height : PlayerPrefs.GetInt("Screen.Height", 720);		

			if(width < 1280)
				width = 1280;

			if(height < 720)
				height = 720;

			Screen.SetResolution(width, height, fullScreen);
		}
	}

	public void OnBack()
	{
	}

	public void OnHome()
	{
		if(SceneManager.GetActiveScene().name == "SpectroscopicAnalysisHome")
			return;

		GSceneLoader.G.StartSceneTransition(SpectroscopicAnalysisScene.HOME);
	}
		
	public void OnTutorial()
	{
		if(SceneManager.GetActiveScene().name == "Tutorial")
			return;

		// OnTutorialConfirm runs only if the user accepts the popup.
		SingleSceneObject<UserConfirmPopupControl>.G.RequestConfirm("튜토리얼을 진행하시겠습니까?", OnTutorialConfirm);
	}

	public void OnTutorialConfirm()
	{
		// The story type is written to the STransitionManager singleton before the transition
		// starts.
		STransitionManager.S.m_StoryType = StoryType.TURORIAL;
		GSceneLoader.G.StartSceneTransition(SpectroscopicAnalysisScene.TUTORIAL);
	}

	public void OnCatalog()
	{
		// Any open popup is cancelled first; the two layers are exclusive, so opening one hides
		// the other.
		SingleSceneObject<UserConfirmPopupControl>.G.OnCancel();
		SettingsLayer.SetActive(false);
		CatalogLayer.SetActive(true);
	}

	public void OnSettings()
	{
		SingleSceneObject<UserConfirmPopupControl>.G.OnCancel();
		CatalogLayer.SetActive(false);
		SettingsLayer.SetActive(true);
	}
		
	public void OnExit()
	{
		SingleSceneObject<UserConfirmPopupControl>.G.RequestConfirm("분광분석(UV-VIS, FT-IR, AAS) 실습을 종료하시겠습니까?", OnExitConfirm);
	}

	public void OnExitConfirm()
	{
		Application.Quit();
	}

	/// <summary>
	/// Every listed command is accepted without effect and an unknown one only logs a warning;
	/// done, when given, is called synchronously in every case.
	/// </summary>
	public void RunPlayActor(StoryMaker.StoryPlayActor playActor, UnityAction done)
	{
		switch(playActor.Command)
		{
		case StoryMaker.EActionCommand.ACTION:	break;	
		case StoryMaker.EActionCommand.SHOW:break;	
		case StoryMaker.EActionCommand.ENABLE:	 break;
		case StoryMaker.EActionCommand.ACTIVATE:break;					
		case StoryMaker.EActionCommand.HIGHLIGHT:break;
		case StoryMaker.EActionCommand.SELECT: break;						
		case StoryMaker.EActionCommand.BLINK: break;
		case StoryMaker.EActionCommand.TRANSFORM: break;		
		case StoryMaker.EActionCommand.TRANSITION: break;
		case StoryMaker.EActionCommand.CUSTOM: break;					
		default:
			Debug.LogWarning("지원하지 않는 Command 입니다." + playActor.ToLog);
			break;
		}

		if(done != null)
			done();
	}

	public string GetRunnerName() { 
		return "AuxiliaryControl"; 
	}
}
