/*
 * Drives a step-by-step sub-stage in which the flask is poured into the Messzylinder, the spoid
 * draws and returns liquid, and the Messzylinder is poured into the beaker. A caller stores a
 * completion action with SetCallback and starts each step through a public stage method. That
 * method records the stage in m_State, highlights the object and attaches a click or long-press
 * component that reports back through OnClick, OnClickEvent or OnLongPressEvent. Each step then
 * runs a chain of spline tweens, rotation coroutines and liquid-level coroutines whose handlers
 * branch on m_State, and the last link calls CompleteAction, which fires the stored action once
 * and clears it. PrepareSubstage must run first, because it records the origin transforms that
 * FinalizeSubStage writes back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using System;
using Pixelplacement;
using LiquidVolumeFX;
using HighlightingSystem;

public class SubStageReferenceMaterial100mg : MonoBehaviour
{
    /// <summary>
    /// Stages in the order the sub-stage walks through them; m_State holds the current one, and the
    /// completion handlers switch on it to pick the next link of an animation chain.
    /// CompleteRotation matches MOVE_SPOID_TO_TABLE but does nothing for it.
    /// </summary>
    public enum ReferenceMaterial100mgStage
    {
        NONE = -1,
        PREPARE_SUBSTAGE = 0,
        MESSZYLINDER_TABLE_DEPLOY = 1,
        MOVE_FLASK_TO_MESSZYLINDER = 2,
        MOVE_SPOID_TO_MESSZYLINDER = 3,
        RAISE_WATER_TO_SPOID = 4,
        LOWER_WATER_TO_MESSZYLINDER = 5,
        MOVE_SPOID_TO_TABLE = 6,
        MOVE_MESSZYLINDER_TO_BEAKER = 7,
        FINALIZE_SUBSTAGE = 8
    }

    public GameObject m_CameraDirector, m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_SampleGroup, m_DishPipetteGroup, m_PipetteGroup;
    /// <summary>
    /// Candidate table spots for the Messzylinder. TableTargetLocationControl turns each name into
    /// a slot index, and OnClick offers a spot only when ObjectLocationControl has no object
    /// registered at that slot.
    /// </summary>
    public GameObject[] m_TargetPositionObjList;
    public GameObject m_Flask1000, m_FlaskEmitterObj, m_Beaker1000, m_Messzylinder, m_MesszylinderEmitterObj, m_MoveCameraMesszylinderZoomInObj, m_MainCameraObj;
    public GameObject m_WarningMessageBoxObj, m_MessageTextObj, m_MessageButtonObj;
    /// <summary>
    /// The paths are reused: right before each tween their named child anchors
    /// (StartAnchor/EndAnchor, FlaskAnchor, SpoidAnchor, MesszylinderAnchor, TargetAnchor) are
    /// moved to the current start and end positions.
    /// </summary>
    public Spline flaskSpline, messzylinderSpline, m_SpoidToMesszylinderSpline, m_SpoidToFlaskSpline, m_DefaultSpline;
    public GameObject m_SpoidObj, m_WiperObj, m_SpoidEmitterObj;
    public LiquidVolumeFX.LiquidVolume m_FlaskLiquidVolume, m_BeakerLiquidVolume, m_MesszylinderLiquidVolume;

    private GameObject m_CurrentUseObject, m_FirstSelectObject, m_LastSelectObject, m_CurrentTargetObj;
    /// <summary>
    /// Spline moves take 1.5 s and rotations take 2.0 s. For the spoid, which is moved and rotated
    /// at the same time, the rotation therefore finishes last and its handler ends the step.
    /// </summary>
    private const float DEFAULT_MOVE_TIME = 1.5f, m_DefaultTransitionTime = 1.0f;
    private const float MAX_HIGHLIGHT_TIME = 2.0f, MAX_ROTATION_TIME = 2.0f;
    private const float FILL_FIRSTLEVEL_MASSFLASK_TIME = 4.0f, FILL_SECONDLEVEL_MASSFLASK_TIME = 1.0f;
    private const float COMMON_LIQUIDVOLUME_ANIMATION_TIME = 2.0f;

    /// <summary>
    /// Flask levels used by the level animations: the flask drains from 0.41 to 0.29 while it
    /// pours, and the spoid step raises it from 0.29 to 0.3.
    /// </summary>
    private const float FILL_MASSFLASK_FULLLEVEL = 0.41f, FILL_MASSFLASK_TARGETLEVEL = 0.29f, FILL_MASSFLASK_TARGET2LEVEL = 0.3f;
    /// <summary>
    /// The Messzylinder fills from 0.5 to 0.577 and drops to 0.575 when the spoid draws. It then
    /// empties to 0 while the beaker rises from 0.814 to 0.842.
    /// </summary>
    private const float FILL_MESSZYLINDER_FULLLEVEL = 0.575f, FILL_MESSZYLINDER_TARGETLEVEL = 0.577f, FILL_BEAKER_CURRENTLEVEL = 0.814f, FILL_BEAKER_TARGETLEVEL = 0.842f;
    /// <summary>
    /// MIN_LIQUIDVOLUME_TURBULENCE is assigned to turbulence2 while liquid is moving, and the
    /// handlers reset turbulence2 to 0 when the pour ends.
    /// </summary>
    private const float MAX_LIQUIDVOLUME_TURBULENCE = 0.3f, MIN_LIQUIDVOLUME_TURBULENCE = 0.1f;

    private float m_LaboratoryScaleFactor;

    /// <summary>
    /// Set by SetCallback. CompleteAction invokes it once and nulls it, so a second completion in
    /// the same step does nothing until a new action is set.
    /// </summary>
    private UnityAction m_DoneAction;

    private Dictionary<GameObject, bool> m_LayoutCompletionInfo = new Dictionary<GameObject, bool>();
    /// <summary>
    /// Filled in PrepareSubstage and written back in FinalizeSubStage.
    /// </summary>
    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

    /// <summary>
    /// Written only by SelectObject and read only by GetSelectObject.
    /// </summary>
    private GameObject m_CurrentObj;
    private ReferenceMaterial100mgStage m_State;

    /// <summary>
    /// m_SplineMoveState starts true and is cleared when a move chain starts, so repeated clicks or
    /// a second coroutine callback cannot start the same move twice. SetStageStatus and some
    /// completion handlers set it back to true.
    /// </summary>
    private bool m_MicroScalePowerState, m_SplineMoveState = true, m_InteractionMode = true;

    private List<string> m_ObjectNameList = new List<string>();

    void Start()
    {
    }

    /// <summary>
    /// Must run before the stage methods. It records origin transforms for four objects, places the
    /// flask, beaker and spoid on table slots and fills the flask and beaker to their start levels.
    /// It also turns off dragging on the instrument groups and hooks up the warning popup's close
    /// button.
    /// </summary>
    public void PrepareSubstage()
    {
        SetStageStatus(ReferenceMaterial100mgStage.PREPARE_SUBSTAGE);

        // Each record stores a null parent, so FinalizeSubStage puts these objects back in place
        // without reparenting them.
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Messzylinder,
            m_Messzylinder.transform.position,
            m_Messzylinder.transform.eulerAngles,
            null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask1000,
            m_Flask1000.transform.position,
            m_Flask1000.transform.eulerAngles,
            null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_SpoidObj,
            m_SpoidObj.transform.position,
            m_SpoidObj.transform.eulerAngles,
            null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Beaker1000,
             m_Beaker1000.transform.position, m_Beaker1000.transform.eulerAngles,
            null));

        //flask1000
        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_Flask1000.name) < 40)
        {
            // A slot index under 40, including a negative one, sends the flask to slot 41. For
            // example, index 12 moves it to posList[41] and registers its name there.
            m_Flask1000.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[41];
            SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(41, m_Flask1000.name);
        }
        else
        {
            // At index 40 or above, the flask keeps its current slot, is snapped to that slot's
            // stored position and is re-registered under its name.
            m_Flask1000.transform.position =
                SingleSceneObject<ObjectLocationControl>.G.posList[
                    SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_Flask1000.name)];
            SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(
                SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_Flask1000.name), m_Flask1000.name);
        }
        // The flask starts full at 0.41, the level the pour in CompletedFlaskRotate drains from.
        m_FlaskLiquidVolume.level = FILL_MASSFLASK_FULLLEVEL;

        //beaker1000
        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_Beaker1000.name) < 40)
        {
            // The beaker ends at slot 43 whatever its current index, and is registered there.
            m_Beaker1000.transform.position =
                SingleSceneObject<ObjectLocationControl>.G.posList[
                    43];
            SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(
                43, m_Beaker1000.name);
        }
        else
        {
            m_Beaker1000.transform.position =
                            SingleSceneObject<ObjectLocationControl>.G.posList[
                    43];
            SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(
                43, m_Beaker1000.name);
        }
        // 0.814 is also the start value of the pour from the Messzylinder into the beaker.
        m_BeakerLiquidVolume.level = FILL_BEAKER_CURRENTLEVEL;

        //spoid
        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_SpoidObj.name) < 40)
        {
            // Below index 40 the spoid goes to slot 44, lifted 0.002 on y. The lift exists only in
            // the transform; the registry just records slot 44.
            Vector3 posList = SingleSceneObject<ObjectLocationControl>.G.posList[44];
            posList.y += 0.002f;
            m_SpoidObj.transform.position = posList;
            SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(44, m_SpoidObj.name);
        }
        else
        {
            m_SpoidObj.transform.position =
                SingleSceneObject<ObjectLocationControl>.G.posList[
                    SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_SpoidObj.name)];
            SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(
                SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_SpoidObj.name), m_SpoidObj.name);
        }

        // Switches off drag control and mesh colliders on the grouped instruments for the length
        // of the sub-stage.
        EnableExperimentalInstrument(false);

        Button msgButton = m_MessageButtonObj.GetComponent<Button>();
        // Paired with the RemoveListener in FinalizeSubStage. Delegates with the same target and
        // method compare equal, so the new delegate there removes this one.
        msgButton.onClick.AddListener(new UnityAction(OnClickWarningPopupCloseButton));
    }

    /// <summary>
    /// Tears the stage down after a step or in the middle of one. It restores the recorded
    /// transforms, lets ObjectLocationControl reinitialize and stops every coroutine and tween, so
    /// no completion handler fires later. It then releases the selection and highlights and empties
    /// all three liquids.
    /// </summary>
    public void FinalizeSubStage()
    {
        foreach (ObjectOriginTransform info in m_OriginTransformList)
        {
            info.Object.transform.position = info.Position;
            info.Object.transform.eulerAngles = info.EulerAngle;
            if (info.ParentObject != null)
            {
                info.Object.transform.parent = info.ParentObject.transform;
            }

            // A zero LocalScale means no scale was recorded, so the current scale is left as it
            // is.
            if (info.LocalScale != Vector3.zero)
            {
                info.Object.transform.localScale = info.LocalScale;
            }
        }
        
        SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();

        // Unity's implicit bool check skips this when the object was never set or has been
        // destroyed.
        if (m_CurrentUseObject) { HighlightObj(m_CurrentUseObject, false, null); }

        StopAllCoroutines();
        Tween.StopAll();

        // A move stopped above never reaches its completion, so what that would release is
        // released here: the selection with its click control and the wiper hidden for the
        // pipette.
        if (m_FirstSelectObject != null)
        {
            EnableObjectClickController(m_FirstSelectObject, false);
            m_FirstSelectObject = null;
        }
        if (m_WiperObj) { m_WiperObj.SetActive(true); }

        HighlightingSystem.HighlighterInteraction.TriggerAllOff();

        // Change liquid volume.
        if (m_FlaskLiquidVolume.level > 0.0f)
        {
            m_FlaskLiquidVolume.level = 0.0f;
        }
        if (m_BeakerLiquidVolume.level > 0.0f)
        {
            m_BeakerLiquidVolume.level = 0.0f;
        }
        if (m_MesszylinderLiquidVolume.level > 0.0f)
        {
            m_MesszylinderLiquidVolume.level = 0.0f;
        }

        Button msgButton = m_MessageButtonObj.GetComponent<Button>();
        msgButton.onClick.RemoveListener(new UnityAction(OnClickWarningPopupCloseButton));
    }

    /// <summary>
    /// The click-driven stage methods share one shape. They set the stage, which also re-allows
    /// spline moves, then light the object and let HighlightObj attach the click component that
    /// fits the object's name and the stage.
    /// </summary>
    public void MoveMesszylinderToTable(GameObject obj, bool isDrag)
    {
        SetStageStatus(ReferenceMaterial100mgStage.MESSZYLINDER_TABLE_DEPLOY);

        HighlightObj(obj, true, CompleteHighLight);
    }

    public void MoveFlaskToMesszylinder(GameObject obj, bool isDrag)
    {
        SetStageStatus(ReferenceMaterial100mgStage.MOVE_FLASK_TO_MESSZYLINDER);

        HighlightObj(obj, true, CompleteHighLight);
    }

    public void MoveSpoidToMesszylinder(GameObject obj, bool isDrag)
    {
        SetStageStatus(ReferenceMaterial100mgStage.MOVE_SPOID_TO_MESSZYLINDER);

        HighlightObj(obj, true, CompleteHighLight);
    }

    /// <summary>
    /// Sets m_State directly, so unlike SetStageStatus it leaves m_SplineMoveState unchanged.
    /// CompleteRotation has already set the flag true at the end of the spoid move, which the RAISE
    /// branch of CompleteAnimateLiquidVolume requires.
    /// </summary>
    public void RaiseWaterToSpoid()
    {
        m_State = ReferenceMaterial100mgStage.RAISE_WATER_TO_SPOID;
        // Removes the spoid's click component so a click cannot restart the pipette move; from
        // here the spoid answers to a long press.
        EnableObjectsClickController(m_SpoidObj, false);

        // A fresh long-press component is added for each step, and OnLongPressEvent destroys it
        // after one press.
        ObjectLongPressManager longPressManager = m_SpoidObj.AddComponent<ObjectLongPressManager>();
        longPressManager.ReferenceMaterial100mgObj = this.gameObject;

        // Spoid highlight.
        Highlighter h = m_SpoidObj.GetComponent<Highlighter>();
        h.enabled = true;
        h.tween = true;
    }

    /// <summary>
    /// Same setup as RaiseWaterToSpoid, but without removing a click component. m_SplineMoveState
    /// stays false from the RAISE chain, and the LOWER branch of CompleteAnimateLiquidVolume runs
    /// without checking it.
    /// </summary>
    public void LowerWaterToSpoid()
    {
        m_State = ReferenceMaterial100mgStage.LOWER_WATER_TO_MESSZYLINDER;

        ObjectLongPressManager longPressManager = m_SpoidObj.AddComponent<ObjectLongPressManager>();
        longPressManager.ReferenceMaterial100mgObj = this.gameObject;

        // Spoid highlight.
        Highlighter h = m_SpoidObj.GetComponent<Highlighter>();
        h.enabled = true;
        h.tween = true;
    }

    public void MoveMesszylinderToBeaker(GameObject obj, bool isDrag)
    {
        SetStageStatus(ReferenceMaterial100mgStage.MOVE_MESSZYLINDER_TO_BEAKER);

        HighlightObj(obj, true, CompleteHighLight);
    }

    /// <summary>
    /// Turns the pulsing highlight on or off. When enabling, it remembers the object so
    /// OnClickEvent, OnLongPressEvent and FinalizeSubStage can switch it off later.
    /// </summary>
    void HighlightObj(GameObject obj, bool enable, Action<GameObject> callback)
    {
        Highlighter h = obj.GetComponent<Highlighter>();
        h.enabled = enable ? true : false;
        h.tween = enable ? true : false;

        if (enable)
        {
            m_CurrentUseObject = obj;
        }

        // This switch also runs when disabling. When OnMovePositionClickEvent unhighlights the
        // Messzylinder during table placement, its ToolObjectClickControl is re-added here, and
        // MoveToCompleted removes it once the move ends.
        if (m_InteractionMode)
        {
            switch (obj.name)
            {
                case "Messzylinder":
                    // In the table-deploy stage the Messzylinder gets ToolObjectClickControl. In
                    // any other stage it gets SubStageObjectClickControl, with the back-reference
                    // set to this object.
                    if (m_State == ReferenceMaterial100mgStage.MESSZYLINDER_TABLE_DEPLOY)
                    {
                        EnableObjectClickController(m_Messzylinder, true);
                    }
                    else
                    {
                        EnableObjectsClickController(m_Messzylinder, true);
                    }
                    break;

                case "Flask_1000ml":
                    // When a click component already exists the call is skipped, which also leaves
                    // that component's back-reference untouched.
                    if (m_Flask1000.GetComponent<SubStageObjectClickControl>() == null)
                    {
                        EnableObjectsClickController(m_Flask1000, true);
                    }
                    break;

                case "Pipette":
                    if (m_SpoidObj.GetComponent<SubStageObjectClickControl>() == null)
                    {
                        EnableObjectsClickController(m_SpoidObj, true);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Gives a selected object a steady yellow highlight instead of the pulse: enabling turns
    /// constant on and tween off.
    /// </summary>
    void HighlightObj(GameObject obj, bool enable)
    {
        Highlighter h = obj.GetComponent<Highlighter>();
        h.enabled = enable;
        h.tween = !enable;
        h.constant = enable;

        h.constantColor = Color.yellow;
    }

    void CompleteHighLight(GameObject obj)
    {
        HighlightObj(obj, false, null);
    }

    /// <summary>
    /// Handles a click on the Messzylinder during table placement. The click is ignored while
    /// another selection is pending. Otherwise the object becomes the first selection, and every
    /// listed spot whose slot is free is lit and made clickable as a move target.
    /// </summary>
    public void OnClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "Messzylinder":
                if (m_FirstSelectObject != null)
                {
                    return;
                }

                HighlightObj(obj, true);
                m_FirstSelectObject = obj;

                for (int i = 0; i < m_TargetPositionObjList.Length; i++)
                {
                    int targetListPosIdx = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_TargetPositionObjList[i].name);
                    // MoveToCompleted writes string.Empty into a slot it vacates, so this test
                    // leaves occupied spots unlit and unclickable.
                    if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(targetListPosIdx) == string.Empty)
                    {
                        GameObject location = SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[targetListPosIdx];
                        location.GetComponent<Highlighter>().enabled = true;
                        EnableMovePositionClickController(location, true);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Second half of the table move. With a Messzylinder selected, a click on a lit spot hides the
    /// spot focus, drops the highlight, stores the spot for MoveToCompleted and tweens the object
    /// there. The spot loses its click component at once, so a second click cannot start another
    /// move.
    /// </summary>
    public void OnMovePositionClickEvent(GameObject target)
    {
        if (m_FirstSelectObject != null)
        {
            switch (m_FirstSelectObject.name)
            {
                case "Messzylinder":
                    SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                    HighlightObj(m_FirstSelectObject, false, null);
                    m_CurrentTargetObj = target;
                    MoveObjectToTarget(m_FirstSelectObject, m_DefaultSpline, target, MoveToCompleted);
                    EnableMovePositionClickController(target, false);
                    break;
            }
        }
    }

    /// <summary>
    /// Reshapes the shared default spline to run from the object's current position to the stored
    /// table position of the target's slot, then tweens the object along it. callback runs when the
    /// tween ends.
    /// </summary>
    private void MoveObjectToTarget(GameObject obj, Spline spline, GameObject targetObj, Action<GameObject> callback)
    {
        SplineAnchor[] anchor = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor a in anchor)
        {
            if (a.name == "StartAnchor")
            {
                a.gameObject.transform.position = obj.transform.position;
            }

            if (a.name == "EndAnchor")
            {
                int targetListPosIdx = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(targetObj.name);
                a.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[targetListPosIdx];
            }
        }

        // Running from 0 to 1 goes from the start anchor to the end anchor; the flask and
        // Messzylinder return trips use 1 to 0 on their own splines to retrace the path.
        Pixelplacement.Tween.Spline(spline, obj.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// Updates the slot registry after the table move. The moved object's old slot is emptied, and
    /// the spot chosen in OnMovePositionClickEvent is registered under the selection's name. For
    /// example, a move from slot 5 to a spot mapped to slot 20 leaves objects[5] empty and slot 20
    /// holding the name; for the Messzylinder the step is then completed.
    /// </summary>
    private void MoveToCompleted(GameObject target)
    {
        // Clear the previous position of the moved object.
        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
        {
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
        }

        int targetListPosIdx = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(targetListPosIdx, m_FirstSelectObject.name);

        switch (target.name)
        {
            case "Messzylinder":
                CompleteAction();
                break;
        }

        // Clearing the selection lets OnClick accept a new pick.
        EnableObjectClickController(target, false);
        m_FirstSelectObject = null;
    }

    /// <summary>
    /// CompleteAction clears the action after one use, so it has to be set again for each step that
    /// should report its completion.
    /// </summary>
    public void SetCallback(UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

    /// <summary>
    /// Points the camera director at obj's transform in look-at mode. The completion handler is
    /// empty, so nothing waits for the camera.
    /// </summary>
    private void MoveCamera(GameObject obj)
    {
        SingleSceneObject<GCameraDirector>.G.ShootLocation = obj.transform;
        SingleSceneObject<GCameraDirector>.G.SetMoveMode(MoveControlMode.LOOK_AT);
        SingleSceneObject<GCameraDirector>.G.MoveToShootLocation(CompleteCameraMove);
    }

    public void OnClickWarningPopupCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);
    }

    /// <summary>
    /// Toggles drag control and mesh collider together on each direct child of the six groups.
    /// Children that lack either component are left alone, and grandchildren are not visited.
    /// </summary>
    public void EnableExperimentalInstrument(bool enable)
    {
        List<GameObject> objList = new List<GameObject>
        {
            m_GlasswareGroup01,
            m_GlasswareGroup02,
            m_GlasswareGroup03,
            m_SampleGroup, m_DishPipetteGroup, m_PipetteGroup
        };

        foreach (GameObject obj in objList)
        {
            for(int i = 0; i < obj.transform.childCount; i++)
            {
                GameObject o = obj.transform.GetChild(i).gameObject;
                ObjectDragControl c1 = o.GetComponent<ObjectDragControl>();
                MeshCollider getMeshCollider = o.GetComponent<MeshCollider>();
                if (c1 != null && getMeshCollider != null) { c1.enabled = enable; getMeshCollider.enabled = enable; }
            }
        }
    }

    public void EnableObjectsBoxCollider(GameObject obj, bool enable)
    {
        if (obj.GetComponent<BoxCollider>() != null)
        {
            obj.GetComponent<BoxCollider>().enabled = enable;
        }
    }

    public void EnableObjectMouseOverController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<ObjectMouseOverManager>() == null)
            {
                obj.AddComponent<ObjectMouseOverManager>();
            }
        }
        else
        {
            if (obj.GetComponent<ObjectMouseOverManager>() != null)
                DestroyImmediate(obj.GetComponent<ObjectMouseOverManager>());
        }
    }

    /// <summary>
    /// Swaps drag control for ToolObjectClickControl. The drag component is removed even when
    /// disabling, so an object handled here loses dragging. DestroyImmediate takes effect at once,
    /// so later GetComponent checks in the same frame already see the component gone.
    /// </summary>
    public void EnableObjectClickController(GameObject obj, bool enable)
    {
        if (obj.GetComponent<ObjectDragControl>() != null)
        {
            DestroyImmediate(obj.GetComponent<ObjectDragControl>());
        }

        if (enable)
        {
            if (obj.GetComponent<ToolObjectClickControl>() == null)
            {
                obj.AddComponent<ToolObjectClickControl>();
            }
        }
        else
        {
            if (obj.GetComponent<ToolObjectClickControl>() != null)
                DestroyImmediate(obj.GetComponent<ToolObjectClickControl>());
        }
    }

    /// <summary>
    /// Same pattern for table spots, with MovePositionClickControl as the click component.
    /// </summary>
    public void EnableMovePositionClickController(GameObject obj, bool enable)
    {
        if (obj.GetComponent<ObjectDragControl>() != null)
        {
            DestroyImmediate(obj.GetComponent<ObjectDragControl>());
        }

        if (enable)
        {
            if (obj.GetComponent<MovePositionClickControl>() == null)
            {
                obj.AddComponent<MovePositionClickControl>();
            }
        }
        else
        {
            if (obj.GetComponent<MovePositionClickControl>() != null)
                DestroyImmediate(obj.GetComponent<MovePositionClickControl>());
        }
    }

    /// <summary>
    /// Adds SubStageObjectClickControl if needed and always points its ReferenceMaterial100mgObj at
    /// this object, so a component left over from earlier still reports here.
    /// </summary>
    public void EnableObjectsClickController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<SubStageObjectClickControl>() == null)
            {
                obj.AddComponent<SubStageObjectClickControl>();
            }

            obj.GetComponent<SubStageObjectClickControl>().ReferenceMaterial100mgObj = this.gameObject;
        }
        else
        {
            if (obj.GetComponent<SubStageObjectClickControl>() != null)
                DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
        }
    }

    /// <summary>
    /// The flask and Messzylinder chains end with m_SplineMoveState false. Without this reset, the
    /// next step's move methods would skip their tween.
    /// </summary>
    public void SetStageStatus(ReferenceMaterial100mgStage m_Value)
    {
        m_State = m_Value;
        if(m_SplineMoveState == false) { SetSplineMoveState(true); }
    }

    public ReferenceMaterial100mgStage GetStageStatus()
    {
        return m_State;
    }

    public void SelectObject(GameObject obj)
    {
        m_CurrentObj = obj;
    }

    public GameObject GetSelectObject()
    {
        return m_CurrentObj;
    }

    /// <summary>
    /// Dispatches a click by object name to the matching move, after switching off the current
    /// stage highlight.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        HighlightObj(m_CurrentUseObject, false, null);
        switch (obj.name)
        {
            case "Flask_1000ml":
                // The move methods ignore the click while m_SplineMoveState is false. The click is
                // then dropped, but it still consumes the click component below.
                MoveFlaskToMesszylinder(obj);
                break;

            case "Pipette":
                MovePipetteToMesszylinder(obj);
                break;

            case "Messzylinder":
                MoveMesszylinderToBeaker(obj);
                break;
        }
        // Runs after the switch, so it also removes a component that HighlightObj may have just
        // re-attached while unhighlighting. The object then ignores further clicks in this step.
        DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
    }

    /// <summary>
    /// Starts the liquid animation for the stage set by RaiseWaterToSpoid or LowerWaterToSpoid,
    /// then removes the long-press component so the press cannot repeat. In other stages only the
    /// highlight and the component are removed.
    /// </summary>
    public void OnLongPressEvent(GameObject obj, bool longPressed)
    {
        HighlightObj(m_CurrentUseObject, false, null);
        switch (m_State)
        {
            case ReferenceMaterial100mgStage.RAISE_WATER_TO_SPOID:
                // The Messzylinder level drops from 0.577 to 0.575 over 2 s.
                // CompleteAnimateLiquidVolume then sends the spoid to the flask.
                StartCoroutine(AnimateLiquidVolume(m_MesszylinderLiquidVolume, FILL_MESSZYLINDER_TARGETLEVEL,
                    FILL_MESSZYLINDER_FULLLEVEL, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, CompleteAnimateLiquidVolume));
                break;
            case ReferenceMaterial100mgStage.LOWER_WATER_TO_MESSZYLINDER:
                // Shows the spoid stream while the flask level rises from 0.29 to 0.3 over 2 s.
                // The LOWER branch of CompleteAnimateLiquidVolume hides the stream again.
                m_SpoidEmitterObj.SetActive(true);
                m_FlaskLiquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;
                StartCoroutine(AnimateLiquidVolume(m_FlaskLiquidVolume, FILL_MASSFLASK_TARGETLEVEL,
                    FILL_MASSFLASK_TARGET2LEVEL, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, CompleteAnimateLiquidVolume));
                break;
        }

        DestroyImmediate(obj.GetComponent<ObjectLongPressManager>());
    }

    /// <summary>
    /// First link of the flask pour. It blocks further moves, stretches flaskSpline from the flask
    /// to the Messzylinder's Position_FlaskOnMesszylinder child and tweens the flask there;
    /// CompletedFlaskAction continues the chain.
    /// </summary>
    public void MoveFlaskToMesszylinder(GameObject obj)
    {
        if (m_SplineMoveState)
        {
            SetSplineMoveState(false);

            SplineAnchor[] anchor = flaskSpline.GetComponentsInChildren<SplineAnchor>();
            foreach (SplineAnchor a in anchor)
            {
                if (a.name == "FlaskAnchor")
                {
                    a.gameObject.transform.position = m_Flask1000.transform.position;
                }

                if (a.name == "TargetAnchor")
                {
                    GameObject getMesszylinderObj = m_Messzylinder.transform.Find("Position_FlaskOnMesszylinder").gameObject;
                    if (getMesszylinderObj)
                    {
                        a.gameObject.transform.position = getMesszylinderObj.transform.position;
                    }
                }
            }

            Pixelplacement.Tween.Spline(flaskSpline, m_Flask1000.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null,
                CompletedFlaskAction, true);
        }
    }

    /// <summary>
    /// Moves the spoid to Position_SpoidOnMesszylinder and rotates it at the same time. The tween
    /// has no completion callback, so the 2 s rotation, which outlasts the 1.5 s move, ends the
    /// step through CompleteRotation.
    /// </summary>
    public void MovePipetteToMesszylinder(GameObject obj)
    {
        if (m_SplineMoveState)
        {
            SetSplineMoveState(false);

            SplineAnchor[] anchor = m_SpoidToMesszylinderSpline.GetComponentsInChildren<SplineAnchor>();
            foreach (SplineAnchor a in anchor)
            {
                if (a.name == "SpoidAnchor")
                {
                    a.gameObject.transform.position = m_SpoidObj.transform.position;
                }

                if (a.name == "TargetAnchor")
                {
                    GameObject getMesszylinderObj = m_Messzylinder.transform.Find("Position_SpoidOnMesszylinder").gameObject;
                    if (getMesszylinderObj)
                    {
                        a.gameObject.transform.position = getMesszylinderObj.transform.position;
                    }
                }
            }

            // The wiper stays hidden while the spoid is away. CompleteTranslation in the LOWER
            // stage and FinalizeSubStage show it again.
            if(m_WiperObj) { m_WiperObj.SetActive(false); }
            Pixelplacement.Tween.Spline(m_SpoidToMesszylinderSpline, m_SpoidObj.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
            RotateSpoidObj(m_SpoidObj, true);
        }
    }

    /// <summary>
    /// Same chain as the flask pour, moving the Messzylinder onto the beaker's
    /// Position_MesszylinderOnBeaker child and sharing CompletedFlaskAction as the completion
    /// handler.
    /// </summary>
    public void MoveMesszylinderToBeaker(GameObject obj)
    {
        if (m_SplineMoveState)
        {
            SetSplineMoveState(false);

            SplineAnchor[] anchor = messzylinderSpline.GetComponentsInChildren<SplineAnchor>();
            foreach (SplineAnchor a in anchor)
            {
                if (a.name == "MesszylinderAnchor")
                {
                    a.gameObject.transform.position = m_Messzylinder.transform.position;
                }

                if (a.name == "TargetAnchor")
                {
                    GameObject getBeaker1000Obj = m_Beaker1000.transform.Find("Position_MesszylinderOnBeaker").gameObject;
                    if (getBeaker1000Obj)
                    {
                        a.gameObject.transform.position = getBeaker1000Obj.transform.position;
                    }
                }
            }

            Pixelplacement.Tween.Spline(messzylinderSpline, m_Messzylinder.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null,
                CompletedFlaskAction, true);
        }
    }

    /// <summary>
    /// Turns the spoid to one of two fixed orientations chosen by rotating, and passes the flag on
    /// so CompleteRotation knows which way it turned.
    /// </summary>
    private void RotateSpoidObj(GameObject obj, bool rotating)
    {
        if (rotating == true)
        {
            StartCoroutine(RotateObj(obj, new Vector3(-180, -90, 180), true, rotating, CompleteRotation));
        }
        else
        {
            StartCoroutine(RotateObj(obj, new Vector3(-90, 0, 0), true, rotating, CompleteRotation));
        }
    }

    /// <summary>
    /// Waits MAX_HIGHLIGHT_TIME (2 s), then calls back with the same object and flag.
    /// </summary>
    private IEnumerator HighlightObjForSeconds(GameObject obj, bool isDrag, Action<GameObject, bool> callback)
    {
        yield return new WaitForSeconds(MAX_HIGHLIGHT_TIME);
        callback(obj, isDrag);
    }

    /// <summary>
    /// Each frame lerps from the object's current rotation toward the target with t = elapsed / 2
    /// s, so the turn eases out. The loop exits only after the pass that pushes elapsed past 2 s;
    /// Quaternion.Lerp clamps that t to 1, so the object ends exactly at the target. The callback
    /// receives opening and runs only when state is true.
    /// </summary>
    private IEnumerator RotateObj(GameObject obj, Vector3 endPos, bool state, bool opening, Action<GameObject, bool> callback)
    {
        float elapsedTime = 0;
        while (elapsedTime <= MAX_ROTATION_TIME)
        {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);
            yield return null;
        }

        if(state) { callback(obj, opening); }
    }

    /// <summary>
    /// Moves level or turbulence2 linearly from startValue to endValue over totalTime; for example,
    /// 0.41 to 0.29 over 4 s gives 0.35 at 2 s. Lerp clamps t, so the last frame lands exactly on
    /// endValue. The callback runs once per coroutine, so two coroutines started together call it
    /// twice.
    /// </summary>
    private IEnumerator AnimateLiquidVolume(LiquidVolumeFX.LiquidVolume liquidVolume, float startValue,
        float endValue, float totalTime, bool islevel, Action callback)
    {
        float elapsedTime = 0;
        float getValue = 0;
        while (elapsedTime <= totalTime)
        {
            elapsedTime += Time.deltaTime;
            getValue = Vector3.Lerp(new Vector3(startValue, 0, 0), new Vector3(endValue, 0, 0), elapsedTime / totalTime).x;
            if (islevel) { liquidVolume.level = getValue; }
            else { liquidVolume.turbulence2 = getValue; }

            yield return null;
        }

        callback();
    }

    /// <summary>
    /// Handles the end of both forward pours, told apart by the moved object's name. It re-allows
    /// moves, then tips the object to pour; for the flask the camera also zooms to the
    /// Messzylinder.
    /// </summary>
    private void CompletedFlaskAction(GameObject obj)
    {
        SetSplineMoveState(true);
        switch (obj.name)
        {
            case "Flask_1000ml":
                // Rotate Flask 90, 0, 0 -> 0, -90, 0
                StartCoroutine(RotateObj(m_Flask1000, new Vector3(0, -90, 0), true, true, CompletedFlaskRotate));

                MoveCamera(m_MoveCameraMesszylinderZoomInObj);
                break;

            case "Messzylinder":
                StartCoroutine(RotateObj(m_Messzylinder, new Vector3(0, -90, 0), true, true, CompletedFlaskRotate));
                break;
        }
    }

    /// <summary>
    /// state true means the object has tipped, so both level animations start for 4 s and the pour
    /// stream is shown. state false means it has turned back, so turbulence is cleared and the step
    /// is completed.
    /// </summary>
    private void CompletedFlaskRotate(GameObject obj, bool state)
    {
        switch (obj.name)
        {
            case "Flask_1000ml":
                if (state)
                {
                    m_FlaskLiquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;
                    // Both animations last 4 s and share CompleteAnimateLiquidVolume. The first to
                    // finish starts the return trip and clears m_SplineMoveState, which turns the
                    // second call into a no-op.
                    StartCoroutine(AnimateLiquidVolume(m_FlaskLiquidVolume, FILL_MASSFLASK_FULLLEVEL,
                        FILL_MASSFLASK_TARGETLEVEL, FILL_FIRSTLEVEL_MASSFLASK_TIME, true,
                        CompleteAnimateLiquidVolume));
                    // The Messzylinder starts from 0.5 here rather than from its current level.
                    StartCoroutine(AnimateLiquidVolume(m_MesszylinderLiquidVolume, 0.5f,
                        FILL_MESSZYLINDER_TARGETLEVEL, FILL_FIRSTLEVEL_MASSFLASK_TIME, true,
                        CompleteAnimateLiquidVolume));

                    m_FlaskEmitterObj.SetActive(true);
                    LiquidFlow flowController = m_FlaskEmitterObj.GetComponent<LiquidFlow>();
                    flowController.Init(0.4f, 0.15f, 4);
                    flowController.Show();
                }
                else
                {
                    m_FlaskLiquidVolume.turbulence2 = 0;
                    CompleteAction();
                }
                break;

            case "Messzylinder":
                if (state)
                {
                    m_MesszylinderLiquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;
                    // The Messzylinder empties from 0.575 to 0 while the beaker rises from 0.814
                    // to 0.842. Both run for 4 s, with the same guard against the second callback.
                    StartCoroutine(AnimateLiquidVolume(m_MesszylinderLiquidVolume, FILL_MESSZYLINDER_FULLLEVEL, 0,
                        FILL_FIRSTLEVEL_MASSFLASK_TIME, true, CompleteAnimateLiquidVolume));
                    StartCoroutine(AnimateLiquidVolume(m_BeakerLiquidVolume, FILL_BEAKER_CURRENTLEVEL,
                        FILL_BEAKER_TARGETLEVEL, FILL_FIRSTLEVEL_MASSFLASK_TIME, true, CompleteAnimateLiquidVolume));

                    m_MesszylinderEmitterObj.SetActive(true);
                    LiquidFlow flowController = m_MesszylinderEmitterObj.GetComponent<LiquidFlow>();
                    flowController.Init(0.4f, 0.15f, 4);
                    flowController.Show();
                }
                else
                {
                    m_MesszylinderLiquidVolume.turbulence2 = 0;
                    m_BeakerLiquidVolume.turbulence2 = 0;
                    CompleteAction();
                }
                break;
        }
    }

    
    /// <summary>
    /// Only a forward spoid rotation in MOVE_SPOID_TO_MESSZYLINDER finishes a step here. The
    /// backward rotation in the LOWER stage falls through the switch, because CompleteTranslation
    /// completes that step.
    /// </summary>
    private void CompleteRotation(GameObject obj, bool rotating)
    {
        switch (m_State)
        {
            case ReferenceMaterial100mgStage.MOVE_SPOID_TO_MESSZYLINDER:
                if (rotating)
                {
                    SetSplineMoveState(true);
                    MoveCamera(m_MoveCameraMesszylinderZoomInObj);
                    CompleteAction();
                }
                break;

            case ReferenceMaterial100mgStage.MOVE_SPOID_TO_TABLE:
                break;
        }
    }

    /// <summary>
    /// Picks the next link after a level animation from m_State. The anchors of
    /// m_SpoidToFlaskSpline are read up front because both spoid branches reshape that spline.
    /// </summary>
    private void CompleteAnimateLiquidVolume()
    {
        SplineAnchor[] anchor = m_SpoidToFlaskSpline.GetComponentsInChildren<SplineAnchor>();
        switch (m_State)
        {
            // Flask poured: hide its stream, run flaskSpline backward to the flask's start, rotate
            // the flask back to (-90, 0, 0) and aim the camera at this object. The rotation's
            // handler completes the step.
            case ReferenceMaterial100mgStage.MOVE_FLASK_TO_MESSZYLINDER:
                if (m_SplineMoveState)
                {
                    SetSplineMoveState(false);

                    m_FlaskEmitterObj.SetActive(false);

                    Pixelplacement.Tween.Spline(flaskSpline, m_Flask1000.transform, 1, 0, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null
                       , null, true);

                    StartCoroutine(RotateObj(m_Flask1000, new Vector3(-90, 0, 0), true, false, CompletedFlaskRotate));

                    MoveCamera(base.gameObject);
                }
                break;

            // Spoid filled: carry it along m_SpoidToFlaskSpline to the flask's
            // Position_SpoidOnFlask child, after which CompleteTranslation completes the step.
            case ReferenceMaterial100mgStage.RAISE_WATER_TO_SPOID:
                if (m_SplineMoveState)
                {
                    SetSplineMoveState(false);

                    foreach (SplineAnchor a in anchor)
                    {
                        if (a.name == "SpoidAnchor")
                        {
                            a.gameObject.transform.position = m_SpoidObj.transform.position;
                        }

                        if (a.name == "TargetAnchor")
                        {
                            GameObject getFlaskObj = m_Flask1000.transform.Find("Position_SpoidOnFlask").gameObject;
                            if (getFlaskObj)
                            {
                                a.gameObject.transform.position = getFlaskObj.transform.position;
                            }
                        }
                    }

                    Pixelplacement.Tween.Spline(m_SpoidToFlaskSpline, m_SpoidObj.transform, 0, 1,
                        false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null,
                        CompleteTranslation, true);

                    MoveCamera(base.gameObject);
                }
                break;

            // Spoid emptied: stop the flask turbulence and the stream, send the spoid back to its
            // registered slot and tilt it back. The tween ends on the slot's stored position,
            // without the 0.002 lift PrepareSubstage may have added.
            case ReferenceMaterial100mgStage.LOWER_WATER_TO_MESSZYLINDER:
                m_FlaskLiquidVolume.turbulence2 = 0;
                m_SpoidEmitterObj.SetActive(false);

                foreach (SplineAnchor a in anchor)
                {
                    if (a.name == "SpoidAnchor")
                    {
                        a.gameObject.transform.position = m_SpoidObj.transform.position;
                    }

                    if (a.name == "TargetAnchor")
                    {
                        a.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[
                            SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_SpoidObj.name)];
                    }
                }

                Pixelplacement.Tween.Spline(m_SpoidToFlaskSpline, m_SpoidObj.transform, 0, 1,
                    false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null,
                    CompleteTranslation, true);

                RotateSpoidObj(m_SpoidObj, false);
                break;

            // Messzylinder emptied: hide its stream, run messzylinderSpline backward and rotate
            // the Messzylinder back to (-90, 0, -90). CompletedFlaskRotate then completes the step
            // with state false.
            case ReferenceMaterial100mgStage.MOVE_MESSZYLINDER_TO_BEAKER:
                if (m_SplineMoveState)
                {
                    SetSplineMoveState(false);

                    m_MesszylinderEmitterObj.SetActive(false);

                    Pixelplacement.Tween.Spline(messzylinderSpline, m_Messzylinder.transform, 1, 0, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null
                        , null, true);

                    StartCoroutine(RotateObj(m_Messzylinder, new Vector3(-90, 0, -90), true, false, CompletedFlaskRotate));

                }
                break;
        }
    }

    /// <summary>
    /// Ends the two spoid liquid steps once the spoid's travel tween finishes; in the LOWER stage
    /// it also brings the wiper back.
    /// </summary>
    private void CompleteTranslation(GameObject obj)
    {
        switch (m_State)
        {
            case ReferenceMaterial100mgStage.RAISE_WATER_TO_SPOID:
                CompleteAction();
                break;
            case ReferenceMaterial100mgStage.LOWER_WATER_TO_MESSZYLINDER:
                if (m_WiperObj) { m_WiperObj.SetActive(true); }
                CompleteAction();

                break;
        }
    }

    private void CompleteCameraMove()
    {
    }

    private void SetSplineMoveState(bool flag)
    {
        m_SplineMoveState = flag;
    }

    /// <summary>
    /// Closes the story message box on every step completion, then fires and clears the stored
    /// action, so the action runs at most once per SetCallback.
    /// </summary>
    void CompleteAction()
    {
        MessageBoxController<GMessageBoxStory>.G.CloseMessage();
        if (m_DoneAction != null)
        {
            m_DoneAction.Invoke();
            m_DoneAction = null;
        }
    }
}
