/*
 * Slides and resizes this element onto a target RectTransform over m_TrasitionSpeed seconds; each
 * MoveTo cancels any running slide and starts again from the current position and size.
 */
using UnityEngine;
using System.Collections;

public class AreaMarker : MonoBehaviour {

	public float m_TrasitionSpeed = 0.5f;
	public void MoveTo(RectTransform rt){
		if (rt == null)
			return;

		StopAllCoroutines();
		StartCoroutine (MoveRectTo (GetComponent<RectTransform> (), rt));
	}

	IEnumerator MoveRectTo(RectTransform from, RectTransform to){
		Vector3 fp = from.position;
		Vector3 fs = from.sizeDelta;

		float t = 0f;
		while (t < m_TrasitionSpeed) {
			t += Time.deltaTime;
			float perc = t / m_TrasitionSpeed;
			from.position = Vector3.Lerp (fp, to.position, perc);
			from.sizeDelta = Vector2.Lerp (fs, to.sizeDelta, perc);
			yield return null;
		}

		// Snaps exactly onto the target, also when m_TrasitionSpeed is 0 and the loop never runs.
		from.position = to.position;
		from.sizeDelta = to.sizeDelta;
	}
}
