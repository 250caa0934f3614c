/*
 * Connects a UI area to a CameraDirector. While the pointer is over this element, its Update feeds
 * mouse input to the director, and enabling the element snaps the director's camera to a preset
 * rotation and translation.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public partial class CameraDirectorBroker : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Vector3 m_InitalRotation, m_InitalTranlation;
    /// <summary>
    /// 조정하고 싶은 디렉터
    /// </summary>
    public CameraDirector m_TargetCameraDirector;

    /// <summary>
    /// 부모 뷰
    /// </summary>
    public bool m_Brother;

    /// <summary>
    /// Set by pointer enter and exit, so mouse movement outside the element leaves the camera
    /// alone.
    /// </summary>
    private bool m_ActiveUpdate;

    public void OnPointerEnter(PointerEventData eventData)
    {
        m_ActiveUpdate = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        m_ActiveUpdate = false;
    }

    void OnEnable()
    {
        if (!m_TargetCameraDirector)
        {
            return;
        }
        m_TargetCameraDirector.m_RotationAngle = m_InitalRotation;
        m_TargetCameraDirector.m_Translation = m_InitalTranlation;
        // Snaps without smoothing, so the view starts at the preset instead of sliding to it.
        m_TargetCameraDirector.UpdateDirect();

        // When m_Brother is set, the director's object is shown and hidden along with this one.
        if (m_Brother)
        {
            m_TargetCameraDirector.gameObject.SetActive(true);
        }
    }

    void OnDisable()
    {
        if (!m_TargetCameraDirector)
        {
            return;
        }

        if (m_Brother)
        {
            m_TargetCameraDirector.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (!m_TargetCameraDirector || !m_ActiveUpdate)
        {
            return;
        }
        m_TargetCameraDirector.UpdateTransform();
    }
}
