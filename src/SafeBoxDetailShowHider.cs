/*
 * Opens a detail view for the item currently selected in the scene FindManager. ShowHide switches
 * on the item's detail name to set the title, activate only that item's panel, load its video clip
 * from Resources and mark its checklist slot. It then scrolls the panel from top to bottom and
 * waits for the video to finish before calling back. StartMoveToCam reparents the selected object
 * under the main camera and swings it along an arc to a per-item spot. StartMoveToOrgPosition
 * reparents it back and swings it to its stored home in SafeboxObjectLocationControl, then starts
 * the hide if the view was shown. m_BeforeParent is set only by the first move, so it must run
 * before the return.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Video;
using HighlightingSystem;

/// <summary>
/// UI <Hide / Show> Animation
/// </summary>
public partial class SafeBoxDetailShowHider : MonoBehaviour
{
    /// <summary>
    /// Kept between calls; a detail name that matches no case reuses the previous target.
    /// </summary>
    Vector3 targetPos;
    public GameObject m_ShowObject;
    public GameObject m_TitleTextObject;

    public GameObject m_ScrollView;

    //Panel
    public GameObject m_Breather_Panel;
    public GameObject m_FireBlenket_Panel;
    public GameObject m_FirstaidKit_Panel;
    public GameObject m_GasMask_Panel;
    public GameObject m_Goggle_Panel;
    public GameObject m_LaboratorySuit_Panel;
    public GameObject m_Mask_Panel;
    public GameObject m_Globe_Panel;

    public GameObject m_VodeoPlay;
    private VideoClip clip;
    private VideoPlayer Player;
    /// <summary>
    /// Cleared before each show or hide and set by CheckOver when the player reaches its loop
    /// point; ShowHide polls it to know the video has ended.
    /// </summary>
    bool m_isEnd;

    private Scrollbar sb;

    public float m_DefaultTransitionTime = 0.5f;

    [Range(0.00001f, 1f)]
    public float m_ScrollTime = 0.0004f;

    private float m_LaboratoryScaleFactor;

    private GameObject m_Object;
    private GameObject m_BeforeParent;
    private GameObject m_MainCamera;
    /// <summary>
    /// Direction of the last StartShowHide call; MoveTo reads it after the return trip to decide
    /// whether to start the hide.
    /// </summary>
    private bool m_Show;

    void Start()
    {
        // Both lookups use exact scene names, so objects named "Laboratory" and "Main Camera" must
        // exist when Start runs.
        m_LaboratoryScaleFactor = GameObject.Find("Laboratory").gameObject.transform.localScale.x;
        m_MainCamera = GameObject.Find("Main Camera").gameObject;
    }

    public void Show()
    {
        StartShowHide(true); 
    }

    /// <summary>
    /// Hides at once without a coroutine or wait. It turns off the highlight only when a selection
    /// exists, and it also hooks CheckOver on the player.
    /// </summary>
    public void Hide()
    {
        m_isEnd = false;
        Player = m_VodeoPlay.GetComponent<VideoPlayer>();
        Player.loopPointReached += CheckOver;
        
        if (SingleSceneObject<FindManager>.G.GetSelectGameObject() != null)
        {
            Highlighter h = SingleSceneObject<FindManager>.G.GetSelectGameObject().GetComponent<Highlighter>();
            if (h)
            {
                h.enabled = false;
            }
            else
            {
                Debug.LogWarning("Highlight object를 찾을 수 없습니다.");
            }
        }

        m_ShowObject.SetActive(false);
    }

    public void StartShow(float t, UnityAction doneAction)
    {
        StartShowHide(true, t, doneAction);
    }

    public void StartHide(float t, UnityAction doneAction)
    {
        StartShowHide(false, m_DefaultTransitionTime, doneAction);
    }

    public void StartShowHide(bool showHide)
    {
        StartShowHide(showHide, m_DefaultTransitionTime, null);
    }

    /// <summary>
    /// m_Show is stored before the coroutine starts, so it reflects this request even while earlier
    /// coroutines are still running.
    /// </summary>
    public void StartShowHide(bool showHide, float t, UnityAction doneAction)
    {
        m_Show = showHide;
        StartCoroutine(ShowHide(showHide, t, doneAction));
    }

    IEnumerator ShowHide(bool showHide, float t, UnityEngine.Events.UnityAction doneAction)
    {
        //Highlight active
        m_isEnd = false;

        Player = m_VodeoPlay.GetComponent<VideoPlayer>();
        Player.loopPointReached += CheckOver;

        // The selection result is used directly here, so an object must be selected before any
        // show or hide goes through this path.
        Highlighter h = SingleSceneObject<FindManager>.G.GetSelectGameObject().GetComponent<Highlighter>();
        if (h)
        {
            h.enabled = showHide;
        }
        else
        {
            Debug.LogWarning("Highlight object를 찾을 수 없습니다.");
        }

        // First Scrollbar under the scroll view; one must exist, since sb is read after the
        // switch.
        sb = m_ScrollView.GetComponentInChildren<Scrollbar>();

        // A name with no case leaves the panels, title and clip as they were, but the scrolling
        // and waiting below still run.
        switch (SingleSceneObject<FindManager>.G.GetDetailViewName())
        {
            //공기호흡기
            case "Breather":
                m_TitleTextObject.GetComponent<Text>().text = "공기호흡기";

                m_Breather_Panel.SetActive(true);
                m_FireBlenket_Panel.SetActive(false);
                m_FirstaidKit_Panel.SetActive(false);
                m_GasMask_Panel.SetActive(false);
                m_Goggle_Panel.SetActive(false);
                m_LaboratorySuit_Panel.SetActive(false);
                m_Mask_Panel.SetActive(false);
                m_Globe_Panel.SetActive(false);

                clip = (VideoClip)Resources.Load("Video/간이 산소호흡기");
                Player.clip = clip;

                SingleSceneObject<FindManager>.G.m_Checklist[0] = ViewStatus.Check;
                break;

            //소방담요(소방포)
            case "Fire Blenket":
                m_TitleTextObject.GetComponent<Text>().text = "소방담요(소방포)";

                m_Breather_Panel.SetActive(false);
                m_FireBlenket_Panel.SetActive(true);
                m_FirstaidKit_Panel.SetActive(false);
                m_GasMask_Panel.SetActive(false);
                m_Goggle_Panel.SetActive(false);
                m_LaboratorySuit_Panel.SetActive(false);
                m_Mask_Panel.SetActive(false);
                m_Globe_Panel.SetActive(false);

                clip = (VideoClip)Resources.Load("Video/소방담요");
                Player.clip = clip;

                SingleSceneObject<FindManager>.G.m_Checklist[2] = ViewStatus.Check;
                break;

            //구급상자
            case "First-aid Kit":
                m_TitleTextObject.GetComponent<Text>().text = "구급상자";

                m_Breather_Panel.SetActive(false);
                m_FireBlenket_Panel.SetActive(false);
                m_FirstaidKit_Panel.SetActive(true);
                m_GasMask_Panel.SetActive(false);
                m_Goggle_Panel.SetActive(false);
                m_LaboratorySuit_Panel.SetActive(false);
                m_Mask_Panel.SetActive(false);
                m_Globe_Panel.SetActive(false);

                clip = (VideoClip)Resources.Load("Video/구급상자");
                Player.clip = clip;

                SingleSceneObject<FindManager>.G.m_Checklist[4] = ViewStatus.Check;
                break;

            //방독면(Gas mask)
            case "GasMask":
                m_TitleTextObject.GetComponent<Text>().text = "방독면(Gas mask)";

                m_Breather_Panel.SetActive(false);
                m_FireBlenket_Panel.SetActive(false);
                m_FirstaidKit_Panel.SetActive(false);
                m_GasMask_Panel.SetActive(true);
                m_Goggle_Panel.SetActive(false);
                m_LaboratorySuit_Panel.SetActive(false);
                m_Mask_Panel.SetActive(false);
                m_Globe_Panel.SetActive(false);

                SingleSceneObject<FindManager>.G.m_Checklist[5] = ViewStatus.Check;

                clip = (VideoClip)Resources.Load("Video/마스크");
                Player.clip = clip;
                break;

            //보안경 (고글)
            case "Goggle":
                m_TitleTextObject.GetComponent<Text>().text = "보안경(고글)";

                m_Breather_Panel.SetActive(false);
                m_FireBlenket_Panel.SetActive(false);
                m_FirstaidKit_Panel.SetActive(false);
                m_GasMask_Panel.SetActive(false);
                m_Goggle_Panel.SetActive(true);
                m_LaboratorySuit_Panel.SetActive(false);
                m_Mask_Panel.SetActive(false);
                m_Globe_Panel.SetActive(false);

                clip = (VideoClip)Resources.Load("Video/보안경");
                Player.clip = clip;

                SingleSceneObject<FindManager>.G.m_Checklist[7] = ViewStatus.Check;
                break;

            //실험복
            case "Laboratory Suit":
                m_TitleTextObject.GetComponent<Text>().text = "실험복";

                m_Breather_Panel.SetActive(false);
                m_FireBlenket_Panel.SetActive(false);
                m_FirstaidKit_Panel.SetActive(false);
                m_GasMask_Panel.SetActive(false);
                m_Goggle_Panel.SetActive(false);
                m_LaboratorySuit_Panel.SetActive(true);
                m_Mask_Panel.SetActive(false);
                m_Globe_Panel.SetActive(false);

                SingleSceneObject<FindManager>.G.m_Checklist[8] = ViewStatus.Check;

                clip = (VideoClip)Resources.Load("Video/실험복");
                Player.clip = clip;
                break;

            //마스크
            case "Mask":
                m_TitleTextObject.GetComponent<Text>().text = "마스크";

                m_Breather_Panel.SetActive(false);
                m_FireBlenket_Panel.SetActive(false);
                m_FirstaidKit_Panel.SetActive(false);
                m_GasMask_Panel.SetActive(false);
                m_Goggle_Panel.SetActive(false);
                m_LaboratorySuit_Panel.SetActive(false);
                m_Mask_Panel.SetActive(true);
                m_Globe_Panel.SetActive(false);

                SingleSceneObject<FindManager>.G.m_Checklist[10] = ViewStatus.Check;

                clip = (VideoClip)Resources.Load("Video/마스크");
                Player.clip = clip;
                break;

            //보호장갑
            case "Globes":
                m_TitleTextObject.GetComponent<Text>().text = "보호장갑";

                m_Breather_Panel.SetActive(false);
                m_FireBlenket_Panel.SetActive(false);
                m_FirstaidKit_Panel.SetActive(false);
                m_GasMask_Panel.SetActive(false);
                m_Goggle_Panel.SetActive(false);
                m_LaboratorySuit_Panel.SetActive(false);
                m_Mask_Panel.SetActive(false);
                m_Globe_Panel.SetActive(true);

                SingleSceneObject<FindManager>.G.m_Checklist[11] = ViewStatus.Check;

                clip = (VideoClip)Resources.Load("Video/보호장갑");
                Player.clip = clip;
                break;
        }

        //스크롤 초기화
        if (sb.value == 0) { sb.value = 1; }

        // Switched after the panel and clip are chosen, so the view appears with the right
        // content.
        m_ShowObject.SetActive(showHide);

        //스크롤 동작.
        while (sb.value > 0 && sb.gameObject.activeInHierarchy)
        {
            sb.value -= m_ScrollTime;
            yield return null;
        }

        //재생 끝날대 까지 대기
        while (!m_isEnd && m_ShowObject.gameObject.activeInHierarchy) { yield return null; }

        yield return new WaitForSeconds(t);

        if (doneAction != null)
            doneAction();
    }

    /// <summary>
    /// Handler for loopPointReached; its only effect is to release the wait in ShowHide.
    /// </summary>
    void CheckOver(VideoPlayer vp)
    {
        m_isEnd = true;
    }

    public void StartObjectMoveToCam()
    {
        StartMoveToCam(m_DefaultTransitionTime, null);
    }
    /// <summary>
    /// After reparenting, the object's local position is its current place in camera space, and
    /// targetPos is also in camera space, so the arc runs relative to the camera.
    /// </summary>
    public void StartMoveToCam(float t, UnityEngine.Events.UnityAction doneAction)
    {
        m_Object = SingleSceneObject<FindManager>.G.GetSelectGameObject();
        m_BeforeParent = m_Object.transform.parent.gameObject;
        m_Object.transform.parent = m_MainCamera.transform;
        Vector3 pos = m_Object.transform.localPosition;

        switch (SingleSceneObject<FindManager>.G.GetDetailViewName())
        {
            case "Breather":
                targetPos = new Vector3(-3.5f, -1f, 6.5f);
                break;
            case "Fire Blenket":
                targetPos = new Vector3(-2f, -8.5f, 6.5f);
                break;
            case "First-aid Kit":
            // These three items share one target in front of the camera.
            case "GasMask":
            case "Laboratory Suit":
                targetPos = new Vector3(-3f, 0f, 6f);
                break;
            case "Goggle":
                targetPos = new Vector3(-3.5f, 0f, 6f);
                break;
            case "Mask":
                targetPos = new Vector3(-4f, -5f, 7f);
                break;
            case "Globes":
                targetPos = new Vector3(-4f, -8.5f, 6f);
                break;
        }
        StartCoroutine(MoveToCam(m_Object, pos, targetPos, t, doneAction));
    }

    public void StartObjectMoveToOrgPosition()
    {
        StartMoveToOrgPosition(m_DefaultTransitionTime, null);
    }

    public void StartMoveToOrgPosition(float t, UnityEngine.Events.UnityAction doneAction)
    {
        m_Object = SingleSceneObject<FindManager>.G.GetSelectGameObject();
        // Uses the parent saved by StartMoveToCam; the return starts from the object's current
        // world position.
        m_Object.transform.parent = m_BeforeParent.transform;
        Vector3 pos = m_Object.transform.position;

        // The object's name must be in the location table, since an index of -1 would be out of
        // range for posList.
        int m_index = SingleSceneObject<SafeboxObjectLocationControl>.G.GetPositionIndex(m_Object.name);
        StartCoroutine(MoveTo(m_Object, pos, SingleSceneObject<SafeboxObjectLocationControl>.G.posList[m_index], t, doneAction));
    }

    /// <summary>
    /// Swings along an arc rather than a line. The pivot is the midpoint shifted by (-1, -1, -1),
    /// and the two offsets from it are slerped. Example: start (0,0,0), end (-3,0,6), midpoint
    /// (-1.5,0,3), pivot (-2.5,-1,2), offsets (2.5,1,-2) and (-0.5,1,4). Vector3.Slerp clamps the
    /// fraction to 1, so the last frame lands exactly on endPos.
    /// </summary>
    IEnumerator MoveToCam(GameObject m_obj, Vector3 startPos, Vector3 endPos, float elapse, UnityEngine.Events.UnityAction doneAction)
    {
        float ElapsedTime = 0.0f;
        while (ElapsedTime <= elapse)
        {
            Vector3 center = (startPos + endPos) * 0.5F;
            center -= new Vector3(1f, 1f, 1f);
            Vector3 riseRelCenter = startPos - center;
            Vector3 setRelCenter = endPos - center;

            ElapsedTime += Time.deltaTime;
            float fracComplete = ElapsedTime / elapse;

            m_obj.transform.localPosition = Vector3.Slerp(riseRelCenter, setRelCenter, fracComplete);
            m_obj.transform.localPosition += center;
            yield return null;
        }

        if (doneAction != null) doneAction();
    }

    /// <summary>
    /// Same arc as MoveToCam but in world coordinates, because the stored home positions are world
    /// positions.
    /// </summary>
    IEnumerator MoveTo(GameObject m_obj, Vector3 startPos, Vector3 endPos, float elapse, UnityEngine.Events.UnityAction doneAction)
    {
        float ElapsedTime = 0.0f;
        while (ElapsedTime <= elapse)
        {
            Vector3 center = (startPos + endPos) * 0.5F;
            center -= new Vector3(1f, 1f, 1f);
            Vector3 riseRelCenter = startPos - center;
            Vector3 setRelCenter = endPos - center;

            ElapsedTime += Time.deltaTime;
            float fracComplete = ElapsedTime / elapse;

            m_obj.transform.position = Vector3.Slerp(riseRelCenter, setRelCenter, fracComplete);
            m_obj.transform.position += center;
            yield return null;
        }

        // A true m_Show means the view is still open from the last show, so returning the object
        // also closes it; StartHide then sets m_Show to false.
        if (m_Show)
        {
            StartHide(m_DefaultTransitionTime, null);
        }

        if (doneAction != null) doneAction();
    }
}
