/*
 * Slides a UI panel between serialized show and hide positions based on whether any direct child
 * is active. Update polls the child count each frame: it starts a show from Hide when a child is
 * active, and starts a hide from Show when none is. Showing and Hiding mark a slide in progress,
 * so no new slide starts mid-move. Start and StartHide both stop any running slide first, so only
 * one slide runs at a time.
 */
using System.Collections;
using UnityEngine;

public partial class RightUIPanelSlider : MonoBehaviour {
    [SerializeField] Vector3 m_ShowPosition, m_HidePosition;
    public enum SlideState {
        Show,
        Showing,
        Hide,
        Hiding,
    }
    [ReadOnly]
    public SlideState m_State;

    [Range(0.0f, 1.0f)]
    public float m_SlideDuration = 0.15f;

    public bool m_HideOnStart = true;

    /// <summary>
    /// m_State defaults to Show, the first enum member. It becomes Hide here if the panel begins at
    /// the hide position or m_HideOnStart is set.
    /// </summary>
    private void Start() {
        if (transform.localPosition == m_HidePosition) {
            m_State = SlideState.Hide;
        }

        if (m_HideOnStart) {
            MoveToHidePosition();
            m_State = SlideState.Hide;
        }
    }

    private void Update() {
        // 패널 하위에 경고 UI가 하나라도 있으면 보임
        if (GetActiveChildCount() > 0) {
            if (m_State == SlideState.Hide) {
                StartShow();
            }
        } else if (m_State == SlideState.Show) {
            StartHide();
        }
    }

    /// <summary>
    /// Counts only direct children whose own activeSelf flag is set.
    /// </summary>
    private int GetActiveChildCount() {
        int count = 0;
        foreach (Transform child in gameObject.transform) {
            if (child.gameObject.activeSelf) {
                count++;
            }
        }

        return count;
    }

    public void StartShow() {
        m_State = SlideState.Showing;
        StopAllCoroutines();
        StartCoroutine(Sliding(m_ShowPosition, SlideState.Show));
    }

    public void StartHide() {
        m_State = SlideState.Hiding;
        StopAllCoroutines();
        StartCoroutine(Sliding(m_HidePosition, SlideState.Hide));
    }

    /// <summary>
    /// Waits one frame first. Each step lerps from the current position, not the start, so motion
    /// front-loads. With a 0.15 s duration and 0.05 s frames, the fractions are 1/3, 2/3, then 1.
    /// </summary>
    private IEnumerator Sliding(Vector3 endPosition, SlideState endState) {
        yield return null;

        float elapsed = 0;
        while (elapsed < m_SlideDuration) {
            elapsed += Time.deltaTime;
            transform.localPosition = Vector3.Lerp(transform.localPosition, endPosition, elapsed / m_SlideDuration);
            yield return null;
        }
        // The position is snapped and the final state set only after the time runs out. A duration
        // of 0 snaps after that first frame.
        transform.localPosition = endPosition;
        m_State = endState;
    }


#region Editor util function

    [ContextMenu("Set Show Position")]
    private void SetShowPosition() {
        m_ShowPosition = transform.localPosition;
    }

    [ContextMenu("Set Hide Position")]
    private void SetHidePosition() {
        m_HidePosition = transform.localPosition;
    }

    [ContextMenu("Move To Show Position")]
    private void MoveToShowPosition() {
        transform.localPosition = m_ShowPosition;
    }

    [ContextMenu("Move To Hide Position")]
    private void MoveToHidePosition() {
        transform.localPosition = m_HidePosition;
    }
#endregion

}
