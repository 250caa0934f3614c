using UnityEngine;
using UnityEngine.Events;

public partial class LayoutTrigger : MonoBehaviour {
	Rect rect;

	public UnityEvent onLayoutChange;

	// Use this for initialization
	void Start () {
		OnResolutionChanged();
	}

	// Update is called once per frame
	void Update () {
		// Since There's no appropriate callback to detect layout change, I made it myself.
		if(rect != GetComponent<RectTransform>().rect)
			OnResolutionChanged();
	}

    /// <summary>
    /// Raises the event before recording the rect, so listeners run once per size change and once
    /// at start.
    /// </summary>
    void OnResolutionChanged() {
		onLayoutChange.Invoke();
		rect = GetComponent<RectTransform>().rect;
	}
}
