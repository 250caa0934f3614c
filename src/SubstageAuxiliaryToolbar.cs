/*
 * Runs one guided "move an object" lesson step. Story commands set the step state and make a hand
 * marker blink over the move toolbar button. Toolbar clicks and object clicks then advance the
 * step by checking that state against the toolbar's move-button state. A picked object flies along
 * a spline into a holder under the target camera and shrinks. A later target click flies it back
 * out to the chosen place, where it rotates and grows to its old size. Completion handlers update
 * the slot registry kept by ObjectLocationControl and fire the stored done callback.
 * PrepareSubstage must run before the step and FinalizeSubstage after it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pixelplacement;
using UnityEngine.Events;

public class SubstageAuxiliaryToolbar : MonoBehaviour
{
    public GameObject m_Flask01mlObj;
    public GameObject m_LaboratoryObj;
    public GameObject m_MoveHandMarkTargetObj;
    public GameObject m_FumeHood1DoorObj;
    public GameObject m_FumeHood2DoorObj;
    /// <summary>
    /// Shared path for the fallback move; its StartAnchor and EndAnchor children are moved on every
    /// call, so only one such flight should run at a time.
    /// </summary>
    public Spline m_defaultSpline = null;
    /// <summary>
    /// Path used both for flights into the camera holder and back out to a target; its anchors are
    /// reset before each flight.
    /// </summary>
    public Spline m_ObjectToCameraSpline = null;

    private bool m_Moving = false;
    private bool m_SelectFlaskCompleted = false;
    private bool m_SelectMovePositionCompleted = false;

    /// <summary>
    /// Name of the object in the camera holder; later used to find it again under the holder's
    /// first child.
    /// </summary>
    private string m_HoldObjectName = "";
    private string m_MoveObjectPositionName = "";

    /// <summary>
    /// Object used by the non-LAY_READY branch of OnMovePositionClickEvent; that branch does
    /// nothing while this is null.
    /// </summary>
    private GameObject m_FirstSelectObject = null;
    private GameObject m_LastSelectObject = null;

    private GameObject m_CurrentTargetObj = null;

    /// <summary>
    /// Final Euler angles given to an object set down at a fume hood, the AAS table, or any other
    /// table, in that order.
    /// </summary>
    private Vector3 m_FumeHoodRotate = new Vector3(-90.0f, 0.0f, 90.0f);
    private Vector3 m_TableRotate = new Vector3(-90.0f, 0.0f, 0.0f);
    private Vector3 m_AASTableRotate = new Vector3(-90.0f, 90.0f, 180.0f);

    /// <summary>
    /// Start transforms recorded by PrepareSubstage, one entry per call, which FinalizeSubstage
    /// writes back.
    /// </summary>
    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

    private const float CAMERA_OBJECT_MOVE_TIME = 1.0f;
	private const float MAX_ROTATION_TIME = 1.5f;
    private const float DEFAULT_MOVE_TIME = 1.5f;

    /// <summary>
    /// Done callback from the story system; DelayedAction clears it, so each SetCallback can fire
    /// at most once.
    /// </summary>
    private UnityAction m_DoneAction = null;

    /// <summary>
    /// Lesson step most recently started by a story command; Finish is set only after the final
    /// placement.
    /// </summary>
    private enum MoveToolbar
    {
        None,
        Click_Move_ToolbarButton,
        Select_Flask,
        MoveTo_Humehood,
        Select_Move_Position,
        Finish
    }

    private MoveToolbar m_State = MoveToolbar.None;


    /// <summary>
    /// Resets the step flags, records the flask's start transform and parent, opens both fume hood
    /// doors and puts the flask in its starting slot.
    /// </summary>
    public void PrepareSubstage()
    {
        m_State = MoveToolbar.None;
        m_SelectFlaskCompleted = false;
        m_SelectMovePositionCompleted = false;

        if (m_Flask01mlObj)
        {
            // Only the four-argument form is used, so LocalScale may stay at its default;
            // FinalizeSubstage skips the scale when it is zero.
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask01mlObj, m_Flask01mlObj.transform.position, m_Flask01mlObj.transform.eulerAngles, m_Flask01mlObj.transform.parent.gameObject));
        }

        InitializeFumeHood(true);
        
        InitFlaskPosition();
    }

    /// <summary>
    /// Undoes the step: unlocks the camera, clears the state, stops motion, removes highlights and
    /// click components, closes the doors, restores recorded transforms and resets the toolbar item
    /// and slot registry.
    /// </summary>
    public void FinalizeSubstage()
    {
        SingleSceneObject<GCameraDirector>.G.UnLock();

        m_State = MoveToolbar.None;

        m_SelectFlaskCompleted = false;
        m_SelectMovePositionCompleted = false;

        // Coroutines and tweens are stopped or finished before transforms are restored, so no
        // later frame of a scale, rotation or spline can overwrite the restored values.
        StopAllCoroutines();
        
        Tween.FinishAll();
        HighlightingSystem.HighlighterInteraction.TriggerAllOff();

        InitializeFumeHood(false);

        DestroyObjectClickControl(m_Flask01mlObj);

        DestroyInstantImageBlinkControl(m_MoveHandMarkTargetObj);
        m_MoveHandMarkTargetObj.SetActive(false);

        foreach (ObjectOriginTransform originTransform in m_OriginTransformList)
        {
            originTransform.Object.transform.position = originTransform.Position;
            originTransform.Object.transform.eulerAngles = originTransform.EulerAngle;
            if (originTransform.ParentObject != null)
            {
                originTransform.Object.transform.parent = originTransform.ParentObject.transform;
            }
            // A zero vector means no scale was recorded, so the current scale is kept.
            if (originTransform.LocalScale != Vector3.zero)
            {
                originTransform.Object.transform.localScale = originTransform.LocalScale;
            }
        }

        SingleSceneObject<PelraRixToolbar>.G.InitItemState(EStoryToolbarID.MOVE_OBJECT);
        SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();
    }

    /// <summary>
    /// Each public step method sets m_State first, so the click handlers below can check which step
    /// is active.
    /// </summary>
    public void ClickToMoveToolbarButton()
    {
        m_State = MoveToolbar.Click_Move_ToolbarButton;
        BlinkMoveToolbarButton();
    }

    /// <summary>
    /// The flask becomes clickable and highlighted; the click then arrives at OnClickEvent.
    /// </summary>
    public void SelectFlask()
    {
        m_State = MoveToolbar.Select_Flask;
        HighlightObj(m_Flask01mlObj, true);
        AddObjectClickControl(m_Flask01mlObj);
    }

    public void MoveToHumehood()
    {
        m_State = MoveToolbar.MoveTo_Humehood;
        BlinkMoveToolbarButton();
    }

    public void SelectMovePosition()
    {
        m_State = MoveToolbar.Select_Move_Position;
    }

    public void SetCallback(UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

    /// <summary>
    /// Picks up an object only while the move button is in HOLD_READY, and only the object named
    /// "F.T3.100_01"; clicks on anything else are ignored.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        switch (SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState())
        {
            case ToolbarButtonState.HOLD_READY :
            {
                switch (obj.name)
                {
                    case "F.T3.100_01" :
                    {
                        SingleSceneObject<PelraRixScriptBrowser>.G.m_PanelControl.ShowHide(false);
                        // The camera is locked for the flight so that the holder, the flight's
                        // endpoint, stays still; MoveObjectToCameraCompleted unlocks it.
                        SingleSceneObject<GCameraDirector>.G.Lock();

                        m_HoldObjectName = obj.name;   
                        MoveObjectToMainCamera(obj, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
                    }
                    break;
                }
            }
            break;

            default :
            {
            }
            break;
        }
    }

    /// <summary>
    /// In LAY_READY, sends the held object from the camera holder to the clicked target. In any
    /// other state, moves m_FirstSelectObject straight to the target's slot position.
    /// </summary>
    public void OnMovePositionClickEvent(GameObject target)
    {
        ToolbarButtonState state = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();

        if (state == ToolbarButtonState.LAY_READY)
        {
            switch (target.name)
            {
                // This target is rejected outright, before the focus markers are hidden or the
                // name is stored.
                case "Target Pos AAS_Right_Scale" : 
                {                    
                    return;
                }
            }

            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

            m_MoveObjectPositionName = target.name;
            // The held object is looked up by name under the holder; if it is not found, nothing
            // moves, but the focus markers stay hidden.
            Transform obj = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).Find(m_HoldObjectName);
            if (obj != null)
            {
                SingleSceneObject<GCameraDirector>.G.Lock();
                MoveObjectToSelectPosition(obj.gameObject , target, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
            }
        }
        else 
        {
            // Fallback move without the camera holder.
            if (m_FirstSelectObject == null)
            { 
                return;
            }

            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
            
            HighlightObj(m_FirstSelectObject, false, null);            
            m_CurrentTargetObj = target;

            MoveObjectToTarget(m_FirstSelectObject, m_defaultSpline , target, MoveToMovePositionCompleted);
        }
    }

    /// <summary>
    /// True in every state except None, meaning a step currently owns clicks.
    /// </summary>
    public bool UsedClick()
    {
        switch (m_State)
        {
            case MoveToolbar.None :
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Completes a toolbar-button step only when the button has reached the state that step
    /// expects; clicks in any other combination are ignored.
    /// </summary>
    public void OnclickToolBar()
    {
        ToolbarButtonState state = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();

        switch (m_State)
        {
            case MoveToolbar.Click_Move_ToolbarButton :
            {
                if (state == ToolbarButtonState.HOLD_READY)
                {
                    m_MoveHandMarkTargetObj.SetActive(false);
                    DestroyInstantImageBlinkControl(m_MoveHandMarkTargetObj);
                    // In this step, completion waits until the location change to "LookAt Table3"
                    // reports back.
                    SingleSceneObject<GLocatableManager>.G.ChangeLocationWithAction("LookAt Table3", () =>
                    {
                        CompleteAction();
                    });
                }
            }
            break;

            case MoveToolbar.MoveTo_Humehood :
            {
                if (state == ToolbarButtonState.HOLD_OBJECT)
                {
                    m_MoveHandMarkTargetObj.SetActive(false);
                    DestroyInstantImageBlinkControl(m_MoveHandMarkTargetObj);
                    CompleteAction();
                }
            }
            break;

            default :
            {
            }
            break;
        }
    }

    /// <summary>
    /// Turns a flashing (tweened) highlight on or off; objects without a Highlighter are skipped.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable)
    {
        HighlightingSystem.Highlighter highlighter = obj.GetComponent<HighlightingSystem.Highlighter>();
        
        if (highlighter != null)
        {
            highlighter.enabled = enable ? true : false;
            highlighter.tween = enable ? true : false;
        }
    }

    /// <summary>
    /// Switches between a steady highlight (enable) and none; unlike the two-argument form it needs
    /// a Highlighter to be present.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback)
    {
        HighlightingSystem.Highlighter highlighter = obj.GetComponent<HighlightingSystem.Highlighter>();

        highlighter.enabled = enable;
        highlighter.tween = !enable;
        highlighter.constant = enable;
    }

    /// <summary>
    /// Adds click and mouse-over components only if missing, so repeated calls leave one of each.
    /// </summary>
    private void AddObjectClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ToolObjectClickControl control = obj.GetComponent<ToolObjectClickControl>();
        if (control == null)
        {
            control = obj.AddComponent<ToolObjectClickControl>();
        }

        AddObjectMouseOverControl(obj);
    }

    private void DestroyObjectClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ToolObjectClickControl control = obj.GetComponent<ToolObjectClickControl>();
        if (control != null)
        {
            Destroy(control);
        }

        DestroyObjectMouseOverControl(obj);
    }

    private void AddObjectMouseOverControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ObjectMouseOverManager control = obj.GetComponent<ObjectMouseOverManager>();

        if (control == null)
        {
            control = obj.AddComponent<ObjectMouseOverManager>();            
        }
    }

    private void DestroyObjectMouseOverControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ObjectMouseOverManager control = obj.GetComponent<ObjectMouseOverManager>();

        if (control)
        {
            Destroy(control);
        }
    }

    private void AddInstantImageBlinkControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        InstantImageBlink control = obj.GetComponent<InstantImageBlink>();
        if (control == null)
        {
            control = obj.AddComponent<InstantImageBlink>();
        }
    }

    private void DestroyInstantImageBlinkControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        InstantImageBlink control = obj.GetComponent<InstantImageBlink>();
        if (control != null)
        {
            Destroy(control);
        }
    }

    /// <summary>
    /// Sets the fume hood doors to fixed local positions: open for the step, closed on teardown.
    /// </summary>
    private void InitializeFumeHood(bool state)
    {
        if (state)
        {
            m_FumeHood1DoorObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.6f);
            m_FumeHood2DoorObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.6f);
        }
        else
        {
            m_FumeHood1DoorObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            m_FumeHood2DoorObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        }
    }
    
    /// <summary>
    /// Frees any slot the flask holds, registers it in the slot of "AAS_T3.Table_Dummy_03", and
    /// moves it to that target's position.
    /// </summary>
    private void InitFlaskPosition()
    {
        string targetname = "AAS_T3.Table_Dummy_03";

        // A negative index means the flask holds no slot, so nothing is cleared.
        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_Flask01mlObj.name) >= 0)
        {
            SingleSceneObject<ObjectLocationControl>.G.objects[ SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_Flask01mlObj.name)] = string.Empty;                  
        }

        int index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(targetname);

        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(index, m_Flask01mlObj.name);
        m_Flask01mlObj.transform.position = SingleSceneObject<TableTargetLocationControl>.G.GetTargetPosition(targetname);
    }

    /// <summary>
    /// Invoke with zero delay runs DelayedAction from Unity's Invoke scheduling rather than inside
    /// the current call chain.
    /// </summary>
    private void CompleteAction()
    {
        Invoke("DelayedAction", 0.0f);
    }

    /// <summary>
    /// Does nothing when no callback is stored, so a second completion before the next SetCallback
    /// has no effect.
    /// </summary>
    private void DelayedAction()
    {
        if (m_DoneAction != null)
        {
            MessageBoxController<GMessageBoxStory>.G.CloseMessage();
            m_DoneAction();
            m_DoneAction = null;
        }
    }

    /// <summary>
    /// Shows the hand marker and makes it blink; the toolbar-click branches hide it again and
    /// remove the blink.
    /// </summary>
    private void BlinkMoveToolbarButton()
    {
        m_MoveHandMarkTargetObj.SetActive(true);
        AddInstantImageBlinkControl(m_MoveHandMarkTargetObj);
    }

    /// <summary>
    /// Places StartAnchor at the object and EndAnchor at the camera holder, then reparents the
    /// object to the holder. It flies the whole spline in CAMERA_OBJECT_MOVE_TIME seconds while
    /// shrinking to a tenth of its size.
    /// </summary>
    private void MoveObjectToMainCamera(GameObject obj, Spline spline, System.Action<GameObject> callback)
    {
        SplineAnchor[] list = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor item in list)
        {
            if (item.name == "StartAnchor")
            {
                item.gameObject.transform.position = obj.transform.position;
            }

            if (item.name == "EndAnchor")
            {
                item.gameObject.transform.position = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).position;
            }           

        }

        // Reparenting happens before the tween starts, so the object ends up as a child of the
        // holder, where the completion handler zeroes its local position.
        obj.transform.parent = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0);
        Tween.Spline(spline, obj.transform, 0, CAMERA_OBJECT_MOVE_TIME, false, CAMERA_OBJECT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback);
        StartCoroutine(AnimationScale(obj, CAMERA_OBJECT_MOVE_TIME, true, null));
    }

    /// <summary>
    /// Flies a held object from the holder to the target. It is reparented to its recorded parent,
    /// or to the laboratory if it has no recorded entry. It then rotates to the orientation for
    /// that kind of place and grows back tenfold.
    /// </summary>
    private void MoveObjectToSelectPosition(GameObject obj, GameObject target, Spline spline, System.Action<GameObject> callback)
    {
        SplineAnchor[] list = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor item in list)
        {
            if (item.name == "StartAnchor")
            {
                item.gameObject.transform.position = obj.transform.position;
            }

            if (item.name == "EndAnchor")
            {
                item.gameObject.transform.position = target.transform.position;
            }
        }

        // Set when the object has a recorded origin entry; if it stays false, the object is placed
        // under the laboratory.
        bool isLaboratory = false;
        foreach (ObjectOriginTransform item in m_OriginTransformList)
        {
            if (item.Object == obj)
            {
                isLaboratory = true;
                if (item.ParentObject != null)
                {
                    obj.transform.parent = item.ParentObject.transform;
                }
            }
        }

        if (isLaboratory == false)
        {
            obj.transform.parent = m_LaboratoryObj.transform;
        }

        Tween.Spline(spline, obj.transform, 0, 1, false, CAMERA_OBJECT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback);
        
        // Name matching chooses the rotation; for example, a target name containing "FumeHood2"
        // gets (-90, 0, 90), and one matching none of the cases gets (-90, 0, 0).
        if (target.name.Contains("FumeHood1") || target.name.Contains("FumeHood2"))
        {
            StartCoroutine(RotateObj(obj, m_FumeHoodRotate, CAMERA_OBJECT_MOVE_TIME));
        }
        else if (target.name.Contains("AAS_Table"))
        {
            StartCoroutine(RotateObj(obj, m_AASTableRotate, CAMERA_OBJECT_MOVE_TIME));
        }
        else
        {
            StartCoroutine(RotateObj(obj, m_TableRotate, CAMERA_OBJECT_MOVE_TIME));
        }

        // Growing by 10 undoes the pickup's 0.1 shrink; for example, a scale of 1 becomes 0.1 in
        // the holder and 1 again here.
        StartCoroutine(AnimationScale(obj, CAMERA_OBJECT_MOVE_TIME, false, null));
    }

    /// <summary>
    /// The end point comes from m_CurrentTargetObj's slot in posList rather than from targetObj, so
    /// m_CurrentTargetObj must be set before the call. The flight takes MAX_ROTATION_TIME seconds.
    /// </summary>
    private void MoveObjectToTarget(GameObject obj, Spline spline, GameObject targetObj, System.Action<GameObject> callback)
    {
        m_Moving = true;

        SplineAnchor[] list = spline.GetComponentsInChildren<SplineAnchor>();
        

        foreach (SplineAnchor item in list)
        {
            if (item.name == "StartAnchor")
            {
                item.gameObject.transform.position = obj.transform.position;
            }

            if (item.name == "EndAnchor")
            {
                int index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);               
                item.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[index];
            }
        }

        Tween.Spline(spline, obj.transform, 0, 1, false, MAX_ROTATION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback);
    }
      
    /// <summary>
    /// Shared completion handler for flights into and out of the camera holder; it tells them apart
    /// by the move button's state.
    /// </summary>
    private void MoveObjectToCameraCompleted(GameObject target)
    {
        SingleSceneObject<GCameraDirector>.G.UnLock();

        // The state is read once, before OnMoveObjectCompleted runs, so at most one of the two
        // branches below runs per call.
        ToolbarButtonState state = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();

        if (state == ToolbarButtonState.HOLD_READY)
        {
            // Snaps the object onto the holder so it stays fixed in front of the camera.
            target.transform.localPosition = Vector3.zero;
            SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();

            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
            {
                SingleSceneObject<ObjectLocationControl>.G.objects[ SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;                  
            }
        
            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
        }

        if (state == ToolbarButtonState.LAY_READY)
        {   
            SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();
            
            int index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_MoveObjectPositionName);
            SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(index, m_HoldObjectName);
            m_MoveObjectPositionName = string.Empty;
        }

        // The step flags make sure each step's done callback is triggered once, even if the user
        // moves the object again.
        switch (m_State)
        {
            case MoveToolbar.Select_Flask :
            {
                if (m_SelectFlaskCompleted == false)
                {
                    m_SelectFlaskCompleted = true;
                    CompleteAction();
                }
            }
            break;

            case MoveToolbar.Select_Move_Position :
            {
                if (m_SelectMovePositionCompleted == false)
                {
                    m_State = MoveToolbar.Finish;
                    m_SelectMovePositionCompleted = true;
                    CompleteAction();
                }
            }
            break;
        }

    }

    /// <summary>
    /// Clears the moved object's old slot before registering m_FirstSelectObject in the new
    /// target's slot, so a name never holds two slots.
    /// </summary>
    private void MoveToMovePositionCompleted(GameObject target)
    {
        m_Moving = false;

        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
        {
            SingleSceneObject<ObjectLocationControl>.G.objects[ SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
        }

        int index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(index, m_FirstSelectObject.name);

        m_FirstSelectObject = null;
    }

    /// <summary>
    /// Scales from the current size toward 0.1x (into the camera) or 10x over totalTime. Lerp
    /// clamps once elapsed passes totalTime, and the final assignment sets the exact end scale.
    /// </summary>
    private IEnumerator AnimationScale(GameObject target, float totalTime, bool isCamera, System.Action callback)
    {
        float elapsedTime = 0.0f;
        Vector3 curScale = target.transform.localScale;
        Vector3 endScale = isCamera ? target.transform.localScale * 0.1f : target.transform.localScale * 10.0f;

        while (elapsedTime <= totalTime)
        {
            elapsedTime += Time.deltaTime;
            target.transform.localScale = Vector3.Lerp(curScale, endScale, elapsedTime / totalTime);
            yield return null;
        }

        target.transform.localScale = endScale;

        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Each frame it lerps from the current rotation rather than a fixed start, so the object turns
    /// faster early on. It reaches the target once elapsedTime/durationTime reaches 1, since
    /// Quaternion.Lerp clamps.
    /// </summary>
    private IEnumerator RotateObj(GameObject obj, Vector3 endPos, float durationTime, System.Action<GameObject> callback = null)
    {
        float elapsedTime = 0.0f;

        while (elapsedTime <= durationTime)
        {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / durationTime);
            yield return null;
        }

        if (callback != null)
        {
            callback(obj);
        }
    }
}
