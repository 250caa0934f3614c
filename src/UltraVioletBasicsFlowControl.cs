/*
 * Drives a linear lesson: synopsis, principle, element, five tool steps (beaker, digital pipet,
 * micro scale, hotplate, fume hood), beer, then curve. PreButtonClick and NextButtonClick dispatch
 * on m_CurLearningType, and inside the tool section on m_CurToolType, to one step method. That
 * method toggles panels and models and sets the next state. Going back from synopsis or forward
 * from curve does nothing. Tool models are sent between a start pose recorded at Start and a fixed
 * focus pose through their MoveScaleEffect, found by GameObject name in ObjectPosition records.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class ObjectPosition
{
    /// <summary>
    /// For one tool model, holds the local position and scale it had at Start (Org) and the pose
    /// used while its step is shown (Move). Name is the key FindToolModel compares with the
    /// GameObject name.
    /// </summary>
    private Vector3 m_OrgPosition, m_OrgScale, m_MovePosition, m_MoveScale;
    private string m_Name;
    public string Name
    {
        get { return m_Name; }
        set { m_Name = value; }
    }

    public Vector3 OrgPosition
    {
        get { return m_OrgPosition; }
        set { m_OrgPosition = value; }
    }

    public Vector3 OrgScale
    {
        get { return m_OrgScale; }
        set { m_OrgScale = value; }
    }

    public Vector3 MovePosition
    {
        get { return m_MovePosition; }
        set { m_MovePosition = value; }
    }

    public Vector3 MoveScale
    {
        get { return m_MoveScale; }
        set { m_MoveScale = value; }
    }
}

/// <summary>
/// Every use of the scene references below goes through a null check, so any of them may be left
/// unassigned and is simply skipped.
/// </summary>
public class UVBasicsFlowControl : MonoBehaviour 
{
    /// <summary>
    /// Start shows the synopsis panel without setting this value, so panels and state agree only if
    /// the inspector leaves it at SYNOPSIS.
    /// </summary>
    public LearningType m_CurLearningType;
    /// <summary>
    /// Read only while m_CurLearningType is TOOL. It stays FUMEHOOD after moving on to beer, which
    /// lets the beer step's back action resume at the fume hood.
    /// </summary>
    public ToolType m_CurToolType;

    public GameObject m_SynopsisPanelObj;
    public GameObject m_PrinciplePanelObj;
    public GameObject m_ElementPanelObj;
    public GameObject m_ToolPanelObj;
    public GameObject m_BeerPanelObj;
    public GameObject m_CurvePanelObj;

    public GameObject m_BeakerPanelObj;
    public GameObject m_DigitalPipetPanelObj;
    public GameObject m_MicroScalePanelObj;
    public GameObject m_HotPlatePanelObj;
    public GameObject m_FumeHoodPanelObj;

    public GameObject m_UVModelObj;
    public GameObject m_UVPrincipleModelObj;

    public GameObject m_ToolModelsObj;
    public GameObject m_BeakerModelObj;
    public GameObject m_DigitalPipetModelObj;
    public GameObject m_MicroScaleModelObj;
    public GameObject m_HotplateModelObj;
    public GameObject m_FumeHoodModelObj;

    public GameObject m_UVCamera;
    public GameObject m_ToolCamera;

    /// <summary>
    /// Filled once by InitModel and null until Start runs, so tool step handling relies on Start
    /// having run first.
    /// </summary>
    private List<ObjectPosition> m_ToolModelsList;

    void Start()
    {
        Initialize();
    }

    /// <summary>
    /// The list must exist before InitGameObject, because InitModel adds to it.
    /// </summary>
    private void Initialize()
    {
        m_ToolModelsList = new List<ObjectPosition>();
        InitGameObject();
    }

    private void InitGameObject()
    {
        InitModel();
        InitPanel();
        InitCamera();
    }

    /// <summary>
    /// Shows the UV model and hides the principle model and m_ToolModelsObj. Each assigned tool
    /// model is itself activated and gets a pose record.
    /// </summary>
    private void InitModel()
    {
        if(m_UVModelObj)
            m_UVModelObj.SetActive(true);
        if(m_UVPrincipleModelObj)
            m_UVPrincipleModelObj.SetActive(false);

        if(m_ToolModelsObj)
            m_ToolModelsObj.SetActive(false);
        if(m_BeakerModelObj)
        {
            m_BeakerModelObj.SetActive(true);
            var info = new ObjectPosition();
            // Must equal the scene object's name exactly, because FindToolModel matches obj.name;
            // otherwise MoveScaleControl does nothing for this model.
            info.Name = "BeakerModel";
            // The start pose is read once here, so MoveScaleControl(obj, false) returns the model
            // to where it stood at Start.
            info.OrgPosition = m_BeakerModelObj.transform.localPosition;
            info.OrgScale = m_BeakerModelObj.transform.localScale;
            info.MovePosition = new Vector3(-0.022f, -0.7600f, -0.4070f);
            // Every tool model uses the same 1.5 uniform scale while focused.
            info.MoveScale = new Vector3(1.5f, 1.5f, 1.5f);
            m_ToolModelsList.Add(info);
        }

        if(m_DigitalPipetModelObj)
        {
            m_DigitalPipetModelObj.SetActive(true);
            var info = new ObjectPosition();
            info.Name = "DigitalPipetModel";
            info.OrgPosition = m_DigitalPipetModelObj.transform.localPosition;
            info.OrgScale = m_DigitalPipetModelObj.transform.localScale;
            info.MovePosition = new Vector3(-0.0035f, -0.7395f, 0.4137f);
            info.MoveScale = new Vector3(1.5f, 1.5f, 1.5f);
            m_ToolModelsList.Add(info);
        }
        if(m_MicroScaleModelObj)
        {
            m_MicroScaleModelObj.SetActive(true);
            var info = new ObjectPosition();
            info.Name = "MicroScaleModel";
            info.OrgPosition = m_MicroScaleModelObj.transform.localPosition;
            info.OrgScale = m_MicroScaleModelObj.transform.localScale;
            info.MovePosition = new Vector3(-0.0028f, -0.0001f, -0.4041f);
            info.MoveScale = new Vector3(1.5f, 1.5f, 1.5f);
            m_ToolModelsList.Add(info);
        }
        if(m_HotplateModelObj)
        {
            m_HotplateModelObj.SetActive(true);
            var info = new ObjectPosition();
            info.Name = "HotplateModel";
            info.OrgPosition = m_HotplateModelObj.transform.localPosition;
            info.OrgScale = m_HotplateModelObj.transform.localScale;
            info.MovePosition = new Vector3(-0.0028f, 0.0030f, 0.4140f);
            info.MoveScale = new Vector3(1.5f, 1.5f, 1.5f);
            m_ToolModelsList.Add(info);
        }
        if(m_FumeHoodModelObj)
        {
            m_FumeHoodModelObj.SetActive(true);
            var info = new ObjectPosition();
            info.Name = "FumeHoodModel";
            info.OrgPosition = m_FumeHoodModelObj.transform.localPosition;
            info.OrgScale = m_FumeHoodModelObj.transform.localScale;
            info.MovePosition = new Vector3(-0.0115f, 0.7604600f, 0.0105f);
            info.MoveScale = new Vector3(1.5f, 1.5f, 1.5f);
            m_ToolModelsList.Add(info);
        }
    }

    /// <summary>
    /// Leaves only the synopsis panel active.
    /// </summary>
    private void InitPanel()
    {
        if(m_SynopsisPanelObj)
            m_SynopsisPanelObj.SetActive(true);
        if(m_PrinciplePanelObj)
            m_PrinciplePanelObj.SetActive(false);
        if(m_ElementPanelObj)
            m_ElementPanelObj.SetActive(false);
        if(m_ToolPanelObj)
            m_ToolPanelObj.SetActive(false);
        if(m_BeakerPanelObj)
            m_BeakerPanelObj.SetActive(false);
        if(m_DigitalPipetPanelObj)
            m_DigitalPipetPanelObj.SetActive(false);
        if(m_MicroScalePanelObj)
            m_MicroScalePanelObj.SetActive(false);
        if(m_HotPlatePanelObj)
            m_HotPlatePanelObj.SetActive(false);
        if(m_FumeHoodPanelObj)
            m_FumeHoodPanelObj.SetActive(false);
        if(m_BeerPanelObj)
            m_BeerPanelObj.SetActive(false);
        if(m_CurvePanelObj)
            m_CurvePanelObj.SetActive(false);
    }

    /// <summary>
    /// Zeroes the world rotation of both cameras. The Pre and Next handlers call this first, so any
    /// rotation made during a step is undone when the step changes.
    /// </summary>
    private void InitCamera()
    {
        if(m_UVCamera)
            m_UVCamera.transform.eulerAngles = new Vector3(0f, 0f, 0f);

        if(m_ToolCamera)
            m_ToolCamera.transform.eulerAngles = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// Only forward is handled, showing the principle panel and the principle model.
    /// </summary>
    private void SynopsisPanelControl(bool next = false)
    {
        Debug.Log(" ### SynopsisPanelControl() next = " + next);
        if(next)
        {
            ShowHideControl(m_SynopsisPanelObj, false);
            ShowHideControl(m_PrinciplePanelObj, true);

            m_CurLearningType = LearningType.PRINCIPLE;
            ShowHideControl(m_UVPrincipleModelObj, true);
        }
    }

    private void PrinciplePanelControl(bool next = false)
    {
        Debug.Log(" ### PrinciplePanelControl() next = " + next);
        if(next)
        {
            ShowHideControl(m_PrinciplePanelObj, false);
            ShowHideControl(m_ElementPanelObj, true);

            m_CurLearningType = LearningType.ELEMENT;
            ShowHideControl(m_UVPrincipleModelObj, false);
        }
        else
        {
            // Going back to synopsis also hides the principle model that the forward step showed.
            ShowHideControl(m_SynopsisPanelObj, true);
            ShowHideControl(m_PrinciplePanelObj, false);

            m_CurLearningType = LearningType.SYNOPSIS;
            ShowHideControl(m_UVPrincipleModelObj, false);
        }
    }

    private void ElementPanelControl(bool next = false)
    {
        Debug.Log(" ### ElementPanelControl() next = " + next);
        // Entering the tool section swaps the UV model for the tool model group. It shows the tool
        // panel with the beaker sub-panel and focuses the beaker, starting m_CurToolType at
        // BEAKER.
        if(next)
        {
            ShowHideControl(m_ElementPanelObj, false);
            ShowHideControl(m_ToolPanelObj, true);
            ShowHideControl(m_BeakerPanelObj, true);

            m_CurLearningType = LearningType.TOOL;
            m_CurToolType = ToolType.BEAKER;
            ShowHideControl(m_UVModelObj, false);
            ShowHideControl(m_ToolModelsObj, true);

            MoveScaleControl(m_BeakerModelObj, true);
        }
        else
        {
            ShowHideControl(m_PrinciplePanelObj, true);
            ShowHideControl(m_ElementPanelObj, false);

            m_CurLearningType = LearningType.PRINCIPLE;
            // Restores the principle model, which PrinciplePanelControl hid on the way forward.
            ShowHideControl(m_UVPrincipleModelObj, true);
        }
    }

    /// <summary>
    /// Each tool step sends the current model back to its start pose and the next one to its focus
    /// pose. Taken in order, at most one model is sent to the focus pose at a time.
    /// </summary>
    private void BeakerPanelControl(bool next = false)
    {
        Debug.Log(" ### BeakerPanelControl() next = " + next);
        if(next)
        {
            ShowHideControl(m_BeakerPanelObj, false);
            ShowHideControl(m_DigitalPipetPanelObj, true);

            m_CurToolType = ToolType.DIGITALPIPET;
            MoveScaleControl(m_BeakerModelObj, false);
            MoveScaleControl(m_DigitalPipetModelObj, true);
        }
        else
        {
            // Leaving the tool section backward returns the beaker, hides the tool panel and model
            // group, and brings back the UV model.
            MoveScaleControl(m_BeakerModelObj, false);

            ShowHideControl(m_ElementPanelObj, true);
            ShowHideControl(m_ToolPanelObj, false);
            
            m_CurLearningType = LearningType.ELEMENT;
            ShowHideControl(m_UVModelObj, true);
            ShowHideControl(m_ToolModelsObj, false);
        }
    }

    private void DigitalPipetPanelControl(bool next = false)
    {
        Debug.Log(" ### DigitalPipetPanelControl() next = " + next);
        if(next)
        {
            ShowHideControl(m_DigitalPipetPanelObj, false);
            ShowHideControl(m_MicroScalePanelObj, true);

            m_CurToolType = ToolType.MICROSCALE;
            MoveScaleControl(m_DigitalPipetModelObj, false);
            MoveScaleControl(m_MicroScaleModelObj, true);
        }
        else
        {
            ShowHideControl(m_BeakerPanelObj, true);
            ShowHideControl(m_DigitalPipetPanelObj, false);

            m_CurToolType = ToolType.BEAKER;
            MoveScaleControl(m_BeakerModelObj, true);
            MoveScaleControl(m_DigitalPipetModelObj, false);
        }
    }

    private void MicroScalePanelControl(bool next = false)
    {
        Debug.Log(" ### MicroScalePanelControl() next = " + next);
        if(next)
        {
            ShowHideControl(m_MicroScalePanelObj, false);
            ShowHideControl(m_HotPlatePanelObj, true);

            m_CurToolType = ToolType.HOTPLATE;
            MoveScaleControl(m_MicroScaleModelObj, false);
            MoveScaleControl(m_HotplateModelObj, true);
        }
        else
        {
            ShowHideControl(m_DigitalPipetPanelObj, true);
            ShowHideControl(m_MicroScalePanelObj, false);

            m_CurToolType = ToolType.DIGITALPIPET;
            MoveScaleControl(m_DigitalPipetModelObj, true);
            MoveScaleControl(m_MicroScaleModelObj, false);
        }
    }

    private void HotplatePanelControl(bool next = false)
    {
        Debug.Log(" ### HotplatePanelControl() next = " + next);
        if(next)
        {
            ShowHideControl(m_HotPlatePanelObj, false);
            ShowHideControl(m_FumeHoodPanelObj, true);
         
            m_CurToolType = ToolType.FUMEHOOD;
            MoveScaleControl(m_HotplateModelObj, false);
            MoveScaleControl(m_FumeHoodModelObj, true);
        }
        else
        {
            ShowHideControl(m_MicroScalePanelObj, true);
            ShowHideControl(m_HotPlatePanelObj, false);

            m_CurToolType = ToolType.MICROSCALE;
            MoveScaleControl(m_MicroScaleModelObj, true);
            MoveScaleControl(m_HotplateModelObj, false);
        }
    }

    private void FumeHoodPanelControl(bool next = false)
    {
        Debug.Log(" ### FumeHoodPanelControl() next = " + next);
        if(next)
        {
            // The fume hood is sent back to its start pose before the tool group is hidden.
            // m_CurToolType is left as FUMEHOOD.
            MoveScaleControl(m_FumeHoodModelObj, false);

            ShowHideControl(m_ToolPanelObj, false);
            ShowHideControl(m_BeerPanelObj, true);

            m_CurLearningType = LearningType.BEER;
            ShowHideControl(m_ToolModelsObj, false);
        }
        else
        {
            ShowHideControl(m_HotPlatePanelObj, true);
            ShowHideControl(m_FumeHoodPanelObj, false);

            m_CurToolType = ToolType.HOTPLATE;
            MoveScaleControl(m_HotplateModelObj, true);
            MoveScaleControl(m_FumeHoodModelObj, false);
        }
    }

    private void BeerPanelControl(bool next = false)
    {
        Debug.Log(" ### BeerPanelControl() next = " + next);
        if(next)
        {
            ShowHideControl(m_BeerPanelObj, false);
            ShowHideControl(m_CurvePanelObj, true);

            m_CurLearningType = LearningType.CURVE;
        }
        else
        {
            // Returning from beer reshows the tool group and tool panel and refocuses the fume
            // hood, the last tool step.
            ShowHideControl(m_ToolModelsObj, true);
            ShowHideControl(m_ToolPanelObj, true);
            ShowHideControl(m_BeerPanelObj, false);

            m_CurLearningType = LearningType.TOOL;
            m_CurToolType = ToolType.FUMEHOOD;
            MoveScaleControl(m_FumeHoodModelObj, true);
        }
    }

    /// <summary>
    /// Only backward is handled; curve is the last step, so Next does nothing here.
    /// </summary>
    private void CurvePanelControl(bool next = false)
    {
        Debug.Log(" ### CurvePanelControl() next = " + next);
        if(next == false)
        {
            ShowHideControl(m_BeerPanelObj, true);
            ShowHideControl(m_CurvePanelObj, false);

            m_CurLearningType = LearningType.BEER;
        }
    }

    /// <summary>
    /// SetActive wrapper that skips unassigned objects.
    /// </summary>
    private void ShowHideControl(GameObject obj, bool show)
    {
        if(obj == null)
            return;

        obj.SetActive(show);
    }

    /// <summary>
    /// Hands either the focus pose (show true) or the recorded start pose (show false) to the
    /// model's MoveScaleEffect via Initialize. It returns silently if the object is unassigned, has
    /// no record with its name, or has no MoveScaleEffect.
    /// </summary>
    private void MoveScaleControl(GameObject obj, bool show)
    {
        if(obj == null)
            return;
        var orginalPos = FindToolModel(obj);
        if(orginalPos == null)
            return;

        var effect = obj.GetComponent<MoveScaleEffect>();
        if(effect == null)
            return;
        
        if(show)
            effect.Initialize(orginalPos.MovePosition, orginalPos.MoveScale);
        else
            effect.Initialize(orginalPos.OrgPosition, orginalPos.OrgScale);
    }

    /// <summary>
    /// Linear search using ordinal, case-sensitive string comparison; returns the first match or
    /// null. For example, an object named "Beaker Model" finds nothing, because the record key is
    /// "BeakerModel".
    /// </summary>
    private ObjectPosition FindToolModel(GameObject obj)
    {
        if(m_ToolModelsList.Count > 0)
        {
            for(int i = 0; i < m_ToolModelsList.Count; i++)
            {
                if(m_ToolModelsList[i].Name.Equals(obj.name))
                    return m_ToolModelsList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Routes Previous to the step for m_CurToolType. The beaker step handles leaving back to the
    /// element step.
    /// </summary>
    private void ToolPreButtonClick()
    {
        switch(m_CurToolType)
        {
            case ToolType.BEAKER:
                BeakerPanelControl(false);
                break;
            case ToolType.DIGITALPIPET:
                DigitalPipetPanelControl(false);
                break;
            case ToolType.MICROSCALE:
                MicroScalePanelControl(false);
                break;
            case ToolType.HOTPLATE:
                HotplatePanelControl(false);
                break;
            case ToolType.FUMEHOOD:
                FumeHoodPanelControl(false);
                break;
        }
    }

    /// <summary>
    /// Routes Next to the step for m_CurToolType. The fume hood step handles leaving forward to the
    /// beer step.
    /// </summary>
    private void ToolNextButtonClick()
    {
        switch(m_CurToolType)
        {
            case ToolType.BEAKER:
                BeakerPanelControl(true);
                break;
            case ToolType.DIGITALPIPET:
                DigitalPipetPanelControl(true);
                break;
            case ToolType.MICROSCALE:
                MicroScalePanelControl(true);
                break;
            case ToolType.HOTPLATE:
                HotplatePanelControl(true);
                break;
            case ToolType.FUMEHOOD:
                FumeHoodPanelControl(true);
                break;
        }
    }

    /// <summary>
    /// Resets both cameras, then dispatches on m_CurLearningType. For example, at BEER it calls
    /// BeerPanelControl(false), which sets TOOL and FUMEHOOD, so the following Previous goes
    /// through ToolPreButtonClick to the hotplate.
    /// </summary>
    public void PreButtonClick()
    {
        InitCamera();
        switch(m_CurLearningType)
        {
            case LearningType.SYNOPSIS:
                SynopsisPanelControl(false);
                break;
            case LearningType.PRINCIPLE:
                PrinciplePanelControl(false);
                break;
            case LearningType.ELEMENT:
                ElementPanelControl(false);
                break;
            case LearningType.TOOL:
                ToolPreButtonClick();
                break;
            case LearningType.BEER:
                BeerPanelControl(false);
                break;
            case LearningType.CURVE:
                CurvePanelControl(false);
                break;
        }
    }

    /// <summary>
    /// Resets both cameras, then dispatches on m_CurLearningType. For example, at ELEMENT it calls
    /// ElementPanelControl(true), which sets TOOL and BEAKER, so the following Next reaches
    /// BeakerPanelControl(true) through ToolNextButtonClick.
    /// </summary>
    public void NextButtonClick()
    {
        InitCamera();
        switch(m_CurLearningType)
        {
            case LearningType.SYNOPSIS:
                SynopsisPanelControl(true);
                break;
            case LearningType.PRINCIPLE:
                PrinciplePanelControl(true);
                break;
            case LearningType.ELEMENT:
                ElementPanelControl(true);
                break;
            case LearningType.TOOL:
                ToolNextButtonClick();
                break;
            case LearningType.BEER:
                BeerPanelControl(true);
                break;
            case LearningType.CURVE:
                CurvePanelControl(true);
                break;
        }
    }
}
