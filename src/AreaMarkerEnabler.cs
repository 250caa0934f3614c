/*
 * Showing this object reveals the area marker and caption, slides the marker onto m_To and sets
 * the caption to m_Title; hiding it hides both again.
 */
using UnityEngine;
using UnityEngine.UI;

public class AreaMarkerEnabler : MonoBehaviour {

	public RectTransform m_To;
	public AreaMarker m_AreaMarker;

	public string m_Title;
	public Text m_TargetText;
	void OnEnable(){
		m_AreaMarker.gameObject.SetActive (true);
		m_TargetText.gameObject.SetActive (true);
		m_AreaMarker.MoveTo (m_To);
		m_TargetText.text = m_Title;
	}

	void OnDisable(){
		m_AreaMarker.gameObject.SetActive (false);
		m_TargetText.gameObject.SetActive (false);
	}
}
