/*
 * Runs the interactive hot-plate exercise: tongs carry a beaker onto the plate, the plate is
 * powered on, a temperature is set, and the displayed temperature climbs until the water smokes.
 * The step methods record a HotPlateStageStatus and highlight one object; highlighting attaches a
 * click or dial control that receives this GameObject as HotPlateObj. Animations chain through
 * tween and coroutine callbacks, and each finished step ends in CompleteAction, which runs the
 * UnityAction stored by SetCallback and then clears it. PrepareSubstage records origin transforms,
 * which FinalizeSubStage restores after halting all motion.
 */
using System.Collections;
using System.Collections.Generic;
using HighlightingSystem;
using LiquidVolumeFX;
using Pixelplacement;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class SubStageHotPlate : MonoBehaviour
{
    /// <summary>
    /// This is captured at the end of PrepareSubstage and later serves as the end anchor when the
    /// tongs return.
    /// </summary>
    private Vector3 m_TongsHandleOriginPosition;
    // Const Variable
    private const float DEFAULT_MOVE_TIME = 1.5f;
    /// <summary>
    /// RotateObj uses this both as its base duration and as the divisor for lerp progress.
    /// </summary>
    private const float MAX_ROTATION_TIME = 1.5f;
    /// <summary>
    /// Once the displayed temperature reaches or exceeds this value during HeatUp, beaker smoke
    /// turns on.
    /// </summary>
    private const float DISTILLEDWATER_BOILING_POINT = 99.98f;
    private const string HOTPLATE_ZERO_VELUE = "0";
    private const string HOTPLATE_DEFAULT_SET_VELUE = "100";

    // private Variable
    private delegate void CompleteHandler();
    private LiquidVolume liquid_Beaker;
    private CompleteHandler m_CompletionHandler = null;
    private List<MoveType> typeList;
    private List<float> timeList;
    private bool powerStatus = false;
    private bool m_HotPlateHeatUpStartState = false;
    /// <summary>
    /// The status starts at NONE. Power and heating logic compare its integer value against zero.
    /// </summary>
    private HotPlateStageStatus status = HotPlateStageStatus.NONE;
    private List<string> m_ObjectNameList = new List<string>();
    private bool m_InteractionMode = true;
    
    private UnityAction m_DoneAction;
    /// <summary>
    /// Each entry pairs an object with its position, rotation and parent at prepare time, for
    /// FinalizeSubStage to restore in list order.
    /// </summary>
    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();
    private PowderParticleControll powderScript;

    // Serialized Variable
    [SerializeField]
    public float m_DefaultTransitionTime = 1.0f;
    public GameObject m_CameraDirector;
    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;
    public GameObject m_PipetteGroup;
    public GameObject m_Beaker;
    public GameObject[] m_StagePosition;
    public GameObject m_PowerButton;
    public GameObject m_TemperatureDial;
    public GameObject m_CurrentTemperatureText;
    public GameObject m_SettingTemperatureText;
    public GameObject m_PowderParticle;

    public AudioSource m_HotPlate_PowerButton_AudioSource;

    public GameObject m_TongsHandleObj;
    public GameObject m_TongsHandleLeftObj;
    public GameObject m_TongsHandleRightObj;
    public GameObject m_GlovehandsTongsObj;

    public Spline m_BeakerSpline;
    public Spline m_TongsHandleToBeakerSpline;

    // TEST
    public GameObject m_MainCameraObj;
    // END OF TEST

    private float m_LaboratoryScaleFactor;

    // Unity Method
    private void Start()
    {
        // The reference is cached before the particle object is deactivated. PrepareSubstage later
        // reactivates the object and calls Init through this reference.
        powderScript = m_PowderParticle.GetComponent<PowderParticleControll>();
        m_PowderParticle.SetActive(false);
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.LeftControl))
        {
        }
    }


    public void PrepareSubstage()
    {
        m_HotPlateHeatUpStartState = false;
        powerStatus = false;

        m_ObjectNameList.Add("Beaker1000ml_2");
        m_ObjectNameList.Add("HotPlate_PowerButton");
        m_ObjectNameList.Add("HotPlate_TemperatureDial");

        // HotPlate Substage 끝나면 원위치 시키기 위한 Origin값 셋팅
        if (m_Beaker)
        {
            // The beaker's parent is read here, so the beaker must have a parent when the substage
            // is prepared.
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Beaker, m_Beaker.transform.position, m_Beaker.transform.eulerAngles, m_Beaker.transform.parent.gameObject));
        }

        if (m_TongsHandleObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_TongsHandleObj, m_TongsHandleObj.transform.position, m_TongsHandleObj.transform.eulerAngles, m_TongsHandleObj.transform.parent.gameObject));
        }

        // 실험기구 Collider 기능 OFF
        EnableExperimentalInstrument(false);
        // This runs after the group-wide disable so the sample group's own collider ends up
        // enabled. Swapping the two calls would leave it off.
        EnableObjectsMeshCollider(m_SampleGroup, true);

        // The liquid component is read from the beaker's first child. FinalizeSubStage relies on
        // this reference having been set.
        liquid_Beaker = m_Beaker.transform.GetChild(0).GetComponent<LiquidVolume>();
        liquid_Beaker.level = 0.65f;

        m_PowderParticle.SetActive(true);
        powderScript.Init(m_PowderParticle, 0.01f, 0.5f);

        m_Beaker.transform.position = m_StagePosition[0].transform.position;
        // This is recorded after the beaker is placed at the first stage position, and it gives
        // the tongs' return target for the rest of the substage.
        m_TongsHandleOriginPosition = m_TongsHandleObj.transform.position;
    }

    /// <summary>
    /// Stops coroutines and tweens before restoring transforms, so no running motion can
    /// overwrite the restored positions afterwards.
    /// </summary>
    public void FinalizeSubStage()
    {
        m_HotPlateHeatUpStartState = false;
        powerStatus = false;
        liquid_Beaker.level = 0.0f;
        liquid_Beaker.smokeEnabled = false;

        StopAllCoroutines();
        Tween.StopAll();
        HighlighterInteraction.TriggerAllOff();

        m_PowderParticle.SetActive(false);

        // PowerOnOffHotPlate clears both temperature texts and runs CompleteAction unless the
        // status value is negative.
        PowerOnOffHotPlate(false);

        m_GlovehandsTongsObj.SetActive(false);
        // This schedules a jaw reset 0.5 seconds later. StopAllCoroutines has already run above,
        // so this new timer still fires.
        RotateTongs(false);

        foreach (ObjectOriginTransform originTransform in m_OriginTransformList)
        {
            originTransform.Object.transform.position = originTransform.Position;
            originTransform.Object.transform.eulerAngles = originTransform.EulerAngle;
            // The parent is reattached after the world position is set. Assigning transform.parent
            // keeps the world pose, so the restored position survives the reparenting.
            if(originTransform.ParentObject != null)
                originTransform.Object.transform.parent = originTransform.ParentObject.transform;
        }
    }

    public void SetCallback(UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

    public void EnableExperimentalInstrument(bool enable)
    {
        List<GameObject> experimentInstrumentList = new List<GameObject>()
        {
            m_GlasswareGroup01,
            m_GlasswareGroup02,
            m_GlasswareGroup03,
            m_SampleGroup,
            m_DishPipetteGroup,
            m_PipetteGroup,
        };

        foreach (GameObject gameObject in experimentInstrumentList)
        {
            EnableObjectsMeshCollider(gameObject, enable);

            // Only direct children that have both an ObjectDragControl and a MeshCollider are
            // toggled. A child missing either component is left unchanged.
            for (int i = 0; i < gameObject.transform.childCount; ++i)
            {
                GameObject childObj = gameObject.transform.GetChild(i).gameObject;
                ObjectDragControl objectDragControl = childObj.GetComponent<ObjectDragControl>();
                MeshCollider meshCollider = childObj.GetComponent<MeshCollider>();

                if (objectDragControl != null && meshCollider != null)
                {
                    objectDragControl.enabled = enable;
                    meshCollider.enabled = enable;
                }
            }
        }
    }

    /// <summary>
    /// Enabling adds the click control if it is absent and points its HotPlateObj at this
    /// GameObject. Disabling destroys the control immediately, so it is gone within the same frame.
    /// </summary>
    public void EnableObjectsClickController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<SubStageObjectClickControl>() == null)
            {
                obj.AddComponent<SubStageObjectClickControl>();
            }
            obj.GetComponent<SubStageObjectClickControl>().HotPlateObj = gameObject;
        }
        else
        {
            if (obj.GetComponent<SubStageObjectClickControl>() != null)
            {
                DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
            }
        }
    }

    public void EnableObjectsMeshCollider(GameObject obj, bool enable)
    {
        if (enable)
        {
            // A newly added MeshCollider is enabled by default, so only an existing collider needs
            // its flag set.
            if (obj.GetComponent<MeshCollider>() == null)
            {
                obj.AddComponent<MeshCollider>();
            }
            else
            {
                obj.GetComponent<MeshCollider>().enabled = enable;
            }
        }
        else
        {
            // Disabling never adds a collider; objects without one are skipped.
            if (obj.GetComponent<MeshCollider>() != null)
            {
                obj.GetComponent<MeshCollider>().enabled = enable;
            }
        }
    }

    private void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback)
    {
        Highlighter hL = obj.GetComponent<Highlighter>();
        hL.enabled = enable ? true : false;
        hL.tween = ((enable) ? true : false);

        // Turning the highlight off only clears it. Controls added earlier remain in place.
        if (!enable) { return; }

        if (m_InteractionMode)
        {
            // Matching is by object name, so the scene objects must keep these exact names.
            switch (obj.name)
            {
                case "Beaker1000ml_2":
                    EnableObjectsClickController(m_Beaker, true);
                    EnableObjectsMeshCollider(m_Beaker, true);
                    break;
                case "HotPlate_PowerButton":
                    EnableObjectsClickController(m_PowerButton, true);
                    EnableObjectsMeshCollider(m_PowerButton, true);
                    break;
                case "HotPlate_TemperatureDial":
                    // An existing dial control is reused instead of adding a second one, and its
                    // HotPlateObj is rebound either way.
                    if (m_TemperatureDial.GetComponent<HotPlateTemperatureControl>() == null)
                    {
                        HotPlateTemperatureControl temperatureControll = m_TemperatureDial.AddComponent<HotPlateTemperatureControl>();
                        temperatureControll.HotPlateObj = gameObject;
                    }
                    else
                    {
                        HotPlateTemperatureControl temperatureControll = m_TemperatureDial.GetComponent<HotPlateTemperatureControl>();
                        temperatureControll.HotPlateObj = gameObject;
                    }
                    EnableObjectsMeshCollider(m_TemperatureDial, true);
                    break;
            }
        }
    }

    // 가이드 하이라이트 완료 시 실행
    private void CompleteHighLight(GameObject obj)
    {
        HighlightObj(obj, false, null);
    }

    public void OnClickEvent(GameObject obj)
    {
        // The highlight is cleared first and the click control is destroyed last, so each
        // highlighted click is consumed once. The object needs a new HighlightObj call before it
        // is clickable again.
        HighlightObj(obj, false, null);

        switch (obj.name)
        {
            case "HotPlate_PowerButton":
                if (m_HotPlate_PowerButton_AudioSource != null)
                {
                    m_HotPlate_PowerButton_AudioSource.Play();
                }

                bool power = GetPowerStatus();
                // The toggle reads the tracked flag. PowerOnOffHotPlate then flips that flag
                // itself through SetPowerStatus.
                PowerOnOffHotPlate(!power);
                break;
            case "Beaker1000ml_2":
                // This starts the beaker chain: tongs move to the beaker, the beaker moves along
                // its spline, the tongs return, and then CompleteAction runs.
                MoveTongsHandleToBeaker(m_TongsHandleObj, m_Beaker, m_TongsHandleToBeakerSpline, new System.Action<GameObject>(MoveTongsHandleToBeakerCompleted));
                break;
            default: break;
        }

        DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
    }

    private void SetHandler(CompleteHandler handler)
    {
        m_CompletionHandler = handler;
    }

    public void SetStageStatus(HotPlateStageStatus m_Value)
    {
        status = m_Value;
    }

    public HotPlateStageStatus GetStageStatus()
    {
        return status;
    }

    public void SetPowerStatus()
    {
        // The flag is flipped rather than set, so each call must pair with exactly one real power
        // change.
        powerStatus = !powerStatus;
    }

    public bool GetPowerStatus()
    {
        return powerStatus;
    }

    public void StartBeakerMoveToHotPlate()
    {
        SetStageStatus(HotPlateStageStatus.BEAKER_ON_HOTPLATE);

        HighlightObj(m_Beaker, true, new System.Action<GameObject>(CompleteHighLight));
    }

    public void SetPowerHotPlate()
    {
        SetStageStatus(HotPlateStageStatus.POWER_ON);

        HighlightObj(m_PowerButton, true, new System.Action<GameObject>(CompleteHighLight));
    }

    public void SettingHotPlateTemperature()
    {
        SetStageStatus(HotPlateStageStatus.SET_TEMPERATURE);

        HighlightObj(m_TemperatureDial, true, new System.Action<GameObject>(CompleteHighLight));
    }

    public void HeatupHotPlateTemperature()
    {
        // This guard prevents a second request from starting another coroutine while one is
        // running. HeatUp clears the flag when it finishes.
        if(m_HotPlateHeatUpStartState)
        {
            return;
        }

        if ((int)GetStageStatus() >= 0)
        {
            // The powder lifetime is m_DefaultTransitionTime * 10, which is 10 at the default of
            // 1.0.
            powderScript.SetLifeTime(m_PowderParticle, m_DefaultTransitionTime * 10);
        }

        m_HotPlateHeatUpStartState = true;
        StartCoroutine(HeatUp(m_DefaultTransitionTime * 5));
    }

    IEnumerator HeatUp(float elapse)
    {
        // Both texts must parse as numbers when heating starts. An empty text, as left by
        // power-off, makes float.Parse throw.
        float currentTemperature = float.Parse(m_CurrentTemperatureText.GetComponent<Text>().text);
        float settingTemperature = float.Parse(m_SettingTemperatureText.GetComponent<Text>().text);

        while (currentTemperature < settingTemperature)
        {
            // The target is re-read every frame, so turning the dial during heating moves the
            // target.
            settingTemperature = float.Parse(m_SettingTemperatureText.GetComponent<Text>().text);
            
            // The temperature rises 25 degrees per second of frame time. For example, going from 0
            // to the default 100 takes about 4 seconds.
            currentTemperature += Time.deltaTime * 25;
            // "N0" rounds the value for display, so 42.7 shows as 43.
            m_CurrentTemperatureText.GetComponent<Text>().text = currentTemperature.ToString("N0");
            // When the temperature reaches 99.98, smoke starts and the powder particles are told
            // to stop on every later frame. A target below 99.98 never produces smoke.
            if (currentTemperature >= DISTILLEDWATER_BOILING_POINT && (int)GetStageStatus() >= 0)
            {
                liquid_Beaker.smokeEnabled = true;
                powderScript.Stop(m_PowderParticle);
            }
            yield return null;
        }

        // The final display snaps to the target, which removes any overshoot from the last frame's
        // step.
        m_CurrentTemperatureText.GetComponent<Text>().text = settingTemperature.ToString("N0");
        HighlightObj(m_TemperatureDial, false, null);
        // The dial control is removed so the temperature can no longer change once heating has
        // finished.
        DestroyImmediate(m_TemperatureDial.GetComponent<HotPlateTemperatureControl>());
        m_HotPlateHeatUpStartState = false;

        CompleteAction();
    }

    public void SetTemperatureText(string m_Value)
    {
        m_SettingTemperatureText.GetComponent<Text>().text = m_Value;
    }

    public void PowerOnOffHotPlate(bool power)
    {
        // While the status value is negative, the method only logs a warning. The flag, the texts
        // and the callback are left untouched.
        if((int)GetStageStatus() < 0)
        {
            Debug.LogWarning("<color=red> ※※※  비커를 핫플레이트에 올린 후 핫플레이트를 켭니다.</color>  ");
            return;
        }

        if (power)
        {
            SetStageStatus(HotPlateStageStatus.POWER_ON);
            m_CurrentTemperatureText.GetComponent<Text>().text = HOTPLATE_ZERO_VELUE;
            // Power-on sets the target to the default of 100, so a later HeatUp has numbers to
            // parse.
            m_SettingTemperatureText.GetComponent<Text>().text = HOTPLATE_DEFAULT_SET_VELUE;
        }
        else
        {
            SetStageStatus(HotPlateStageStatus.POWER_OFF);
            m_CurrentTemperatureText.GetComponent<Text>().text = string.Empty;
            m_SettingTemperatureText.GetComponent<Text>().text = string.Empty;
        }

        SetPowerStatus();
        CompleteAction();
    }

    private void CompletedBeakerAction(GameObject obj)
    {
        HotPlateStageStatus stageStatus = GetStageStatus();
        switch (stageStatus)
        {
            case HotPlateStageStatus.BEAKER_ON_HOTPLATE:
                // By this point the tongs are a child of the beaker, so the return path starts
                // where the beaker carried them.
                MoveTongsHandleToOriginPosition(m_TongsHandleObj, m_TongsHandleObj, m_TongsHandleToBeakerSpline, new System.Action<GameObject>(MoveTongsHandleToOriginPositionCompleted));
                break;
            default: break;
        }
    }

    // MoveTongsHandle To Beaker
    private void MoveTongsHandleToBeaker(GameObject obj, GameObject target, Spline spline, System.Action<GameObject> callback)
    {
        Vector3 originEulerAngles = obj.transform.eulerAngles;

        // Anchors are found by name among the spline's children. Moving them before the tween
        // makes the path run from the tongs' current position to the target's TongsHandlePosition
        // child.
        SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor obj_anchor in anchors)
        {
            if (obj_anchor.name == "StartAnchor")
                obj_anchor.gameObject.transform.position = obj.transform.position;

            if (obj_anchor.name == "EndAnchor")
            {
                // The target must have a direct child named TongsHandlePosition.
                GameObject obj_EndAnchorOrigin = target.transform.Find("TongsHandlePosition").gameObject;
                if (obj_EndAnchorOrigin)
                    obj_anchor.gameObject.transform.position = obj_EndAnchorOrigin.transform.position;
            }
        }

        // The tween lasts DEFAULT_MOVE_TIME with ease-in-out and no loop. The callback fires when
        // the tween completes.
        Tween.Spline(spline, obj.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        // The jaws close 0.5 seconds into the 1.5-second move.
        RotateTongs(true);
    }

    // MoveTongsHandle To Origin
    private void MoveTongsHandleToOriginPosition(GameObject obj, GameObject target, Spline spline, System.Action<GameObject> callback)
    {
        SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor obj_anchor in anchors)
        {
            if (obj_anchor.name == "StartAnchor")
                obj_anchor.gameObject.transform.position = obj.transform.position;

            if (obj_anchor.name == "EndAnchor")
                obj_anchor.gameObject.transform.position = m_TongsHandleOriginPosition;
        }

        Tween.Spline(spline, obj.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        // The rotation toward Euler (-90, 0, 0) runs alongside the spline move, not after it.
        StartCoroutine(RotateObj(obj.transform, new Vector3(-90, 0, 0), null));
        RotateTongs(false);
    }

    // RotateTongs
    private void RotateTongs(bool rotating)
    {
        if (rotating)
        {
            m_GlovehandsTongsObj.SetActive(true);
            StartCoroutine(ScheduleTimer(m_TongsHandleObj, 0.5f, delegate
            {
                // The jaws turn to -7 and +7 degrees around local z; the other branch returns both
                // to zero.
                m_TongsHandleRightObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -7));
                m_TongsHandleLeftObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 7));
            }));
        }
        else
        {
            StartCoroutine(ScheduleTimer(m_TongsHandleObj, 0.5f, delegate
            {
                m_TongsHandleRightObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                m_TongsHandleLeftObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }));
        }
    }

    // Tween Callback Methods
    private void MoveTongsHandleToBeakerCompleted(GameObject obj)
    {
        // The tongs are parented first so they ride along with the beaker on its spline.
        m_TongsHandleObj.transform.parent = m_Beaker.transform;
        // The beaker follows m_BeakerSpline as laid out in the scene, with its anchors left
        // unchanged, over 1.5 seconds.
        Tween.Spline(m_BeakerSpline, m_Beaker.transform, 0, 1, false, 1.5f, 0, Tween.EaseInOut, Tween.LoopType.None, null, new System.Action<GameObject>(CompletedBeakerAction), true);
    }

    private void MoveTongsHandleToOriginPositionCompleted(GameObject obj)
    {
        HotPlateStageStatus stageStatus = GetStageStatus();
        switch (stageStatus)
        {
            // Only the beaker step hides the glove hands and reports completion from here.
            case HotPlateStageStatus.BEAKER_ON_HOTPLATE:
                m_GlovehandsTongsObj.SetActive(false);
                CompleteAction();
                break;
            default: break;
        }
    }
    
    private IEnumerator ScheduleTimer(GameObject obj, float time, System.Action callback)
    {
        yield return new WaitForSeconds(time);

        if (callback != null) callback();
    }
    
    /// <summary>
    /// endPos holds Euler angles, not a position.
    /// </summary>
    private IEnumerator RotateObj(Transform source, Vector3 endPos, System.Action<GameObject> callback, float delayTime = 0.0f)
    {
        float elapsedTime = 0;
        float clacTotalTime = MAX_ROTATION_TIME;

        if (delayTime != 0)
        {
            yield return new WaitForSeconds(delayTime);
        }

        // With the default delayTime of 0, the total is 1.5. A delay of 0.5 gives 1.0, and a delay
        // of 2.0 gives 0.5.
        if (delayTime > MAX_ROTATION_TIME)
        {
            clacTotalTime = delayTime - MAX_ROTATION_TIME;
        }
        else
        {
            clacTotalTime = MAX_ROTATION_TIME - delayTime;
        }

        while (elapsedTime <= clacTotalTime)
        {
            elapsedTime += Time.deltaTime;
            // Each frame lerps from the current rotation with t = elapsedTime / 1.5, so the motion
            // slows as it nears the target.
            source.rotation = Quaternion.Lerp(source.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);
            yield return null;
        }

        if (callback != null) callback(source.gameObject);
    }

    private void CompleteAction()
    {
        // The story message box closes at the end of every step.
        MessageBoxController<GMessageBoxStory>.G.CloseMessage();

        HotPlateStageStatus stageStatus = GetStageStatus();
        switch (stageStatus)
        {
            case HotPlateStageStatus.SET_TEMPERATURE:
                // Invoke looks up the method by name, so renaming DoneAction would break this
                // call. The 1-second delay applies only to the temperature step.
                Invoke("DoneAction", 1);
                break;
            default:
                if (m_DoneAction != null)
                {
                    m_DoneAction();
                    // The callback is cleared after it runs, so each stored callback fires once.
                    m_DoneAction = null;
                }
                break;
        }
    }

    private void DoneAction()
    {
        if (m_DoneAction != null)
        {
            m_DoneAction();
            m_DoneAction = null;
        }
    }

}
