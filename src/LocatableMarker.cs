/*
 * Drives one world-space location marker. It shows the marker name in two text components, turns
 * its canvas toward the camera director's camera, scales the canvas with distance and spins the
 * marker image. Options are plain fields, set mostly through properties by
 * LocatableProvider.ApplyMarkerOption, and Update reads them each frame. Clicks are forwarded
 * upward by message name to components on this object or its ancestors.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LocatableMarker : MonoBehaviour
{
    [Header("[콤포넌트 연결]")]

    public Text m_TextDimension = null;
    public Text m_Text = null;
    public GraphicRaycaster m_RayCaster = null;

    public Transform m_TargetCanvas = null;
    public Image m_MarkerImage = null;

    public Material m_GUIShaderMaterial = null;
    /// <summary>
    /// These graphics get m_GUIShaderMaterial while the GUI shader option is on and a null material
    /// when it is set off.
    /// </summary>
    public Graphic[] m_GUIComponents;

    [Header("[설정정보]")]

    public string m_MarkerName;
    public bool m_LookAtCamera = false;
    public bool m_DistanceScaling = false;
    public bool m_UseGUIShader = false;

    public bool m_EnableClick = false;

    public bool m_UseMarkerRotation = false;
    /// <summary>
    /// Revolutions per second: 0.5 turns the image 180 degrees each second.
    /// </summary>
    [Range(0.0f, 1.0f)] public float m_MarkerYRotationSpeed;

    public bool m_Activated = false;

    [Header("[Distance Scaling 설정]")]

    public float m_MinimumDistance = 0.5f;
    public float m_MaximumDistance = 5.0f;

    public float m_MinimumDistanceScale = 0.001f;
    public float m_MaximumDistanceScale = 0.0025f;

    private void Start()
    {
        // Sets materials only when the option is on; when it is off, the graphics keep whatever
        // material they already have.
        if (m_UseGUIShader && m_GUIComponents.Length > 0)
        {
            foreach (var graphic in m_GUIComponents)
            {
                graphic.material = m_UseGUIShader ? m_GUIShaderMaterial : null;
            }
        }

        m_TextDimension.text = m_MarkerName;
        m_Text.text = m_MarkerName;
        m_TextDimension.gameObject.SetActive(!string.IsNullOrEmpty(m_MarkerName));
    }

    private void Update()
    {
        if (m_LookAtCamera && m_TargetCanvas)
        {
            // LookAt points the canvas's forward axis at the camera, and the 180 degree turn shows
            // the canvas's front face instead of its back.
            m_TargetCanvas.LookAt(GCameraDirector.G.m_TargetCamera);
            m_TargetCanvas.Rotate(new Vector3(0, 180, 0));
        }
        else
        {
            m_TargetCanvas.localEulerAngles = Vector3.zero;
        }

        if (m_DistanceScaling)
        {
            var dist = (transform.position - GCameraDirector.G.m_TargetCamera.position).magnitude;
            // With the defaults 0.5 to 5, a distance of 2.75 gives t = 0.5 and a scale of 0.00175.
            float t = (dist - m_MinimumDistance) / (m_MaximumDistance - m_MinimumDistance);
            t = Mathf.Clamp01(t);
            m_TargetCanvas.localScale = Vector3.Lerp(Vector3.one * m_MinimumDistanceScale, Vector3.one * m_MaximumDistanceScale, t);
        }
        else
        {
            m_TargetCanvas.localScale = Vector3.one * m_MinimumDistanceScale;
        }

        // Activated markers spin even when rotation is off; a zero speed snaps the image back to
        // no rotation.
        if (m_UseMarkerRotation || m_Activated)
        {
            if (m_MarkerYRotationSpeed != 0.0f)
            {
                var eulerAngles = m_MarkerImage.transform.localEulerAngles;
                eulerAngles.y += Time.deltaTime * m_MarkerYRotationSpeed * 360;
                m_MarkerImage.transform.localEulerAngles = eulerAngles;
            }
            else
            {
                m_MarkerImage.transform.localEulerAngles = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Runs in the editor when inspector values change, so material and text follow the fields
    /// without entering play mode.
    /// </summary>
    private void OnValidate()
    {
        foreach (var graphic in m_GUIComponents)
        {
            graphic.material = m_UseGUIShader ? m_GUIShaderMaterial : null;
        }

        m_TextDimension.text = m_MarkerName;
        m_Text.text = m_MarkerName;
        m_TextDimension.gameObject.SetActive(!string.IsNullOrEmpty(m_MarkerName));
    }

    public bool LookAtCamera { get { return m_LookAtCamera; } set { m_LookAtCamera = value; } }
    public bool DistanceScaling { get { return m_DistanceScaling; } set { m_DistanceScaling = value; } }

    public string MarkerName
    {
        get { return m_MarkerName; }
        // Skips work when the name is unchanged; otherwise both texts and the visibility of the
        // dimension text follow the new name.
        set {
            if (m_MarkerName == value)
                return;

            m_MarkerName = value;
            m_TextDimension.text = value;
            m_Text.text = value;
            m_TextDimension.gameObject.SetActive(!string.IsNullOrEmpty(value));
        }
    }

    public bool UseGUIShader
    {
        get { return m_UseGUIShader; }
        set
        {
            if (m_UseGUIShader == value)
                return;

            m_UseGUIShader = value;
            foreach (var graphic in m_GUIComponents)
            {
                graphic.material = m_UseGUIShader ? m_GUIShaderMaterial : null;
            }
        }
    }

    public bool UseMarkerRotation { get { return m_UseMarkerRotation; } set { m_UseMarkerRotation = value; } }

    public bool EnableClick
    {
        get { return m_EnableClick; }
        set
        {
            if (m_EnableClick == value)
                return;
            // Toggling the raycaster turns UI hit detection on this marker's canvas on or off.
            m_EnableClick = value;
            if (m_RayCaster)
                m_RayCaster.enabled = value;
        }
    }

    // Activated
    public bool MarkerActivated { get { return m_Activated; } set {  m_Activated = value; } }


    /// <summary>
    /// SendMessageUpwards calls MarkerClicked on this object and each ancestor; the owning
    /// LocatableProvider is a parent and turns the camera toward itself.
    /// </summary>
    public void OnClicked()
    {
        SendMessageUpwards("MarkerClicked");
    }

    /// <summary>
    /// Reaches LocatableProvider.MarkerPanelClicked the same way, which moves the camera to the
    /// location.
    /// </summary>
    public void OnClickedPanel()
    {
        SendMessageUpwards("MarkerPanelClicked");
    }
}
