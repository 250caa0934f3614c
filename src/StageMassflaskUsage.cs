/*
 * Controls the flask-usage stage, which has two substages, each on its own GameObject.
 * InitializeStage caches their control scripts and sets both substage markers to PROLOGUE.
 * PrepareStage and StopStage then map the storyboard names "Prologue" and "BeakerFlaskUsage" to
 * those scripts' PrepareSubstage and FinalizeSubstage calls. Each stage hook calls done when one
 * is supplied.
 */
using StoryMaker;

using UnityEngine;

using UnityEngine.Events;


using System.Collections.Generic;

using UnityEngine.UI;



public class StageMassflaskUsage : StoryStage {

	/// <summary>
	/// PROLOGUE matches the "Prologue" storyboard and USAGE matches "BeakerFlaskUsage".
	/// </summary>
	public enum SUBSTAGE {
			PROLOGUE,
		USAGE}



	// Substages List
	public GameObject m_PrologueObj;
	public GameObject m_UsageObj;



	private SubstageMassflaskUsagePrologue m_PrologueControlScript;
	private SubstageMassflaskUsage m_UsageControlScript;



	/// <summary>
	/// StopStage sets this to the substage that is being stopped.
	/// </summary>
	private SUBSTAGE m_PreviousSubstage;
	private SUBSTAGE m_CurrentSubstage;



	[SerializeField]
	protected StageProps[] m_CustomProps;



	private void Start() {



	}



	private void Update() {
	}



	protected override void Activated() {

		Debug.Log(GetType().Name + " Activated");

	}



	protected override void Deactivated() {

		Debug.Log(GetType().Name + " Deactivated");

	}



	protected override void StoryboardChanged() {

		Debug.Log(GetType().Name + " StoryboardChanged");

	}



	protected override void InitializeStage(UnityAction done) {

		Debug.Log(GetType().Name + " InitializeStage");



		m_PreviousSubstage = SUBSTAGE.PROLOGUE;
		m_CurrentSubstage = SUBSTAGE.PROLOGUE;



		// PrepareStage and StopStage call through these cached scripts, so both objects must be
		// assigned and must carry the matching component.
		m_PrologueControlScript = m_PrologueObj.GetComponent<SubstageMassflaskUsagePrologue>();
		m_UsageControlScript = m_UsageObj.GetComponent<SubstageMassflaskUsage>();



		if(done != null) {
			done();
		}

	}



	protected override void PrepareStage(string storyboard, UnityAction done) {

		Debug.Log(GetType().Name + " PrepareStage");



		// An unknown name logs a warning, leaves m_CurrentSubstage unchanged, and still calls
		// done.
		switch(storyboard) {
		case "Prologue":
			m_CurrentSubstage = SUBSTAGE.PROLOGUE;
			m_PrologueControlScript.PrepareSubstage();
			break;
		case "BeakerFlaskUsage":
			m_CurrentSubstage = SUBSTAGE.USAGE;
			m_UsageControlScript.PrepareSubstage();
			break;
		default:
			Debug.LogWarning("Unknown Storyboard");
			break;
		}



		if(done != null) {
			done();
		}

	}



	/// <summary>
	/// For each name, only the first entry in m_Props with a matching PropsName has its GameObject
	/// deactivated. Names with no match are ignored.
	/// </summary>
	private void disableProps(string[] props) {

		List<string> backupProps = new List<string>();

		foreach(string prop in props) {
			foreach(StageProps sp in m_Props) {
				if(sp.PropsName == prop) {
					sp.gameObject.SetActive(false);
					break;
				}
			}
		}
	}



	protected override void ScreeningStage(string storyboard) {

		Debug.Log(GetType().Name + " ScreeningStage");

	}



	protected override void StopStage(string storyboard, UnityAction done) {

		Debug.Log(GetType().Name + " StopStage");



		// The substage is chosen from ActiveStoryboard, not from the storyboard argument.
		switch(ActiveStoryboard) {
		case "Prologue":
			m_PreviousSubstage = SUBSTAGE.PROLOGUE;
			m_PrologueControlScript.FinalizeSubstage();
			break;
		case "BeakerFlaskUsage":
			m_PreviousSubstage = SUBSTAGE.USAGE;
			m_UsageControlScript.FinalizeSubstage();
			break;
		default:
			Debug.LogWarning("Unknown Storyboard");
			break;
		}



		if(done != null) {
			done();
		}

	}



	/// <summary>
	/// Returns null for every name, so this stage supplies no custom props for a lookup.
	/// </summary>
	protected override StageProps FindPropsCustom(string propsName) {

		return null;

	}



}
