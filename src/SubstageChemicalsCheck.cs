/*
 * Runs a step in which the user inspects chemical bottles. PrepareSubstage fills the name list and
 * turns off child mesh colliders on the glassware groups, leaving only the sample group's
 * colliders on; FinalizeSubstage reverses this. A highlighted sample gets an ObjectClickManager.
 * DescribeSelectedSample then reparents it to the main camera, locks the camera director and
 * animates it forward, after which the detail panel shows a sprite and a name chosen by the
 * object's name. Closing the panel animates the sample back to the slot that ObjectLocationControl
 * gives for that name and unlocks the camera. A callback set through SetCallback fires once,
 * either on close or when the timed labels hide.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public partial class SubstageChemicalsCheck : MonoBehaviour
{
    /// <summary>
    /// World Euler angles of the selected sample, saved before it is reparented and tilted so that
    /// both the close path and FinalizeSubstage can restore them.
    /// </summary>
    private Vector3 m_CurrentSampleObjAngle;
    #region Public Members
    public GameObject m_CameraDirector;
    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;
    public GameObject m_SampleDetailDescriptionObj;
    public GameObject m_SampleDetailDescriptionImage01;
    public GameObject m_PotassiumObj;
    public GameObject m_MolybdateObj;
    public GameObject m_MetaVanadateObj;
    public GameObject m_NitricAcidObj;
    public GameObject m_HydrochoricAcidObj;
    public GameObject m_AcetoneObj;
    public GameObject m_NitricAcidBigObj;
    public GameObject m_HydrochoricBigObj;
    public GameObject m_MainCameraObj;
    public GameObject m_ScrollViewObj;
    public GameObject m_SampleNameObj;
    public GameObject[] m_SampleObjectList;
    #endregion

    #region Private Members
    /// <summary>
    /// Callback stored by SetCallback; CompleteAction invokes it and then clears it, so it fires at
    /// most once per SetCallback.
    /// </summary>
    private UnityAction m_DoneAction;
    private bool m_LabelShowed;
    private GameObject m_SampleObj;
    /// <summary>
    /// Parent the selected sample had before it was moved under the camera; it is restored when the
    /// sample is put back.
    /// </summary>
    private GameObject m_SampleParentObj;
    /// <summary>
    /// Duration in seconds of each move in TransitionSampleObj, used both toward the camera and
    /// back.
    /// </summary>
    private const float MAX_ENLARGE_ANIMATION_TIME = 0.7f;
    /// <summary>
    /// Substrings that GetSelectedSampleObj tests in insertion order.
    /// </summary>
    private List<string> m_SampleNameList = new List<string>();

    /// <summary>
    /// Both are written by HighlightSampleObj and hold the last object passed to it and whether it
    /// is currently highlighted; FinalizeSubstage reads them to clear a leftover highlight.
    /// </summary>
    private bool m_ObjectHighlighted;
    private GameObject m_CurrentSampleObj;
    #endregion

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    #region Public interfaces
    /// <summary>
    /// Each call appends all eight names again; duplicates do not change lookups, because
    /// GetSelectedSampleObj stops at the first match.
    /// </summary>
    public void PrepareSubstage()
    {
        m_SampleNameList.Add("Potassium");
        m_SampleNameList.Add("Molybdate");
        m_SampleNameList.Add("MetaVanadate");
        m_SampleNameList.Add("NitricAcid(Small)");
        m_SampleNameList.Add("HydrochoricAcid(Small)");
        m_SampleNameList.Add("Acetone");
        m_SampleNameList.Add("NitricAcid(Big)");
        m_SampleNameList.Add("HydrochoricAcid(Big)");

        // Colliders on the children of all five groups go off first, then the sample group's are
        // switched back on, leaving it as the only one of the five with active child mesh
        // colliders.
        EnableExperimentalInstrument(false);
        EnableObjectMeshCollider(m_SampleGroup, true);
    }

    public void FinalizeSubstage(UnityAction done)
    {
        EnableExperimentalInstrument(true);
        EnableObjectMeshCollider(m_SampleGroup, false);

        // Unlocks whether or not a sample is still held at the camera.
        SingleSceneObject<GCameraDirector>.G.UnLock();
        // An open panel means the sample is still parented to the camera, so it is snapped
        // straight back to its slot and saved angles without animation.
        if(m_SampleDetailDescriptionObj.activeSelf)
        {
            m_SampleObj.transform.parent = m_SampleParentObj.transform;
            int Index = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_SampleObj.name);
            m_SampleObj.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[Index];
            m_SampleObj.transform.eulerAngles = m_CurrentSampleObjAngle;
            m_SampleDetailDescriptionObj.SetActive(false);
        }

        // Clears a highlight that was never followed by a click on the sample.
        if(m_ObjectHighlighted)
        {
            HighlightSampleObj(m_CurrentSampleObj, false);
        }

        if (null != done)
            done();
    }

    /// <summary>
    /// The stored callback fires right away; it does not wait for the return animation to reach the
    /// slot.
    /// </summary>
    public void OnClickCloseButton()
    {
        m_SampleDetailDescriptionObj.SetActive(false);
        GetbackSelectedSample();
        CompleteAction();
    }

    public void SetCallback(UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

    /// <summary>
    /// Shows all labels for interval seconds, then hides them and fires the stored callback.
    /// </summary>
    public void ShowSampleLabel(float interval)
    {
        StartCoroutine(MaintainSampleLabel(interval));
    }

    public void DescribeSelectedSample(GameObject obj)
    {
        // Ignores any object other than the one last passed to HighlightSampleObj.
        if (obj != m_CurrentSampleObj)
            return;
        
        // Removes the click component that HighlightSampleObj added to this object.
        DestroyImmediate(m_CurrentSampleObj.GetComponent<ObjectClickManager>());

        MessageBoxController<GMessageBoxStory>.G.CloseMessage();
        HighlightSampleObj(obj, false);

        m_SampleObj = obj;
        m_SampleParentObj = m_SampleObj.transform.parent.gameObject;
        m_CurrentSampleObjAngle = m_SampleObj.transform.eulerAngles;
        // Setting transform.parent keeps the world position, so the localPosition read next is the
        // sample's offset from the camera, and the move runs in camera space.
        m_SampleObj.transform.parent = m_MainCameraObj.transform;

        Vector3 startPos = m_SampleObj.transform.localPosition;
        // Target offset in camera space; the group bottles get a different one in the switch
        // below.
        Vector3 endPos = new Vector3(-3f, -1f, 4f);

        switch (m_SampleObj.name)
        {
            case "Potassium":
            case "Molybdate":
            case "MetaVanadate":
            case "NitricAcid":
            case "HydrochoricAcid":
            case "Acetone":
                endPos = new Vector3(-3f, -1f, 4f);
                break;

            //병의 경우 Small, Big에 따라서 찾아가는 최종 지점이 다르다.
            case "Nitric_Acid_Group":
            case "Hydrochoric_Group":
                endPos = new Vector3(-4.93f, -1.79f, 6.61f);
                break;

            default:
                break;
        }

        // Scales x by the screen aspect divided by 16:9. At 16:9 the factor is 1. At 4:3 it is
        // 1.333 × 0.5625 = 0.75, so an x of -3 becomes -2.25.
        float aspectRatio = (float)Screen.width / (float)Screen.height;
        endPos.x *= aspectRatio * (9.0f / 16.0f);

        // Stays locked until the return animation in TransitionSampleObj unlocks it, or until
        // FinalizeSubstage does.
        SingleSceneObject<GCameraDirector>.G.Lock();
        StartCoroutine(TransitionSampleObj(m_SampleObj, startPos, endPos, true));
    }

    /// <summary>
    /// Takes the first name in m_SampleNameList that appears anywhere in command and maps it to a
    /// bottle field. For "Show NitricAcid(Big)", the first six names fail and "NitricAcid(Big)"
    /// matches, so m_NitricAcidBigObj is returned. The parentheses keep the small and big names
    /// from matching each other. With no match the name stays empty, a warning is logged and null
    /// is returned.
    /// </summary>
    public GameObject GetSelectedSampleObj(string command)
    {
        GameObject ResultSampleObj = null;

        string SampleName = string.Empty;

        foreach(string name in m_SampleNameList)
        {
            if (command.Contains(name))
            {
                SampleName = name;
                break;
            }
        }
        
        switch(SampleName)
        {
            case "Potassium":
                ResultSampleObj = m_PotassiumObj;
                break;
            case "Molybdate":
                ResultSampleObj = m_MolybdateObj;
                break;
            case "MetaVanadate":
                ResultSampleObj = m_MetaVanadateObj;
                break;
            case "NitricAcid(Small)":
                ResultSampleObj = m_NitricAcidObj;
                break;
            case "HydrochoricAcid(Small)":
                ResultSampleObj = m_HydrochoricAcidObj;
                break;
            case "Acetone":
                ResultSampleObj = m_AcetoneObj;
                break;
            case "NitricAcid(Big)":
                ResultSampleObj = m_NitricAcidBigObj;
                break;
            case "HydrochoricAcid(Big)":
                ResultSampleObj = m_HydrochoricBigObj;
                break;
            
            default:
                Debug.LogWarning("SubstageChemicalsCheck(GetSelectedSampleObj) - Invalid Command");
                break;
        }

        return ResultSampleObj;
    }

    /// <summary>
    /// When turning on, enables the Highlighter and its tween, activates the child "Main Cam
    /// LookAt", and adds an ObjectClickManager whose ChemicalsCheckManageObj is this GameObject.
    /// When turning off, disables the highlight and the child.
    /// </summary>
    public void HighlightSampleObj(GameObject obj, bool highlighting)
    {
        //여기에 있는 게임오브젝트를 기억해두자!!! -> 취소할 때 필요해서
        m_CurrentSampleObj = obj;

        HighlightingSystem.Highlighter Highlight = obj.GetComponent<HighlightingSystem.Highlighter>();

        Highlight.enabled = highlighting ? true : false;
        Highlight.tween = highlighting ? true : false;
        GameObject CamLookAtObj = obj.transform.Find("Main Cam LookAt").gameObject;
        CamLookAtObj.SetActive(highlighting ? true : false);

        if (highlighting == true)
        {
            ObjectClickManager objectClicker = m_CurrentSampleObj.AddComponent<ObjectClickManager>();
            if(objectClicker != null)
            {
                objectClicker.ChemicalsCheckManageObj = this.gameObject;
            }

            m_ObjectHighlighted = true;
        }
        else
        {
            m_ObjectHighlighted = false;
        }
    }
    #endregion

    #region Private Functions

    /// <summary>
    /// Applies the collider switch to the three glassware groups, m_SampleGroup and
    /// m_DishPipetteGroup.
    /// </summary>
    private void EnableExperimentalInstrument(bool enable)
    {
        List<GameObject> GlasswareGroupList = new List<GameObject>
        {
            m_GlasswareGroup01,
            m_GlasswareGroup02,
            m_GlasswareGroup03,
            m_SampleGroup,
            m_DishPipetteGroup
        };

        foreach (GameObject parentObj in GlasswareGroupList)
        {
            EnableObjectMeshCollider(parentObj, enable);
        }
    }

    /// <summary>
    /// Touches only direct children of parentObj, not deeper descendants; children without a
    /// MeshCollider are skipped.
    /// </summary>
    private void EnableObjectMeshCollider(GameObject parentObj, bool enable)
    {
        for (int i = 0; i < parentObj.transform.childCount; i++)
        {
            GameObject obj = parentObj.transform.GetChild(i).gameObject;

            MeshCollider mesh = obj.GetComponent<MeshCollider>();
            if (mesh != null)
                mesh.enabled = enable;
        }
    }

    /// <summary>
    /// Restores the parent first, so the current world position becomes the start point. It then
    /// resets the saved angles and animates in world space to the slot listed for the sample's
    /// name.
    /// </summary>
    private void GetbackSelectedSample()
    {
        m_SampleObj.transform.parent = m_SampleParentObj.transform;
        Vector3 riseOriginPos = m_SampleObj.transform.position;

        int Index = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_SampleObj.name);

        m_SampleObj.transform.eulerAngles = m_CurrentSampleObjAngle;

        StartCoroutine(TransitionSampleObj(m_SampleObj, riseOriginPos, SingleSceneObject<ObjectLocationControl>.G.posList[Index], false));
    }
    
    #endregion

    #region IEnumerator Functions

    private IEnumerator MaintainSampleLabel(float interval)
    {
        ShowhideSampleLabel(true);
        yield return new WaitForSeconds(interval);
        ShowhideSampleLabel(false);
        CompleteAction();
    }

    /// <summary>
    /// Moves obj from startPos to endPos over MAX_ENLARGE_ANIMATION_TIME. It works in local space
    /// when enlarging, with the camera as parent, and in world space when returning. Enlarging
    /// first tilts the object -45 degrees about z. At the end, enlarging opens the detail panel and
    /// returning unlocks the camera director.
    /// </summary>
    private IEnumerator TransitionSampleObj(GameObject obj, Vector3 startPos, Vector3 endPos, bool enlarging)
    {
        float elapsedTime = 0.0f;

        if(enlarging)
            obj.transform.Rotate(0.0f, 0.0f, -45.0f);
        else
            obj.transform.Rotate(0.0f, 0.0f, 0.0f);

        while (elapsedTime <= MAX_ENLARGE_ANIMATION_TIME)
        {
            // Lerp is linear, so lerping the offsets from center and adding center back gives the
            // same point as lerping startPos to endPos; the path stays a straight line.
            Vector3 center = (startPos + endPos) * 0.5f;

            center -= new Vector3(1.0f, 1.0f, 1.0f);
            Vector3 riseRelCenter = startPos - center;
            Vector3 setRelCenter = endPos - center;

            // Time advances before the lerp, so the final frame has t above 1. Vector3.Lerp clamps
            // t, so the object ends exactly on endPos; at 60 fps, 0.7 s is about 42 frames.
            elapsedTime += Time.deltaTime;

            if (enlarging)
            {
                obj.transform.localPosition = Vector3.Lerp(riseRelCenter, setRelCenter, elapsedTime / MAX_ENLARGE_ANIMATION_TIME);
                obj.transform.localPosition += center;
            }
            else
            {
                obj.transform.position = Vector3.Lerp(riseRelCenter, setRelCenter, elapsedTime / MAX_ENLARGE_ANIMATION_TIME);
                obj.transform.position += center;
            }
            yield return null;
        }

        if (enlarging)
            ShowSampleDetailedDescription();
        else
            SingleSceneObject<GCameraDirector>.G.UnLock();
    }
    #endregion

    #region Private Functions

    private void ShowhideSampleLabel(bool show)
    {
        foreach (GameObject obj in m_SampleObjectList)
        {
            obj.SetActive(show);
        }

        m_LabelShowed = show;
    }

    /// <summary>
    /// Opens the panel and chooses the Resources sprite and the displayed name by the sample's
    /// object name; each small bottle and its group object share one sprite and name. An unknown
    /// name leaves the previous sprite and text in place.
    /// </summary>
    private void ShowSampleDetailedDescription()
    {
        Text SampleNameText = m_SampleNameObj.GetComponent<Text>();
        m_SampleDetailDescriptionObj.SetActive(true);

        switch (m_SampleObj.name)
        {
            case "Potassium":
                m_SampleDetailDescriptionImage01.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/Potassium");
                SampleNameText.text = "인산칼륨";
                break;
            case "Molybdate":
                m_SampleDetailDescriptionImage01.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/Ammonium_molybdate_1");
                SampleNameText.text = "몰리브덴산 암모늄";
                break;
            case "MetaVanadate":
                m_SampleDetailDescriptionImage01.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/Ammonium_metavanadate_1");
                SampleNameText.text = "메타바나산 암모늄";
                break;
            case "NitricAcid":
                m_SampleDetailDescriptionImage01.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/NitricAcid_1");
                SampleNameText.text = "질 산";
                break;
            case "HydrochoricAcid":
                m_SampleDetailDescriptionImage01.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/HydrochloricAcid_1");
                SampleNameText.text = "염 산";
                break;
            case "Acetone":
                m_SampleDetailDescriptionImage01.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/Acetone_1");
                SampleNameText.text = "아세톤";
                break;

            case "Nitric_Acid_Group":
                m_SampleDetailDescriptionImage01.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/NitricAcid_1");
                SampleNameText.text = "질 산";
                break;

            case "Hydrochoric_Group":
                m_SampleDetailDescriptionImage01.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIDetailSprites/HydrochloricAcid_1");
                SampleNameText.text = "염 산";
                break;

            default:
                break;
        }
    }
    
    /// <summary>
    /// Nulls the callback after calling it, so a later close or label timeout with no new
    /// SetCallback does nothing.
    /// </summary>
    private void CompleteAction()
    {
        if (null != m_DoneAction)
        {
            m_DoneAction();
            m_DoneAction = null;
        }
    }

    #endregion
}
