/*
 * Plays a prop transition by hiding through the given PanelShowHider and, once that completes,
 * showing it again. done is called after the show finishes.
 */
using UnityEngine;
using UnityEngine.Events;

/// 소품의 보이고 사라지는 연출.

public class PropsActionShowHider : MonoBehaviour {
    public PanelShowHider m_ShowHider;

    [Range(0f, 5f)]
    public float m_TransitionTime = 2f;

    public void DoAction(string commandTarget, UnityAction done) {
        m_ShowHider.StartHide(m_TransitionTime, () => {
            m_ShowHider.StartShow(m_TransitionTime, () => {
                if (done != null) {
                    done();
                }
            });
        });
    }
}
