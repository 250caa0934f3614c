/*
 * Slides a panel's local position between serialized show and hide positions, changing only the
 * axes enabled by m_X, m_Y and m_Z. The positions are captured with the context-menu methods.
 * StartShow, StartHide and the overloads all reach StartShowHide, which launches the MoveAnimation
 * coroutine. On completion the coroutine calls the supplied doneAction and then raises m_OnShow or
 * m_OnHide.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public partial class PanelShowHider : MonoBehaviour {
    [SerializeField] Vector3 m_ShowPosition, m_HidePosition;
    public bool m_X;
    public bool m_Y;
    public bool m_Z;

    public UnityEvent m_OnShow;
    public UnityEvent m_OnHide;

    public float m_DefaultTransitionTime = 0.5f;

    /// <summary>
    /// When the GameObject is inactive in the hierarchy, no coroutine starts and doneAction is
    /// never invoked. Calls do not cancel animations already running.
    /// </summary>
    public void StartShowHide(bool showHide, float t, UnityAction doneAction) {
        if (gameObject.activeInHierarchy) {
            StartCoroutine(MoveAnimation(showHide, t, doneAction));
        }
    }

    public void StartShowHide(bool showHide) {
        StartShowHide(showHide, m_DefaultTransitionTime, null);
    }

    public void StartShow(float t, UnityAction doneAction) {
        StartShowHide(true, t, doneAction);
    }

    public void StartHide(float t, UnityAction doneAction) {
        StartShowHide(false, t, doneAction);
    }

    [ContextMenu("Show 위치 지정")]
    public void UpdateShowPostion() {
        m_ShowPosition = transform.localPosition;
    }

    [ContextMenu("Hide 위치 지정")]
    public void UpdateHidePostion() {
        m_HidePosition = transform.localPosition;
    }

    [ContextMenu("Show 위치로 이동")]
    public void PositionToShow() {
        transform.localPosition = m_ShowPosition;
    }

    [ContextMenu("Hide 위치로 이동")]
    public void PositionToHide() {
        transform.localPosition = m_HidePosition;
    }

    [ContextMenu("Show 애니메이션")]
    public void ShowAnimation() {
        StartShowHide(true);
    }

    [ContextMenu("Hide 애니메이션")]
    public void HideAnimation() {
        StartShowHide(false);
    }

    /// Private
    private IEnumerator MoveAnimation(bool showHide, float t, UnityAction doneAction) {
        // Negative durations become m_DefaultTransitionTime. A zero duration skips the loop and
        // jumps straight to the end.
        t = t >= 0 ? t : m_DefaultTransitionTime;

        Vector3 startPosition = showHide ? m_HidePosition : m_ShowPosition;
        Vector3 endPosition = !showHide ? m_HidePosition : m_ShowPosition;

        // If the panel already sits at the target (Unity's approximate Vector3 equality over all
        // three axes), it does not move, but the callbacks below still run.
        if (endPosition != transform.localPosition) {
            float elapsed = 0.0f;
            while (elapsed < t) {
                elapsed += Time.deltaTime;
                float process = elapsed / t;
                // Eases the progress: 0 maps to -90°, giving 0; 0.5 maps to 0°, giving 0.5; 1 maps
                // to 90°, giving 1. Lerp clamps progress above 1.
                process = Mathf.Lerp(-90f, 90f, process);
                process = (Mathf.Sin(process * Mathf.Deg2Rad) + 1f) / 2.0f;

                var localPosition = transform.localPosition;
                Vector3 pos = Vector3.Lerp(startPosition, endPosition, process);
                if (m_X) {
                    localPosition.x = pos.x;
                }
                if (m_Y) {
                    localPosition.y = pos.y;
                }
                if (m_Z) {
                    localPosition.z = pos.z;
                }

                transform.localPosition = localPosition;
                yield return null;
            }

            {
                var localPosition = transform.localPosition;

                if (m_X) {
                    localPosition.x = endPosition.x;
                }
                if (m_Y) {
                    localPosition.y = endPosition.y;
                }
                if (m_Z) {
                    localPosition.z = endPosition.z;
                }
                transform.localPosition = localPosition;
            }
        }
        if (doneAction != null) {
            doneAction();
        }

        // The event fires after doneAction.
        if (showHide) {
            m_OnShow.Invoke();
        } else {
            m_OnHide.Invoke();
        }
    }
}
