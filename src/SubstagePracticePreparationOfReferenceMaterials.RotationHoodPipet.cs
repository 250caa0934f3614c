/*
 * Drives the timed visual steps of the reference-material practice scene: tilting and restoring
 * glassware, pipettes and droppers, moving fume-hood doors, turning lamp and blower switches,
 * scaling objects, lowering liquid levels and moving the pipette plunger. Most of the work runs as
 * Unity coroutines started with StartCoroutine. Each one animates a transform or value frame by
 * frame and then hands the object to a completion callback defined elsewhere in the class. The
 * state shared with the rest of the class includes the hood door, lamp and blower flags, the
 * pipette and ejector status fields, m_OriginObject and m_LastSelectObject. The pipette steps run
 * in order: the plunger moves only once an origin object is set, the plunger status records or
 * merges solution data in the GLaboratoryToolInfo registry, and ejecting clears the origin again.
 */
using System.Collections;
using System.Collections.Generic;
using LiquidVolumeFX;
using Pixelplacement;
using UnityEngine;

public partial class SubstagePracticePreparationOfReferenceMaterials : MonoBehaviour
{
    /// <summary>
    /// Picks a target Euler rotation from three things: the tool type, whether the tool is being
    /// tilted (rotating true) or brought back (false), and where the tool sits. It then starts the
    /// flask-style RotateObj coroutine with state true, so the callback fires when the turn ends.
    /// For example, a FLASK whose GetObjectPosition is "Table" turns to (-180, 90, -180) when
    /// rotating and to (-90, 90, -180) when not. Tool types without a case start nothing.
    /// </summary>
    void RotateObj(GameObject obj, GameObject target, bool rotating)
    {
        switch (GetToolType(obj))
        {
            case ToolType.BEAKER:
            case ToolType.CYLINDER:
                if(rotating == true)
                {
                    if (GetObjectPosition(obj).Equals("Table"))
                    {
                        // On the table, beakers and cylinders turn only around Y, by -90 degrees;
                        // elsewhere they go to the identity rotation.
                        StartCoroutine(RotateObj(obj, target, new Vector3(0f, -90f, 0f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                    else if (GetObjectPosition(obj).Equals("Hood1") && GetObjectPosition(obj).Equals("Hood2"))
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(0f, 0f, 0f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                    else
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(0f, 0f, 0f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                }
                else
                {
                    if (GetObjectPosition(obj).Equals("Table"))
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90f, 0f, -90f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                    else if (GetObjectPosition(obj).Equals("Hood1") && GetObjectPosition(obj).Equals("Hood2"))
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90f, 0f, 0f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                    else
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90f, 0f, 0f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                }
                break;
            case ToolType.FLASK:
                if (rotating == true)
                {
                    if (GetObjectPosition(obj).Equals("Table"))
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-180f, 90f, -180f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                    else if (GetObjectPosition(obj).Equals("Hood1") || GetObjectPosition(obj).Equals("Hood2"))
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(0f, 0f, 0f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                    else
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-180f, 90f, -180f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                }
                else
                {
                    if (GetObjectPosition(obj).Equals("Table"))
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90f, 90f, -180f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                    else if (GetObjectPosition(obj).Equals("Hood1") || GetObjectPosition(obj).Equals("Hood2"))
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90f, 0f, 0f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                    else
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90f, 90f, -180f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                }
                break;
            case ToolType.SAMPLE:
                // While tilting, samples on the table turn -90 around Y, and anywhere else they
                // roll 90 around Z instead. Their returning angle keeps Z at 90 except on the
                // table, where it is -90.
                if (rotating == true)
                {
                    if (GetObjectPosition(obj).Equals("Table"))
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(0f, -90f, 0f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                    else if (GetObjectPosition(obj).Equals("Hood1") || GetObjectPosition(obj).Equals("Hood2"))
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(0f, 0f, 90f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                    else
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(0f, 0f, 90f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                }
                else
                {
                    if (GetObjectPosition(obj).Equals("Table"))
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90f, 0f, -90f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                    else if (GetObjectPosition(obj).Equals("Hood1") || GetObjectPosition(obj).Equals("Hood2"))
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90f, 0f, 90f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                    else
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90f, 0f, 90f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                }
                break;
            case ToolType.DISTILLEDWATER:
                if (rotating == true)
                {
                    // Distilled water bottles are told apart by name rather than by
                    // GetObjectPosition. Bottles whose name holds the hood suffixes use a Y angle
                    // of 0 instead of -90.
                    if(!obj.name.Contains("DistilledWater.H1") && !obj.name.Contains("DistilledWater.H2"))
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-180f, -90f, 90f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                    else
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-180f, 0f, 90f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                }
                else
                {
                    if (!obj.name.Contains("DistilledWater.H1") && !obj.name.Contains("DistilledWater.H2"))
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90f, -90f, 90f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                    else
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90f, 0f, 90f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                    }
                }
                break;
            case ToolType.SPOID:
                if(rotating == true)
                {
                    // Droppers also branch on name, and unlike the containers they report back
                    // through CompleteRotation instead of CompletedFlaskRotate.
                    if (!obj.name.Contains("P.H1") && !obj.name.Contains("P.H2"))
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-180f, -90f, 180f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompleteRotation)));
                    }
                    else
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(0f, 90f, 0f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompleteRotation)));
                    }
                }
                else
                {
                    if (!obj.name.Contains("P.H1") && !obj.name.Contains("P.H2"))
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(0f, 90f, -90f), true, rotating, new System.Action<GameObject, GameObject, bool> (CompleteRotation)));
                    }
                    else
                    {
                        StartCoroutine(RotateObj(obj, target, new Vector3(-90f, 0f, 90f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompleteRotation)));
                    }
                }
                break;
            case ToolType.PIPETTE:
                // A pipette turns only when the target's parent is named with "Hood"; otherwise no
                // rotation starts and no callback runs. The rotating flag doesn't change the angle
                // here; it is only passed through to the callback.
                if (target.transform.parent.gameObject.name.Contains("Hood"))
                {
                    StartCoroutine(RotateObj(obj, target, new Vector3(90f, 0f, -90f), true, rotating, new System.Action<GameObject, GameObject, bool>(CompleteRotation)));
                }
                break;
        }
    }

    //Revert rotated tools
    void OriginRotateObj(GameObject obj)
    {
        // Restores tools to a resting angle with no target and with state false, so the rotation
        // coroutine finishes without invoking CompletedFlaskRotate. Beakers, cylinders and flasks
        // share (-90, 0, -90), samples use (-90, 0, 90), and other tool types are left as they
        // are.
        switch (GetToolType(obj))
        {
            case ToolType.BEAKER:
                StartCoroutine(RotateObj(obj, null, new Vector3(-90f, 0f, -90f), false, false, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                break;
            case ToolType.CYLINDER:
                StartCoroutine(RotateObj(obj, null, new Vector3(-90f, 0f, -90f), false, false, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                break;
            case ToolType.FLASK:
                StartCoroutine(RotateObj(obj, null, new Vector3(-90f, 0f, -90f), false, false, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                break;
            case ToolType.SAMPLE:
                StartCoroutine(RotateObj(obj, null, new Vector3(-90f, 0f, 90f), false, false, new System.Action<GameObject, GameObject, bool>(CompletedFlaskRotate)));
                break;
        }
    }

    /// <summary>
    /// Eases the rotation toward endPos over about 1.5 seconds. Each frame lerps from the current
    /// rotation, not the starting one, so the turn starts fast and slows down; at 0.75 seconds the
    /// factor covers half of the remaining angle. On the last frame elapsedTime has passed 1.5, so
    /// the factor reaches at least 1. Quaternion.Lerp clamps it, the object lands on endPos, and
    /// then the optional callback runs.
    /// </summary>
    IEnumerator RotateObj(GameObject obj, Vector3 endPos, System.Action<GameObject> callback = null)
    {
        float elapsedTime = 0f;
        while (elapsedTime <= 1.5f)
        {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / 1.5f);
            yield return null;
        }
        callback?.Invoke(obj);
    }

    //Pipette_Tip, Spoid rotated
    IEnumerator RotateObj(GameObject obj, Vector3 endPos, bool state, System.Action<GameObject> callback = null)
    {
        // Uses the same 1.5 second easing as the overload above, but runs the callback only when
        // state is true, so a caller can rotate without any completion step.
        float elapsedTime = 0f;
        while (elapsedTime <= 1.5f)
        {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / 1.5f);
            yield return null;
        }
        
        if (state == true)
        {
            callback(obj);
        }
    }

    //Flask rotated
    IEnumerator RotateObj(GameObject obj, GameObject target, Vector3 endPos, bool state, bool opening, System.Action<GameObject, GameObject, bool> callback)
    {
        // Uses the same easing as the other overloads. When it ends and state is true, the
        // callback gets the object, the target (null when none was given) and the opening flag,
        // which RotateObj(obj, target, rotating) fills from its rotating argument.
        float elapsedTime = 0f;
        while (elapsedTime <= 1.5f)
        {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / 1.5f);
            yield return null;
        }

        if (state == true)
        {
            if(target != null)
            {
                callback(obj, target, opening);
            }
            else
            {
                callback(obj, null, opening);
            }
        }
    }
    
    IEnumerator DelayDishPowderSimulationSpeed(float beforeDelay, float afterDelay, float speedValue, bool state, System.Action<GameObject> callback)
    {
        // Chooses the powder particle object for the current sample type. An unmatched type leaves
        // it null: both waits still elapse, but nothing else happens.
        GameObject powderObj = null;
        switch (m_Sampletype)
        {
            case SubstagePracticePreparationOfReferenceMaterials.SampleType.POTASSIUM:
                powderObj = m_PowderParticle;
                break;
            case SubstagePracticePreparationOfReferenceMaterials.SampleType.METAVANADATE:
                powderObj = m_PowderParticleMetaVanadate;
                break;
            case SubstagePracticePreparationOfReferenceMaterials.SampleType.MOLYBDATE:
                powderObj = m_PowderParticleMolybdate;
                break;
            case SubstagePracticePreparationOfReferenceMaterials.SampleType.MONOAMMONIUM:
                powderObj = m_PowderParticleMonoAmmonium;
                break;
        }
        
        // The first wait runs before the powder is touched, and the second runs between passing
        // false to PowderSetKinematic and the callback. The total is beforeDelay plus afterDelay,
        // so 1 and 2 seconds give a callback at about 3 seconds.
        yield return new WaitForSeconds(beforeDelay);

        if(powderObj != null)
        {
            PowderSetKinematic(powderObj, false);
        }

        yield return new WaitForSeconds(afterDelay);

        // The callback fires only when state is true and a powder object was found.
        if (state == true)
        {
            if (powderObj != null)
            {
                callback(powderObj);
            }
        }
    }

    /// <summary>
    /// Waits elapse seconds, then hands obj to the callback if one was given.
    /// </summary>
    IEnumerator DelayDishMove(GameObject obj, float elapse, System.Action<GameObject> callback)
    {
        yield return new WaitForSeconds(elapse);
        callback?.Invoke(obj);
    }

    /// <summary>
    /// Moves the LiquidVolume level linearly from startValue to endValue over totalTime seconds;
    /// 1.0 to 0.75 over 1 second sits near 0.875 at half a second. Mathf.Lerp clamps its factor, so
    /// the final frame, which passes totalTime, still writes endValue. The callback receives the
    /// liquid's GameObject only when isCallback is true.
    /// </summary>
    IEnumerator AnimateLiquidVolume(LiquidVolume liquidVolume, float startValue, float endValue, float totalTime, bool isCallback, System.Action<GameObject> callback)
    {
        float timer = 0f;

        while (timer <= totalTime)
        {
            timer += Time.deltaTime;
            float lerpValue = Mathf.Lerp(startValue, endValue, (timer / totalTime));
            liquidVolume.level = lerpValue;

            yield return null;
        }

        if(isCallback == true)
        {
            callback?.Invoke(liquidVolume.gameObject);
        }
    }

    /// <summary>
    /// Scrubs the "FumeHoodDoorAnimation" state by hand instead of playing it, mapping elapsed time
    /// 0..t onto the clip's length. Opening runs forward and closing runs backward: with t of 2 and
    /// a 1 second clip, after 0.5 seconds the open time is 0.25 and the close time 0.75. The object
    /// needs an Animation component with a clip and that named state, and callback must not be null
    /// because it is called directly.
    /// </summary>
    IEnumerator DoorTransition(GameObject obj, bool openClose, float t, System.Action callback) {
        float length = obj.GetComponent<Animation>().clip.length;
        //Open
        if (openClose == true)
        {
            float elapsedTime = 0f;
            while (elapsedTime <= t)
            {
                elapsedTime += Time.deltaTime;
                obj.GetComponent<Animation>()["FumeHoodDoorAnimation"].time = elapsedTime * length / t;
                yield return null;
            }
        }
        //Close
        else
        {
            float elapsedTime = 0f;
            while (elapsedTime <= t)
            {
                elapsedTime += Time.deltaTime;
                obj.GetComponent<Animation>()["FumeHoodDoorAnimation"].time = (t - elapsedTime) * length / t;
                yield return null;
            }

        }
        callback();
    }

    /// <summary>
    /// Scales target linearly from its current localScale to zero or to one over totalTime seconds,
    /// then calls the optional callback. Vector3.Lerp clamps its factor, so the last frame sets the
    /// exact end scale.
    /// </summary>
    IEnumerator AnimationScale(GameObject target, float totalTime, bool isCamera, System.Action callback = null)
    {
        float timer = 0f;

        Vector3 endValue = default;
        //카메라가 아닌 경우 작아지고 있으니 최종 값은 Vector3.zero
        if (isCamera == false)
        {
            endValue = Vector3.zero;
        }
        //카메라인 경우 커지고 있으니 최종 값은 Vector3.one
        else
        {
            endValue = Vector3.one;
        }

        Vector3 startValue = target.transform.localScale;
        while (timer <= totalTime)
        {
            timer += Time.deltaTime;
            Vector3 lerpValue = Vector3.Lerp(startValue, endValue, (timer / totalTime));
            target.transform.localScale = lerpValue;

            yield return null;
        }
        callback?.Invoke();
    }

    //Hood1, Hood2, Hood3_Door: open/close
    public void OpenCloseFumeHoodDoor(GameObject obj)
    {
        // Unlocks the camera director first, then toggles the named hood's door. An open door
        // (flag true) is closed, a closed one is opened, and the flag flips afterwards. Names
        // other than the three door names only unlock the camera.
        SingleSceneObject<GCameraDirector>.G.UnLock();
        switch (obj.name)
        {
            case "FumeHood1_Door":
                if (Hood1DoorState == true)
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
                if (Hood2DoorState == true)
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
                if (Hood3DoorState == true)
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
    /// Ignores every request while HoodSwitchRotateState is true. For each lamp or blower switch it
    /// acts only when the requested state differs from the stored flag, so asking to turn on a lamp
    /// that is already on does nothing. This method reads those flags but doesn't change them.
    /// </summary>
    public void RotateSwitch(GameObject obj, bool state)
    {
        if (HoodSwitchRotateState == true) return;

        switch (obj.name)
        {
            case "FumeHood1_LampSwitch":
                if (Hood1LampState == true)
                {
                    if(state == false)
                    {
                        OnOffLampSwitch(obj, state);
                    }
                }
                else
                {
                    if(state == true)
                    {
                        OnOffLampSwitch(obj, state);
                    }
                }
                break;
            case "FumeHood2_LampSwitch":
                if (Hood2LampState == true)
                {
                    if (state == false)
                    {
                        OnOffLampSwitch(obj, state);
                    }
                }
                else
                {
                    if (state == true)
                    {
                        OnOffLampSwitch(obj, state);
                    }
                }
                break;
            case "FumeHood3_LampSwitch":
                if (Hood3LampState == true)
                {
                    if (state == false)
                    {
                        OnOffLampSwitch(obj, state);
                    }
                }
                else
                {
                    if (state == true)
                    {
                        OnOffLampSwitch(obj, state);
                    }
                }
                break;
            case "FumeHood1_BlowerSwitch":
                if (Hood1BlowerState == true)
                {
                    if (state == false)
                    {
                        // The blower sound is stopped or started here, before the switch turns,
                        // and only on a real state change.
                        m_FumeHood1_Blower_AudioSource.Stop();
                        OnOffBlowerSwitch(obj, state);
                    }
                }
                else
                {
                    if (state == true)
                    {
                        m_FumeHood1_Blower_AudioSource.Play();
                        OnOffBlowerSwitch(obj, state);
                    }
                }
                break;
            case "FumeHood2_BlowerSwitch":
                if (Hood2BlowerState == true)
                {
                    if (state == false)
                    {
                        m_FumeHood2_Blower_AudioSource.Stop();
                        OnOffBlowerSwitch(obj, state);
                    }
                }
                else
                {
                    if (state == true)
                    {
                        m_FumeHood2_Blower_AudioSource.Play();
                        OnOffBlowerSwitch(obj, state);
                    }
                }
                break;
            case "FumeHood3_BlowerSwitch":
                if (Hood3BlowerState == true)
                {
                    if (state == false)
                    {
                        m_FumeHood3_Blower_AudioSource.Stop();
                        OnOffBlowerSwitch(obj, state);
                    }
                }
                else
                {
                    if (state == true)
                    {
                        m_FumeHood3_Blower_AudioSource.Play();
                        OnOffBlowerSwitch(obj, state);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Turns the switch to Z 45 degrees for on or -45 for off over 0.5 seconds. It swaps the on and
    /// off lamp objects at once, without waiting for the turn to end. Only hood 1 marks its lamp in
    /// GEvaluationUVVIS, and only when switched on; this method never sets that mark back to false.
    /// </summary>
    public void OnOffLampSwitch(GameObject obj, bool state)
    {
        switch (obj.name)
        {
            case "FumeHood1_LampSwitch":
                if (state == true)
                {
                    SingleSceneObject<GEvaluationUVVIS>.G.FUMEHOOD1_LAMP = true;

                    StartCoroutine(DoRotate(obj, new Vector3(0f, 90f, 45f), 0.5f, new System.Action<GameObject>(CompleteRotateAction)));
                    
                    m_FumeHood1_Lamp_On.SetActive(true);
                    m_FumeHood1_Lamp_Off.SetActive(false);
                }
                else
                {
                    StartCoroutine(DoRotate(obj, new Vector3(0f, 90f, -45f), 0.5f, new System.Action<GameObject>(CompleteRotateAction)));
                    
                    m_FumeHood1_Lamp_On.SetActive(false);
                    m_FumeHood1_Lamp_Off.SetActive(true);
                }
                break;
            case "FumeHood2_LampSwitch":
                if (state == true)
                {
                    StartCoroutine(DoRotate(obj, new Vector3(0f, 90f, 45f), 0.5f, new System.Action<GameObject>(CompleteRotateAction)));
                    
                    m_FumeHood2_Lamp_On.SetActive(true);
                    m_FumeHood2_Lamp_Off.SetActive(false);
                }
                else
                {
                    StartCoroutine(DoRotate(obj, new Vector3(0f, 90f, -45f), 0.5f, new System.Action<GameObject>(CompleteRotateAction)));
                    
                    m_FumeHood2_Lamp_On.SetActive(false);
                    m_FumeHood2_Lamp_Off.SetActive(true);
                }
                break;
            case "FumeHood3_LampSwitch":
                if (state == true)
                {
                    StartCoroutine(DoRotate(obj, new Vector3(0f, 90f, 45f), 0.5f, new System.Action<GameObject>(CompleteRotateAction)));
                    
                    m_FumeHood3_Lamp_On.SetActive(true);
                    m_FumeHood3_Lamp_Off.SetActive(false);
                }
                else
                {
                    StartCoroutine(DoRotate(obj, new Vector3(0f, 90f, -45f), 0.5f, new System.Action<GameObject>(CompleteRotateAction)));
                    
                    m_FumeHood3_Lamp_On.SetActive(false);
                    m_FumeHood3_Lamp_Off.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Turns any blower switch to the same on and off angles as the lamps, whatever object is
    /// passed, although the log line names the hood 1 lamp switch. Only a name containing
    /// "FumeHood1_BlowerSwitch" sets the hood 1 blower mark in GEvaluationUVVIS, and only on
    /// switch-on.
    /// </summary>
    public void OnOffBlowerSwitch(GameObject obj, bool state)
    {
        Debug.Log(" ### OnOffBlowerSwitch FumeHood1_LampSwitch state = " + state);
        if (state == true)
        {
            if(obj.name.Contains("FumeHood1_BlowerSwitch"))
            {
                SingleSceneObject<GEvaluationUVVIS>.G.FUMEHOOD1_BLOWER = true;
            }
            StartCoroutine(DoRotate(obj, new Vector3(0f, 90f, 45f), 0.5f, new System.Action<GameObject>(CompleteRotateAction)));
        }
        else
        {
            StartCoroutine(DoRotate(obj, new Vector3(0f, 90f, -45f), 0.5f, new System.Action<GameObject>(CompleteRotateAction)));
        }
    }

    public Pipette_Stat GetPipetStatus()
    {
        return m_PipetState;
    }

    /// <summary>
    /// Stores the new state before any check, so the state changes even when the early returns skip
    /// the registry work. ReleasePosition records, against the selected pipette, a SolutionInfo
    /// built from the origin object's name and the pipette's volume. None merges the pipette's
    /// record into m_OriginObject and then removes the pipette's entry; combining must come before
    /// removing. Any other state is only stored.
    /// </summary>
    public void SetPipetStatus(GameObject volumeBtnObj, Pipette_Stat state)
    {
        m_PipetState = state;

        switch (m_PipetState)
        {
            case Pipette_Stat.ReleasePosition:
                if(GetSelectPipette(volumeBtnObj) == null || m_OriginObject == null)
                {
                    return;
                }

                SolutionInfo info = new SolutionInfo(GetOriginObjectName(), GetPipetVolume(volumeBtnObj));
                SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(GetSelectPipette(volumeBtnObj), info);
                SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                break;
            case Pipette_Stat.None:
                if (GetSelectPipette(volumeBtnObj) == null || m_OriginObject == null)
                {
                    return;
                }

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
    /// Does nothing, not even storing the state, when no pipette object is set.
    /// </summary>
    public void SetPipetEjectorStatus(GameObject EjectorBtnObj, Pipette_Ejector_Stat state)
    {
        if(m_Pipet5000Obj == null)
        {
            return;
        }

        m_PipetEjectorState = state;

        switch (m_PipetEjectorState)
        {
            case Pipette_Ejector_Stat.Press:

                // Press makes the tip's Rigidbody non-kinematic so physics lets it fall.
                Rigidbody rigid;
                Transform pipetTip = m_Pipet5000Obj.transform.Find("Pipette_Tips");
                rigid = pipetTip.gameObject.GetComponent<Rigidbody>();
                if (rigid)
                {
                    rigid.isKinematic = false;
                }

                break;
            case Pipette_Ejector_Stat.None:

                // The release step runs in this order: it parents the tip to the waste basket and
                // makes it kinematic again so it stays there. It then sends the pipette back to
                // its stand along the dropper spline. Finally it clears the origin object and the
                // pipette status, which makes both plunger methods return early until a new origin
                // is set.
                pipetTip = m_Pipet5000Obj.transform.Find("Pipette_Tips");
                pipetTip.parent = m_WasteBasketObj.transform;
                rigid = pipetTip.gameObject.GetComponent<Rigidbody>();
                if (rigid)
                {
                    rigid.isKinematic = true;
                }
                MovePipetToPipetStand(m_Pipet5000Obj, m_SpoidSpline, MovePipetToPipetStandCompleted);
                m_OriginObject = null;
                m_PipetState = Pipette_Stat.None;
                break;
        }
    }

    //First Pipette Suck
    public void SetFirstStopSelectedPipette(GameObject obj)
    {
        // Returns at once without an origin object. Otherwise it pushes the plunger button 0.021
        // units along local Z over 0.5 seconds and, when the move ends, sets the FirstStop status,
        // which only stores the state.
        if(m_OriginObject == null)
        {
            return;
        }

        // source and target are read from the button's current local position, so a repeated call
        // starts from wherever the button now is.
        Vector3 source = obj.transform.localPosition;
        Vector3 target = new Vector3(obj.transform.localPosition.x,
                                     obj.transform.localPosition.y,
                                     obj.transform.localPosition.z + 0.021f);

        UnityEngine.Events.UnityAction callback = () =>
        {
            SetPipetStatus(obj, Pipette_Stat.FirstStop);
        };

        StartCoroutine(PlungerButtonMove(obj, source, target, 0.5f, callback));
    }

    //Second Pipette Suck
    public void SetFirstReleasePositionSetPipette(GameObject obj)
    {
        // Needs an origin object. Moves the plunger button back 0.021 units along local Z over 1
        // second, then sets ReleasePosition, which records the drawn solution for the pipette.
        if(m_OriginObject == null)
        {
            return;
        }

        Vector3 source = obj.transform.localPosition;
        Vector3 target = new Vector3(obj.transform.localPosition.x,
                                     obj.transform.localPosition.y,
                                     obj.transform.localPosition.z - 0.021f);

        UnityEngine.Events.UnityAction callback = () =>
        {
            SetPipetStatus(obj, Pipette_Stat.ReleasePosition);
        };

        StartCoroutine(PlungerButtonMove(obj, source, target, 1f, callback));

        // At the same time, the liquid in m_LastSelectObject drops one step over 1 second, chosen
        // by exact equality with the current level. Full goes to 0.75, then 0.75 steps to the 90
        // level, and later calls step to 85, 80, 75 and 70 in turn; a level of exactly 0.176 goes
        // to the beaker target. A level matching none of these is left unchanged, and no callback
        // runs because isCallback is false.
        LiquidVolume lqvFloat = m_LastSelectObject.GetComponentInChildren<LiquidVolume>();
        if (lqvFloat != null)
        {
            if (lqvFloat.level == FILL_FLASK100_FULL_LEVEL)
            {
                StartCoroutine(AnimateLiquidVolume(lqvFloat, lqvFloat.level, 0.75f, 1f, false, CompleteAnimateLiquidVolume));
            }
            else if (lqvFloat.level == 0.75f)
            {
                StartCoroutine(AnimateLiquidVolume(lqvFloat, lqvFloat.level, FILL_FLASK100_TARGET90_LEVEL, 1f, false, CompleteAnimateLiquidVolume));
            }
            else if (lqvFloat.level == FILL_FLASK100_TARGET90_LEVEL)
            {
                StartCoroutine(AnimateLiquidVolume(lqvFloat, lqvFloat.level, FILL_FLASK100_TARGET85_LEVEL, 1f, false, CompleteAnimateLiquidVolume));
            }
            else if (lqvFloat.level == FILL_FLASK100_TARGET85_LEVEL)
            {
                StartCoroutine(AnimateLiquidVolume(lqvFloat, lqvFloat.level, FILL_FLASK100_TARGET80_LEVEL, 1f, false, CompleteAnimateLiquidVolume));
            }
            else if(lqvFloat.level == FILL_FLASK100_TARGET80_LEVEL)
            {
                StartCoroutine(AnimateLiquidVolume(lqvFloat, lqvFloat.level, FILL_FLASK100_TARGET75_LEVEL, 1f, false, CompleteAnimateLiquidVolume));
            }
            else if (lqvFloat.level == FILL_FLASK100_TARGET75_LEVEL)
            {
                StartCoroutine(AnimateLiquidVolume(lqvFloat, lqvFloat.level, FILL_FLASK100_TARGET70_LEVEL, 1f, false, CompleteAnimateLiquidVolume));
            }
            else if (lqvFloat.level == 0.176f)
            {
                StartCoroutine(AnimateLiquidVolume(lqvFloat, lqvFloat.level, FILL_BEAKER500_TARGET97_LEVEL, 1f, false, CompleteAnimateLiquidVolume));
            }
        }
    }
}
