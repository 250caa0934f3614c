/*
 * Drives the tutorial story stage. TutorialStep sorts each storyboard name into a tutorial phase,
 * and PrepareStage uses that phase to show or hide the screen guides, move assistant, toolbar,
 * script browser and guide panels, start a substage script and move the view to a named location.
 * StopStage sorts the storyboard being left (ActiveStoryboard) the same way, hides that phase's
 * panels and finalizes its substage. Both hand the done callback onward, either to
 * GLocatableManager.ChangeLocationWithAction or by calling it directly.
 */
using UnityEngine;
using UnityEngine.Events;

using System.Collections.Generic;



public class StageTutorial : StoryStage {
    #region INSPECTOR_FIELDS
    [Header("Tutorials")]
    public PanelSelector m_ScreenGuide;
    public PanelSelector m_ScreenComponent;
    public FreeMoveAssistant m_MoveAssist;
    public GameObject m_MouseGuidePanel;
    public GameObject m_KeyboardGuidePanel;
    public GameObject m_ToolbarGuide;
    public GameObject m_UVVISObj;
    public GameObject m_UVVISMoniterObj;
    public GameObject m_AASObj;
    public SubstageAuxiliaryToolbar m_AuxiliaryToobarScript;

    public SubstageClickNClick m_ClickNClickScript;
    public SubstageUsePipet m_UsePipetScript;
    public SubstageUseSpoid m_UseSpoidScript;
    public SubstageUseDistilledWater m_UseDistilledWaterScript;
    public SubstageUseHotPlate m_UseHotPlateScript;
    #endregion

    #region STATE_VARIABLES
    /// <summary>
    /// Phase of the storyboard last prepared, set by PrepareStage; StopStage does not read it and
    /// sorts ActiveStoryboard again instead.
    /// </summary>
    ETutorial m_state;
	#endregion

	#region STATIC_CONSTANT
	static Dictionary<string, int> m_Step1;
	static Dictionary<string, int> m_Step2;
	#endregion
    /// <summary>
    /// Every branch, including unknown phases and unlisted names inside a phase, either passes done
    /// to ChangeLocationWithAction or calls it directly.
    /// </summary>
    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(" ### PrepareStage ~~~~~~~~~~~ storyboard = " + storyboard);
        m_state = TutorialStep(storyboard);
        switch(m_state)
		{
		case ETutorial.START:
			PrepareForStart(done);
			break;

		case ETutorial.SCREEN_GUIDE:
			PrepareForScreenGuide(storyboard, done);
			break;

		case ETutorial.SCREEN_COMPONENT:
			PrepareForScreenComponent(storyboard, done);
			break;

		case ETutorial.MOVE_GUIDE:
			PrepareForMoveGuide(storyboard, done);
			break;

		case ETutorial.TOOLBAR_GUIDE:
			// Any other name starting with "Toolbar" skips panel setup and calls done straight
			// away.
			switch (storyboard)
			{
			case "ToolbarGuide":
				PrepareForToolbarGuide(storyboard, done);
				break;
			case "Toolbar01Move":
				PrepareForToolbarGuide(storyboard, done);
					// The auxiliary-toolbar substage starts after the toolbar guide is shown and
					// the change to "MoveStart" has been requested.
					m_AuxiliaryToobarScript.PrepareSubstage ();
				break;
			default:
				done();
				break;
			}
			break;

		case ETutorial.CONTENT_GUIDE:
			// Content steps share one panel setup and differ only in target location and substage:
			// the four numbered table steps use "LookAt Table3", the hot plate step uses "LookAt
			// FumeHood1", and "ContentGuide" starts no substage; unlisted names call done without
			// any setup.
			switch (storyboard)
			{
			case "ContentGuide":
				PrepareForContentGuide(storyboard);
				SingleSceneObject<GLocatableManager>.G.ChangeLocationWithAction("MoveStart", done);
				break;
			case "Guide01ClickNClick":
				PrepareForContentGuide(storyboard);
				SingleSceneObject<GLocatableManager>.G.ChangeLocationWithAction("LookAt Table3", done);
				m_ClickNClickScript.PrepareSubstage (); 
				break;
			case "Guide02UsePipet":
				PrepareForContentGuide(storyboard);
				SingleSceneObject<GLocatableManager>.G.ChangeLocationWithAction("LookAt Table3", done);
				m_UsePipetScript.PrepareSubstage ();
				break;
			case "Guide03UseSpoid":
				PrepareForContentGuide (storyboard);
				SingleSceneObject<GLocatableManager>.G.ChangeLocationWithAction("LookAt Table3", done);
				m_UseSpoidScript.PrepareSubstage ();
				break;
			case "Guide04UseDistilledWater":
				PrepareForContentGuide (storyboard);
				SingleSceneObject<GLocatableManager>.G.ChangeLocationWithAction("LookAt Table3", done);
				m_UseDistilledWaterScript.PrepareSubstage ();
				break;
			case "Guide05UseHotPlate":
				PrepareForContentGuide (storyboard);
				SingleSceneObject<GLocatableManager>.G.ChangeLocationWithAction("LookAt FumeHood1", done);
				m_UseHotPlateScript.PrepareSubstage ();
				break;
			default:
				done();
				break;
			}
				break;

		case ETutorial.END:
			PrepareForEndofTurorial(done);
			break;

		default:
            done();
            break;
        }
    }

    /// <summary>
    /// Cleans up after the storyboard being left, sorted from ActiveStoryboard rather than from the
    /// incoming storyboard, which is only logged.
    /// </summary>
    protected override void StopStage(string storyboard, UnityAction done)
    {
        Debug.Log(" ### StopStage ~~~~~~~~~~~ storyboard = " + storyboard + ", ActiveStoryboard = " + ActiveStoryboard);
        switch (TutorialStep(ActiveStoryboard))
		{
		// Screen component, move and "ToolbarGuide" steps return early because done goes to the
		// location change; all other paths, including screen guide, start and unrecognised names,
		// fall through to the direct done call at the end.
		case ETutorial.SCREEN_COMPONENT:
			SingleSceneObject<GLocatableManager>.G.ChangeLocationWithAction("TutorialStart", done);
			return;
		case ETutorial.MOVE_GUIDE:
			m_MouseGuidePanel.SetActive (false);
			m_KeyboardGuidePanel.SetActive (false);
			SingleSceneObject<GLocatableManager>.G.ChangeLocationWithAction("MoveStart", done);
			return;
		case ETutorial.TOOLBAR_GUIDE:
			switch (ActiveStoryboard)
			{
			case "ToolbarGuide":
				m_ToolbarGuide.SetActive (false);
                SingleSceneObject<PelraRixToolbar>.G.gameObject.SetActive (false);
				SingleSceneObject<GLocatableManager>.G.ChangeLocationWithAction("MoveStart", done);
				return;
			// Leaving the toolbar substage hides the toolbar and guide and finalizes the substage,
			// but keeps the current location.
			case "Toolbar01Move":
                SingleSceneObject<PelraRixToolbar>.G.gameObject.SetActive (false);
				m_AuxiliaryToobarScript.FinalizeSubstage ();
				m_ToolbarGuide.SetActive (false);
				break;
			}
			break;
		case ETutorial.CONTENT_GUIDE:
			switch (ActiveStoryboard)
			{
			case "ContentGuide":
				break;
			case "Guide01ClickNClick":
				 m_ClickNClickScript.FinalizeSubstage ();
				break;
			case "Guide02UsePipet":				
				m_UsePipetScript.FinalizeSubstage ();
				break;
			case "Guide03UseSpoid":				
				m_UseSpoidScript.FinalizeSubstage ();
				break;
			case "Guide04UseDistilledWater":				
				m_UseDistilledWaterScript.FinalizeSubstage ();
				break;
			case "Guide05UseHotPlate":				
				m_UseHotPlateScript.FinalizeSubstage ();
				break;
			}
			break;
		case ETutorial.END:
			break;
		}
		done ();
    }

    /// <summary>
    /// Resets to the opening layout: script browser, toolbar, move assistant and component panels
    /// hidden, storyline shown; with a null done the location is left unchanged.
    /// </summary>
    void PrepareForStart(UnityAction done)
	{
		SingleSceneObject<PelraRixScriptBrowser>.G.gameObject.SetActive (false);
		SingleSceneObject<PelraRixToolbar>.G.gameObject.SetActive (false);
		SingleSceneObject<GStorylineBrowser>.G.ShowHideStoryline (true);
		m_MoveAssist.gameObject.SetActive (false);
		m_ScreenComponent.gameObject.SetActive (false);

		if(done != null) 
			SingleSceneObject<GLocatableManager>.G.ChangeLocationWithAction("MoveStart", done);
	}

	/// <summary>
	/// Shows the screen guide selector and picks a panel in two calls: first by the storyboard name
	/// itself, ignored when no child has that name, then by the mapped name, e.g. "ScreenGuide"
	/// gives "Intro" and "Basics" gives "Basic"; the other listed names map to themselves.
	/// </summary>
	void PrepareForScreenGuide(string storyboard, UnityAction done)
    {
		m_ScreenComponent.gameObject.SetActive (false);
		SingleSceneObject<PelraRixScriptBrowser>.G.gameObject.SetActive (false);
		SingleSceneObject<PelraRixToolbar>.G.gameObject.SetActive (false);
		m_MoveAssist.gameObject.SetActive (false);
		m_ScreenGuide.gameObject.SetActive (true);
		m_ScreenGuide.ChangeTo (storyboard);

		switch(storyboard)
		{
		case "ScreenGuide":
			m_ScreenGuide.ChangeTo ( "Intro");
			break;
		case "MainScreen":
			m_ScreenGuide.ChangeTo ("MainScreen");
			break;
		case "MenuScreen":
			m_ScreenGuide.ChangeTo ( "MenuScreen" );
			break;
		case "CourseScreen":
			m_ScreenGuide.ChangeTo ("CourseScreen");
			break;
		case "Basics":
			m_ScreenGuide.ChangeTo ("Basic");
			break;
		case "Exercise":
			m_ScreenGuide.ChangeTo ("Exercise");
			break;
		case "Practice":
			m_ScreenGuide.ChangeTo ("Practice");
			break;
		}
		SingleSceneObject<GLocatableManager>.G.ChangeLocationWithAction("TutorialStart", done);
    }

    /// <summary>
    /// Component storyboard names are used directly as child names of m_ScreenComponent, so each
    /// name needs a matching child for the panel to change.
    /// </summary>
    void PrepareForScreenComponent(string storyboard, UnityAction done)
    {		
        Debug.Log(" ### PrepareForScreenComponent  ~~~~~~~~~~~ storyboard = " + storyboard);

        m_ScreenComponent.gameObject.SetActive(true);

        m_ScreenComponent.ChangeTo(storyboard);
		SingleSceneObject<PelraRixScriptBrowser>.G.gameObject.SetActive (false);
		SingleSceneObject<PelraRixToolbar>.G.gameObject.SetActive (false);
		m_MoveAssist.gameObject.SetActive (false);
		SingleSceneObject<GLocatableManager>.G.ChangeLocationWithAction("TutorialStart", done);
	}

    void PrepareForMoveGuide(string storyboard, UnityAction done)
    {
		m_ScreenComponent.gameObject.SetActive (false);
		m_ScreenGuide.gameObject.SetActive (false);
        SingleSceneObject<PelraRixToolbar>.G.gameObject.SetActive(false);
        m_MoveAssist.gameObject.SetActive(true);
        SingleSceneObject<PelraRixScriptBrowser>.G.gameObject.SetActive(true);
		SingleSceneObject<PelraRixScriptBrowser>.G.m_PanelControl.ShowHide (true);

		// The move assistant enabled above is turned off again for "Move01Mouse" only; both
		// numbered steps force free-move camera mode, while "MoveGuide" keeps the current mode.
		switch(storyboard)
		{
		case "MoveGuide":
			break;
		case "Move01Mouse":
				SingleSceneObject<GCameraDirector>.G.MoveMode = MoveControlMode.FREE_MOVE;
				m_MoveAssist.gameObject.SetActive (false);
				m_MouseGuidePanel.SetActive (true);
			break;
		case "Move02Keyboard":
				SingleSceneObject<GCameraDirector>.G.MoveMode = MoveControlMode.FREE_MOVE;
				m_KeyboardGuidePanel.SetActive (true);
			break;
		}

		if(done != null) 
			SingleSceneObject<GLocatableManager>.G.ChangeLocationWithAction("MoveStart", done);
    }

	/// <summary>
	/// Unlike the move guide, this phase shows the toolbar as well as the script browser and move
	/// assistant; storyboard is not read.
	/// </summary>
	void PrepareForToolbarGuide(string storyboard, UnityAction done)
	{
		m_ScreenComponent.gameObject.SetActive (false);
		m_ScreenGuide.gameObject.SetActive (false);		
        m_MoveAssist.gameObject.SetActive(true);
        SingleSceneObject<PelraRixToolbar>.G.gameObject.SetActive(true);
        SingleSceneObject<PelraRixScriptBrowser>.G.gameObject.SetActive(true);
		SingleSceneObject<PelraRixScriptBrowser>.G.m_PanelControl.ShowHide (true);

		// Stays visible until StopStage leaves a toolbar step.
		m_ToolbarGuide.SetActive (true);

		if(done != null) 
			SingleSceneObject<GLocatableManager>.G.ChangeLocationWithAction("MoveStart", done);
	}



	/// <summary>
	/// Takes no callback: the content-guide branches in PrepareStage pass done to the location
	/// change themselves. The toolbar is left as the previous step set it.
	/// </summary>
	void PrepareForContentGuide(string storyboard)
	{
		m_ScreenComponent.gameObject.SetActive (false);
		m_ScreenGuide.gameObject.SetActive (false);		
        SingleSceneObject<PelraRixScriptBrowser>.G.gameObject.SetActive(true);
		SingleSceneObject<PelraRixScriptBrowser>.G.m_PanelControl.ShowHide (true);
        m_MoveAssist.gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides every tutorial overlay and returns to "MoveStart"; StopStage does nothing extra for
	/// this phase.
	/// </summary>
	void PrepareForEndofTurorial(UnityAction done)
	{
		m_ScreenComponent.gameObject.SetActive (false);
		m_ScreenGuide.gameObject.SetActive (false);		
		SingleSceneObject<PelraRixToolbar>.G.gameObject.SetActive(false);
		SingleSceneObject<PelraRixScriptBrowser>.G.gameObject.SetActive(false);
		m_MoveAssist.gameObject.SetActive(false);

		if(done != null) 
			SingleSceneObject<GLocatableManager>.G.ChangeLocationWithAction("MoveStart", done);

	}

	/// <summary>
	/// Exact names are matched first, then prefixes in the order "Guide", "Move", "Toolbar":
	/// "Guide03UseSpoid" gives CONTENT_GUIDE, "MoveGuide" and "Move01Mouse" give MOVE_GUIDE,
	/// "ToolbarGuide" gives TOOLBAR_GUIDE; "ContentGuide" needs its own case because it starts with
	/// none of them. Names matching nothing give OTHERS, and the name must not be null because the
	/// prefix checks call StartsWith on it.
	/// </summary>
	ETutorial TutorialStep(string stroryboard)
	{
		switch (stroryboard)
		{
		case "TutorialStart":
			return ETutorial.START;
		case "ScreenGuide":
		case "MainScreen":
		case "MenuScreen":
		case "CourseScreen":
		case "Basics":
		case "Exercise":
		case "Practice":
			return ETutorial.SCREEN_GUIDE;
		case "ScreenComponent":
		case "MainTitle":
		case "CourseProgress":
		case "ContentHelper":
		case "CourseTitle":
		case "CourseContent":
		case "ScriptPanel":
		case "AuxiliaryToolbar":
		case "MessageBox":
			return ETutorial.SCREEN_COMPONENT;
		case "EndOfTutorial":
			return ETutorial.END;
		case "ContentGuide":
			return ETutorial.CONTENT_GUIDE;
		default:
			if (stroryboard.StartsWith("Guide"))
				return ETutorial.CONTENT_GUIDE;
			if (stroryboard.StartsWith("Move"))
				return ETutorial.MOVE_GUIDE;
			if (stroryboard.StartsWith("Toolbar"))
				return ETutorial.TOOLBAR_GUIDE;
			break;
		}
		return ETutorial.OTHERS;
	}
}
