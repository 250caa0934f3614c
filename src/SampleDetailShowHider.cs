/*
 * Drives the detail panel for a picked reagent bottle and moves that bottle to and from the
 * camera. ShowHide reads the FindManager's detail view name and loads the matching description
 * sprites from Resources. Unless running in automatic mode, it also marks that item as checked in
 * the FindManager's view status, then toggles the panel and waits before calling back.
 * StartMoveToCam reparents the selected object's parent under the main camera and glides it to a
 * fixed point relative to the camera. StartMoveToOrgPosition must come after it, since it restores
 * the parent saved there and glides the bottle back to its slot from ObjectLocationControl.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SampleDetailShowHider : MonoBehaviour
{
    public float m_DefaultTransitionTime = 0.5f;

    public GameObject m_ShowObject;
    public GameObject m_ScrollView;
    public GameObject m_Image;
    public GameObject m_Image2;

    [Range(0.00001f, 1.0f)]
    public float m_ScrollTime = 0.0005f;

    /// <summary>
    /// Set only by the two StartShow overloads: INTERACTION from the parameterless one, AUTOMATIC
    /// from the timed one. The other entry points keep the last value.
    /// </summary>
    private EStoryTelling m_Mode;
    private float m_LaboratoryScaleFactor = 0.0f;

    private GameObject m_Object;
    /// <summary>
    /// Parent of the moved bottle before StartMoveToCam; it stays null until that method has run,
    /// so StartMoveToOrgPosition throws if called first.
    /// </summary>
    private GameObject m_BeforeParent;
    private GameObject m_MainCamera;
    /// <summary>
    /// Latest requested state, written by StartShowHide.
    /// </summary>
    private bool m_Show;

    void Start()
    {
        // Both lookups go by exact scene object name and throw a NullReferenceException if the
        // object is absent.
        m_LaboratoryScaleFactor = GameObject.Find("Laboratory").gameObject.transform.localScale.x;
        m_MainCamera = GameObject.Find("Main Camera").gameObject;
    }

    public void ShowAnimation()
    {
        StartShowHide(true);
    }
    public void HideAnimation()
    {
        StartShowHide(false);
    }

    public void StartShow()
    {
        m_Mode = EStoryTelling.INTERACTION;

        StartShowHide(true);
    }

    public void StartShow(float t, UnityAction doneAction)
    {
        m_Mode = EStoryTelling.AUTOMATIC;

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
        m_Show = showHide;
        StartCoroutine(ShowHide(showHide, t, doneAction));
    }

    IEnumerator ShowHide(bool showHide, float t, UnityAction doneAction)
    {
        // Only the eight names below change the sprites. Any other name leaves the previous
        // sprites and view status in place but still toggles the panel. The status index set to
        // Check is fixed per name, 0 to 7 in case order.
        switch (SingleSceneObject<FindManager>.G.GetDetailViewName())
        {
            case "Potassium_Cover":
                m_Image.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/Potassium");
                // Potassium has a single page, so the second image is hidden; every other case
                // turns it back on.
                m_Image2.SetActive(false);

                // A timed, automatic show does not mark the item as viewed.
                if (m_Mode != EStoryTelling.AUTOMATIC)
                    SingleSceneObject<FindManager>.G.m_viewStatus[0] = ViewStatus.Check;
                break;
            case "Molybdate_Cover":
                m_Image.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/Ammonium_molybdate_1");
                m_Image2.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/Ammonium_molybdate_2");
                m_Image2.SetActive(true);

                if (m_Mode != EStoryTelling.AUTOMATIC)
                    SingleSceneObject<FindManager>.G.m_viewStatus[1] = ViewStatus.Check;
                break;
            case "MetaVanadate_Cover":
                m_Image.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/Ammonium_metavanadate_1");
                m_Image2.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/Ammonium_metavanadate_2");
                m_Image2.SetActive(true);
                if (m_Mode != EStoryTelling.AUTOMATIC)
                    SingleSceneObject<FindManager>.G.m_viewStatus[2] = ViewStatus.Check;
                break;
            case "NitricAcid_Cover":
                m_Image.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/NitricAcid_1");
                m_Image2.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/NitricAcid_2");
                m_Image2.SetActive(true);
                if (m_Mode != EStoryTelling.AUTOMATIC)
                    SingleSceneObject<FindManager>.G.m_viewStatus[3] = ViewStatus.Check;
                break;
            case "HydrochoricAcid_Cover":
                m_Image.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/HydrochloricAcid_1");
                m_Image2.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/HydrochloricAcid_2");
                m_Image2.SetActive(true);
                if (m_Mode != EStoryTelling.AUTOMATIC)
                    SingleSceneObject<FindManager>.G.m_viewStatus[4] = ViewStatus.Check;
                break;
            case "Acetone_Cover":
                m_Image.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/Acetone_1");
                m_Image2.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/Acetone_2");
                m_Image2.SetActive(true);
                if (m_Mode != EStoryTelling.AUTOMATIC)
                    SingleSceneObject<FindManager>.G.m_viewStatus[5] = ViewStatus.Check;
                break;
            // Uses the same sprites as NitricAcid_Cover but marks its own slot, 6.
            case "Nitric_Acid_Cover":
                m_Image.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/NitricAcid_1");
                m_Image2.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/NitricAcid_2");
                m_Image2.SetActive(true);
                if (m_Mode != EStoryTelling.AUTOMATIC)
                    SingleSceneObject<FindManager>.G.m_viewStatus[6] = ViewStatus.Check;
                break;
            case "Hydrochoric_Cover":
                m_Image.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/HydrochloricAcid_1");
                m_Image2.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/HydrochloricAcid_2");
                m_Image2.SetActive(true);
                if (m_Mode != EStoryTelling.AUTOMATIC)
                    SingleSceneObject<FindManager>.G.m_viewStatus[7] = ViewStatus.Check;
                break;
        }

        m_ShowObject.SetActive(showHide);

        // Expects a Scrollbar under the scroll view. A value of exactly 0 is reset to 1; any other
        // position is kept.
        Scrollbar sb = m_ScrollView.GetComponentInChildren<Scrollbar>();

        if (sb.value == 0.0f)
            sb.value = 1.0f;

        // The callback fires t seconds after the panel was toggled.
        yield return new WaitForSeconds(t);

        if (doneAction != null)
            doneAction();
    }

    public void StartObjectMoveToCam()
    {
        StartMoveToCam(m_DefaultTransitionTime, null);
    }
    /// <summary>
    /// The bottle moved is the parent of the selected object. Its old parent is stored in
    /// m_BeforeParent so the return move can restore it.
    /// </summary>
    public void StartMoveToCam(float t, UnityAction doneAction)
    {
        m_Object = SingleSceneObject<FindManager>.G.GetSelectGameObject().transform.parent.gameObject;
        m_BeforeParent = m_Object.transform.parent.gameObject;
        // Assigning transform.parent keeps the world position, so the local position read next is
        // the bottle's current place in camera space, the start of the glide.
        m_Object.transform.parent = m_MainCamera.transform;

        Vector3 fromPoint = m_Object.transform.localPosition;
        // Fallback target for any name not listed in the switch below.
        Vector3 toPoint = new Vector3(-3.0f, -1.0f, 4.0f); // POTASSIUM

        string closeobj = SingleSceneObject<FindManager>.G.GetDetailViewName();

        // Targets are camera-local; for example, Acetone_Cover goes to (-4, -1.4, 5) relative to
        // the camera.
        switch(closeobj)
        {
            case "Potassium_Cover":
            case "Molybdate_Cover":   
            case "MetaVanadate_Cover":   
            case "NitricAcid_Cover":   
            case "HydrochoricAcid_Cover":  
                toPoint = new Vector3(-3.0f, -1.0f, 4.0f);  // POTASSIUM
                break;
            case "Acetone_Cover":
                toPoint = new Vector3(-4.0f, -1.4f, 5.0f); // ACTONE
                break;
            case "Nitric_Acid_Cover":
            case "Hydrochoric_Cover":
                toPoint = new Vector3(-4.8f, -0.28f, 6.23f); // NA, Cl
                break;
            default:
                break;
        }

        Debug.Log(string.Format("Target Name : {0}, Target Position : {1}", closeobj, toPoint.ToString()));

        StartCoroutine(MoveToCam(m_Object, fromPoint, toPoint, t, doneAction));

    }

    public void StartObjectMoveToOrgPosition()
    {
        StartMoveToOrgPosition(m_DefaultTransitionTime, null);
    }

    public void StartMoveToOrgPosition(float t, UnityAction doneAction)
    {
        // Reagenet Transform
        m_Object = SingleSceneObject<FindManager>.G.GetSelectGameObject().transform.parent.gameObject;

        // Reagenet Parent Transform
        m_Object.transform.parent = m_BeforeParent.transform;

        // Read in world space after reparenting, to match MoveTo, which writes world positions.
        Vector3 fromPoint = m_Object.transform.position;
        int reagentIndex = 0;

        // 사용된 시약의 Position Index
        reagentIndex = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_Object.name);
        // posList is indexed by the value GetPositionIndex returns for the bottle's name, and that
        // slot is used as a world position.
        StartCoroutine(MoveTo(m_Object, fromPoint, SingleSceneObject<ObjectLocationControl>.G.posList[reagentIndex], t, doneAction));
    }
    

    IEnumerator MoveToCam(GameObject m_obj, Vector3 startPos, Vector3 endPos, float elapse, UnityAction doneAction)
    {
        float ElapsedTime = 0.0f;
        // Tilts the bottle -45 degrees about its own z axis; MoveTo turns it back by +45.
        m_obj.transform.Rotate(0, 0, -45);
        // The test runs before time is added, so the last pass has fracComplete above 1, which
        // Vector3.Lerp clamps, landing exactly on endPos. With an elapse of 0 the first fraction
        // is infinite and clamps to the end. A negative elapse skips the loop and only calls back.
        while (ElapsedTime <= elapse)
        {
            // The (1,1,1) shift cancels out, since lerping both offsets and adding center back
            // gives a straight line. For example, with start (0,0,0) and end (-3,-1,4), center is
            // (-2.5,-1.5,1) and the offsets are (2.5,1.5,-1) and (-0.5,0.5,3). At half time the
            // result is (1,1,1) plus center, which is (-1.5,-0.5,2), the midpoint.
            Vector3 center = (startPos + endPos) * 0.5f;
            center -= new Vector3(1.0f, 1.0f, 1.0f);
            Vector3 riseRelCenter = startPos - center;
            Vector3 setRelCenter = endPos - center;
            ElapsedTime += Time.deltaTime;
            float fracComplete = ElapsedTime / elapse;

            m_obj.transform.localPosition = Vector3.Lerp(riseRelCenter, setRelCenter, fracComplete);
            m_obj.transform.localPosition += center;

            yield return null;
        }

        // Animation Done
        if (doneAction != null)
            doneAction();
    }

    IEnumerator MoveTo(GameObject m_obj, Vector3 startPos, Vector3 endPos, float elapse, UnityAction doneAction)
    {
        float ElapsedTime = 0.0f;
        // Undoes the -45 degree tilt applied by MoveToCam.
        m_obj.transform.Rotate(0, 0, 45);

        while (ElapsedTime <= elapse)
        {
            Vector3 center = (startPos + endPos) * 0.5f;
            center -= new Vector3(1.0f, 1.0f, 1.0f);

            Vector3 riseRelCenter = startPos - center;
            Vector3 setRelCenter = endPos - center;
            ElapsedTime += Time.deltaTime;
            float fracComplete = ElapsedTime / elapse;

            // Same straight-line path as MoveToCam, but in world space.
            m_obj.transform.position = Vector3.Lerp(riseRelCenter, setRelCenter, fracComplete);
            m_obj.transform.position += center;

            yield return null;
        }

        // Animation Done
        if (doneAction != null)
            doneAction();
    }
}
