/*
 * Captures the linked RectTransform's local position and its own local position when validated in
 * the editor. Update only checks its preconditions and moves nothing.
 */
using UnityEngine;

public partial class PanelFollower : MonoBehaviour {
    Vector3 m_Initial, m_InitialTarget;
    public RectTransform m_LinkedTransform;

    public bool m_FollowX;
    public bool m_FollowY;

    void Start() {
    }

    void Update() {
        if (!m_LinkedTransform)
            return;

        if (!m_FollowX && !m_FollowY)
            return;
    }

    private void OnValidate() {
        if (!m_LinkedTransform)
            return;

        // Runs only when m_LinkedTransform is assigned.
        m_InitialTarget = m_LinkedTransform.localPosition;
        m_Initial = transform.localPosition;
    }
}
