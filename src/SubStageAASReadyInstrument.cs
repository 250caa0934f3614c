/*
 * Runs a scripted sequence of steps: turning two valves with the mouse wheel, pressing a power
 * button, opening a door, clicking one of several lamps and lighting a flame effect. An outside
 * caller starts steps through public methods and registers a one-shot done callback with
 * SetCallback; most steps set m_State, highlight their object and attach click or wheel controls.
 * Clicks, wheel events, coroutine animations and camera moves all come back through switches on
 * m_State that pick what happens next, some steps chaining into the next. Each chain ends in
 * CompleteAction, which fires the done callback once. PrepareSubstage should run first so
 * FinalizeSubstage has transforms to restore.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using HighlightingSystem;
using UnityEngine;
using UnityEngine.Events;
using Pixelplacement;

public class SubStageAASReadyInstrument : MonoBehaviour
{
    /// <summary>
    /// Scene references set as public serialized fields; the valve, gauge and lamp door transforms
    /// are recorded by AddOriginTransformList and put back by FinalizeSubstage.
    /// </summary>
    public GameObject m_AcetyleneGasValveObj = null;
    public GameObject m_AirGasValveObj = null;
    public GameObject m_AcetyleneGasGageObj = null;
    public GameObject m_AirGasGageObj = null;
    public GameObject m_AASMachinePowerButtonObj = null;
    public GameObject m_AASMachinePowerLampObj = null;
    public GameObject m_LampDoorObj = null;
    /// <summary>
    /// Every element is highlighted and made clickable during CHECK_ZINC_LAMP, and element 0
    /// becomes m_CurrentUseObject, so the array needs at least one entry before CheckZincLamp runs.
    /// </summary>
    public GameObject[] m_ZincLampObjs = null;
    public GameObject m_AASFireObj = null;
    /// <summary>
    /// AASFireLampControl switches the emission color of these two materials between white and
    /// black and sets the texture offset of m_AASFire.
    /// </summary>
    public Material m_AASGlow = null;
    public Material m_GlowGlass = null;
    public Material m_AASFire = null;
    public GameObject m_FireOnSwitchObj = null;
    public GameObject m_FireOffSwitchObj = null;
    public GameObject m_FireCapObj = null;
    public GameObject m_MoveCameraSubStageCenter = null;
    public GameObject m_MoveCameraFireOn = null;
    public GameObject m_MoveCameraFireView = null;
    /// <summary>
    /// Shown when the acetylene valve step starts and hidden on finalize, the only two states in
    /// which ShowPointMarkers acts.
    /// </summary>
    public GameObject[] m_GasPointMarkets = null;
    /// <summary>
    /// Shown while LeftAlt is held during the ReadyInstrument outline.
    /// </summary>
    public GameObject[] m_LabelObjectList = null;

    /// <summary>
    /// Gates CompleteHighLight: when false, objects still highlight but no click or wheel controls
    /// or colliders are attached, so no step can advance by input.
    /// </summary>
    private bool m_InteractionMode = true;
    /// <summary>
    /// Degrees of wheel turning gathered in the current valve step, value × 50 per event; reset to
    /// zero when a turn completes or the substage resets.
    /// </summary>
    private float m_TotalWheelValue = 0.0f;
    /// <summary>
    /// Set while a gauge animation runs so further wheel events are dropped until CompleteAnimation
    /// clears it.
    /// </summary>
    private bool m_IgnoreWheelEvent = false;
    private bool m_ZincLampHighlight = false;
    /// <summary>
    /// One-shot completion callback from SetCallback; DelayedAction calls it and then clears it.
    /// </summary>
    private UnityAction m_DoneAction;
    private bool m_AASMachinePowerOnState = false;
    /// <summary>
    /// m_CurrentUseObject is what the current step acts on; m_CurrentHighlightObject is whatever
    /// the single-object HighlightObj last enabled, or null after it disables.
    /// </summary>
    private GameObject m_CurrentUseObject = null;
    private GameObject m_CurrentHighlightObject = null;
    /// <summary>
    /// Durations in seconds; LAMP_DOOR_ANIMATION_TIME also sets the delay between lighting the
    /// flame and the next camera move.
    /// </summary>
    private readonly float GAS_VALUE_ANIMATION_TIME = 1.0f;
    private readonly float LAMP_DOOR_ANIMATION_TIME = 1.0f;
    private readonly float MAX_ROTATION_TIME = 1.5f;

    /// <summary>
    /// Step identifiers in their intended order; m_State holds the current one and each completion
    /// handler switches on it.
    /// </summary>
    enum READYINSTRUMENTSTATE {
        PREPARE_SUBSTAGE,
        OPEN_ACETYLENEGAS_VALVE,
        OPEN_AIRGAS_VALVE,
        POWER_ON,
        OPEN_ZINC_LAMP_DOOR,
        MOVETO_CAMERA_TO_AASINSTRUMENT,
        CHECK_ZINC_LAMP,
        FIRE_ON,
        FINALIZE_SUBSTAGE
    }
    private READYINSTRUMENTSTATE m_State = READYINSTRUMENTSTATE.PREPARE_SUBSTAGE;
    
    enum GASVALVESTATE {
        NONE,
        ON,
        OFF
    }
    /// <summary>
    /// A valve's state flips each time its gauge animation completes; OnWheelScrollEvent reads it
    /// to choose between the turn-on and turn-off checks.
    /// </summary>
    private GASVALVESTATE m_AcetyleneGasState = GASVALVESTATE.OFF;
    private GASVALVESTATE m_AirGasState = GASVALVESTATE.OFF;

    /// <summary>
    /// Entries are appended on every PrepareSubstage call and not removed in this class;
    /// FinalizeSubstage applies them in insertion order, so a later entry for the same object wins.
    /// </summary>
    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

    /// <summary>
    /// Labels show in the frame LeftAlt goes down and hide in the frame it comes up, only while the
    /// storyteller's outline is named ReadyInstrument.
    /// </summary>
    void Update() {
        // Action Key Check
        if (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName == "ReadyInstrument") {
            // Show Mark
            if (Input.GetKeyDown(KeyCode.LeftAlt)) {
                ShowHideLabel(true);
            }
            if (Input.GetKeyUp(KeyCode.LeftAlt)) {
                ShowHideLabel(false);
            }
        }
    }

    /// <summary>
    /// The glow colors live on the material objects themselves, so switching them back to black
    /// here keeps the glow from staying on once this component is disabled.
    /// </summary>
    void OnDisable() {
        AASFireLampControl(false);
    }

    /// <summary>
    /// Resets the step and valve state and snapshots the transforms of the valves, gauges and lamp
    /// door; it does not clear m_DoneAction.
    /// </summary>
    public void PrepareSubstage() {
        // Initialize Substage
        m_State = READYINSTRUMENTSTATE.PREPARE_SUBSTAGE;
        m_AcetyleneGasState = GASVALVESTATE.OFF;
        m_AirGasState = GASVALVESTATE.OFF;

        AddOriginTransformList();
        AASFireLampControl(false);
        m_TotalWheelValue = 0.0f;
        m_IgnoreWheelEvent = false;
        m_ZincLampHighlight = false;
    }

    /// <summary>
    /// Stopping coroutines and finishing tweens first means no pending animation or timer callback
    /// can advance the sequence afterwards; markers hide only because m_State is already
    /// FINALIZE_SUBSTAGE when ShowPointMarkers runs, and the power button snaps to its off pose
    /// instead of animating.
    /// </summary>
    public void FinalizeSubstage() {
        // Close Substage
        m_State = READYINSTRUMENTSTATE.FINALIZE_SUBSTAGE;
        m_AcetyleneGasState = GASVALVESTATE.OFF;
        m_AirGasState = GASVALVESTATE.OFF;
        StopAllCoroutines();
        Tween.FinishAll();
        HighlighterInteraction.TriggerAllOff();
        AASFireLampControl(false);
        ShowPointMarkers(false);
        AASPowerButtonControl(false);
        m_TotalWheelValue = 0.0f;
        m_IgnoreWheelEvent = false;

        foreach (ObjectOriginTransform transform in m_OriginTransformList) {
            transform.Object.transform.position = transform.Position;
            transform.Object.transform.eulerAngles = transform.EulerAngle;
        }
    }

    /// <summary>
    /// m_State is set before ShowPointMarkers, which is what lets the markers appear; the highlight
    /// callback then attaches the wheel control and collider to the valve.
    /// </summary>
    public void OpenAcetyleneGasValve() {
        // Open Acetylene Gas Valve
        m_State = READYINSTRUMENTSTATE.OPEN_ACETYLENEGAS_VALVE;
        m_CurrentUseObject = m_AcetyleneGasValveObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
        ShowPointMarkers(true);
    }

    /// <summary>
    /// Also reached from CompleteAnimation once the acetylene gauge finishes.
    /// </summary>
    public void OpenAirGasValve() {
        // Open Air Gas Valve
        m_State = READYINSTRUMENTSTATE.OPEN_AIRGAS_VALVE;
        m_CurrentUseObject = m_AirGasValveObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void PowerOn() {
        // AAS Machine Power On
        m_State = READYINSTRUMENTSTATE.POWER_ON;
        m_CurrentUseObject = m_AASMachinePowerButtonObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Unlike other steps, this one highlights only after the camera arrives: MoveCameraComplete
    /// sees OPEN_ZINC_LAMP_DOOR and highlights the door.
    /// </summary>
    public void OpenZincLampDoor() {
        // Open Zinc Lamp Door
        m_State = READYINSTRUMENTSTATE.OPEN_ZINC_LAMP_DOOR;
        m_CurrentUseObject = m_LampDoorObj;
        MoveCamera(m_MoveCameraFireOn);
    }

    /// <summary>
    /// Reached from CompleteAnimation after the door opens; when the camera arrives,
    /// MoveCameraComplete calls CheckZincLamp.
    /// </summary>
    public void MoveCameraToAASInstrument() {
        m_State = READYINSTRUMENTSTATE.MOVETO_CAMERA_TO_AASINSTRUMENT;
        MoveCamera(m_MoveCameraFireOn);
    }

    /// <summary>
    /// The array overload passes null to CompleteHighLight, which ignores its argument and attaches
    /// a click control to every lamp.
    /// </summary>
    public void CheckZincLamp() {
        m_State = READYINSTRUMENTSTATE.CHECK_ZINC_LAMP;
        m_CurrentUseObject = m_ZincLampObjs[0];
        HighlightObj(m_ZincLampObjs, true, CompleteHighLight);
    }

    public void FireOn() {
        // Fire On
        m_State = READYINSTRUMENTSTATE.FIRE_ON;
        m_CurrentUseObject = m_FireOnSwitchObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Switches every Highlighter on obj and its children, along with its tween flag, records obj
    /// as m_CurrentHighlightObject when enabling, then calls callback synchronously with obj.
    /// </summary>
    void HighlightObj(GameObject obj, bool enable, Action<GameObject> callback) {
        Highlighter[] highlighters = obj.GetComponentsInChildren<Highlighter>();
        foreach (Highlighter highlighter in highlighters) {
            highlighter.enabled = enable == true ? true : false;
            highlighter.tween = enable == true ? true : false;
        }

        if (enable) {
            m_CurrentHighlightObject = obj;
        }
        else {
            m_CurrentHighlightObject = null;
        }

        if (callback != null) {
            callback(obj);
        }
    }

    /// <summary>
    /// Same per-object switching, but m_CurrentHighlightObject is left alone and callback gets null
    /// once; m_ZincLampHighlight ends equal to enable unless the array is empty.
    /// </summary>
    void HighlightObj(GameObject[] objs, bool enable, Action<GameObject> callback) {
        foreach (GameObject obj in objs) {
            Highlighter[] highlighters = obj.GetComponentsInChildren<Highlighter>();
            foreach (Highlighter highlighter in highlighters) {
                highlighter.enabled = enable == true ? true : false;
                highlighter.tween = enable == true ? true : false;
            }
            m_ZincLampHighlight = enable == true ? true : false;
        }

        if (callback != null) {
            callback(null);
        }
    }

    /// <summary>
    /// Attaches the input the current step needs once its object is highlighted: wheel control for
    /// the valve steps, click control for the rest, each with an enabled MeshCollider. obj is
    /// ignored; targets come from m_CurrentUseObject or, for CHECK_ZINC_LAMP, m_ZincLampObjs.
    /// </summary>
    void CompleteHighLight(GameObject obj) {
        if (m_InteractionMode) {
            switch (m_State) {
            case READYINSTRUMENTSTATE.OPEN_ACETYLENEGAS_VALVE:
                // Add Mouese Wheel Scroll Control (Acetylene Gas)
                AddMouseWheelScrollControl(m_CurrentUseObject);
                // Add Mesh Collider
                MeshColliderControl(m_CurrentUseObject, true);
                break;
            case READYINSTRUMENTSTATE.OPEN_AIRGAS_VALVE:
                AddMouseWheelScrollControl(m_CurrentUseObject);
                MeshColliderControl(m_CurrentUseObject, true);
                break;
            case READYINSTRUMENTSTATE.OPEN_ZINC_LAMP_DOOR:
                AddSubStageObjectClickControl(m_CurrentUseObject);
                MeshColliderControl(m_CurrentUseObject, true);
                break;
            case READYINSTRUMENTSTATE.POWER_ON:
                AddSubStageObjectClickControl(m_CurrentUseObject);
                MeshColliderControl(m_CurrentUseObject, true);
                break;
            case READYINSTRUMENTSTATE.CHECK_ZINC_LAMP:
                // Add Click Event Control for Each Zinc Lamp
                foreach (GameObject lampObj in m_ZincLampObjs) {
                    AddSubStageObjectClickControl(lampObj.gameObject);
                    MeshColliderControl(lampObj.gameObject, true);
                }
                break;
            case READYINSTRUMENTSTATE.FIRE_ON:
                AddSubStageObjectClickControl(m_CurrentUseObject);
                MeshColliderControl(m_CurrentUseObject, true);
                break;
            default:
                break;
            }
        }
    }

    /// <summary>
    /// obj is not used; the effect depends only on m_State. Unhighlighting m_CurrentUseObject first
    /// also clears m_CurrentHighlightObject.
    /// </summary>
    public void OnClickEvent(GameObject obj) {
        // Disable Highlight
        HighlightObj(m_CurrentUseObject, false, null);

        switch (m_State) {
        case READYINSTRUMENTSTATE.POWER_ON:
            DestroySubStageObjectClickControl(m_CurrentUseObject);
            // The button rotates over MAX_ROTATION_TIME and its completion calls CompleteAction;
            // the lamp material changes right away, before the rotation ends.
            AASMachinePowerButtonControl(true);
            MeshRenderer meshRenderer = m_AASMachinePowerLampObj.GetComponent<MeshRenderer>();
            meshRenderer.material = Resources.Load("Materials/Green_Light_LED") as Material;
            break;
        case READYINSTRUMENTSTATE.OPEN_ZINC_LAMP_DOOR:
            DestroySubStageObjectClickControl(m_CurrentUseObject);
            StartCoroutine(AnimationOpenLampDoor(m_LampDoorObj, true, CompleteAnimation));
            break;
        // Clicking any one lamp ends the check: all lamp click controls and highlights go, the
        // door closes, and CompleteAnimation then reports completion.
        case READYINSTRUMENTSTATE.CHECK_ZINC_LAMP:
            foreach (GameObject lampObj in m_ZincLampObjs) {
                DestroySubStageObjectClickControl(lampObj.gameObject);
            }
            // Close Zinc Lamp
            HighlightObj(m_ZincLampObjs, false, null);
            StartCoroutine(AnimationOpenLampDoor(m_LampDoorObj, false, CompleteAnimation));
            break;
        // The flame lights now; after LAMP_DOOR_ANIMATION_TIME, CompleteScheduleTimer moves the
        // camera to the fire view, whose arrival completes the step. ScheduleTimer does not use
        // its object argument.
        case READYINSTRUMENTSTATE.FIRE_ON:
            AASFireLampControl(true);
            StartCoroutine(ScheduleTimer(m_CurrentHighlightObject, LAMP_DOOR_ANIMATION_TIME, CompleteScheduleTimer));
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Each event adds value × 50 degrees to the valve's local X angle, with Y and Z pinned at -90
    /// and 90, and to m_TotalWheelValue. Example, OFF valve, value 1 per event: totals run 50, 100,
    /// 150, 200, so the fourth event passes 180, removes the wheel control and highlight, blocks
    /// further events and starts the gauge animation.
    /// </summary>
    public void OnWheelScrollEvent(GameObject gameObject, float value, bool wheelUp) {
        if (m_IgnoreWheelEvent) {
            return;
        }

        switch (m_State) {
        case READYINSTRUMENTSTATE.OPEN_ACETYLENEGAS_VALVE:
            Vector3 rotatedVector = m_AcetyleneGasValveObj.transform.localEulerAngles;
            rotatedVector.x += value * 50.0f;
            rotatedVector.y = -90.0f;
            rotatedVector.z = 90.0f;

            m_TotalWheelValue += value * 50.0f;
            m_AcetyleneGasValveObj.transform.localEulerAngles = rotatedVector;
            if (m_AcetyleneGasState == GASVALVESTATE.OFF) {
                // Turning backwards from OFF cannot build a negative total, so reverse turns never
                // have to be undone before the 180 threshold counts.
                if (m_TotalWheelValue < 0.0f) {
                    m_TotalWheelValue = 0.0f;
                }

                if (m_TotalWheelValue > 180.0f) {
                    DestroyMouseWheelScrollControl(m_CurrentUseObject);
                    HighlightObj(m_CurrentUseObject, false, null);
                    m_IgnoreWheelEvent = true;
                    m_TotalWheelValue = 0.0f;

                    // Animation Gage Value On
                    StartCoroutine(AnimationGasGage(m_AcetyleneGasGageObj, true, CompleteAnimation));
                }
            }

            // CompleteAnimation flips the state only after the gauge animation ends, so the OFF
            // and ON branches cannot both act on one event.
            if (m_AcetyleneGasState == GASVALVESTATE.ON) {
                if (m_TotalWheelValue > 0.0f) {
                    m_TotalWheelValue = 0.0f;
                }

                if (m_TotalWheelValue > -180.0f) {
                    DestroyMouseWheelScrollControl(m_CurrentUseObject);
                    HighlightObj(m_CurrentUseObject, false, null);
                    m_IgnoreWheelEvent = true;
                    m_TotalWheelValue = 0.0f;

                    // Animation Gage Value OFF
                    StartCoroutine(AnimationGasGage(m_AcetyleneGasGageObj, false, CompleteAnimation));
                }
            }
            break;
        // Same handling as the acetylene case, applied to the air valve and its gauge.
        case READYINSTRUMENTSTATE.OPEN_AIRGAS_VALVE:
            rotatedVector = m_AirGasValveObj.transform.localEulerAngles;
            rotatedVector.x += value * 50.0f;
            rotatedVector.y = -90.0f;
            rotatedVector.z = 90.0f;

            m_TotalWheelValue += value * 50.0f;
            m_AirGasValveObj.transform.localEulerAngles = rotatedVector;
            if (m_AirGasState == GASVALVESTATE.OFF) {
                if (m_TotalWheelValue < 0.0f) {
                    m_TotalWheelValue = 0.0f;
                }

                if (m_TotalWheelValue > 180.0f) {
                    DestroyMouseWheelScrollControl(m_CurrentUseObject);
                    HighlightObj(m_CurrentUseObject, false, null);
                    m_IgnoreWheelEvent = true;
                    m_TotalWheelValue = 0.0f;

                    // Animation Gage Value On
                    StartCoroutine(AnimationGasGage(m_AirGasGageObj, true, CompleteAnimation));
                }
            }

            if (m_AirGasState == GASVALVESTATE.ON) {
                if (m_TotalWheelValue > 0.0f) {
                    m_TotalWheelValue = 0.0f;
                }

                if (m_TotalWheelValue > -180.0f) {
                    DestroyMouseWheelScrollControl(m_CurrentUseObject);
                    HighlightObj(m_CurrentUseObject, false, null);
                    m_IgnoreWheelEvent = true;
                    m_TotalWheelValue = 0.0f;

                    // Animation Gage Value OFF
                    StartCoroutine(AnimationGasGage(m_AirGasGageObj, false, CompleteAnimation));
                }
            }
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Call before the step whose completion should be reported; the callback is cleared after one
    /// use.
    /// </summary>
    public void SetCallback(UnityAction doneAction) {
        m_DoneAction = doneAction;
    }

    /// <summary>
    /// Adds one entry per assigned object; unassigned references are skipped.
    /// </summary>
    void AddOriginTransformList() {
        if (m_AcetyleneGasValveObj) {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_AcetyleneGasValveObj,
                m_AcetyleneGasValveObj.transform.position,
                m_AcetyleneGasValveObj.transform.eulerAngles));
        }

        if (m_AirGasValveObj) {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_AirGasValveObj,
                m_AirGasValveObj.transform.position,
                m_AirGasValveObj.transform.eulerAngles));
        }

        if (m_AcetyleneGasGageObj) {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_AcetyleneGasGageObj,
                m_AcetyleneGasGageObj.transform.position,
                m_AcetyleneGasGageObj.transform.eulerAngles));
        }

        if (m_AirGasGageObj) {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_AirGasGageObj,
                m_AirGasGageObj.transform.position,
                m_AirGasGageObj.transform.eulerAngles));
        }

        if (m_LampDoorObj) {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_LampDoorObj,
                m_LampDoorObj.transform.position,
                m_LampDoorObj.transform.eulerAngles));
        }
    }

    /// <summary>
    /// Aims the shared camera director at obj in LOOK_AT mode; arrival calls MoveCameraComplete. A
    /// null target returns without calling it, so a step waiting on the camera does not continue.
    /// </summary>
    void MoveCamera(GameObject obj) {
        if (obj == null) {
            return;
        }

        SingleSceneObject<GCameraDirector>.G.ShootLocation = obj.transform;
        SingleSceneObject<GCameraDirector>.G.MoveMode = MoveControlMode.LOOK_AT;
        SingleSceneObject<GCameraDirector>.G.MoveToShootLocation(MoveCameraComplete);
    }

    void MoveCameraComplete() {
        switch (m_State) {
        // Reached after the air gauge finishes; unlocks the camera and reports the gas steps
        // complete.
        case READYINSTRUMENTSTATE.OPEN_AIRGAS_VALVE:
            SingleSceneObject<GCameraDirector>.G.UnLock();
            ShowPointMarkers(false);
            CompleteAction();
            break;
        case READYINSTRUMENTSTATE.MOVETO_CAMERA_TO_AASINSTRUMENT:
            CheckZincLamp();
            break;
        case READYINSTRUMENTSTATE.OPEN_ZINC_LAMP_DOOR:
            HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
            break;
        case READYINSTRUMENTSTATE.FIRE_ON:
            CompleteAction();
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Invoke with zero delay runs DelayedAction later instead of inside the current call, so
    /// handlers already running finish before the done callback can start the next step.
    /// </summary>
    void CompleteAction() {
        // Make sure that all action is completed...
        Invoke("DelayedAction", 0.0f);
    }

    /// <summary>
    /// Nothing happens without a callback. The field is cleared after the callback returns, so a
    /// callback registered from inside m_DoneAction is discarded as well.
    /// </summary>
    void DelayedAction() {
        // Complete Action...
        if (m_DoneAction != null) {
            MessageBoxController<GMessageBoxStory>.G.CloseMessage();
            m_DoneAction();
            m_DoneAction = null;
        }
    }

    /// <summary>
    /// Reuses an existing MeshCollider or adds one, then sets its enabled flag; null obj is
    /// ignored.
    /// </summary>
    void MeshColliderControl(GameObject obj, bool enabled) {
        if (obj == null) {
            return;
        }

        // Add MeshCollider Component
        MeshCollider meshCollider = obj.GetComponent<MeshCollider>();
        if (meshCollider == null) {
            meshCollider = obj.AddComponent<MeshCollider>();
        }

        // Enabled = true or false
        meshCollider.enabled = enabled;
    }

    /// <summary>
    /// Without selectObjectName the control goes on obj itself; with it, on the first Highlighter
    /// object under obj whose name matches, and nothing is added if none matches. Existing controls
    /// are reused.
    /// </summary>
    void AddSubStageObjectClickControl(GameObject obj, string selectObjectName = null) {
        if (obj == null) {
            return;
        }

        // Add Control Component
        SubStageObjectClickControl subStageObjectClickControl;
        if (selectObjectName == null) {
            subStageObjectClickControl = obj.GetComponent<SubStageObjectClickControl>();
            if (subStageObjectClickControl == null) {
                subStageObjectClickControl = obj.AddComponent<SubStageObjectClickControl>();
            }
        }
        else {
            // Find Name Object..
            Highlighter[] list = obj.GetComponentsInChildren<Highlighter>();
            foreach (Highlighter highlighter in list) {
                if (highlighter.name == selectObjectName) {
                    // Add Control Component
                    subStageObjectClickControl = highlighter.gameObject.GetComponent<SubStageObjectClickControl>();
                    if (subStageObjectClickControl == null) {
                        subStageObjectClickControl = highlighter.gameObject.AddComponent<SubStageObjectClickControl>();
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Removes the click control if present; Destroy takes effect at the end of the frame.
    /// </summary>
    void DestroySubStageObjectClickControl(GameObject obj) {
        if (obj == null) {
            return;
        }

        SubStageObjectClickControl subStageObjectClickControl = obj.GetComponent<SubStageObjectClickControl>();
        if (subStageObjectClickControl) {
            Destroy(subStageObjectClickControl);
        }
    }

    /// <summary>
    /// Adds the wheel control only if obj lacks one; null obj is ignored.
    /// </summary>
    void AddMouseWheelScrollControl(GameObject obj) {
        if (obj == null) {
            return;
        }

        // Add Control Component
        MouserWheelEventControl mouserWheelEventControl = obj.GetComponent<MouserWheelEventControl>();
        if (mouserWheelEventControl == null) {
            mouserWheelEventControl = obj.AddComponent<MouserWheelEventControl>();
        }
    }

    void DestroyMouseWheelScrollControl(GameObject obj) {
        if (obj == null) {
            return;
        }

        MouserWheelEventControl mouserWheelEventControl = obj.GetComponent<MouserWheelEventControl>();
        if (mouserWheelEventControl) {
            Destroy(mouserWheelEventControl);
        }
    }

    /// <summary>
    /// m_LabelObjectList is iterated without a null check, so it must be assigned.
    /// </summary>
    void ShowHideLabel(bool show) {
        foreach (GameObject labelObj in m_LabelObjectList) {
            labelObj.SetActive(show);
        }
    }

    /// <summary>
    /// Runs when a gauge or door animation ends. Valve steps flip their gas state and reopen wheel
    /// input; acetylene then starts the air step, and air moves the camera, whose arrival reports
    /// completion.
    /// </summary>
    void CompleteAnimation() {
        switch (m_State) {
        case READYINSTRUMENTSTATE.OPEN_ACETYLENEGAS_VALVE:
            if (m_AcetyleneGasState == GASVALVESTATE.OFF) {
                m_AcetyleneGasState = GASVALVESTATE.ON;
            }
            else {
                m_AcetyleneGasState = GASVALVESTATE.OFF;
            }
            m_IgnoreWheelEvent = false;
            OpenAirGasValve();
            break;
        case READYINSTRUMENTSTATE.OPEN_AIRGAS_VALVE:
            if (m_AirGasState == GASVALVESTATE.OFF) {
                m_AirGasState = GASVALVESTATE.ON;
            }
            else {
                m_AirGasState = GASVALVESTATE.OFF;
            }
            m_IgnoreWheelEvent = false;
            MoveCamera(m_MoveCameraFireOn);
            break;
        case READYINSTRUMENTSTATE.OPEN_ZINC_LAMP_DOOR:
            MoveCameraToAASInstrument();
            break;
        case READYINSTRUMENTSTATE.CHECK_ZINC_LAMP:
            CompleteAction();
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Only FIRE_ON acts, so a timer ending after the state has changed does nothing.
    /// </summary>
    void CompleteScheduleTimer() {
        switch (m_State) {
        case READYINSTRUMENTSTATE.FIRE_ON:
            MoveCamera(m_MoveCameraFireView);
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// On: both emissions go white, the fire object shows and the flame texture's vertical offset
    /// is set once to -Time.time, e.g. -12.5 at 12.5 seconds, with no per-frame update here. Off:
    /// emissions go black and the fire object, if assigned, is hidden.
    /// </summary>
    private void AASFireLampControl(bool on) {
        if (on == true) {
            // AAS Glow
            m_AASGlow.SetColor("_EmissionColor", Color.white);
            // Glow Glass
            m_GlowGlass.SetColor("_EmissionColor", Color.white);
            // Fire Effect
            m_AASFireObj.SetActive(true);
            float offset = Time.time * 1.0f;
            m_AASFire.SetTextureOffset("_MainTex", new Vector2(0.0f, -offset));
        }
        else {
            m_AASGlow.SetColor("_EmissionColor", Color.black);
            m_GlowGlass.SetColor("_EmissionColor", Color.black);
            if (m_AASFireObj) {
                m_AASFireObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Acts only in OPEN_ACETYLENEGAS_VALVE and FINALIZE_SUBSTAGE; in any other state the call
    /// changes nothing, whatever show is.
    /// </summary>
    void ShowPointMarkers(bool show) {
        switch (m_State) {
        case READYINSTRUMENTSTATE.OPEN_ACETYLENEGAS_VALVE:
            // Show Gas Point Markers
            foreach (GameObject obj in m_GasPointMarkets) {
                obj.SetActive(show);
            }
            break;
        case READYINSTRUMENTSTATE.FINALIZE_SUBSTAGE:
            foreach (GameObject obj in m_GasPointMarkets) {
                obj.SetActive(show);
            }
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Null obj is ignored.
    /// </summary>
    private void ShowHideObjectControl(GameObject obj, bool show) {
        if (obj == null) {
            return;
        }

        // Turn On or Off
        obj.SetActive(show);
    }

    /// <summary>
    /// Animates the button to the world rotation of its child PowerOnRotate or PowerOffRotate,
    /// which must exist; the rotation's completion calls CompleteAction through
    /// MachinePowerControlCompleted.
    /// </summary>
    void AASMachinePowerButtonControl(bool isOn) {
        Vector3 endPos = Vector3.zero;

        if (isOn) {
            endPos = m_AASMachinePowerButtonObj.transform.Find("PowerOnRotate").transform.eulerAngles;
            StartCoroutine(RotateObj(m_AASMachinePowerButtonObj, endPos, MachinePowerControlCompleted));
        }
        else {
            endPos = m_AASMachinePowerButtonObj.transform.Find("PowerOffRotate").transform.eulerAngles;
            StartCoroutine(RotateObj(m_AASMachinePowerButtonObj, endPos, MachinePowerControlCompleted));
        }
    }

    /// <summary>
    /// Instant version used on finalize: snaps the button to the pose child's rotation and loads
    /// the lamp material from Resources, Green_Light_LED for on and Green_LED for off.
    /// </summary>
    private void AASPowerButtonControl(bool on) {
        Vector3 endPos = Vector3.zero;
        MeshRenderer meshRenderer = null;

        if (on) {
            endPos = m_AASMachinePowerButtonObj.transform.Find("PowerOnRotate").transform.eulerAngles;
            m_AASMachinePowerButtonObj.transform.eulerAngles = endPos;

            meshRenderer = m_AASMachinePowerLampObj.GetComponent<MeshRenderer>();
            meshRenderer.material = Resources.Load("Materials/Green_Light_LED") as Material;
        }
        else {
            endPos = m_AASMachinePowerButtonObj.transform.Find("PowerOffRotate").transform.eulerAngles;
            m_AASMachinePowerButtonObj.transform.eulerAngles = endPos;

            if (m_AASMachinePowerLampObj) {
                meshRenderer = m_AASMachinePowerLampObj.GetComponent<MeshRenderer>();
                meshRenderer.material = Resources.Load("Materials/Green_LED") as Material;
            }
        }
    }

    /// <summary>
    /// The target argument is unused; the rotation finishing ends the power step.
    /// </summary>
    void MachinePowerControlCompleted(GameObject target) {
        CompleteAction();
    }

    /// <summary>
    /// Turns the gauge about local X, subtracting 145 degrees for on and adding 145 for off, over
    /// GAS_VALUE_ANIMATION_TIME. Time is added before the lerp, so the last frame has t above 1,
    /// which Vector3.Lerp clamps, ending exactly at endPos. Example at 50 fps: t grows by 0.02 per
    /// frame over about 50 frames.
    /// </summary>
    IEnumerator AnimationGasGage(GameObject obj, bool on, Action callback) {
        float elapsedTime = 0;
        Vector3 originPos = obj.transform.localEulerAngles;
        Vector3 endPos;
        if (on == true) {
            endPos = new Vector3(originPos.x - 145.0f, originPos.y, originPos.z);
        }
        else {
            endPos = new Vector3(originPos.x + 145.0f, originPos.y, originPos.z);
        }

        while (elapsedTime <= GAS_VALUE_ANIMATION_TIME) {
            elapsedTime += Time.deltaTime;
            // Rotate Value...
            obj.transform.localEulerAngles = Vector3.Lerp(originPos, endPos, elapsedTime / GAS_VALUE_ANIMATION_TIME);
            yield return null;
        }

        if (callback != null) {
            callback();
        }
    }

    /// <summary>
    /// Swings the door about local Y, subtracting 106 degrees to open and adding 106 to close, over
    /// LAMP_DOOR_ANIMATION_TIME with the same clamped final frame as AnimationGasGage, then calls
    /// callback.
    /// </summary>
    IEnumerator AnimationOpenLampDoor(GameObject obj, bool open, Action callback) {
        float elapsedTime = 0;
        Vector3 originPos = obj.transform.localEulerAngles;
        Vector3 endPos;

        if (open == true) {
            endPos = new Vector3(originPos.x, originPos.y - 106.0f, originPos.z);
        }
        else {
            endPos = new Vector3(originPos.x, originPos.y + 106.0f, originPos.z);
        }

        while (elapsedTime <= LAMP_DOOR_ANIMATION_TIME) {
            elapsedTime += Time.deltaTime;
            // Rotate Value...
            obj.transform.localEulerAngles = Vector3.Lerp(originPos, endPos, elapsedTime / LAMP_DOOR_ANIMATION_TIME);
            yield return null;
        }

        if (callback != null) {
            callback();
        }
    }

    /// <summary>
    /// Waits time seconds of scaled game time, then calls callback; obj is not used.
    /// </summary>
    IEnumerator ScheduleTimer(GameObject obj, float time, Action callback) {
        yield return new WaitForSeconds(time);
        if (callback != null) {
            callback();
        }
    }

    /// <summary>
    /// Each frame lerps from the current rotation toward the target with t = elapsed /
    /// MAX_ROTATION_TIME, so early frames cover a small share of the remaining angle and the last
    /// frame, with t clamped to 1, lands on the target. Example at 50 fps: the first t is 0.02 /
    /// 1.5 ≈ 0.013.
    /// </summary>
    IEnumerator RotateObj(GameObject obj, Vector3 endPos, Action<GameObject> callback) {
        float elapsedTime = 0;

        while (elapsedTime <= MAX_ROTATION_TIME) {
            elapsedTime += Time.deltaTime;
            // Rotate Value...
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);
            yield return null;
        }

        if (callback != null) {
            callback(obj);
        }
    }
}
