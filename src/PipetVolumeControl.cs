/*
 * Lets the player set a digital pipette's volume with the mouse wheel and reports the final value
 * to a registered callback. Pressing L while hovering the pipette or its volume button locks the
 * camera, highlights the button and lock parts, enables the button's collider and zooms to a
 * ZoomInPosition child. Scrolling over the button then steps the volume within a range derived
 * from the object's name and turns the button to match. Releasing L undoes this, zooms back and,
 * once that move finishes, reports the volume.
 */
using HighlightingSystem;
using UnityEngine;
using UnityEngine.UI;

public class PipetVolumeControl : MonoBehaviour
{
    private GameObject m_VolumeControlButtonObj;                    // 엔벨브 회전
    private GameObject m_LockButtonObj;
    private Text m_VolumeText;                                      // Volume Debug 표시
    
    private Highlighter m_VolumeControlButtonHighlighter;
    private MeshCollider m_VolumeControlButtonMeshCollider;
    private Highlighter m_LockButtonHighlighter;

    private MouseOverChecker m_VolumeControlButtonMouseOverChecker;

    /// <summary>
    /// True only between an accepted L press and its release.
    /// </summary>
    private bool m_LockKeyPress;
    private bool m_MouseOver;
    /// <summary>
    /// Hover state of the volume button child, written through VolumeControlButtonMouseOverState;
    /// it gates scrolling in Update.
    /// </summary>
    private bool m_VolumeControlButtonMouseOver;

    /// <summary>
    /// Stays -1 until FindVolumeText parses the starting value from the volume text.
    /// </summary>
    private int m_CurrentVolume = -1;
    private int m_MinPipetteVolume;
    private int m_MaxPipetteVolume;

    private Transform m_ZoomInPosition;
    /// <summary>
    /// Camera location saved when zooming in and cleared once the zoom-out move completes.
    /// </summary>
    private Transform m_ZoomOutPosition;

    #region For action
    private System.Action<int> m_ActionCallback;
    #endregion


    private void OnEnable()
    {
        // On the first enable the button is not found yet, because Start runs after OnEnable, so
        // the checker is added in FindVolumeControlObject; this branch re-adds it after OnDisable
        // destroyed it.
        if (m_VolumeControlButtonObj && !m_VolumeControlButtonMouseOverChecker)
        {
            m_VolumeControlButtonMouseOverChecker = m_VolumeControlButtonObj.AddComponent<MouseOverChecker>();
            m_VolumeControlButtonMouseOverChecker.SetCallback(VolumeControlButtonMouseOverState);
        }

        string name = gameObject.name;
        
        // The name must be "Pipette" followed only by digits, e.g. Pipette1000 gives 1000;
        // anything else makes int.Parse throw.
        m_MaxPipetteVolume = int.Parse(name.Replace("Pipette", string.Empty));

        // A truncated tenth of the maximum: 1000 gives 100, 200 gives 20.
        m_MinPipetteVolume = (int)(m_MaxPipetteVolume * 0.1);
    }

    private void Start()
    {
        FindVolumeControlObject();
        FindVolumeText();
    }

    private void Update()
    {
        // Volume mode starts only when L goes down while the pointer is over the pipette or its
        // button.
        if (Input.GetKeyDown(KeyCode.L))
        {
            if (m_MouseOver || m_VolumeControlButtonMouseOver)
            {
                m_LockKeyPress = true;

                SingleSceneObject<GCameraDirector>.G.Lock();

                if (m_LockButtonHighlighter)
                {
                    m_LockButtonHighlighter.enabled = true;
                    m_LockButtonHighlighter.tween = true;
                }

                if (m_VolumeControlButtonHighlighter)
                {
                    m_VolumeControlButtonHighlighter.enabled = true;
                    m_VolumeControlButtonHighlighter.tween = true;
                    // The button's collider is enabled only for the duration of the lock and
                    // switched off again on release.
                    m_VolumeControlButtonMeshCollider.enabled = true;
                }

                if (m_ZoomInPosition)
                {
                    // Saves where the camera is aimed now so the release can return it there.
                    m_ZoomOutPosition = SingleSceneObject<GCameraDirector>.G.ShootLocation;

                    CameraZoomInOut(m_ZoomInPosition);
                }
            }
        }

        // Acts only for a press this script accepted, so releasing L elsewhere leaves the camera
        // untouched.
        if (Input.GetKeyUp(KeyCode.L) && m_LockKeyPress)
        {
            m_LockKeyPress = false;

            SingleSceneObject<GCameraDirector>.G.UnLock();

            if (m_LockButtonHighlighter)
            {
                m_LockButtonHighlighter.enabled = false;
                m_LockButtonHighlighter.tween = false;
            }

            if (m_VolumeControlButtonHighlighter)
            {
                m_VolumeControlButtonHighlighter.enabled = false;
                m_VolumeControlButtonHighlighter.tween = false;
                m_VolumeControlButtonMeshCollider.enabled = false;
            }

            if (m_ZoomOutPosition)
            {
                // The callback waits for the zoom-out move to finish; without a ZoomInPosition
                // child m_ZoomOutPosition stays null, so there is no move and no callback.
                CameraZoomInOut(m_ZoomOutPosition,
                    () =>
                    {
                        if (m_ActionCallback != null)
                            m_ActionCallback(m_CurrentVolume);

                        m_ZoomOutPosition = null;
                    });
            }
        }

        // The wheel delta is read each frame, so each frame's scroll is one call to
        // UpdateVolumeText.
        if (m_LockKeyPress && m_VolumeControlButtonMouseOver)
            UpdateVolumeText(Input.GetAxis("Mouse ScrollWheel"));
    }


    private void OnMouseEnter()
    {
        if (GCameraDirector.IsOverUIObject())
            return;

        m_MouseOver = true;
    }

    private void OnMouseOver()
    {
        if (GCameraDirector.IsOverUIObject())
            return;

        m_MouseOver = true;
    }

    private void OnMouseExit()
    {
        m_MouseOver = false;
    }

    /// <summary>
    /// Removes the hover checker from the button child; Start does not run again on re-enable, so
    /// OnEnable adds it back.
    /// </summary>
    private void OnDisable()
    {
        if (m_VolumeControlButtonMouseOverChecker)
            Destroy(m_VolumeControlButtonMouseOverChecker);
        m_VolumeControlButtonMouseOverChecker = null;
    }

    private void FindVolumeControlObject()
    {
        Transform[] transforms = gameObject.GetComponentsInChildren<Transform>();

        foreach (Transform child in transforms)
        {
            // Matching uses Contains and the loop never stops early, so when several children
            // match the last one wins; GetComponentsInChildren includes this object itself.
            if (child.name.Contains("Digital_Pipet_Button"))
            {
                m_VolumeControlButtonObj = child.gameObject;
                m_VolumeControlButtonHighlighter = child.gameObject.GetComponent<Highlighter>();

                m_VolumeControlButtonMeshCollider = child.gameObject.GetComponent<MeshCollider>();

                m_VolumeControlButtonMouseOverChecker = child.GetOrAddComponent<MouseOverChecker>();
                m_VolumeControlButtonMouseOverChecker.SetCallback(VolumeControlButtonMouseOverState);
            }

            if (child.name.Contains("Volume lock"))
            {
                m_LockButtonObj = child.gameObject;
                m_LockButtonHighlighter = child.gameObject.GetComponent<Highlighter>();
            }

            if (child.name.Contains("ZoomInPosition"))
            {
                m_ZoomInPosition = child.gameObject.transform;
            }
        }
    }

    private void FindVolumeText()
    {
        Text[] texts = gameObject.GetComponentsInChildren<Text>();

        foreach (Text text in texts)
        {
            if (text.name.Contains("Volume Text"))
            {
                m_VolumeText = text;

                string[] strResults = SplitString(text.text);

                // Only the part before the first dot is parsed: "100.00" gives 100.
                m_CurrentVolume = int.Parse(strResults[0]);

                break;
            }
        }
    }

    private string[] SplitString(string str)
    {
        string[] strs = str.Split('.');

        return strs;
    }

    private void UpdateVolumeText(float wheelValue)
    {
        // With no text found or no scroll this frame, nothing changes.
        if (m_VolumeText == null || wheelValue == 0)
            return;

        int maxValue = CalcMouseWheelValue(wheelValue);
        // The distance to the clamped target becomes the button's turn in degrees.
        int step = System.Math.Abs(maxValue - m_CurrentVolume);

        // Increase happens only below the maximum; at the maximum the value stays and the text is
        // just rewritten.
        if ((wheelValue > 0) && m_CurrentVolume >= m_MinPipetteVolume && m_CurrentVolume < m_MaxPipetteVolume)
        {
            m_CurrentVolume = maxValue;

            Vector3 euler = m_VolumeControlButtonObj.transform.localEulerAngles;
            // The button turns by the step; e.g. going from 100 to 101 turns it 1 degree.
            euler.z -= step;
            m_VolumeControlButtonObj.transform.localEulerAngles = euler;
        }

        // Decrease happens only above the minimum, turning the button the other way by adding to
        // z.
        if ((wheelValue < 0) && m_CurrentVolume > m_MinPipetteVolume)
        {
            m_CurrentVolume = maxValue;

            Vector3 euler = m_VolumeControlButtonObj.transform.localEulerAngles;
            euler.z += step;
            m_VolumeControlButtonObj.transform.localEulerAngles = euler;
        }

        // Pipettes below 1000 show two decimals, e.g. 250.00; 1000 and above show one, e.g.
        // 1000.0.
        if (m_MaxPipetteVolume < 1000)
            m_VolumeText.text = string.Format("{0}.00", m_CurrentVolume);
        else
            m_VolumeText.text = string.Format("{0}.0", m_CurrentVolume);

    }

    private void CameraZoomInOut(Transform target, UnityEngine.Events.UnityAction done = null)
    {
        // Walking stops before the camera is aimed at the target in LOOK_AT mode; done is handed
        // on to MoveToShootLocation.
        SingleSceneObject<GCameraDirector>.G.StopWalking();
        SingleSceneObject<GCameraDirector>.G.ShootLocation = target;
        SingleSceneObject<GCameraDirector>.G.SetMoveMode(MoveControlMode.LOOK_AT);
        SingleSceneObject<GCameraDirector>.G.MoveToShootLocation(done);
    }

    /// <summary>
    /// Mouse Wheel의 값에 따라서 Sensitivity의 설정 값을 결정한다
    /// </summary>
    private int CalcMouseWheelValue(float wheelValue)
    {
        int maxValue = 0;

        // The delta times ten is truncated: 0.1 gives +1, 0.2 or 0.3 gives +10, 0.4 gives +100,
        // and negatives step down alike; other values such as 0.05 or 0.5 keep the volume.
        switch ((int)(wheelValue * 10))
        {
            case 1:
                maxValue = (m_CurrentVolume + 1);
                break;
            case 2:
                maxValue = (m_CurrentVolume + 10);
                break;
            case 3:
                maxValue = (m_CurrentVolume + 10);
                break;
            case 4:
                maxValue = (m_CurrentVolume + 100);
                break;

            case -1:
                maxValue = (m_CurrentVolume - 1);
                break;
            case -2:
                maxValue = (m_CurrentVolume - 10);
                break;
            case -3:
                maxValue = (m_CurrentVolume - 10);
                break;
            case -4:
                maxValue = (m_CurrentVolume - 100);
                break;
            default:
                maxValue = m_CurrentVolume;
                break;
        }

        // Clamped to the range: a Pipette1000 at 950 scrolled by 0.4 gets 1050, cut to 1000, so
        // the button turns 50 degrees.
        if (maxValue >= m_MaxPipetteVolume)
            maxValue = m_MaxPipetteVolume;

        if (maxValue <= m_MinPipetteVolume)
            maxValue = m_MinPipetteVolume;

        return maxValue;
    }


    /// <summary>
    /// 체크 후 외부에서 마지막 값을 전달 받아 볼 수 있도록 하기위함
    /// </summary>
    /// <param name="callback"></param>
    public void SetCallback(System.Action<int> callback)
    {
        // Only one callback is kept; a later call replaces the earlier one.
        m_ActionCallback = callback;
    }

    public void VolumeControlButtonMouseOverState(bool over)
    {
        m_VolumeControlButtonMouseOver = over;
    }
}
