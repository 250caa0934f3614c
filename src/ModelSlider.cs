/*
 * Slides this object's local position between a stored show position and a stored hide position
 * with an ease-in-out curve, moving only the axes flagged by m_X, m_Y and m_Z. Both positions come
 * from the context-menu methods, which copy the current localPosition. Every public entry point
 * funnels into StartShowHide, which runs the MoveAnimation coroutine. When the move ends, the
 * coroutine calls the caller's doneAction and then the m_OnShow or m_OnHide event.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

// 3D Object의 이동 동작을 제어합니다.

public partial class ModelSlider : MonoBehaviour {
    Vector3 m_ShowPosition, m_HidePosition;
    public bool m_X;
    public bool m_Y;
    public bool m_Z;

    public UnityEvent m_OnShow;
    public UnityEvent m_OnHide;

    public float m_DefaultTransitionTime = 0.5f;

    /// <summary>
    /// Does nothing while the GameObject is inactive in the hierarchy, and in that case doneAction
    /// is never called. Each call starts its own coroutine and does not stop earlier ones.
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

    private IEnumerator MoveAnimation(bool showHide, float t, UnityAction doneAction) {
        // A negative t falls back to the default time. A t of 0 skips the loop, and the object
        // snaps to the end position.
        t = t >= 0 ? t : m_DefaultTransitionTime;

        // The move always starts from the stored opposite position, not from wherever the object
        // is now.
        Vector3 startPosition = showHide ? m_HidePosition : m_ShowPosition;
        Vector3 endPosition = !showHide ? m_HidePosition : m_ShowPosition;

        // This compares the full vector, unflagged axes included, using Unity's approximate
        // equality. When the object is already at the end, the callbacks still fire.
        if (endPosition != transform.localPosition) {

            float elapsed = 0.0f;
            while (elapsed < t) {
                elapsed += Time.deltaTime;
                float process = elapsed / t;
                // Maps linear progress p onto half a sine wave for ease-in-out. For p=0,
                // sin(-90°)=-1 gives 0. For p=0.5, sin(0)=0 gives 0.5. For p=1, sin(90°)=1 gives
                // 1. Mathf.Lerp clamps p, so an overshooting last frame still yields 1.
                process = Mathf.Sin(Mathf.Lerp(-90f, 90f, process) * Mathf.Deg2Rad) + 1f;
                process /= 2.0f;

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
        // doneAction runs before the show/hide event.
        if (doneAction != null) {
            doneAction();
        }

        if (showHide) {
            m_OnShow.Invoke();
        } else {
            m_OnHide.Invoke();
        }
    }
}
