using UnityEngine;

/// <summary>
/// Class : CameraViewControl
/// <para> 카메라 FieldOfView 보정 스크립트 </para> 
/// </summary>
public class CameraViewControl : MonoBehaviour {

    /// <summary>
    /// bool : m_ControlFOV
    /// <para> FOV 보정기능 활성화 여부 </para> 
    /// </summary>
    public bool m_ControlFOV;
    /// <summary>
    /// Camera : m_Camera
    /// <para> 보정될 카메라 </para> 
    /// </summary>
    private Camera m_Camera;
    /// <summary>
    /// float : m_KnownRatio
    /// <para> 참조 화면비율 </para> 
    /// </summary>
    private float m_KnownRatio;
    /// <summary>
    /// method : Start
    /// <para> Start </para> 
    /// </summary>
    void Start () {
        m_Camera = GetComponent<Camera>();
        if (!m_Camera)
        {
            return;
        }
    }

    /// <summary>
    /// method : Update
    /// <para> Update </para> 
    /// </summary>
    void Update()
    {
        if (!m_Camera || m_ControlFOV == false)
        {
            return;
        }

        // Width over height, e.g. 1920×1080 gives 1.778.
        float t_CurrentRatio = (float)Screen.width / (float)Screen.height;
        //화면 비율이 변경되었으면
        if (m_KnownRatio != t_CurrentRatio)
        {
            m_KnownRatio = t_CurrentRatio;
            // Moves 80% of the way from 60° toward 106.666664/ratio. 16:9 gives exactly 60°, and
            // 4:3 gives 80−4=76°. m_KnownRatio starts at 0, so the first Update always applies
            // this.
            m_Camera.fieldOfView = (106.666664f / t_CurrentRatio) - ((106.666664f / t_CurrentRatio) - 60) * 0.2f;
        }
    }
}
