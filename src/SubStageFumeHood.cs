using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using HighlightingSystem;
using LiquidVolumeFX;

public partial class SubStageFumeHood : MonoBehaviour
{

    /// <summary>
    /// Fields below are assigned in the Inspector; PrepareSubstage and FinalizeSubStage dereference
    /// the hood objects and the door opener without null checks.
    /// </summary>
    public GameObject m_CameraDirector;
    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;
    public GameObject m_PipetteGroup;

    public GameObject m_Hood1Group;
    public GameObject m_Hood1LampSwitch;
    public GameObject m_Hood1LampOn;
    public GameObject m_Hood1LampOff;
    public GameObject m_Hood1BlowerSwitch;
    public GameObject m_Hood1Door;
    public FumeHoodDoorOpenCloser m_Hood1DoorOpenCloser;
    public AudioSource m_FumeHood1_Blower_AudioSource;

    public GameObject m_MainCameraObj;

    public float m_DefaultTransitionTime = 1.0f;

    /// <summary>
    /// Neither this field nor liquid_Beaker is read anywhere in the code shown.
    /// </summary>
    private float m_LaboratoryScaleFactor;
    private LiquidVolume liquid_Beaker;
    /// <summary>
    /// True by default, so HighlightObj also attaches click or switch controls; when false,
    /// highlighting is purely visual.
    /// </summary>
    private bool m_InteractionMode = true;

    //Sub Stage State
	public enum FumeHoodStage
	{
        /// <summary>
        /// NONE = -1 shifts the remaining members to start at 0, so LAMP_ON is 0 and DOOR_CLOSE is
        /// 5.
        /// </summary>
        NONE = -1,
        LAMP_ON,
		BLOWER_ON,
		DOOR_OPEN,
		LAMP_OFF,
		BLOWER_OFF,
		DOOR_CLOSE,
	}

    public enum FumeHoodLampStatus
    {
        NONE = -1,
        POWER_ON,
        POWER_OFF
    }

    public enum FumeHoodBlowerStatus
    { 
        NONE = -1,
        POWER_ON,
        POWER_OFF
    }

    public enum FumeHoodDoorStatus
    {
        NONE = -1,
        OPEN,
        CLOSE
    }

    public delegate void CompleteHandler();

    #if false // repeats the top-level ObjectOriginTransform (ObjectOriginTransform.cs), which these calls fit
    public partial class ObjectOriginTransform
    {
        private GameObject m_Object;

        public ObjectOriginTransform(GameObject obj, Vector3 position, Vector3 eulerAngle)
        {
            m_Object = obj;
            m_Position = position;
            m_EulerAngle = eulerAngle;
        }

        public GameObject Object
        {
            set { m_Object = value; }
            get { return m_Object; }
        }

        public Vector3 Position
        {
            set { m_Position = value; }
            get { return m_Position; }
        }

        public Vector3 EulerAngle
        {
            set { m_EulerAngle = value; }
            get { return m_EulerAngle; }
        }
    }
    #endif

    /// <summary>
    /// Neither this dictionary nor the saved origin transforms are read back anywhere in the code
    /// shown.
    /// </summary>
    private Dictionary<GameObject, bool> m_LayoutCompletionInfo = new Dictionary<GameObject, bool>();

    List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

    //Steer Sub Stage Status
    CompleteHandler m_CompletionHandler;
    List<MoveType> typeList;
    List<float> timeList;

    bool isDoorAction = false;
    bool doAction = false;
    bool m_ResetRotation = false;

    FumeHoodStage m_State;
    FumeHoodLampStatus lampStatus = FumeHoodLampStatus.POWER_OFF;
    FumeHoodBlowerStatus blowerStatus = FumeHoodBlowerStatus.POWER_OFF;
    FumeHoodDoorStatus doorStatus = FumeHoodDoorStatus.CLOSE;

	private UnityAction m_DoneAction;
	
	void Start ()
    {
	
	}
    #region Sub-Stage Common
	/// <summary>
	/// Puts the hood into a known baseline: instruments locked, lamp and blower switches rotated to
	/// off, sash closed with no completion handler, and the hood group shown.
	/// </summary>
	public void PrepareSubstage()
    {
        // The sample group's own collider is re-enabled immediately after, so it stays clickable
        // while the other instruments are locked.
        EnableExperimentalInstrument(false);
        EnableObjectsMeshCollider(m_SampleGroup, true);

        //Lamp Switch
        m_OriginTransformList
            .Add(new ObjectOriginTransform(m_Hood1LampSwitch, m_Hood1LampSwitch.transform.position, m_Hood1LampSwitch.transform.eulerAngles));
        //Blower Switch
        m_OriginTransformList
            .Add(new ObjectOriginTransform(m_Hood1BlowerSwitch, m_Hood1BlowerSwitch.transform.position, m_Hood1BlowerSwitch.transform.eulerAngles));
        //Door
        m_OriginTransformList
            .Add(new ObjectOriginTransform(m_Hood1Door, m_Hood1Door.transform.position, m_Hood1Door.transform.eulerAngles));

        //Off Lamp Switch
        m_ResetRotation = true;
        OnOffLampSwitch(m_Hood1LampSwitch, false);
        // The lamp and blower status fields are not reset here; the reset rotations set both
        // to POWER_OFF when they finish.
        OnOffBlowerSwitch(m_Hood1BlowerSwitch, false);
        m_ResetRotation = false;
        // The handler is cleared before DoorClose so that this reset close cannot fire
        // CompleteDoorAction and end a lesson step early.
        m_Hood1DoorOpenCloser.SetHandler(null);
        m_Hood1DoorOpenCloser.DoorClose();
        SetDoorStatus(false);

        if (m_Hood1Group != null && m_Hood1Group.activeSelf == false)
            m_Hood1Group.SetActive(true);
    }

    public void FinalizeSubStage()
    {
        // Stopping the coroutines first keeps an unfinished DoRotate from firing CompleteDoAction
        // after the teardown.
        StopAllCoroutines();
        HighlighterInteraction.TriggerAllOff();

        //Off Lamp Switch
        m_ResetRotation = true;
        OnOffLampSwitch(m_Hood1LampSwitch, false);
        OnOffBlowerSwitch(m_Hood1BlowerSwitch, false);
        m_ResetRotation = false;
        if (m_FumeHood1_Blower_AudioSource != null)
            m_FumeHood1_Blower_AudioSource.Stop();
        m_Hood1DoorOpenCloser.SetHandler(null);
        m_Hood1DoorOpenCloser.DoorClose();
        SetDoorStatus(false);

        if (m_Hood1Group != null && m_Hood1Group.activeSelf == true)
            m_Hood1Group.SetActive(false);
    }
    #endregion

    #region Sub-Stage Steer Functions

    /// <summary>
    /// Each steer method only highlights the target part; the lesson step ends when the learner's
    /// click runs the action through to CompleteAction.
    /// </summary>
    public void FumeHood1LampOn()
    {
        SetStageStatus(FumeHoodStage.LAMP_ON);

        HighlightObj(m_Hood1LampSwitch, true, CompleteHighLight);
    }

    public void FumeHood1BlowerOn()
    {
        SetStageStatus(FumeHoodStage.LAMP_ON);

        HighlightObj(m_Hood1BlowerSwitch, true, CompleteHighLight);
    }

    public void FumeHood1DoorOpen()
    {
        SetStageStatus(FumeHoodStage.LAMP_ON);

        HighlightObj(m_Hood1Door, true, CompleteHighLight);
    }

    public void FumeHood1LampOff()
    {
        SetStageStatus(FumeHoodStage.LAMP_ON);

        HighlightObj(m_Hood1LampSwitch, true, CompleteHighLight);
    }

    public void FumeHood1BlowerOff()
    {
        SetStageStatus(FumeHoodStage.LAMP_ON);

        HighlightObj(m_Hood1BlowerSwitch, true, CompleteHighLight);
    }

    public void FumeHood1DoorClose()
    {
        SetStageStatus(FumeHoodStage.LAMP_ON);

        HighlightObj(m_Hood1Door, true, CompleteHighLight);
    }

	public void SetCallback(UnityAction doneAction)
	{
		m_DoneAction = doneAction;
	}
    #endregion

    #region Sub-Stage Highlight & Add Component

    public void EnableExperimentalInstrument(bool enable)
    {
        // Every group must be assigned: a null entry throws when its transform is read.
        foreach (GameObject obj in new List<GameObject>() { m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_SampleGroup, m_DishPipetteGroup, m_PipetteGroup })
        {
            EnableObjectsMeshCollider(obj, enable);

            // Only children that carry both ObjectDragControl and MeshCollider are switched;
            // children lacking either one keep their current state.
            for (int childCount = 0; childCount < obj.transform.childCount; childCount++)
            {
                GameObject childObj = obj.transform.GetChild(childCount).gameObject;
                ObjectDragControl objDragControl = childObj.GetComponent<ObjectDragControl>();
                MeshCollider meshCollider = childObj.GetComponent<MeshCollider>();
                if(objDragControl != null && meshCollider != null)
                {
                    objDragControl.enabled = enable;
                    meshCollider.enabled = enable;
                }

            }
        }

    }

    public void EnableFumeHoodSwitchController(GameObject obj, bool enable)
    {
        //Switch Add Component
        if (enable == true)
        {
            // Adding the component only when absent keeps repeated highlights from stacking
            // duplicate controls.
            if (obj.GetComponent<FumeHoodSwitchControl>() == null)
                obj.AddComponent<FumeHoodSwitchControl>();
            obj.GetComponent<FumeHoodSwitchControl>().FumeHoodObj = this.gameObject;
        }

        else if (obj.GetComponent<FumeHoodSwitchControl>() != null)
            DestroyImmediate(obj.GetComponent<FumeHoodSwitchControl>());
    }

    public void EnableObjectsMeshCollider(GameObject obj, bool enable)
    {
        if (enable == true)
        {
            // A collider that is freshly added starts out enabled, which is why only an existing
            // one needs enabling.
            if (obj.GetComponent<MeshCollider>() == null)
                obj.AddComponent<MeshCollider>();
            else
            {
                obj.GetComponent<MeshCollider>().enabled = enable;
            }
        }
        else if (obj.GetComponent<MeshCollider>() != null)
            obj.GetComponent<MeshCollider>().enabled = enable;
    }

    //Experimental Instrument Add Component
    public void EnableObjectsClickController(GameObject obj, bool enable)
    {
        if (enable == true)
        {
            if (obj.GetComponent<SubStageObjectClickControl>() == null)
                obj.AddComponent<SubStageObjectClickControl>();
        }
        else if (obj.GetComponent<SubStageObjectClickControl>() != null)
            DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
    }

    //Experimental Instrument Highlight
    void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback = null)
    {
        Highlighter hlt = obj.GetComponent<Highlighter>();
        // Throws when obj has no Highlighter component.
        hlt.enabled = enable == true ? true : false;
        hlt.tween = enable == true ? true : false;

        //Steer Mode일 때에는 Click Control은 적용되지 않는다.
        if (m_InteractionMode == false)
            return;

        // The match is on scene object names, so renaming these objects in the scene silently
        // stops the click controls from being attached.
        switch (obj.name)
        {
            case "FumeHood1_LampSwitch":
                EnableFumeHoodSwitchController(m_Hood1LampSwitch, true);
                EnableObjectsMeshCollider(m_Hood1LampSwitch, true);
                break;
            case "FumeHood1_BlowerSwitch":
                EnableFumeHoodSwitchController(m_Hood1BlowerSwitch, true);
                EnableObjectsMeshCollider(m_Hood1BlowerSwitch, true);
                break;
            case "FumeHood1_Door":
                // The clickable part is the child named FumeHood_Door, and Find throws when that
                // child is missing.
                GameObject door = m_Hood1Door.transform.Find("FumeHood_Door").gameObject;
                EnableObjectsClickController(door, true);
                EnableObjectsMeshCollider(door, true);
                break;
        }
    }
    #endregion

    #region Event Callback

    private void CompleteHighLight(GameObject obj)
    {
        HighlightObj(obj, false);
    }

    public void OnClickEvent(GameObject obj)
    {
        switch (obj.name)
        {
            // The click control is removed after every click, including clicks on other objects,
            // so each highlight allows exactly one click.
            case "FumeHood_Door":
                HighlightObj(m_Hood1Door, false);
                OpenCloseFumeHoodDoor(obj);
                break;

        }
        DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
    }

    private void SetHandler(CompleteHandler handler)
    {
        m_CompletionHandler = handler;
    }

    #endregion

    #region Control with Stage Status
    public void SetStageStatus(FumeHoodStage m_Value)
    {
        m_State = m_Value;
    }

    public FumeHoodStage GetStageStatus()
    {
        return m_State;
    }

    public void SetLampPowerStatus(bool state)
    {
        if (state == true)
        {
            this.lampStatus = FumeHoodLampStatus.POWER_ON;
        }
        else
        {
            this.lampStatus = FumeHoodLampStatus.POWER_OFF;
        }
    }

    public FumeHoodLampStatus GetLampPowerStatus()
    {
        return this.lampStatus;
    }

    public void SetDoorStatus(bool state)
    {
        if (state == true)
        {
            this.doorStatus = FumeHoodDoorStatus.OPEN;
        }
        else
        {
            this.doorStatus = FumeHoodDoorStatus.CLOSE;
        }
    }

    public FumeHoodDoorStatus GetDoorStatus()
    {
        return this.doorStatus;
    }

    public void SetBlowerPowerStatus(bool state)
    {
        if (state == true)
        {
            this.blowerStatus = FumeHoodBlowerStatus.POWER_ON;
        }
        else
        {
            this.blowerStatus = FumeHoodBlowerStatus.POWER_OFF;
        }
    }

    public FumeHoodBlowerStatus GetBlowerPowerStatus()
    {
        return this.blowerStatus;
    }

    #endregion

    #region Click Event Control
    //Experimental Instrument Click Contro

    //state = true -> Rotate 45 Degree
    //state = false -> Rotate -45 Degree
    public void RotateSwitch(GameObject obj, bool state)
    {
        // A request that matches the current power state returns early and keeps the switch
        // control, so the learner can try again; any other request removes it.
        switch (obj.name)
        {
            case "FumeHood1_LampSwitch":
                if (GetLampPowerStatus() == FumeHoodLampStatus.POWER_OFF)
                {
                    if (state == false)
                        return;
                    
                    // doAction records the target state for CompleteDoAction, which reads it once
                    // the rotation has finished.
                    doAction = true;
                    OnOffLampSwitch(obj, state);
                }
                else if (GetLampPowerStatus() == FumeHoodLampStatus.POWER_ON)
                {
                    if (state == true)
                        return;

                    doAction = false;
                    OnOffLampSwitch(obj, state);
                }
                break;
            case "FumeHood1_BlowerSwitch":
                if (GetBlowerPowerStatus() == FumeHoodBlowerStatus.POWER_OFF)
                {
                    if (state == false)
                        return;

                    if (m_FumeHood1_Blower_AudioSource != null)
                        m_FumeHood1_Blower_AudioSource.Play();
                    doAction = true;
                    OnOffBlowerSwitch(obj, state);
                }
                else if (GetBlowerPowerStatus() == FumeHoodBlowerStatus.POWER_ON)
                {
                    if (state == true)
                        return;
                    
                    if (m_FumeHood1_Blower_AudioSource != null)
                        m_FumeHood1_Blower_AudioSource.Stop();
                    doAction = false;
                    OnOffBlowerSwitch(obj, state);
                }
                break;
        }
        HighlightObj(obj, false);
        if (obj.GetComponent<FumeHoodSwitchControl>() != null)
            DestroyImmediate(obj.GetComponent<FumeHoodSwitchControl>());
    }

    public void OnOffLampSwitch(GameObject obj, bool state)
    {
        if (state == true)
        {
            // The lamp visuals change immediately, but lampStatus is only updated when the
            // two-second rotation completes.
            StartCoroutine(DoRotate(obj, new Vector3(0, 90.0f, 45.0f), 2.0f, CompleteDoAction));
            m_Hood1LampOn.SetActive(true);
            m_Hood1LampOff.SetActive(false);
        }
        else
        {
            StartCoroutine(DoRotate(obj, new Vector3(0, 90.0f, -45.0f), 2.0f, CompleteDoAction));
            m_Hood1LampOn.SetActive(false);
            m_Hood1LampOff.SetActive(true);
        }
    }

    /// <summary>
    /// This can run twice per rotation, once from DoRotate directly and once through the callback,
    /// so m_DoneAction is nulled after its first call to keep the lesson from advancing twice.
    /// </summary>
    private void CompleteDoAction(GameObject obj)
    {
        switch (obj.name)
        {
            case "FumeHood1_LampSwitch":
                if (doAction == true)
                {
                    SetStageStatus(FumeHoodStage.LAMP_ON);
                    SetLampPowerStatus(doAction);
                }
                else
                {
                    SetStageStatus(FumeHoodStage.LAMP_OFF);
                    SetLampPowerStatus(doAction);
                }
                break;
            case "FumeHood1_BlowerSwitch":
                if (doAction == true)
                {
                    SetStageStatus(FumeHoodStage.BLOWER_ON);
                    SetBlowerPowerStatus(doAction);
                }
                else
                {
                    SetStageStatus(FumeHoodStage.BLOWER_OFF);
                    SetBlowerPowerStatus(doAction);
                }
                break;
            case "FumeHood1_Door":
                SingleSceneObject<GCameraDirector>.G.UnLock();
                if (doAction == true)
                {
                    SetStageStatus(FumeHoodStage.DOOR_OPEN);
                    SetDoorStatus(doAction);
                }
                else
                {
                    SetStageStatus(FumeHoodStage.DOOR_CLOSE);
                    SetDoorStatus(doAction);
                }
                break;
        }
        // Resetting here means a second call sees false and records the OFF status.
        doAction = false;
        CompleteAction();
    }

    public void OnOffBlowerSwitch(GameObject obj, bool state)
    {
        if (state == true)
        {
            StartCoroutine(DoRotate(obj, new Vector3(0, 90.0f, 45.0f), 2.0f, CompleteDoAction));
        }
        else
        {
            StartCoroutine(DoRotate(obj, new Vector3(0, 90.0f, -45.0f), 2.0f, CompleteDoAction));
        }
    }

    IEnumerator DoRotate(GameObject obj, Vector3 target, float elapse, System.Action<GameObject> callback)
    {
        bool resetRotation = m_ResetRotation;
        float ElapsedTime = 0;
        while (ElapsedTime <= elapse)
        {
            ElapsedTime += Time.deltaTime;
            // Lerping from the current rotation with a t that rises to 1 eases the motion out and
            // makes it land on the target by the final frame.
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(target), ElapsedTime / elapse);
            yield return null;
        }
        if (resetRotation)
        {
            if (obj == m_Hood1LampSwitch)
                SetLampPowerStatus(false);
            else if (obj == m_Hood1BlowerSwitch)
                SetBlowerPowerStatus(false);
        }
        else
            CompleteDoAction(obj);
    }

    public void OpenCloseFumeHoodDoorControl(GameObject obj, bool state)
    {
        OpenCloseFumeHoodDoor(obj);
        SetDoorStatus(state);
    }

    public void OpenCloseFumeHoodDoor(GameObject obj)
    {
        SingleSceneObject<GCameraDirector>.G.UnLock();
        bool state = false;
        // The door status flips right away, before the animation ends; CompleteDoorAction only
        // closes the message and ends the step.
        if (GetDoorStatus() == FumeHoodDoorStatus.OPEN)
        {
            state = false;
            m_Hood1DoorOpenCloser.SetHandler(CompleteDoorAction);
            m_Hood1DoorOpenCloser.DoorClose();
            SetDoorStatus(state);
        }
        else
        {
            state = true;
            m_Hood1DoorOpenCloser.SetHandler(CompleteDoorAction);
            m_Hood1DoorOpenCloser.DoorOpen();
            SetDoorStatus(state);
        }

    }

    private void CompleteDoorAction()
    {
         CompleteAction();
    }

    /// <summary>
    /// The done action is cleared after a single call, so every lesson step must register a fresh
    /// callback through SetCallback.
    /// </summary>
    private void CompleteAction()
    {
        MessageBoxController<GMessageBoxStory>.G.CloseMessage();

        if (m_DoneAction != null)
        {
            m_DoneAction();
            m_DoneAction = null;
        }
    }
    #endregion
}
