/*
 * Drives the timed motions of lab objects on the fume hood bench: tipping vessels and droppers,
 * releasing powder, filling liquid, swinging doors, scaling objects and flipping lamp and blower
 * switches. Most motions are coroutines that move the current rotation, scale or level a step
 * toward a target each frame and then invoke a completion callback. The chosen Euler target
 * depends on the tool type, where the object sits and name tags such as "H1" and "H2". The pipette
 * methods share m_PipetState, m_PipetEjectorState and m_OriginObject, so plunger and ejector calls
 * must follow the pipette's selection of a source vessel.
 */
using UnityEngine;
using System.Collections;
using LiquidVolumeFX;
using UnityEngine.UI;
using UnityEngine.Events;

public partial class SubstagePracticePreparationOfAnalysisSample : MonoBehaviour
{
    /// <summary>
    /// Tips a distilled water bottle toward or away from target; rotating chooses tipped (X -180)
    /// or upright (X -90), and isTransition chooses the Y angle. The completion callback later
    /// receives rotating as its opening flag.
    /// </summary>
    private void RotateDistilledWaterObj(GameObject obj, GameObject target, bool rotating)
    {
        // Defaults to the -90 Y angle; only a hood-related target switches it to a Y of 0.
        bool isTransition = true;

        // The two tests read different objects: the first reads the name of the target's parent,
        // the second reads the target's own name.
        if (target.transform.parent.gameObject.name.Contains("Hood1") || target.name.Contains("Hood2"))
        {
            isTransition = false;
        }

        if (rotating)
        {
            if (isTransition)
            {
                StartCoroutine(RotateObj(obj, target, new Vector3(-180, -90, 90), true, rotating, CompletedFlaskRotate));
            }
            else
            {
                StartCoroutine(RotateObj(obj, target, new Vector3(-180, 0, 90), true, rotating, CompletedFlaskRotate));
            }
        }
        else
        {
            if (isTransition)
            {
                StartCoroutine(RotateObj(obj, target, new Vector3(-90, -90, 90), true, rotating, CompletedFlaskRotate));
            }
            else
            {
                StartCoroutine(RotateObj(obj, target, new Vector3(-90, 0, 90), true, rotating, CompletedFlaskRotate));
            }
        }
    }

    /// <summary>
    /// Picks the end Euler angles for obj by tool type, its position string and, for some tools,
    /// name tags, then starts the generic rotation coroutine. Tool types not listed start nothing,
    /// so no completion callback fires for them.
    /// </summary>
    private void RotateObj(GameObject obj, GameObject target, bool rotating)
    {
        switch (GetToolType(obj))
        {
            case ToolType.BEAKER:
            case ToolType.CYLINDER:
                if (rotating)
                {
                    // GetObjectPosition is compared against the literal strings "Table", "Hood1"
                    // and "Hood2"; anything else falls through to the last else.
                    if (GetObjectPosition(obj) == "Table")
                    {
                        // A beaker or cylinder on the table tips to (0,-90,0); in every other
                        // place it tips to (0,0,0).
                        StartCoroutine(RotateObj(obj, target, new Vector3(0, -90, 0), true, rotating, CompletedFlaskRotate));
                    }
                    else if (GetObjectPosition(obj) == "Hood1" && GetObjectPosition(obj) == "Hood2")
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(0, 0, 0), true, rotating, CompletedFlaskRotate));
                    }
                    else
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(0, 0, 0), true, rotating, CompletedFlaskRotate));
                    }
                }
                else
                {
                    // Return angles keep X at -90, with the table pose adding a Z of -90.
                    if (GetObjectPosition(obj) == "Table")
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90, 0, -90), true, rotating, CompletedFlaskRotate));
                    }
                    else if (GetObjectPosition(obj) == "Hood1" && GetObjectPosition(obj) == "Hood2")
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90, 0, 0), true, rotating, CompletedFlaskRotate));
                    }
                    else
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90, 0, 0), true, rotating, CompletedFlaskRotate));
                    }
                }
                break;
            case ToolType.FLASK:
                if (rotating)
                {
                    if (GetObjectPosition(obj) == "Table")
                    {
                        // On the table and in the else case, a flask tips to (-180,90,-180) and
                        // returns to (-90,90,-180); only in a hood do both poses drop to Y and Z
                        // of 0.
                        StartCoroutine(RotateObj(obj, target, new Vector3(-180, 90, -180), true, rotating, CompletedFlaskRotate));
                    }
                    else if (GetObjectPosition(obj) == "Hood1" || GetObjectPosition(obj) == "Hood2")
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(0, 0, 0), true, rotating, CompletedFlaskRotate));
                    }
                    else
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-180, 90, -180), true, rotating, CompletedFlaskRotate));
                    }
                }
                else
                {
                    if (GetObjectPosition(obj) == "Table")
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90, 90, -180), true, rotating, CompletedFlaskRotate));
                    }
                    else if (GetObjectPosition(obj) == "Hood1" || GetObjectPosition(obj) == "Hood2")
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90, 0, 0), true, rotating, CompletedFlaskRotate));
                    }
                    else
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90, 90, -180), true, rotating, CompletedFlaskRotate));
                    }
                }
                break;
            case ToolType.SAMPLE:
                if (rotating)
                {
                    // A sample on the table tips to (0,-90,0), and anywhere else to (0,0,90).
                    if (GetObjectPosition(obj) == "Table")
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(0, -90, 0), true, rotating, CompletedFlaskRotate));
                    }
                    else if (GetObjectPosition(obj) == "Hood1" || GetObjectPosition(obj) == "Hood2")
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(0, 0, 90), true, rotating, CompletedFlaskRotate));
                    }
                    else
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(0, 0, 90), true, rotating, CompletedFlaskRotate));
                    }
                }
                else
                {
                    if (GetObjectPosition(obj) == "Table")
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90, 0, -90), true, rotating, CompletedFlaskRotate));
                    }
                    else if (GetObjectPosition(obj) == "Hood1" || GetObjectPosition(obj) == "Hood2")
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90, 0, 90), true, rotating, CompletedFlaskRotate));
                    }
                    else
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90, 0, 90), true, rotating, CompletedFlaskRotate));
                    }
                }
                break;
            case ToolType.DISTILLEDWATER: // DistilledWater
                if (rotating)
                {
                    // Distilled water checks the object's own name for the
                    // "DistilledWater.H1"/"DistilledWater.H2" tags rather than a position, using
                    // the same angle pairs as RotateDistilledWaterObj.
                    if (!obj.name.Contains("DistilledWater.H1") && !obj.name.Contains("DistilledWater.H2"))
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-180, -90, 90), true, rotating, CompletedFlaskRotate));
                    }
                    else
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-180, 0, 90), true, rotating, CompletedFlaskRotate));
                    }
                }
                else
                {
                    if (!obj.name.Contains("DistilledWater.H1") && !obj.name.Contains("DistilledWater.H2"))
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90, -90, 90), true, rotating, CompletedFlaskRotate));
                    }
                    else
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90, 0, 90), true, rotating, CompletedFlaskRotate));
                    }
                }
                break;
            case ToolType.SPOID: // spoid
                if (rotating)
                {
                    // The dropper completes through CompleteRotation instead of
                    // CompletedFlaskRotate, so a different callback follows its motion.
                    if (!obj.name.Contains("P.H1") && !obj.name.Contains("P.H2"))
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-180, -90, 180), true, rotating, CompleteRotation));
                    }
                    else
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(0, 90, 0), true, rotating, CompleteRotation));
                    }
                }
                else
                {
                    if (!obj.name.Contains("P.H1") && !obj.name.Contains("P.H2"))
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(0, 90, -90), true, rotating, CompleteRotation));
                    }
                    else
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90, 0, 90), true, rotating, CompleteRotation));
                    }
                }
                break;
            case ToolType.PIPETTE: // pipette
                // The pipette rotates only when the target's parent name contains "Hood"; rotating
                // is ignored for the angle but is still passed on as the opening flag.
                if (target.transform.parent.gameObject.name.Contains("Hood"))
                {
                    StartCoroutine(RotateObj(obj, target, new Vector3(90, 0, -90), true, rotating, CompleteRotation));
                }
                break;
        }
    }

    /// <summary>
    /// Returns a vessel to its resting pose; target is null and state is false, so no completion
    /// callback runs. Beaker, cylinder and flask go to (-90,0,-90), a sample goes to (-90,0,90),
    /// and other types are left as they are.
    /// </summary>
    private void OriginRotateObj(GameObject obj)
    {
        switch (GetToolType(obj))
        {
            case ToolType.BEAKER:
                StartCoroutine(RotateObj(obj, null, new Vector3(-90, 0, -90), false, false, CompletedFlaskRotate));
                break;
            case ToolType.CYLINDER:
                StartCoroutine(RotateObj(obj, null, new Vector3(-90, 0, -90), false, false, CompletedFlaskRotate));
                break;
            case ToolType.FLASK:
                StartCoroutine(RotateObj(obj, null, new Vector3(-90, 0, -90), false, false, CompletedFlaskRotate));
                break;
            case ToolType.SAMPLE:
                StartCoroutine(RotateObj(obj, null, new Vector3(-90, 0, 90), false, false, CompletedFlaskRotate));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Each step lerps from the current rotation rather than a fixed start, so the motion eases
    /// out. At 60 fps the first frame covers about 1.1% of the remaining angle (0.0167/1.5).
    /// Quaternion.Lerp clamps t to 1, and the last pass has elapsedTime above 1.5, so the object
    /// ends exactly at endPos.
    /// </summary>
    IEnumerator RotateObj(GameObject obj, Vector3 endPos, System.Action<GameObject> callback = null)
    {
        float elapsedTime = 0;
        while (elapsedTime <= 1.5f)
        {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / 1.5f);
            yield return null;
        }
        callback?.Invoke(obj);
    }

    /// <summary>
    /// Same 1.5 second eased rotation, but callback is invoked only when state is true.
    /// </summary>
    IEnumerator RotateObj(GameObject obj, Vector3 endPos, bool state, System.Action<GameObject> callback)
    {
        float elapsedTime = 0;
        while (elapsedTime <= 1.5f)
        {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / 1.5f);
            yield return null;
        }
        if (state) callback(obj);
    }

    /// <summary>
    /// Three-object form used by the tool rotations above; after the 1.5 second ease it calls
    /// callback with obj, target (or null) and the opening flag, and only when state is true.
    /// </summary>
    IEnumerator RotateObj(GameObject obj, GameObject target, Vector3 endPos, bool state, bool opening, System.Action<GameObject, GameObject, bool> callback)
    {
        float elapsedTime = 0;
        while (elapsedTime <= 1.5f)
        {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / 1.5f);
            yield return null;
        }
        if (state)
        {
            if (target != null)
                callback(obj, target, opening);
            else
                callback(obj, null, opening);
        }
    }

    /// <summary>
    /// Waits beforeDelay, turns off kinematic on the powder so physics drops it, waits afterDelay,
    /// then passes the powder object to callback when state is true.
    /// </summary>
    IEnumerator DelayDishPowderSimulationSpeed(float beforeDelay, float afterDelay, float speedValue, bool state, System.Action<GameObject> callback)
    {
        GameObject powderObj = null;

        // The sample type selects the powder particle object; an unlisted type leaves it null, so
        // both waits still run but nothing is released and no callback fires.
        switch (m_Sampletype)
        {
            case SampleType.POTASSIUM:
                powderObj = m_PowderParticle;
                break;
            case SampleType.METAVANADATE:
                powderObj = m_PowderParticleMetaVanadate;
                break;
            case SampleType.MOLYBDATE:
                powderObj = m_PowderParticleMolybdate;
                break;
            case SampleType.MONOAMMONIUM:
                powderObj = m_PowderParticleMonoAmmonium;
                break;
            default:
                break;
        }

        yield return new WaitForSeconds(beforeDelay);

        if (powderObj != null)
        {
            PowderSetKinematic(powderObj, false);
        }

        yield return new WaitForSeconds(afterDelay);

        if (state && powderObj != null)
        {
            callback(powderObj);
        }
    }

    IEnumerator DelayDishMove(GameObject obj, float elapse, System.Action<GameObject> callback)
    {
        yield return new WaitForSeconds(elapse);
        callback?.Invoke(obj);
    }

    /// <summary>
    /// Moves the liquid level linearly from startValue to endValue over totalTime. For example,
    /// with 0.2 to 0.5 over 1 s, at timer 0.5 the level is 0.35.
    /// </summary>
    IEnumerator AnimateLiquidVolume(LiquidVolumeFX.LiquidVolume liquidVolume, float startValue, float endValue, float totalTime, bool isCallback, System.Action<GameObject> callback)
    {
        float timer = 0;
        while (timer < totalTime)
        {
            timer += Time.deltaTime;
            liquidVolume.level = Mathf.Lerp(startValue, endValue, timer / totalTime);
            yield return null;
        }
        // The loop's last step can overshoot or fall short by one frame, so the level is set to
        // endValue exactly; a totalTime of zero or less skips the loop and jumps straight here.
        liquidVolume.level = endValue;
        yield return null;
        // The callback receives the GameObject that holds the LiquidVolume, not the component.
        if (isCallback)
        {
            callback(liquidVolume.gameObject);
        }
    }

    /// <summary>
    /// t is the starting progress; any value above 1.5 skips the loop and fires the callback at
    /// once. openClose chooses the (0,0,90) pose and false chooses (90,0,90), each eased from the
    /// current rotation.
    /// </summary>
    IEnumerator DoorTransition(GameObject obj, bool openClose, float t, System.Action callback)
    {
        float currTime = t;

        while (currTime <= 1.5f)
        {
            currTime += Time.deltaTime;

            if (openClose)
            {
                obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(new Vector3(0, 0, 90)), currTime / 1.5f);
            }
            else
            {
                obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(new Vector3(90, 0, 90)), currTime / 1.5f);
            }
            yield return null;
        }
        callback?.Invoke();
        yield return null;
    }

    /// <summary>
    /// Grows the object's scale toward (1,1,1) over totalTime, eased from the current scale; the
    /// do-while makes at least one step even when totalTime is zero.
    /// </summary>
    IEnumerator AnimationScale(GameObject target, float totalTime, bool isCamera, System.Action callback = null)
    {
        float timer = 0;

        do
        {
            if (isCamera)
            {
                // For camera use the timer runs on unscaled time, so it still advances while
                // Time.timeScale is 0.
                timer += Time.unscaledDeltaTime;
            }
            else
            {
                timer += Time.deltaTime;
            }
            target.transform.localScale = Vector3.Lerp(target.transform.localScale, new Vector3(1, 1, 1), timer / totalTime);

            yield return null;
        } while (timer < totalTime);

        // After the loop the scale is set to zero before the callback runs, so the object ends at
        // zero scale.
        target.transform.localScale = Vector3.zero;
        yield return null;
        callback?.Invoke();
    }

    /// <summary>
    /// Unlocks the camera director on every call, then toggles the hood door named by obj. The
    /// stored door state is flipped after the opener is told, so it always records the state just
    /// requested; unknown names change no door.
    /// </summary>
    public void OpenCloseFumeHoodDoor(GameObject obj)
    {
        SingleSceneObject<GCameraDirector>.G.UnLock();

        switch (obj.name)
        {
            case "FumeHood1_Door":
                if (Hood1DoorState)
                {
                    m_Hood1DoorOpenCloser.DoorClose();
                }
                else
                {
                    m_Hood1DoorOpenCloser.DoorOpen();
                }
                Hood1DoorState = !Hood1DoorState;
                break;
            case "FumeHood2_Door":
                if (Hood2DoorState)
                {
                    m_Hood2DoorOpenCloser.DoorClose();
                }
                else
                {
                    m_Hood2DoorOpenCloser.DoorOpen();
                }
                Hood2DoorState = !Hood2DoorState;
                break;
            case "FumeHood3_Door":
                if (Hood3DoorState)
                {
                    m_Hood3DoorOpenCloser.DoorClose();
                }
                else
                {
                    m_Hood3DoorOpenCloser.DoorOpen();
                }
                Hood3DoorState = !Hood3DoorState;
                break;
        }
    }

    /// <summary>
    /// Turns a lamp or blower switch only when the requested state differs from the stored one; a
    /// matching request returns with no effect. The whole call is ignored while
    /// HoodSwitchRotateState is set.
    /// </summary>
    public void RotateSwitch(GameObject obj, bool state)
    {
        if (HoodSwitchRotateState) return;

        switch (obj.name)
        {
            case "FumeHood1_LampSwitch":
                // Lamp states are read here but not changed; OnOffLampSwitch does not set them
                // either.
                if (Hood1LampState)
                {
                    if (state) return;
                }
                else
                {
                    if (!state) return;
                }
                OnOffLampSwitch(obj, state);
                break;
            case "FumeHood2_LampSwitch":
                if (Hood2LampState)
                {
                    if (state) return;
                }
                else
                {
                    if (!state) return;
                }
                OnOffLampSwitch(obj, state);
                break;
            case "FumeHood3_LampSwitch":
                if (Hood3LampState)
                {
                    if (state) return;
                }
                else
                {
                    if (!state) return;
                }
                OnOffLampSwitch(obj, state);
                break;
            case "FumeHood1_BlowerSwitch":
                // For blowers the hum sound is stopped or started before the switch turns, and
                // only when the request changes the state.
                if (Hood1BlowerState)
                {
                    if (state) return;
                    m_FumeHood1_Blower_AudioSource.Stop();
                    OnOffBlowerSwitch(obj, state);
                }
                else
                {
                    if (!state) return;
                    m_FumeHood1_Blower_AudioSource.Play();
                    OnOffBlowerSwitch(obj, state);
                }
                break;
            case "FumeHood2_BlowerSwitch":
                if (Hood2BlowerState)
                {
                    if (state) return;
                    m_FumeHood2_Blower_AudioSource.Stop();
                    OnOffBlowerSwitch(obj, state);
                }
                else
                {
                    if (!state) return;
                    m_FumeHood2_Blower_AudioSource.Play();
                    OnOffBlowerSwitch(obj, state);
                }
                break;
            case "FumeHood3_BlowerSwitch":
                if (Hood3BlowerState)
                {
                    if (state) return;
                    m_FumeHood3_Blower_AudioSource.Stop();
                    OnOffBlowerSwitch(obj, state);
                }
                else
                {
                    if (!state) return;
                    m_FumeHood3_Blower_AudioSource.Play();
                    OnOffBlowerSwitch(obj, state);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Turns the lamp switch to Z +45 for on or -45 for off over 0.5 s and swaps the on and off
    /// lamp objects at once, without waiting for the turn to finish.
    /// </summary>
    public void OnOffLampSwitch(GameObject obj, bool state)
    {
        switch (obj.name)
        {
            case "FumeHood1_LampSwitch":
                if (state)
                {
                    StartCoroutine(DoRotate(obj, new Vector3(0, 90, 45), 0.5f, CompleteRotateAction));
                    m_FumeHood1_Lamp_On.SetActive(true);
                    m_FumeHood1_Lamp_Off.SetActive(false);
                }
                else
                {
                    StartCoroutine(DoRotate(obj, new Vector3(0, 90, -45), 0.5f, CompleteRotateAction));
                    m_FumeHood1_Lamp_On.SetActive(false);
                    m_FumeHood1_Lamp_Off.SetActive(true);
                }
                break;
            case "FumeHood2_LampSwitch":
                if (state)
                {
                    // Only hood 2 reports its lamp being switched on to the UV-VIS evaluation;
                    // switching it off does not clear the flag.
                    SingleSceneObject<GEvaluationUVVIS>.G.FUMEHOOD2_LAMP = true;
                    StartCoroutine(DoRotate(obj, new Vector3(0, 90, 45), 0.5f, CompleteRotateAction));
                    m_FumeHood2_Lamp_On.SetActive(true);
                    m_FumeHood2_Lamp_Off.SetActive(false);
                }
                else
                {
                    StartCoroutine(DoRotate(obj, new Vector3(0, 90, -45), 0.5f, CompleteRotateAction));
                    m_FumeHood2_Lamp_On.SetActive(false);
                    m_FumeHood2_Lamp_Off.SetActive(true);
                }

                break;
            case "FumeHood3_LampSwitch":
                if (state)
                {
                    StartCoroutine(DoRotate(obj, new Vector3(0, 90, 45), 0.5f, CompleteRotateAction));
                    m_FumeHood3_Lamp_On.SetActive(true);
                    m_FumeHood3_Lamp_Off.SetActive(false);
                }
                else
                {
                    StartCoroutine(DoRotate(obj, new Vector3(0, 90, -45), 0.5f, CompleteRotateAction));
                    m_FumeHood3_Lamp_On.SetActive(false);
                    m_FumeHood3_Lamp_Off.SetActive(true);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Blower switches share one rotation pair: Z +45 for on and -45 for off. Only the hood 2
    /// blower reports to the evaluation, and only when switched on.
    /// </summary>
    public void OnOffBlowerSwitch(GameObject obj, bool state)
    {
        Debug.Log(" ### OnOffBlowerSwitch FumeHood1_LampSwitch state = " + state);
        if (state)
        {
            if (obj.name.Contains("FumeHood2_BlowerSwitch"))
            {
                SingleSceneObject<GEvaluationUVVIS>.G.FUMEHOOD2_BLOWER = true;
            }
            StartCoroutine(DoRotate(obj, new Vector3(0, 90, 45), 0.5f, CompleteRotateAction));
        }
        else
        {
            StartCoroutine(DoRotate(obj, new Vector3(0, 90, -45), 0.5f, CompleteRotateAction));
        }
    }

    /// <summary>
    /// Returns the pipette state last stored by SetPipetStatus or by the ejector reset.
    /// </summary>
    public Pipette_Stat GetPipetStatus()
    {
        return m_PipetState;
    }

    // UI 말고 실제 측정 용액처리를 위한 함수
    public void SetPipetStatus(GameObject volumeBtnObj, Pipette_Stat state)
    {
        // The new state is stored before the guards, so it is kept even when the early return
        // skips the solution bookkeeping. States other than the two handled below are only stored.
        m_PipetState = state;
        switch (m_PipetState)
        {
            case Pipette_Stat.ReleasePosition:
                // ReleasePosition records a solution on the selected pipette, named after the
                // origin vessel and holding the pipette's set volume.
                if (GetSelectPipette(volumeBtnObj) == null || m_OriginObject == null) return;
                SolutionInfo solutionInfo = new SolutionInfo(GetOriginObjectName(), GetPipetVolume(volumeBtnObj));
                SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(GetSelectPipette(volumeBtnObj), solutionInfo);
                SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                break;
            case Pipette_Stat.None:
                // None merges the pipette's solution into the origin vessel and then removes the
                // pipette's own entry, so the entry must exist when the merge runs.
                if (GetSelectPipette(volumeBtnObj) == null || m_OriginObject == null) return;
                SingleSceneObject<GLaboratoryToolInfo>.G.CombineLaboratoryToolInfo(GetSelectPipette(volumeBtnObj), m_OriginObject);
                SingleSceneObject<GLaboratoryToolInfo>.G.RemoveLaboratoryToolInfo(GetSelectPipette(volumeBtnObj).name);
                SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                break;
        }
    }

    public Pipette_Ejector_Stat GetPipetEjectorStatus()
    {
        return m_PipetEjectorState;
    }

    /// <summary>
    /// Acts only on m_Pipet5000Obj; when it is null the call returns before the ejector state is
    /// stored.
    /// </summary>
    public void SetPipetEjectorStatus(GameObject EjectorBtnObj, Pipette_Ejector_Stat state)
    {
        var pipetObj = m_Pipet5000Obj;
        if(pipetObj == null) return;

        m_PipetEjectorState = state;
        switch (m_PipetEjectorState)
        {
            case Pipette_Ejector_Stat.Press:
                // Press leaves the tip parented to the pipette but turns off kinematic so physics
                // moves it.
                var tipsObj = pipetObj.transform.Find("Pipette_Tips");
                var rigidbodyComponent = tipsObj.gameObject.GetComponent<Rigidbody>();
                if (rigidbodyComponent)
                {
                    rigidbodyComponent.isKinematic = false;
                }
                break;
            case Pipette_Ejector_Stat.None:
                // None moves the tip under the waste basket, freezes it, sends the pipette back to
                // its stand along the dropper spline, and clears the origin vessel and pipette
                // state, ending the pipetting cycle.
                var tips = pipetObj.transform.Find("Pipette_Tips");
                tips.parent = m_WasteBasketObj.transform;
                var tipsRB = tips.gameObject.GetComponent<Rigidbody>();
                if (tipsRB)
                {
                    tipsRB.isKinematic = true;
                }
                MovePipetToPipetStand(pipetObj, m_SpoidSpline, MovePipetToPipetStandCompleted);
                m_OriginObject = null;
                m_PipetState = Pipette_Stat.None;
                break;
        }
    }

    /// <summary>
    /// Needs a source vessel in m_OriginObject; it pushes the plunger 0.021 along local Z over 0.5
    /// s and sets FirstStop only after the move finishes.
    /// </summary>
    public void SetFirstStopSelectedPipette(GameObject obj)
    {
        if (!m_OriginObject) return;
        var startPos = obj.transform.localPosition;
        Vector3 firstStopPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + 0.021f);

        StartCoroutine(PlungerButtonMove(obj, startPos, firstStopPos, 0.5f, () =>
        {
            SetPipetStatus(obj, Pipette_Stat.FirstStop);
        }));
    }

    /// <summary>
    /// The reverse plunger move: 0.021 back along local Z over 1 s, then ReleasePosition, which
    /// records the drawn solution.
    /// </summary>
    public void SetFirstReleasePositionSetPipette(GameObject obj)
    {
        if (!m_OriginObject) return;
        var startPos = obj.transform.localPosition;
        Vector3 firstStopPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 0.021f);

        StartCoroutine(PlungerButtonMove(obj, startPos, firstStopPos, 1f, () =>
        {
            SetPipetStatus(obj, Pipette_Stat.ReleasePosition);
        }));
        
        // The beaker fill starts at the same time as the plunger move, not after it, and runs only
        // when the 500 ml beaker's level equals 0.176 exactly.
        if ((m_Beaker500mlLiquidVolume != null) && (m_Beaker500mlLiquidVolume.level == 0.176f))
        {
            StartCoroutine(AnimateLiquidVolume(m_Beaker500mlLiquidVolume, m_Beaker500mlLiquidVolume.level, FILL_BEAKER500_TARGET97_LEVEL, 1f, true, CompleteAnimateLiquidVolume));
        }
    }
}
