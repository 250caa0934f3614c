/*
 * Moves a checklist panel between two recorded local positions, shows or hides its content and
 * marks or ticks checklist items. The public show and hide entry points all lead into one
 * coroutine. It switches m_ShowObject on or off, closes both doors when hiding, waits the
 * transition time and then runs an optional callback. SetChecklist writes ViewStatus.Check into a
 * fixed slot of the scene FindManager's m_Checklist, picked by item name. SetAllCheck turns the
 * checklist toggles on one by one, spread over a given time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// UI <Hide / Show> Animation
/// </summary>
public partial class SafeBoxChecklistShowHider : MonoBehaviour
{
    /// <summary>
    /// Set only by the two Update context commands; until they run, both stay at Vector3.zero, so
    /// the move commands would put the panel at its parent's origin.
    /// </summary>
    Vector3 m_ShowPosition, m_HidePosition;
    public DoorOpenCloser m_Door1Closer;
    public DoorOpenCloser m_Door2Closer;
    public GameObject m_ShowObject;
    /// <summary>
    /// Walked in order by AllCheck; every entry whose name does not start with "Check" must carry a
    /// Toggle.
    /// </summary>
    public GameObject[] m_ChecklistObject;

    public UnityEvent m_OnShow;
    public UnityEvent m_OnHide;

    /// <summary>
    /// Seconds waited before the callback when a caller gives no time, as in ShowAnimation,
    /// HideAnimation and the one-argument StartShowHide.
    /// </summary>
    public float m_DefaultTransitionTime = 0.5f;

    [ContextMenu("Show 위치 지정")]
    public void UpdateShowPostion()
    {
        m_ShowPosition = this.transform.localPosition;
    }

    [ContextMenu("Hide 위치 지정")]
    public void UpdateHidePostion()
    {
        m_HidePosition = this.transform.localPosition;
    }

    [ContextMenu("Show 위치로 이동")]
    public void PositionToShow()
    {
        this.transform.localPosition = m_ShowPosition;
    }

    [ContextMenu("Hide 위치로 이동")]
    public void PositionToHide()
    {
        this.transform.localPosition = m_HidePosition;
    }

    [ContextMenu("Show 애니메이션")]
    public void ShowAnimation()
    {
        StartShowHide(true);
    }

    [ContextMenu("Hide 애니메이션")]
    public void HideAnimation()
    {
        StartShowHide(false);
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

    /// <summary>
    /// Each call starts its own coroutine, so overlapping calls run side by side rather than
    /// replacing one another.
    /// </summary>
    public void StartShowHide(bool showHide, float t, UnityAction doneAction)
    {
        StartCoroutine(ShowHide(showHide, t, doneAction));
    }

    /// <summary>
    /// Each known name sets one fixed slot, for example "Goggle" sets slot 7; the "Check Error"
    /// names take slots 1, 3, 6 and 9; any other name changes nothing.
    /// </summary>
    public void SetChecklist(string m_Name)
    {
        switch (m_Name)
        {
            //공기호흡기
            case "Breather":
                SingleSceneObject<FindManager>.G.m_Checklist[0] = ViewStatus.Check;
                break;

            case "Check Error1":
                SingleSceneObject<FindManager>.G.m_Checklist[1] = ViewStatus.Check;
                break;

            //소방담요
            case "Fire Blenket":
                SingleSceneObject<FindManager>.G.m_Checklist[2] = ViewStatus.Check;
                break;

            case "Check Error2":
                SingleSceneObject<FindManager>.G.m_Checklist[3] = ViewStatus.Check;
                break;

            //구급상자
            case "First-aid Kit":
                SingleSceneObject<FindManager>.G.m_Checklist[4] = ViewStatus.Check;
                break;

            //방독면(마스크)
            case "GasMask":
                SingleSceneObject<FindManager>.G.m_Checklist[5] = ViewStatus.Check;
                break;

            case "Check Error3":
                SingleSceneObject<FindManager>.G.m_Checklist[6] = ViewStatus.Check;
                break;

            //보안경(고글)
            case "Goggle":
                SingleSceneObject<FindManager>.G.m_Checklist[7] = ViewStatus.Check;
                break;

            //실험복
            case "Laboratory Suit":
                SingleSceneObject<FindManager>.G.m_Checklist[8] = ViewStatus.Check;
                break;

            case "Check Error4":
                SingleSceneObject<FindManager>.G.m_Checklist[9] = ViewStatus.Check;
                break;

            //마스크
            case "Mask":
                SingleSceneObject<FindManager>.G.m_Checklist[10] = ViewStatus.Check;
                break;

            //보호장갑
            case "Globes":
                SingleSceneObject<FindManager>.G.m_Checklist[11] = ViewStatus.Check;
                break;
        }
    }

    public void SetAllCheck(float t, UnityEngine.Events.UnityAction doneAction)
    {
        StartCoroutine(AllCheck(true, t, doneAction));
    }

    /// <summary>
    /// Example: 4 objects with t = 2 wait 0.5 s after each object, 2 s in all, then another 2 s
    /// before the callback. Skipped "Check" objects still take their share of the wait.
    /// </summary>
    IEnumerator AllCheck(bool showHide, float t, UnityEngine.Events.UnityAction doneAction)
    {
        for (int i = 0; i < m_ChecklistObject.Length; i++)
        {
            //에러 체크가 아닐시에만 체크여부
            if (!m_ChecklistObject[i].name.StartsWith("Check"))
            {
                m_ChecklistObject[i].GetComponent<Toggle>().isOn = showHide;
            }
            yield return new WaitForSeconds(t / m_ChecklistObject.Length);
        }
        yield return new WaitForSeconds(t);
        if (doneAction != null) doneAction();
    }

    /// <summary>
    /// The object is switched at once and nothing moves; the wait only delays the callback.
    /// </summary>
    IEnumerator ShowHide(bool showHide, float t, UnityEngine.Events.UnityAction doneAction)
    {
        //캔버스 활성화
        m_ShowObject.SetActive(showHide);

        //Show OFF시 문 닫기
        if (!showHide)
        {
            // The doors close only on the hide path; showing leaves them as they are.
            m_Door1Closer.StartDoorClose();
            m_Door2Closer.StartDoorClose();
        }

        yield return new WaitForSeconds(t);
        if (doneAction != null) doneAction();
    }

}
