/*
 * Runs a scripted, step-by-step mass flask exercise: flask, spoid and beaker are tweened onto the
 * table, the flask is filled from a distilled water bottle and topped up with the spoid, and the
 * camera moves between set viewpoints. An outside caller invokes the public step methods. Each one
 * sets m_State and starts tweens, coroutines, camera moves or highlights. Input reaches
 * OnClickEvent and OnLongPressEvent through the ObjectClickManager or ObjectLongPressManager
 * component that a step adds to an object. Completion callbacks branch on m_State and end in
 * CompleteAction, which fires and clears the callback registered through SetCallback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Pixelplacement;
using LiquidVolumeFX;
using HighlightingSystem;

public class SubstageMassflaskUsage : MonoBehaviour
{
    /// <summary>
    /// Step order of the exercise. Every completion callback switches on the current value, so the
    /// same tween or coroutine callback does different work in each step.
    /// </summary>
    public enum MassflaskUsageState
    {
        PREPARE_SUBSTAGE = 0,
        LAYOUT_EXPERIMENTTOOLS,
        ZOOMIN_MASSFLASK_ON_TABLE,
        ZOOMOUT_MASSFLASK_ON_TABLE,
        MOVETO_DISTILLEDWATER,
        OPEN_DISTILLEDWATEROPENER,
        MOVE_SPOID_TO_BEAKER,
        RAISE_WATER_TO_SPOID,
        LOWER_WATER_TO_FLASK,
        QUIT_BEAKER_FLASK_USAGE,
        FINALIZE_SUBSTAGE
    }

    public GameObject m_CameraDirector;
    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;

    public GameObject m_MainCameraObj;
    public GameObject m_WiperObj;

    public GameObject m_MoveCameraFlaskZoomInObj;
    public GameObject m_MoveCameraDistilledWaterObj;
    public GameObject m_FlaskCalibrationMarkObj;

    public Spline m_FlaskToTableSpline;
    public Spline m_SpoidToTableSpline;
    public Spline m_BeakerToTableSpline;
    public Spline m_SpoidToBeakerSpline;
    public Spline m_FlaskToDistilledWaterSpline;
    public Spline m_SpoidToFlaskSpline;

    public GameObject m_FlaskObj;
    public GameObject m_SpoidObj;
    public GameObject m_BeakerObj;
    public GameObject m_DistilledWaterOpenerObj;
    public GameObject m_DistilledWaterEmitterObj;
    public GameObject m_SpoidEmitterObj;
    public LiquidVolume m_FlaskLiquidVolume;
    public LiquidVolume m_BeakerLiquidVolume;

    /// <summary>
    /// One-shot completion callback. CompleteAction invokes it and then clears it, so each step
    /// that should report back needs a fresh SetCallback.
    /// </summary>
    UnityAction m_DoneAction;

    const float MAX_HIGHLIGHT_TIME = 2.0f;
    const float MAX_ROTATION_TIME = 1.5f;
    const float FILL_FIRSTLEVEL_MASSFLASK_TIME = 4.0f;
    const float FILL_SECONDLEVEL_MASSFLASK_TIME = 1.0f;
    const float COMMON_LIQUIDVOLUME_ANIMATION_TIME = 2.0f;

    /// <summary>
    /// Flask and beaker fill levels as LiquidVolume fractions. The bottle fills the flask from 0 to
    /// 0.37, and the spoid then raises it to 0.41. Drawing water into the spoid lowers the beaker
    /// from 0.8 to 0.75.
    /// </summary>
    const float FILL_MASSFLASK_FULLLEVEL = 0.41f;
    const float FILL_MASSFLASK_TARGETLEVEL = 0.37f;
    const float FILL_BEAKER_CURRENTLEVEL = 0.8f;
    const float FILL_BEAKER_TARGETLEVEL = 0.75f;
    const float MAX_LIQUIDVOLUME_TURBULENCE = 0.3f;
    const float MIN_LIQUIDVOLUME_TURBULENCE = 0.1f;

    MassflaskUsageState m_State = MassflaskUsageState.PREPARE_SUBSTAGE;
    /// <summary>
    /// Keys are the flask, spoid and beaker. LayoutExperimentTools resets them to false, and
    /// CompleteLayout marks each one true as its tween ends, firing CompleteAction once no value is
    /// false.
    /// </summary>
    Dictionary<GameObject, bool> m_LayoutCompletionInfo = new Dictionary<GameObject, bool>();
    /// <summary>
    /// Filled by PrepareSubstage and replayed by FinalizeSubstage to put moved objects back.
    /// Entries are only appended, never removed.
    /// </summary>
    List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

    void Start()
    {
        
    }

    void Update()
    {

    }

    /// <summary>
    /// Must run before FinalizeSubstage, because it records the positions that FinalizeSubstage
    /// restores. Turning off the instrument groups' mesh colliders keeps only the flask and spoid
    /// colliders active during the exercise.
    /// </summary>
    public void PrepareSubstage()
    {
        m_State = MassflaskUsageState.PREPARE_SUBSTAGE;

        EnableExperimentalInstrument(false);
        m_DistilledWaterEmitterObj.SetActive(false);

        m_BeakerLiquidVolume.level = FILL_BEAKER_CURRENTLEVEL;

        m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskObj, m_FlaskObj.transform.position, m_FlaskObj.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_BeakerObj, m_BeakerObj.transform.position, m_BeakerObj.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_SpoidObj, m_SpoidObj.transform.position, m_SpoidObj.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_DistilledWaterOpenerObj, m_DistilledWaterOpenerObj.transform.position, m_DistilledWaterOpenerObj.transform.eulerAngles));
        if (m_WiperObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_WiperObj, m_WiperObj.transform.position, m_WiperObj.transform.eulerAngles));
        }
    }

    /// <summary>
    /// Undoes everything the steps may have changed, whatever step the exercise was in: colliders,
    /// emitters, calibration mark, liquid levels, turbulence, transforms, wiper and highlights.
    /// </summary>
    public void FinalizeSubstage()
    {
        m_State = MassflaskUsageState.FINALIZE_SUBSTAGE;
        EnableExperimentalInstrument(true);

        // Stops pending coroutines and tweens before transforms are restored, so no running
        // animation or completion callback moves an object afterwards. Tween.StopAll is static and
        // stops every Pixelplacement tween, not only this component's.
        StopAllCoroutines();
        Tween.StopAll();

        if (m_FlaskCalibrationMarkObj.activeSelf)
        {
            m_FlaskCalibrationMarkObj.SetActive(false);
        }
        if (m_DistilledWaterEmitterObj.activeSelf)
        {
            m_DistilledWaterEmitterObj.SetActive(false);
        }
        if (m_SpoidEmitterObj.activeSelf)
        {
            m_SpoidEmitterObj.SetActive(false);
        }

        // Both liquid levels end at 0 here, not at the 0.8 beaker level that PrepareSubstage sets.
        m_FlaskLiquidVolume.level = 0;
        m_BeakerLiquidVolume.level = 0;
        m_FlaskLiquidVolume.turbulence2 = 0;

        foreach (ObjectOriginTransform prop in m_OriginTransformList)
        {
            prop.Object.transform.position = prop.Position;
            prop.Object.transform.eulerAngles = prop.EulerAngle;
        }
        if (m_WiperObj)
        {
            m_WiperObj.SetActive(true);
        }

        HighlightObj(m_FlaskObj, false, null);
        HighlightObj(m_SpoidObj, false, null);
        HighlightObj(m_BeakerObj, false, null);
        HighlightObj(m_DistilledWaterOpenerObj, false, null);
    }

    /// <summary>
    /// Three tweens run at once with CompleteLayout as their completion callback. The step finishes
    /// only when all three have arrived, in whatever order.
    /// </summary>
    public void LayoutExperimentTools()
    {
        m_State = MassflaskUsageState.LAYOUT_EXPERIMENTTOOLS;

        m_LayoutCompletionInfo[m_FlaskObj] = false;
        m_LayoutCompletionInfo[m_SpoidObj] = false;
        m_LayoutCompletionInfo[m_BeakerObj] = false;

        Tween.Spline(m_FlaskToTableSpline, m_FlaskObj.transform, 0, 1, false, MAX_ROTATION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompleteLayout, true);
        Tween.Spline(m_SpoidToTableSpline, m_SpoidObj.transform, 0, 1, false, MAX_ROTATION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompleteLayout, true);
        Tween.Spline(m_BeakerToTableSpline, m_BeakerObj.transform, 0, 1, false, MAX_ROTATION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompleteLayout, true);

        // The wiper stays hidden while the tools move. CompleteLayout shows it again at the
        // pipette's Wiper_Position once the object named "Pipette" lands.
        if (m_WiperObj)
        {
            m_WiperObj.SetActive(false);
        }
    }

    /// <summary>
    /// Finishes through CompleteCameraMove, which calls CompleteAction in this state.
    /// </summary>
    public void ZoomInFlaskLine()
    {
        m_State = MassflaskUsageState.ZOOMIN_MASSFLASK_ON_TABLE;

        MoveCamera(m_MoveCameraFlaskZoomInObj, MAX_ROTATION_TIME);
    }

    public void DescribeCalibrationMark()
    {
        m_FlaskCalibrationMarkObj.SetActive(true);
    }

    /// <summary>
    /// HighlightObj runs CompleteHighlight at once, which adds an ObjectClickManager to the flask.
    /// The step then waits for OnClickEvent.
    /// </summary>
    public void MoveFlaskToDistilledWater()
    {
        m_State = MassflaskUsageState.MOVETO_DISTILLEDWATER;
        HighlightObj(m_FlaskObj, true, CompleteHighlight);
    }

    public void OpenDistilledWater()
    {
        m_State = MassflaskUsageState.OPEN_DISTILLEDWATEROPENER;
        HighlightObj(m_DistilledWaterOpenerObj, true, CompleteHighlight);
    }

    public void MoveSpoidToBeaker()
    {
        m_State = MassflaskUsageState.MOVE_SPOID_TO_BEAKER;
        HighlightObj(m_SpoidObj, true, CompleteHighlight);
    }

    /// <summary>
    /// CompleteHighlight adds no click manager in this state. The spoid instead gets an
    /// ObjectLongPressManager, and the step continues in OnLongPressEvent.
    /// </summary>
    public void RaiseWaterToSpoid()
    {
        m_State = MassflaskUsageState.RAISE_WATER_TO_SPOID;

        ObjectLongPressManager objLongpress = m_SpoidObj.AddComponent<ObjectLongPressManager>();
        objLongpress.BeakerFlaskUsageObj = this.gameObject;
        HighlightObj(m_SpoidObj, true, CompleteHighlight);
    }

    public void LowerWaterToSpoid()
    {
        m_State = MassflaskUsageState.LOWER_WATER_TO_FLASK;

        ObjectLongPressManager objLongpress = m_SpoidObj.AddComponent<ObjectLongPressManager>();
        objLongpress.BeakerFlaskUsageObj = this.gameObject;
        HighlightObj(m_SpoidObj, true, CompleteHighlight);
    }

    /// <summary>
    /// Only changes the state. Completion comes from the camera move started by
    /// OnClickFlaskUsageCloseButton, which CompleteCameraMove reports through CompleteAction in
    /// this state.
    /// </summary>
    public void QuitBeakerFlaskUsage()
    {
        m_State = MassflaskUsageState.QUIT_BEAKER_FLASK_USAGE;
    }

    /// <summary>
    /// Handles a click for the current step, clearing its highlight and message box first. In
    /// states without a case, only the ObjectClickManager removal below runs.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        switch (m_State)
        {
            case MassflaskUsageState.MOVETO_DISTILLEDWATER:
                HighlightObj(obj, false, null);
                MessageBoxController<GMessageBoxStory>.G.CloseMessage();

                // This tween has no callback. The step ends when the camera move to the distilled
                // water view completes.
                Tween.Spline(m_FlaskToDistilledWaterSpline, m_FlaskObj.transform, 0, 1, false, MAX_ROTATION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None);

                MoveCamera(m_MoveCameraDistilledWaterObj, MAX_ROTATION_TIME);
                break;
            case MassflaskUsageState.OPEN_DISTILLEDWATEROPENER:
                HighlightObj(obj, false, null);
                MessageBoxController<GMessageBoxStory>.G.CloseMessage();

                OpenDistilledWaterOpener(obj, true);
                break;
            case MassflaskUsageState.MOVE_SPOID_TO_BEAKER:
                HighlightObj(obj, false, null);
                MessageBoxController<GMessageBoxStory>.G.CloseMessage();

                if (m_WiperObj)
                {
                    m_WiperObj.SetActive(false);
                }

                // Rebuilds the spline each time so it starts at the spoid's current position and
                // ends at the beaker's "Spoid_Position" child. The anchors are matched by their
                // object names.
                SplineAnchor[] anchors = m_SpoidToBeakerSpline.GetComponentsInChildren<SplineAnchor>();
                for (int i = 0; i < anchors.Length; ++i)
                {
                    SplineAnchor anchor = anchors[i];
                    if (anchor.name == "StartAnchor")
                        anchor.gameObject.transform.position = m_SpoidObj.transform.position;
                    if (anchor.name == "EndAnchor")
                    {
                        GameObject endPos = m_BeakerObj.transform.Find("Spoid_Position").gameObject;
                        if (endPos)
                            anchor.gameObject.transform.position = endPos.transform.position;
                    }
                }

                Tween.Spline(m_SpoidToBeakerSpline, m_SpoidObj.transform, 0, 1, false, MAX_ROTATION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None);
                // Runs together with the spline tween. CompleteRotation ends this step when the
                // rotation with rotating set to true finishes.
                RotateSpoidObj(m_SpoidObj, true);
                break;
        }

        // Removing the click component stops the object from raising OnClickEvent again for the
        // same step.
        DestroyImmediate(obj.GetComponent<ObjectClickManager>());
    }

    /// <summary>
    /// A long press on the spoid either draws water from the beaker or releases it into the flask,
    /// depending on m_State.
    /// </summary>
    public void OnLongPressEvent(GameObject obj, bool longPressed)
    {
        switch (m_State)
        {
            case MassflaskUsageState.RAISE_WATER_TO_SPOID:
                HighlightObj(m_SpoidObj, false, null);
                MessageBoxController<GMessageBoxStory>.G.CloseMessage();

                // Lowers the beaker from 0.8 to 0.75 over 2 s. CompleteAnimateLiquidVolume then
                // carries the spoid over to the flask.
                StartCoroutine(AnimateLiquidVolume(m_BeakerLiquidVolume, FILL_BEAKER_CURRENTLEVEL, FILL_BEAKER_TARGETLEVEL, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, CompleteAnimateLiquidVolume));
                break;
            case MassflaskUsageState.LOWER_WATER_TO_FLASK:
                HighlightObj(m_SpoidObj, false, null);
                MessageBoxController<GMessageBoxStory>.G.CloseMessage();

                // The spoid emitter and a turbulence of 0.1 show the drip while the flask rises
                // from 0.37 to 0.41 over 2 s.
                m_SpoidEmitterObj.SetActive(true);
                m_FlaskLiquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;

                StartCoroutine(AnimateLiquidVolume(m_FlaskLiquidVolume, FILL_MASSFLASK_TARGETLEVEL, FILL_MASSFLASK_FULLLEVEL, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, CompleteAnimateLiquidVolume));
                break;
        }

        DestroyImmediate(obj.GetComponent<ObjectLongPressManager>());
    }

    /// <summary>
    /// Returns the camera to this component's own transform. In QUIT_BEAKER_FLASK_USAGE that camera
    /// move completes the step.
    /// </summary>
    public void OnClickFlaskUsageCloseButton()
    {
        m_FlaskCalibrationMarkObj.SetActive(false);

        MoveCamera(this.gameObject, MAX_ROTATION_TIME);
    }

    public void SetCallback(UnityAction done)
    {
        m_DoneAction = done;
    }

    /// <summary>
    /// Opening turns the opener to yaw 270 and fills the flask from 0 to 0.37 over 4 s. Once the
    /// fill ends, CompleteAnimateLiquidVolume calls this again with opening set to false, turning
    /// the opener back to zero rotation.
    /// </summary>
    void OpenDistilledWaterOpener(GameObject obj, bool opening)
    {
        if (opening == true)
        {
            StartCoroutine(RotateObj(obj, new Vector3(0, 270, 0), opening, CompleteRotation));
            m_DistilledWaterEmitterObj.SetActive(true);

            m_FlaskLiquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;
            StartCoroutine(AnimateLiquidVolume(m_FlaskLiquidVolume, 0, FILL_MASSFLASK_TARGETLEVEL, FILL_FIRSTLEVEL_MASSFLASK_TIME, true, CompleteAnimateLiquidVolume));
        }
        else
        {
            StartCoroutine(RotateObj(obj, new Vector3(0, 0, 0), opening, CompleteRotation));
        }
    }

    /// <summary>
    /// Expects a Highlighter component on the object. The callback runs synchronously right after
    /// the highlight changes.
    /// </summary>
    void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback)
    {
        Highlighter highlight = obj.GetComponent<Highlighter>();
        highlight.enabled = enable ? true : false;
        highlight.tween = enable ? true : false;

        if (callback != null)
        {
            callback(obj);
        }
    }

    /// <summary>
    /// The two Euler targets are the tilted pose the spoid takes at the beaker and its alternative
    /// resting pose.
    /// </summary>
    void RotateSpoidObj(GameObject obj, bool rotating)
    {
        if (rotating)
        {
            StartCoroutine(RotateObj(obj, new Vector3(-180, -90, 180), rotating, CompleteRotation));
        }
        else
        {
            StartCoroutine(RotateObj(obj, new Vector3(-90, 0, 90), rotating, CompleteRotation));
        }
    }

    /// <summary>
    /// Each frame lerps from the current rotation toward the target by elapsed/1.5. This eases out
    /// and lands on the target once the fraction reaches 1, since Quaternion.Lerp clamps it. For
    /// example, at 60 fps the first frame uses about 0.011. The opening flag is only passed through
    /// to the callback.
    /// </summary>
    IEnumerator RotateObj(GameObject obj, Vector3 endPos, bool opening, System.Action<GameObject, bool> callback)
    {
        float elapsedTime = 0;
        while (elapsedTime <= MAX_ROTATION_TIME)
        {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);
            yield return null;
        }

        callback(obj, opening);
    }

    /// <summary>
    /// Linear tween of one LiquidVolume property. islevel picks level, otherwise turbulence2.
    /// Vector3.Lerp clamps the fraction, so the last frame writes endValue exactly. For example, 0
    /// to 0.37 over 4 s gives 0.185 at 2 s. totalTime must be above zero for the fraction to be
    /// defined.
    /// </summary>
    IEnumerator AnimateLiquidVolume(LiquidVolumeFX.LiquidVolume liquidVolume, float startValue, float endValue, float totalTime, bool islevel, System.Action callback)
    {
        float elapsedTime = 0.0f;
        while (elapsedTime <= totalTime)
        {
            elapsedTime += Time.deltaTime;
            float value = Vector3.Lerp(new Vector3(startValue, 0, 0), new Vector3(endValue, 0, 0), elapsedTime / totalTime).x;
            if (islevel == true)
            {
                liquidVolume.level = value;
            }
            else
            {
                liquidVolume.turbulence2 = value;
            }

            yield return null;
        }

        callback();
    }

    /// <summary>
    /// Drives the scene's single GCameraDirector. The transition time, target transform and LOOK_AT
    /// mode are set before MoveToShootLocation, which reports back through CompleteCameraMove.
    /// </summary>
    void MoveCamera(GameObject obj, float translateTime)
    {
        SingleSceneObject<GCameraDirector>.G.m_TransitionTime = translateTime;
        SingleSceneObject<GCameraDirector>.G.ShootLocation = obj.transform;
        SingleSceneObject<GCameraDirector>.G.SetMoveMode(MoveControlMode.LOOK_AT);
        SingleSceneObject<GCameraDirector>.G.MoveToShootLocation(CompleteCameraMove);
    }

    /// <summary>
    /// The five instrument groups whose direct children get their mesh colliders toggled.
    /// </summary>
    void EnableExperimentalInstrument(bool enable)
    {
        List<GameObject> instruments = new List<GameObject>()
        {
            m_GlasswareGroup01,
            m_GlasswareGroup02,
            m_GlasswareGroup03,
            m_SampleGroup,
            m_DishPipetteGroup
        };
        foreach (GameObject instrument in instruments)
        {
            EnableObjectMeshCollider(instrument, enable);
        }
    }

    /// <summary>
    /// Looks only at direct children. The flask and spoid are skipped so they stay clickable, and
    /// children without a MeshCollider are left alone.
    /// </summary>
    void EnableObjectMeshCollider(GameObject parentObj, bool enable)
    {
        for (int i = 0; i < parentObj.transform.childCount; ++i)
        {
            GameObject obj = parentObj.transform.GetChild(i).gameObject;
            if (obj == m_FlaskObj || obj == m_SpoidObj)
            {
                continue;
            }

            MeshCollider meshCollider = obj.GetComponent<MeshCollider>();
            if (meshCollider != null)
                meshCollider.enabled = enable;
        }
    }

    /// <summary>
    /// Runs once per layout tween. The completion scan passes only when all three tools have
    /// reported, so CompleteAction fires after the last one lands.
    /// </summary>
    void CompleteLayout(GameObject obj)
    {
        m_LayoutCompletionInfo[obj] = true;

        switch (obj.name)
        {
            case "Pipette":
                if (m_WiperObj)
                {
                    GameObject wiperPosition = obj.transform.Find("Wiper_Position").gameObject;
                    m_WiperObj.transform.position = wiperPosition.transform.position;
                    m_WiperObj.SetActive(true);
                }
                break;
        }

        bool layoutCompletion = true;
        foreach (KeyValuePair<GameObject, bool> completionCondition in m_LayoutCompletionInfo)
        {
            if (!completionCondition.Value)
            {
                layoutCompletion = false;
                break;
            }
        }

        if (layoutCompletion)
        {
            CompleteAction();
        }
    }

    /// <summary>
    /// Shared end point of every liquid animation, dispatched on m_State.
    /// </summary>
    void CompleteAnimateLiquidVolume()
    {
        switch (m_State)
        {
            case MassflaskUsageState.OPEN_DISTILLEDWATEROPENER:
                // Closing the opener leads to CompleteRotation with rotating set to false, which
                // sends the flask back and moves the camera.
                OpenDistilledWaterOpener(m_DistilledWaterOpenerObj, false);
                m_DistilledWaterEmitterObj.SetActive(false);
                break;
            case MassflaskUsageState.RAISE_WATER_TO_SPOID:
                // As at the beaker, the spline is re-anchored from the spoid's current position to
                // the flask's "Spoid_Position" child. CompleteTranslation then ends the step.
                SplineAnchor[] anchors = m_SpoidToFlaskSpline.GetComponentsInChildren<SplineAnchor>();
                for (int i = 0; i < anchors.Length; ++i)
                {
                    SplineAnchor anchor = anchors[i];
                    if (anchor.name == "StartAnchor")
                        anchor.gameObject.transform.position = m_SpoidObj.transform.position;
                    if (anchor.name == "EndAnchor")
                    {
                        GameObject endPos = m_FlaskObj.transform.Find("Spoid_Position").gameObject;
                        if (endPos)
                            anchor.gameObject.transform.position = endPos.transform.position;
                    }
                }
                Tween.Spline(m_SpoidToFlaskSpline, m_SpoidObj.transform, 0, 1, false, MAX_ROTATION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompleteTranslation, true);
                break;
            case MassflaskUsageState.LOWER_WATER_TO_FLASK:
                m_SpoidEmitterObj.SetActive(false);

                // Fades turbulence from 0.1 to 0 over 4 s while the camera returns to the flask
                // close-up. The completion of that camera move shows the calibration mark and
                // reports the step.
                StartCoroutine(AnimateLiquidVolume(m_FlaskLiquidVolume, MIN_LIQUIDVOLUME_TURBULENCE, 0, FILL_FIRSTLEVEL_MASSFLASK_TIME, false, CompleteAnimateLiquidVolume));
                MoveCamera(m_MoveCameraFlaskZoomInObj, MAX_ROTATION_TIME);
                break;
        }
    }

    /// <summary>
    /// Only the spoid-to-flask move reports completion. Other spline tweens that use this callback
    /// do nothing here.
    /// </summary>
    void CompleteTranslation(GameObject obj)
    {
        switch (m_State)
        {
            case MassflaskUsageState.RAISE_WATER_TO_SPOID:
                CompleteAction();
                break;
        }
    }

    /// <summary>
    /// Opener closed: turbulence jumps to 0.3 while the spline plays backwards from 1 to 0,
    /// returning the flask from the bottle. The camera move back then zeroes turbulence in
    /// CompleteCameraMove. Spoid tilted at the beaker: the step is complete.
    /// </summary>
    void CompleteRotation(GameObject obj, bool rotating)
    {
        switch (m_State)
        {
            case MassflaskUsageState.OPEN_DISTILLEDWATEROPENER:
                if (rotating == false)
                {
                    m_FlaskLiquidVolume.turbulence2 = MAX_LIQUIDVOLUME_TURBULENCE;

                    Tween.Spline(m_FlaskToDistilledWaterSpline, m_FlaskObj.transform, 1, 0, false, MAX_ROTATION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None);
                    MoveCamera(this.gameObject, MAX_ROTATION_TIME);
                }
                break;
            case MassflaskUsageState.MOVE_SPOID_TO_BEAKER:
                if (rotating)
                {
                    CompleteAction();
                }
                break;
        }
    }

    /// <summary>
    /// Only click-driven steps get an ObjectClickManager. It is pointed at this object so the click
    /// can be routed back here.
    /// </summary>
    void CompleteHighlight(GameObject obj)
    {
        switch (m_State)
        {
            case MassflaskUsageState.MOVETO_DISTILLEDWATER:
            case MassflaskUsageState.OPEN_DISTILLEDWATEROPENER:
            case MassflaskUsageState.MOVE_SPOID_TO_BEAKER:
                ObjectClickManager objClick = obj.AddComponent<ObjectClickManager>();
                objClick.BeakerFlaskUsageObj = this.gameObject;
                break;
        }
    }

    /// <summary>
    /// In OPEN_DISTILLEDWATEROPENER, the camera return ends the step and settles the flask liquid.
    /// In LOWER_WATER_TO_FLASK, it reveals the calibration mark before reporting.
    /// </summary>
    void CompleteCameraMove()
    {
        switch (m_State)
        {
            case MassflaskUsageState.ZOOMIN_MASSFLASK_ON_TABLE:
            case MassflaskUsageState.ZOOMOUT_MASSFLASK_ON_TABLE:
            case MassflaskUsageState.MOVETO_DISTILLEDWATER:
                CompleteAction();
                break;
            case MassflaskUsageState.OPEN_DISTILLEDWATEROPENER:
                m_FlaskLiquidVolume.turbulence2 = 0;

                CompleteAction();
                break;
            case MassflaskUsageState.LOWER_WATER_TO_FLASK:
                m_FlaskCalibrationMarkObj.SetActive(true);

                CompleteAction();
                break;
            case MassflaskUsageState.QUIT_BEAKER_FLASK_USAGE:
                CompleteAction();
                break;
        }
    }

    /// <summary>
    /// The field is cleared after the invoke, so a callback set from inside m_DoneAction is
    /// overwritten with null. Completions that arrive with no callback set are ignored.
    /// </summary>
    void CompleteAction()
    {
        if (m_DoneAction != null)
        {
            m_DoneAction();
            m_DoneAction = null;
        }
    }
}
