/*
 * Shows or hides the worn safety equipment piece that matches the item picked in the detail view,
 * and points the camera at the safety equipment cabinet. Start caches highlighters from the
 * cabinet copies and then calls Init, which closes both doors and resets every worn piece and
 * highlight. Each show or hide request runs the ShowHide coroutine. It polls the FindManager's
 * detail view name once per frame and applies the request to the matching piece until four matches
 * have been seen, then waits and calls back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// 안전보호구 Object Hide/Show 관련 Script
public class SafetyEquipmentShowHider : MonoBehaviour
{
    /// <summary>
    /// Seconds waited after the polling loop ends and before the callback runs; the overloads that
    /// take no time use this value.
    /// </summary>
    public float m_DefaultTransitionTime = 0.5f;

    /// <summary>
    /// Optional object switched along with the request; a null reference is skipped.
    /// </summary>
    public GameObject m_ShowObject;
    
    /// <summary>
    /// Worn copies that ShowHide switches on or off; Init starts all four inactive.
    /// </summary>
    public GameObject m_LaboratorySuit;
    public GameObject m_Goggle;
    public GameObject m_Globe;
    public GameObject m_Mask;

    /// <summary>
    /// Copies kept in the cabinet; Start reads a Highlighter from each one, so each must carry that
    /// component.
    /// </summary>
    public GameObject m_LaboratorySuit_OnSafeBox;
    public GameObject m_Goggle_OnSafeBox;
    public GameObject m_Globe_OnSafeBox;
    public GameObject m_Mask_OnSafeBox;

    public DoorOpenCloser m_Door1Closer;
    public DoorOpenCloser m_Door2Closer;

    // Error Msg Box
    public GameObject m_MessagePanel;
    public GameObject m_MessageText;
    /// <summary>
    /// Looked up on this same GameObject only when an unrecognized name is met.
    /// </summary>
    private MessageBoxShowHider script;

    /// <summary>
    /// Set at the start of every ShowHide run and cleared on the first unrecognized name, so the
    /// error box appears at most once per run.
    /// </summary>
    private bool m_ErrorCheck = false;

    // highlighter
    private HighlightingSystem.Highlighter h_LaboratorySuit;
    private HighlightingSystem.Highlighter h_Goggle;
    private HighlightingSystem.Highlighter h_Globe;
    private HighlightingSystem.Highlighter h_Mask;

    public void Start()
    {
        h_LaboratorySuit = m_LaboratorySuit_OnSafeBox.GetComponent<HighlightingSystem.Highlighter>();
        h_Goggle = m_Goggle_OnSafeBox.GetComponent<HighlightingSystem.Highlighter>();
        h_Globe = m_Globe_OnSafeBox.GetComponent<HighlightingSystem.Highlighter>();
        h_Mask = m_Mask_OnSafeBox.GetComponent<HighlightingSystem.Highlighter>();

        // Init uses the highlighters fetched above, so it must run after them.
        Init();
    }

    /// <summary>
    /// DoMove and StartMove also call this before moving the camera, so those calls reset the
    /// equipment and close the doors too.
    /// </summary>
    public void Init()
    {
        m_Door1Closer.StartDoorClose();
        m_Door2Closer.StartDoorClose();

        m_Goggle.SetActive(false);
        h_Goggle.enabled = false;

        m_LaboratorySuit.SetActive(false);
        h_LaboratorySuit.enabled = false;

        m_Mask.SetActive(false);
        h_Mask.enabled = false;

        m_Globe.SetActive(false);
        h_Globe.enabled = false;
    }

    public void Show()
    {
        StartShowHide(true);
    }

    public void Hide()
    {
        StartShowHide(false);
    }

    public void DoMove()
    {
        Init();
        StartDoMove(true);
    }

    /// <summary>
    /// Runs the timed overload with the default time and no callback.
    /// </summary>
    public void StartDoMove(bool showHide)
    {
        StartDoMove(m_DefaultTransitionTime, null);
    }

    public void StartMove(float t, UnityAction doneAction)
    {
        Init();
        StartDoMove(t, doneAction);
    }

    /// <summary>
    /// Returns silently, without calling doneAction, when there is no "SafetyEquipment" locatable
    /// or no camera director. Otherwise doneAction runs in this same call, right after the move is
    /// requested, not when the camera arrives.
    /// </summary>
    public void StartDoMove(float t, UnityAction doneAction)
    {
        Transform target;

        target = SingleSceneObject<GLocatableManager>.G.FindAllLocatable("SafetyEquipment");

        if (target == null)
            return;

        GCameraDirector cameraDirector;
        cameraDirector = SingleSceneObject<GCameraDirector>.G;
        if (!cameraDirector)
            return;

        cameraDirector.ShootLocation = target;

        cameraDirector.SetMoveMode(MoveControlMode.LOOK_AT);

        // A move starts only when the camera is not walking; the shoot location is set either way.
        if (cameraDirector.ShootLocation && !cameraDirector.IsWalking)
            cameraDirector.MoveToShootLocation(null);

        if (doneAction != null)
            doneAction();
    }

    public void StartShow(float t, UnityAction doneAction)
    {
        StartShowHide(true, t, doneAction);
    }

    public void StartHide(float t, UnityAction doneAction)
    {
        StartShowHide(false, t, doneAction);
    }

    public void StartShowHide(bool showHide)
    {
        StartShowHide(showHide, m_DefaultTransitionTime, null);
    }

    public void StartShowHide(bool showHide, float t, UnityAction doneAction)
    {
        StartCoroutine(ShowHide(showHide, t, doneAction));
    }

    

    IEnumerator ShowHide(bool showHide, float t, UnityAction doneAction)
    {
        int count = 0;

        m_ErrorCheck = true;

        if (m_ShowObject != null)
        {
            m_ShowObject.SetActive(showHide);
        }
        // count rises once for each frame whose name matches one of the four items, so the same
        // item picked on four frames also ends the loop. Frames with a null, empty or unknown name
        // do not count.
        while (count < 4)
        {
            // All highlights are cleared every frame, so only the item matched in the current
            // frame stays highlighted.
            h_LaboratorySuit.enabled = false;
            h_Goggle.enabled = false;
            h_Globe.enabled = false;
            h_Mask.enabled = false;

            switch (SingleSceneObject<FindManager>.G.GetDetailViewName())
            {
                case "Goggle":
                    m_Goggle.SetActive(showHide);
                    h_Goggle.enabled = showHide;
                    count++;
                    break;

                case "Laboratory Suit":
                    m_LaboratorySuit.SetActive(showHide);
                    h_LaboratorySuit.enabled = showHide;
                    count++;
                    break;

                case "Mask":
                    m_Mask.SetActive(showHide);
                    h_Mask.enabled = showHide;
                    count++; 
                    break;

                case "Globes":
                    m_Globe.SetActive(showHide);
                    h_Globe.enabled = showHide;
                    count++;
                    break;

                case null:
                case "":
                    break;

                default:
                    if (m_ErrorCheck == true)
                    {
                        script = this.gameObject.GetComponent<MessageBoxShowHider>();
                        script.Init("안전보호구함의 안전보호구를 잘못 선택하셨습니다.", 3.0f);
                        script.Show();
                    }
                    m_ErrorCheck = false;
                    break;
            }
            yield return null;
        }

        // Doors close only on a hide; a show leaves them as they are.
        if (showHide == false){
            m_Door1Closer.StartDoorClose();
            m_Door2Closer.StartDoorClose();
        }

        // The wait starts only after the fourth match, so the callback is delayed by the polling
        // time plus t.
        yield return new WaitForSeconds(t);

        if (doneAction != null)
            doneAction();
    }

    /// <summary>
    /// Fills the text, shows the panel for t seconds, then clears the text and hides the panel; it
    /// has an effect only when started as a coroutine.
    /// </summary>
    IEnumerator ShowMessage(string m_Msg, float t)
    {
        m_MessageText.GetComponent<Text>().text = m_Msg;

        m_MessagePanel.SetActive(true);

        yield return new WaitForSeconds(t);

        m_MessageText.GetComponent<Text>().text = string.Empty;

        m_MessagePanel.SetActive(false);
    }
}
