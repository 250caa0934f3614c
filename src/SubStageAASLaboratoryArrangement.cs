/*
 * Runs a laboratory-arrangement task in which the player turns two gas valves with the mouse wheel
 * and clicks a pipette to send it home. PrepareSubstage records the original poses, puts the
 * valves and gauges in GasControl's on pose and parks the pipette at the spline's end.
 * LaboratoryArrangement then highlights the three targets and attaches wheel and click controls.
 * Wheel events add up turn angle until a threshold starts a gauge animation, and a click starts a
 * spline tween back. Each finished target sets a flag, and once all three are set the stored story
 * callback fires; FinalizeSubstage stops animations and restores the recorded poses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pixelplacement;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

public partial class SubStageAASLaboratoryArrangement : MonoBehaviour
{
    /// <summary>
    /// The rotation is captured in PrepareSubstage before the pipette is moved to the spline end.
    /// OnClickEvent turns the pipette back to it during the return.
    /// </summary>
    private Vector3 m_Pipet1000OriginPosition, m_Pipet1000OriginRotate;
    /// <summary>
    /// The turn direction the next valve move must take. OFF waits for a total above +180 degrees
    /// and animates the gauge on; ON waits for a total below -180 and animates it off.
    /// </summary>
    enum GASVALVESTATE
    {
        NONE,
        ON,
        OFF
    }

    enum SETTINGMETHODSTATE
    {
        PREPARE_SUBSTAGE,
        FINALIZE_SUBSTAGE
    }

    public GameObject m_MainCameraObj = null;

    public GameObject m_AcetyleneGasValveObj = null;
    public GameObject m_AirGasValveObj = null;

    public GameObject m_AcetyleneGasGageObj = null;
    public GameObject m_AirGasGageObj = null;

    public GameObject[] m_GasPointMarkets = null;

    public GameObject m_Pipet1000Obj = null;
    
    public GameObject m_Pipet1000VolumeObj = null;

    /// <summary>
    /// The EndAnchor of this spline is the pipette's starting pose; the return tween runs the
    /// spline from end to start.
    /// </summary>
    public Spline m_TablePipetToHomeSpline = null;

    /// <summary>
    /// Set by SetCallback; DelayedAction invokes it once and then clears it.
    /// </summary>
    UnityAction m_DoneAction = null;

    SETTINGMETHODSTATE m_State;
    GASVALVESTATE m_AcetyleneGasState;
    GASVALVESTATE m_AirGasState;

    bool m_InteractionMode = true;
    /// <summary>
    /// Filled by AddOriginTransformList; FinalizeSubstage writes these poses back.
    /// </summary>
    List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

    /// <summary>
    /// Set by MoveToCompleted and CompleteAnimation; ConfirmArrangement needs all three to be true.
    /// </summary>
    bool m_PipetArrangementComplete = false;

    bool m_AcetyleneGasValveArrangementComplete = false;
    bool m_AirGasValveArrangementComplete = false;

    /// <summary>
    /// Gauge needle animation time in seconds. MAX_TRANSITION_TIME is the spline tween duration and
    /// MAX_ROTATION_TIME is the RotateObj duration.
    /// </summary>
    const float GAS_VALUE_ANIMATION_TIME = 1.0f;
    const float MAX_TRANSITION_TIME = 1.5f;
    const float MAX_ROTATION_TIME = 1.5f;

    /// <summary>
    /// Degrees of wheel turn added up across events. Both valves share it, and it resets to zero
    /// when a turn completes and in PrepareSubstage and FinalizeSubstage.
    /// </summary>
    float m_TotalWheelValue = 0.0f;
    bool m_IgnoreWheelEvent = false;

    GameObject m_CurrentUseObject = null;
    /// <summary>
    /// The last object highlighted on. Any HighlightObj call with enable false clears it, whichever
    /// object that call names.
    /// </summary>
    GameObject m_CurrentHighlightObject = null;

    void Update()
    {
    }

    public void PrepareSubstage()
    {
        m_State = SETTINGMETHODSTATE.PREPARE_SUBSTAGE;

        m_AcetyleneGasState = GASVALVESTATE.OFF;
        m_AirGasState = GASVALVESTATE.OFF;

        // Captured before GasControl and the pipette move below, so the saved poses are the ones
        // the scene started with.
        AddOriginTransformList();
           
        // Both valves get an extra 180 degrees on x and both gauges get the fixed on pose. The
        // valve states stay OFF until LaboratoryArrangement switches them to ON.
        GasControl(true);
    
        m_TotalWheelValue = 0.0f;
        m_IgnoreWheelEvent = false;

        // Read before the snap below; OnClickEvent later restores this rotation.
        m_Pipet1000OriginPosition = m_Pipet1000Obj.transform.position;
        m_Pipet1000OriginRotate = m_Pipet1000Obj.transform.localEulerAngles;

        SplineAnchor[] ss = m_TablePipetToHomeSpline.GetComponentsInChildren<SplineAnchor>();
        // Each child anchor named EndAnchor moves the pipette to its world position and copies its
        // local Euler angles. If there are several such anchors, the last one found wins.
        foreach (SplineAnchor s in ss)
        {
            if (s.name == "EndAnchor")
            {
                var tmpPosition = s.gameObject.transform.position;
                var tmpRotation = s.gameObject.transform.localEulerAngles;

                m_Pipet1000Obj.transform.position = tmpPosition;
                m_Pipet1000Obj.transform.localEulerAngles = tmpRotation;
            }
        }
    }

    /// <summary>
    /// Coroutines and tweens are stopped before transforms are restored, so no
    /// animation writes to them afterwards.
    /// </summary>
    public void FinalizeSubstage()
    {
        m_State = SETTINGMETHODSTATE.FINALIZE_SUBSTAGE;

        m_AcetyleneGasState = GASVALVESTATE.OFF;
        m_AirGasState = GASVALVESTATE.OFF;

        SingleSceneObject<GCameraDirector>.G.UnLock();

        if(m_CurrentHighlightObject != null)
        {
            HighlightObj(m_CurrentHighlightObject, false, null);
        }

        StopAllCoroutines();
        Tween.StopAll();
        // Runs after the coroutines have stopped, so no gauge animation overwrites it. It undoes
        // PrepareSubstage's 180-degree valve turn, although the restore loop below then overwrites
        // these poses.
        GasControl(false);

        // Each object is cleared in turn because m_CurrentHighlightObject only tracks the last one
        // highlighted.
        HighlightObj(m_AcetyleneGasValveObj, false, null);
        HighlightObj(m_AirGasValveObj, false, null);
        HighlightObj(m_Pipet1000Obj, false, null);
        
        m_TotalWheelValue = 0.0f;
        m_IgnoreWheelEvent = false;

        // Restores in list order. The list is appended on every PrepareSubstage, so later captures
        // are written last.
        foreach(ObjectOriginTransform trans in m_OriginTransformList)
        {
            trans.Object.transform.position = trans.Position;
            trans.Object.transform.eulerAngles = trans.EulerAngle;
        }
    }
    
    /// <summary>
    /// Sets both valve states to ON, so each valve must now be wheeled below -180 degrees. Each
    /// HighlightObj call runs CompleteHighLight, which attaches controls to all three objects; the
    /// repeats add nothing because the Add helpers reuse existing components.
    /// </summary>
    public void LaboratoryArrangement()
    {
        HighlightObj(m_AcetyleneGasValveObj, true, CompleteHighLight);
        HighlightObj(m_AirGasValveObj, true, CompleteHighLight);       
        HighlightObj(m_Pipet1000Obj, true, CompleteHighLight);

        m_AcetyleneGasState = GASVALVESTATE.ON;
        m_AirGasState = GASVALVESTATE.ON;
    }
    
    void HighlightObj(GameObject obj, bool enable, Action<GameObject> callback)
    {
        // Switches every Highlighter under the object, along with its tween flag.
        HighlightingSystem.Highlighter[] highlight = obj.GetComponentsInChildren<HighlightingSystem.Highlighter>();
        foreach (var temp in highlight)
        {
            temp.enabled = enable ? true : false;
            temp.tween = enable ? true : false;
        }

        if (enable)
        {
            m_CurrentHighlightObject = obj;
        }
        else
        {
            m_CurrentHighlightObject = null;
        }

        if(callback != null)
        {
            callback(obj);
        }
    }

    /// <summary>
    /// Ignores its argument. While interaction mode is on, it enables wheel control and colliders
    /// on both valves, and click control and a collider on the pipette.
    /// </summary>
    void CompleteHighLight(GameObject obj)
    {
        if(m_InteractionMode)
        {
            AddMouseWheelScrollControl(m_AcetyleneGasValveObj);
            MeshColliderControl(m_AcetyleneGasValveObj, true);

            AddMouseWheelScrollControl(m_AirGasValveObj);
            MeshColliderControl(m_AirGasValveObj, true);
         
            AddSubStageObjectClickControl(m_Pipet1000Obj);
            MeshColliderControl(m_Pipet1000Obj, true);
        }
    }

    /// <summary>
    /// Either the pipette body or its volume part starts the return. The spline runs from 1.0 back
    /// to 0.0, from the end anchor set in PrepareSubstage to the start. Its completion reaches
    /// MoveToCompleted. The pipette body's transform is the one rotated.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        if (obj == m_Pipet1000Obj || obj == m_Pipet1000VolumeObj)
        {
            HighlightObj(m_Pipet1000Obj, false, null);

            Tween.Spline(m_TablePipetToHomeSpline, m_Pipet1000Obj.transform, 1.0f, 0.0f, false, MAX_TRANSITION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, 
                                MoveToCompleted, true);

            // Starts 0.2 s after the spline tween and lasts MAX_ROTATION_TIME, turning the pipette
            // back to the angles captured in PrepareSubstage.
            StartCoroutine(RotateObj(m_Pipet1000Obj.transform, m_Pipet1000OriginRotate, null, 0.2f));
        }
    }

    /// <summary>
    /// Replaces any earlier callback; DelayedAction invokes only the latest one.
    /// </summary>
    public void SetCallback(UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

    /// <summary>
    /// Records world position and Euler angles for each assigned object and skips unassigned
    /// fields. Nothing is removed from the list first.
    /// </summary>
    void AddOriginTransformList()
    {
        if(m_AcetyleneGasValveObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_AcetyleneGasValveObj, m_AcetyleneGasValveObj.transform.position, m_AcetyleneGasValveObj.transform.eulerAngles, null));
        }
        
        if(m_AirGasValveObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_AirGasValveObj, m_AirGasValveObj.transform.position, m_AirGasValveObj.transform.eulerAngles, null));
        }
        
        if(m_AcetyleneGasGageObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_AcetyleneGasGageObj, m_AcetyleneGasGageObj.transform.position, m_AcetyleneGasGageObj.transform.eulerAngles, null));
        }
        
        if(m_AirGasGageObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_AirGasGageObj, m_AirGasGageObj.transform.position, m_AirGasGageObj.transform.eulerAngles, null));
        }

        if(m_Pipet1000Obj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet1000Obj, m_Pipet1000Obj.transform.position, m_Pipet1000Obj.transform.eulerAngles, null));
        }
    }

    /// <summary>
    /// Points the camera director at the object in LOOK_AT mode and moves there. A null object
    /// leaves the camera as it is, and the finish callback MoveCameraComplete does nothing.
    /// </summary>
    void MoveCamera(GameObject obj)
    {
        if(obj == null)
        {
            return;
        }

        SingleSceneObject<GCameraDirector>.G.ShootLocation = obj.transform;
        SingleSceneObject<GCameraDirector>.G.MoveMode = MoveControlMode.LOOK_AT;
        SingleSceneObject<GCameraDirector>.G.MoveToShootLocation(MoveCameraComplete);
    }

    void MoveCameraComplete()
    {
    }

    /// <summary>
    /// Goes through Invoke with zero delay, so DelayedAction runs from Unity's invoke scheduling
    /// rather than inside the tween or coroutine callback that finished the last task.
    /// </summary>
    void CompleteAction()
    {
        Invoke("DelayedAction", 0.0f);
    }
    
    void DelayedAction()
    {
        // The message box is closed and the callback fired once. Clearing it means a later
        // ConfirmArrangement does nothing more.
        if (m_DoneAction != null)
        {           
            MessageBoxController<GMessageBoxStory>.G.CloseMessage();
            m_DoneAction();
            m_DoneAction = null;
        }
    }

    /// <summary>
    /// Adds a MeshCollider on first use, so enabling works even on objects without one; null
    /// objects are ignored.
    /// </summary>
    void MeshColliderControl(GameObject obj, bool enabled)
    {
        if (obj == null)
        {
            return;
        }

        MeshCollider collider = obj.GetComponent<MeshCollider>();
        
        if (collider == null)
        {
            collider = obj.AddComponent<MeshCollider>();
        }

        collider.enabled = enabled;
    }

    /// <summary>
    /// With no name, the click control goes on obj itself. With a name, it goes on the first child
    /// carrying a Highlighter whose object name matches, and nothing is added if none matches. An
    /// existing control is reused in both cases.
    /// </summary>
    void AddSubStageObjectClickControl(GameObject obj, string selectObjectName = null)
    {
        if(obj == null)
        {
            return;
        }

        SubStageObjectClickControl collider;

        if(selectObjectName == null)
        {
            collider = obj.GetComponent<SubStageObjectClickControl>();
            if(collider == null)
            {
                collider = obj.AddComponent<SubStageObjectClickControl>();
            }
            return;
        }
      
        HighlightingSystem.Highlighter[] highlight = obj.GetComponentsInChildren<HighlightingSystem.Highlighter>();
        foreach (var temp in highlight)
        {
            if(temp.name == selectObjectName)
            {
                collider = temp.gameObject.GetComponent<SubStageObjectClickControl>();
                if(collider == null)
                {
                    collider = temp.gameObject.AddComponent<SubStageObjectClickControl>();
                }
                break;
            }
        }
    }

    /// <summary>
    /// Removes the click control from obj itself only, not from a named child.
    /// </summary>
    void DestroySubStageObjectClickControl(GameObject obj)
    {
        if(obj == null)
        {
            return;
        }

        SubStageObjectClickControl collider = obj.GetComponent<SubStageObjectClickControl>();
        if (collider)
        {
            Destroy(collider);
        }
    }

    void AddMouseWheelScrollControl(GameObject obj)
    {
        if(obj == null)
        {
            return;
        }

        MouserWheelEventControl collider = obj.GetComponent<MouserWheelEventControl>();
        if(collider == null)
        {
            collider = obj.AddComponent<MouserWheelEventControl>();
        }
    }

    /// <summary>
    /// Called when a valve turn completes, so that valve no longer carries the wheel control.
    /// </summary>
    void DestroyMouseWheelScrollControl(GameObject obj)
    {
        if(obj == null)
        {
            return;
        }

        MouserWheelEventControl collider = obj.GetComponent<MouserWheelEventControl>();
        if(collider)
        {
            Destroy(collider);
        }
    }

    /// <summary>
    /// on adds 180 degrees to the acetylene valve's x angle, and off subtracts 180. Both valves
    /// take that same pose, so they always match. on sets both gauges to a fixed (-90, -90, 90),
    /// while off turns both 145 degrees on x from the air gauge's current angle.
    /// </summary>
    void GasControl(bool on)
    {
        if(on)
        {
            Vector3 curAngle = m_AcetyleneGasValveObj.transform.localEulerAngles;
            curAngle = new Vector3(curAngle.x + 180.0f, -90.0f, 90.0f);
            m_AcetyleneGasValveObj.transform.localEulerAngles = curAngle;
            m_AirGasValveObj.transform.localEulerAngles = curAngle;

            curAngle = m_AirGasGageObj.transform.localEulerAngles;
            curAngle = new Vector3(-90.0f, -90.0f, 90.0f);
            m_AcetyleneGasGageObj.transform.localEulerAngles = curAngle;
            m_AirGasGageObj.transform.localEulerAngles = curAngle;
        }
        else
        {
            Vector3 curAngle = m_AcetyleneGasValveObj.transform.localEulerAngles;
            curAngle = new Vector3(curAngle.x - 180.0f, -90.0f, 90.0f);
            m_AcetyleneGasValveObj.transform.localEulerAngles = curAngle;
            m_AirGasValveObj.transform.localEulerAngles = curAngle;

            curAngle = m_AirGasGageObj.transform.localEulerAngles;
            curAngle = new Vector3(curAngle.x + 145.0f, curAngle.y, curAngle.z);
            m_AcetyleneGasGageObj.transform.localEulerAngles = curAngle;
            m_AirGasGageObj.transform.localEulerAngles = curAngle;
        }
    }

    /// <summary>
    /// Each event turns the valve by value × 50 degrees on x and adds the same amount to
    /// m_TotalWheelValue. For example, in state ON with value -1 per notch the totals go -50, -100,
    /// -150, -200. The fourth is below -180, so the wheel control and highlight are removed, the
    /// total resets to 0 and the gauge animates off. The valve model rotates even on events whose
    /// total is then clamped.
    /// </summary>
    public void OnWheelScrollEvent(GameObject obj, float value, bool wheelUp)
    {      
        Vector3 curAngle;

        if(obj == m_AcetyleneGasValveObj)
        {
            curAngle = m_AcetyleneGasValveObj.transform.localEulerAngles;       
            curAngle.x += (value * 50.0f);
            curAngle.y = -90.0f;
            curAngle.z = 90.0f;

            m_TotalWheelValue += (value * 50.0f);
            m_AcetyleneGasValveObj.transform.localEulerAngles = curAngle;

            // In OFF the total is clamped at 0 and must pass +180 to animate the gauge on; ON
            // below mirrors this with a clamp at 0 from above and a -180 threshold.
            if(m_AcetyleneGasState == GASVALVESTATE.OFF)
            {
                if(m_TotalWheelValue < 0.0f)
                {
                    m_TotalWheelValue = 0.0f;
                }

                if (m_TotalWheelValue > 180.0f)
                {
                    DestroyMouseWheelScrollControl(m_AcetyleneGasValveObj);
                    HighlightObj(m_AcetyleneGasValveObj, false, null);

                    m_IgnoreWheelEvent = true;
                    m_TotalWheelValue = 0.0f;
                       
                    StartCoroutine(AnimationGasGage(m_AcetyleneGasGageObj, true, CompleteAnimation));
                }
            }
            
            if(m_AcetyleneGasState == GASVALVESTATE.ON)
            {
                if(m_TotalWheelValue > 0.0f)
                {
                    m_TotalWheelValue = 0.0f;
                }

                if (m_TotalWheelValue < -180.0f)
                {
                    DestroyMouseWheelScrollControl(m_AcetyleneGasValveObj);
                    HighlightObj(m_AcetyleneGasValveObj, false, null);
                    
                    m_IgnoreWheelEvent = true;
                    m_TotalWheelValue = 0.0f;

                    StartCoroutine(AnimationGasGage(m_AcetyleneGasGageObj, false, CompleteAnimation));
                }
            }
        }

        // Same logic for the air valve. The two valves share m_TotalWheelValue, so a partial turn
        // on one carries over to the other until some turn completes.
        if(obj == m_AirGasValveObj)
        {
            curAngle = m_AirGasValveObj.transform.localEulerAngles;       
            curAngle.x += (value * 50.0f);
            curAngle.y = -90.0f;
            curAngle.z = 90.0f;

            m_TotalWheelValue += (value * 50.0f);
            m_AirGasValveObj.transform.localEulerAngles = curAngle;

            if(m_AirGasState == GASVALVESTATE.OFF)
            {
                if(m_TotalWheelValue < 0.0f)
                {
                    m_TotalWheelValue = 0.0f;
                }

                if (m_TotalWheelValue > 180.0f)
                {
                    DestroyMouseWheelScrollControl(m_AirGasValveObj);
                    HighlightObj(m_AirGasValveObj, false, null);

                    m_IgnoreWheelEvent = true;
                    m_TotalWheelValue = 0.0f;

                    StartCoroutine(AnimationGasGage(m_AirGasGageObj, true, CompleteAnimation));
                }
            }
            
            if(m_AirGasState == GASVALVESTATE.ON)
            {
                if(m_TotalWheelValue > 0.0f)
                {
                    m_TotalWheelValue = 0.0f;
                }

                if (m_TotalWheelValue < -180.0f)
                {
                    DestroyMouseWheelScrollControl(m_AirGasValveObj);
                    HighlightObj(m_AirGasValveObj, false, null);
                    
                    m_IgnoreWheelEvent = true;
                    m_TotalWheelValue = 0.0f;

                    StartCoroutine(AnimationGasGage(m_AirGasGageObj, false, CompleteAnimation));
                }
            }
        }
    }
    
    /// <summary>
    /// Completion handler of the pipette's spline tween; any other object is ignored.
    /// </summary>
    void MoveToCompleted(GameObject obj)
    {
        if (obj == m_Pipet1000Obj)
        {
            m_PipetArrangementComplete = true;
            ConfirmArrangement();
        }
    }

    /// <summary>
    /// Called when AnimationGasGage ends. It sets that valve's state to OFF whichever direction was
    /// animated, marks it done and checks for completion.
    /// </summary>
    void CompleteAnimation(GameObject obj)
    {
        if(obj == m_AcetyleneGasGageObj)
        {
            m_AcetyleneGasState = GASVALVESTATE.OFF;
            m_AcetyleneGasValveArrangementComplete = true;
            ConfirmArrangement();
        }

        if(obj == m_AirGasGageObj)
        {
            m_AirGasState = GASVALVESTATE.OFF;
            m_AirGasValveArrangementComplete = true;
            ConfirmArrangement();
        }
    }

    void ConfirmArrangement()
    {
        // The story callback fires only once the pipette and both valves are done, in any order.
        if(m_PipetArrangementComplete && m_AcetyleneGasValveArrangementComplete && m_AirGasValveArrangementComplete)
        {
            // Complete Action
            CompleteAction();
        }
    }

    /// <summary>
    /// on turns the gauge back 145 degrees on x from its current angle; off sends it to a fixed
    /// (135, -180, 90). Each frame lerps from the current rotation toward the target with t =
    /// elapsed / 1 s. Quaternion.Lerp clamps t, so the frame that pushes elapsed past 1 s lands
    /// exactly on the target before the callback.
    /// </summary>
    IEnumerator AnimationGasGage(GameObject obj, bool on, Action<GameObject> callback)
    {
        float elapsedTime = 0.0f;
                
        Vector3 curAngle = obj.transform.localEulerAngles;
        Vector3 endAngle;
        
        if(on)
        {
            endAngle = new Vector3(curAngle.x - 145.0f, curAngle.y, curAngle.z);
        }
        else
        {
            endAngle = new Vector3(135.0f, -180.0f, 90.0f);
        }

        while( elapsedTime <= GAS_VALUE_ANIMATION_TIME)
        {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endAngle), elapsedTime / GAS_VALUE_ANIMATION_TIME);           
            yield return null;
        }

        if(callback != null)
        {
            callback(obj);
        }
    }

    // delay time에 0보다 큰 값을 넣어주면 지정한 시간 후에 이동을 수행
    IEnumerator RotateObj(Transform source, Vector3 endPos, Action<GameObject> callback, float delayTime = 0.0f)
    {
        // Same frame loop as AnimationGasGage, but on local Euler angles with Vector3.Lerp, which
        // also clamps t, so the last frame sets endPos exactly. Any non-zero delay first waits
        // with WaitForSeconds.
        float elapsedTime = 0.0f;

        if(delayTime != 0.0f)
        {
            yield return new WaitForSeconds(delayTime);
        }

        while( elapsedTime <= MAX_ROTATION_TIME)
        {
            elapsedTime += Time.deltaTime;
            source.localEulerAngles = Vector3.Lerp(source.localEulerAngles, endPos, elapsedTime / MAX_ROTATION_TIME);
            yield return null;
        }

        if(callback != null)
        {            
            callback(source.gameObject);
        }
    }
}
