/*
 * Keeps at most one child panel active and switches it by name: instantly when no fader Image is
 * set, otherwise behind a fader that fades in, swaps the panel while opaque, then fades out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PanelSelector : MonoBehaviour {

	public Transform m_ActiveChild;
	public Image m_Fader;
	public float m_FadingTime = 0.3f;

	void Start(){
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild (i).gameObject.SetActive (false);
		if(m_ActiveChild)
			m_ActiveChild.gameObject.SetActive (true);
	}

	public void ChangeTo(string objectName)
	{
		Transform newActive = transform.Find (objectName);
		if (newActive == null)
			return;

		if (!m_Fader) {
			if (m_ActiveChild)
				m_ActiveChild.gameObject.SetActive (false);
			m_ActiveChild = newActive;
			if (m_ActiveChild)
				m_ActiveChild.gameObject.SetActive (true);

		} else {
			StartCoroutine (FadeOff (newActive));
		}
	}

	/// <summary>
	/// Runs as two passes per switch: the first raises the fader's alpha from 0 to 1 over
	/// m_FadingTime and swaps panels, then starts a second pass with noReverse true that lowers
	/// alpha from 1 to 0 and ends without touching panels.
	/// </summary>
	IEnumerator FadeOff(Transform newActive, bool noReverse = false){
		float t = 0f;
		Color c = m_Fader.color;

		while(t < m_FadingTime){
			t += Time.deltaTime;
			float perc = t / m_FadingTime;
			c.a = noReverse ? 1f - perc : perc;
			m_Fader.color = c;
			yield return null;
		}

		c.a = (noReverse ? 0 : 1);
		m_Fader.color = c;

		if (noReverse)
			yield break;

		if (m_ActiveChild)
			m_ActiveChild.gameObject.SetActive (false);
		m_ActiveChild = newActive;
		if (m_ActiveChild)
			m_ActiveChild.gameObject.SetActive (true);
		StartCoroutine (FadeOff (null, true));
	}
}
