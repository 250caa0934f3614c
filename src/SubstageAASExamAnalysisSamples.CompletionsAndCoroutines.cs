/*
 * Drives the animated steps of a lab exam scene: objects are moved along splines or rotated, and
 * each finished motion calls back into a handler that decides what happens next. Chains of these
 * handlers run multi-step actions in order, such as door, dish, spoon and pour, or tongs, beaker,
 * hotplate and return. Most handlers share the selection fields m_FirstSelectObject and
 * m_LastSelectObject, the ObjectMoving flag and the scene singletons for table slots and tool
 * contents. Most of them also return at once when m_Finishing is set, so late callbacks change no
 * state. The coroutines lerp rotations, liquid levels, scale-door angles or displayed weights over
 * time and then call their callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using Pixelplacement;
using Obi;
using LiquidVolumeFX;
using UnityStandardAssets.ImageEffects;

public partial class SubstageAASExamAnalysisSamples : MonoBehaviour
{
    #region part1 -  aas bottle
    private void MoveFlaskToTable(GameObject obj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        // Puts the spline's start anchor at the object and its end anchor at the target, so the
        // 1.5 s tween always starts where the object is now.
        SplineAnchor[] anchorList = m_FlaskToFrontPositionSpline.GetComponentsInChildren<SplineAnchor>();
        foreach (var anchor in anchorList) {
            if (anchor.name == "StartAnchor") {
                anchor.gameObject.transform.position = obj.transform.position;
            }
            if (anchor.name == "EndAnchor") {
                anchor.gameObject.transform.position = target.transform.position;
            }
        }

        // The tween runs the whole spline, from 0 to 1, over 1.5 s with no delay and eases in and
        // out. The callback receives the moved object when the tween ends.
        Tween.Spline(spline, obj.transform, 0.0f, 1f, false, 1.5f, 0.0f,
            Tween.EaseInOut, Tween.LoopType.None, null, callback
        );
    }

    private void MoveDistallWaterBottleToFlask(GameObject obj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        SplineAnchor[] anchorList = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var anchor in anchorList) {
            if (anchor.name == "StartAnchor") {
                anchor.gameObject.transform.position = obj.transform.position;
            }
            if (anchor.name == "EndAnchor") {
                // The end anchor goes to the target's "DistilledWaterPosition" child rather than
                // the target's own origin. This child must exist, because Transform.Find returns
                // null when nothing matches.
                GameObject distilledWaterPationObj = target.transform.Find("DistilledWaterPosition").gameObject;
                if (distilledWaterPationObj) {
                    anchor.gameObject.transform.position = distilledWaterPationObj.transform.position;
                }
            }
        }

        Tween.Spline(spline, obj.transform, 0.0f, 1f, false, 1.5f, 0.0f,
            Tween.EaseInOut, Tween.LoopType.None, null, callback
        );

        // The tilt starts 0.9 s after the move starts. That RotateObj overload then rotates for
        // 1.5 - 0.9 = 0.6 s, so the bottle tips during the last part of the 1.5 s tween.
        StartCoroutine(RotateObj(obj.transform, m_DistilledWaterBottlePourRotate, null, 0.9f));
    }

    private void MoveToCapCompleted(GameObject target) 
    {
        CapMoving = false;
    }

    /// <summary>
    /// Records that the selected object now stands on a table slot. It reads m_CurrentTargetObj and
    /// m_FirstSelectObject, so both must still be set when it runs. It clears m_FirstSelectObject
    /// itself, so callers must read that field before calling it.
    /// </summary>
    private void MoveToMovePositionCompleted(GameObject target)
    {
        if(m_Finishing) return;

        ObjectMoving = false;

        // A negative index means the object was not on any slot. Otherwise its old slot is emptied
        // before the new one is filled, so one object never holds two slots.
        int index = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name);
        if (index >= 0) {
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
        }
        
        // The target's index in the table target list is used as the slot index for the moved
        // object.
        index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(index, m_FirstSelectObject.name);
        // The object is back on the table, so its wiper marker is shown again.
        ShowHideWiperControl(m_FirstSelectObject, true);
        m_FirstSelectObject = null;
    }

    private void MoveDishToMicroScaleCompleted(GameObject target)
    {
        if(m_Finishing) return;

        ObjectMoving = false;
        EnableObjectBoxCollider(target);

        // The display shows DISH_MICROSCALE_VALUE in both branches. The branch only decides
        // whether the copper-dish flag is cleared.
        if (MoveCooperDishState) {
            UpdateMicroScaleWeightText(DISH_MICROSCALE_VALUE);
            MoveCooperDishState = false;
        }
        else {
            UpdateMicroScaleWeightText(DISH_MICROSCALE_VALUE);
        }
        m_FirstSelectObject = null;
        m_LastSelectObject = null;
    }

    /// <summary>
    /// Runs once the scale door finishes moving. MoveCooperDishState picks the next step: take the
    /// dish from the scale to the beaker and show zero, or place the dish on the scale.
    /// </summary>
    private void MicroScaleDoorTransitionCompleted()
    {
        if(m_Finishing) return;

        if (MoveCooperDishState) {
            MoveDishToBeaker(m_FirstSelectObject, m_LastSelectObject, m_CopperDishToBeakerSpline, MoveDishToBeakerCompleted);
            UpdateMicroScaleWeightText(ZERO_MICROSCALE_VALUE);
        }
        else {
            MoveDishToMicroScale(m_FirstSelectObject, m_DishToMicroScaleSpline, MoveDishToMicroScaleCompleted);
        }
    }

    private void MoveDishToBeakerCompleted(GameObject target)
    {
        if(m_Finishing) return;

        // The dish has arrived over the beaker, so the copper pour starts. The next step runs from
        // DishCopperPourRotateCompleted.
        PourCopperToBeaker(target);
    }

    private void SpoonCopperPourRotateCompleted(GameObject target)
    {
        if(m_Finishing) return;

        MoveSpoonToTableOriginPosition(target, m_CopperSpoonToDishSpline, MoveSpoonToTableOriginPositionCompleted);
        // After the spoon pour, the scale shows the weight that was typed into the input field.
        UpdateMicroScaleWeightText(m_WeightValueInputField.text);
    }

    private void DishCopperPourRotateCompleted(GameObject target)
    {
        if(m_Finishing) return;

        // The dish goes back to the scale. Its recorded contents are merged into the last selected
        // object's entry, and then the dish's own entry is removed, so the contents are listed
        // only once.
        MoveDishCopperToMicroScale(target, m_CopperDishToBeakerSpline, MoveDishToMicroScaleCompleted);
        SingleSceneObject<GLaboratoryToolInfo>.G.CombineLaboratoryToolInfo(target, m_LastSelectObject);
        SingleSceneObject<GLaboratoryToolInfo>.G.RemoveLaboratoryToolInfo(target.name);
        SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
    }

    private void MoveSpoonToCopperBottleCompleted(GameObject target)
    {
        if(m_Finishing) return;

        // The spoon has reached the copper bottle, so the weight panel opens and the selection is
        // released while it waits for input.
        m_WeightSetPanelObj.SetActive(true);
        WeightSetPanelOpenState = true;
        SetEnterObjectName(m_LastSelectObject, m_FirstSelectObject);
        ObjectMoving = false;
        m_FirstSelectObject = null;
        m_LastSelectObject = null;
    }

    private void MoveCopperSpoonToUpCompleted(GameObject target)
    {
        if(m_Finishing) return;

        // Second leg of the spoon move: once the spoon has lifted, it travels to the dish.
        // MoveCopperSpoonToDishCompleted then starts the pour.
        MoveCopperSpoonToDish(m_FirstSelectObject, m_LastSelectObject, m_CopperSpoonToDishSpline, MoveCopperSpoonToDishCompleted);
    }

    private void MoveCopperSpoonToDishCompleted(GameObject target)
    {
        if(m_Finishing) return;

        PourCopperToDish(target);
        SetEnterObjectName(m_LastSelectObject, m_FirstSelectObject);
    }

    private void MoveSpoonToTableOriginPositionCompleted(GameObject target)
    {
        if(m_Finishing) return;

        // The spoon is put back on its table slot only when a slot name was saved for it. A null
        // name leaves the slot table unchanged.
        if (m_SpooneTablePositionName != null) {
            int index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_SpooneTablePositionName);
            SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(index, target.name);
        }
        ShowHideWiperControl(m_FirstSelectObject, true);
        SpoonCopperGravityState = false;
        SpoonCopperGravityControl(target);
        // The spoon's contents are merged into the entered object's entry and then dropped from
        // the spoon. This must happen before SetEnterObjectDefault resets the entered object.
        SingleSceneObject<GLaboratoryToolInfo>.G.CombineLaboratoryToolInfo(target, m_CurrentEnterObject);
        SingleSceneObject<GLaboratoryToolInfo>.G.RemoveLaboratoryToolInfo(target.name);
        SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
        SetEnterObjectDefault();
        EnableObjectBoxCollider(m_FirstSelectObject);
        
        // Closes the scale door over 0.5 s with an empty callback, because no further step follows
        // the close.
        StartCoroutine(MocroScaleDoorTransition(m_MicroScaleDoorObj, false, 0.5f, delegate (){}));
        ObjectMoving = false;
        m_FirstSelectObject = null;
        m_LastSelectObject = null;
    }

    private void FumeHoodSwitchRotateCompleted(GameObject target) 
    {
        if(m_Finishing) return;

        // Each finished switch rotation toggles the lamp or blower state for its hood. An unlisted
        // name toggles nothing, but the rotate flag is still cleared below, so new switch input is
        // accepted again.
        switch (target.name) {
            case "FumeHood1_LampSwitch" :
                Hood1LampState = !Hood1LampState;
                break;
            case "FumeHood2_LampSwitch" :
                Hood2LampState = !Hood2LampState;
                break;
            case "FumeHood3_LampSwitch" :
                Hood3LampState = !Hood3LampState;
                break;
            case "FumeHood1_BlowerSwitch" :
                Hood1BlowerState = !Hood1BlowerState;
                break;
            case "FumeHood2_BlowerSwitch" :
                Hood2BlowerState = !Hood2BlowerState;
                break;
            case "FumeHood3_BlowerSwitch" :
                Hood3BlowerState = !Hood3BlowerState;
                break;
        }

        // DoRotate sets this flag on every frame of the rotation, and this is the only place shown
        // that clears it.
        HoodSwitchRotateState = false;
    }
    #endregion

    /// <summary>
    /// Moves the wiper marker for the given tool to the tool's "Wiper_Position" child and shows or
    /// hides it. Each of the four tools has its own marker object. Any other name leaves every
    /// marker unchanged. The named tools must have that child, because Transform.Find returns null
    /// on a miss.
    /// </summary>
    private void ShowHideWiperControl(GameObject obj, bool show) 
    {
        GameObject pointerObj = null;

        switch (obj.name) {
            case "AAS_Spoon" :
                pointerObj = obj.transform.Find("Wiper_Position").gameObject;
                m_WiperObj.transform.position = pointerObj.transform.position;
                m_WiperObj.SetActive(show);
                // m_UseSpoon is the inverse of the marker, so it is true while the spoon's wiper
                // is hidden, that is, while the spoon is away from the table.
                m_UseSpoon = !show;
                break;
            case "HydrochoricAcid_Spoid" :
                pointerObj = obj.transform.Find("Wiper_Position").gameObject;
                m_FirstWiperObj.transform.position = pointerObj.transform.position;
                m_FirstWiperObj.SetActive(show);
                break;
            case "NitricAcid_Spoid" :
                pointerObj = obj.transform.Find("Wiper_Position").gameObject;
                m_SecondWiperObj.transform.position = pointerObj.transform.position;
                m_SecondWiperObj.SetActive(show);
                break;
            case "DistilledWater_Spoid" :
                pointerObj = obj.transform.Find("Wiper_Position").gameObject;
                m_ThirdWiperObj.transform.position = pointerObj.transform.position;
                m_ThirdWiperObj.SetActive(show);
                break;
        }
    }

    private void MoveToCompleted(GameObject obj)
    {
        if(m_Finishing) return;

        ObjectMoving = false;
        // The moving flag is cleared before the null check, so a move with no destination still
        // releases input.
        if(m_LastSelectObject == null) return;

        SetEnterObjectName(m_LastSelectObject, m_FirstSelectObject);

        // The moved object has left its table slot, so that slot's name is blanked. A negative
        // index means it held no slot.
        int index = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name);
        if (index >= 0) {
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name)] = string.Empty;
        }
        // The object is away from the table, so its wiper is hidden. This matches the true passed
        // when objects return.
        ShowHideWiperControl(m_LastSelectObject, false);
        m_FirstSelectObject = null;
        m_LastSelectObject = null;
    }

    private void MoveSpoidToTargetObjectCompleted(GameObject obj)
    {
        if(m_Finishing) return;

        ObjectMoving = false;
        if(m_LastSelectObject == null) return;

        int index = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name);
        if (index >= 0) {
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name)] = string.Empty;
        }
        SetEnterObjectName(m_LastSelectObject, m_FirstSelectObject);
        m_FirstSelectObject = null;
        m_LastSelectObject = null;
    }

    private void MoveSpoidToBeakerCompleted(GameObject obj)
    {
        if(m_Finishing) return;

        SetEnterObjectName(m_LastSelectObject, m_FirstSelectObject);
        int index = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name);
        if (index >= 0) {
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name)] = string.Empty;
        }
        ObjectMoving = false;
        m_FirstSelectObject = null;
        m_LastSelectObject = null;
    }

    private void MoveWatchGlassToBeakerCompleted(GameObject obj)
    {
        if(m_Finishing) return;

        int index = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name);
        if (index >= 0) {
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name)] = string.Empty;
        }
        ObjectMoving = false;

        // Placing the watch glass marks the beaker as covered. This runs before the selection is
        // cleared, because it needs m_LastSelectObject.
        SetBeakerWatchGlassOpenState(m_LastSelectObject, false);
        m_FirstSelectObject = null;
        m_LastSelectObject = null;
    }

    private void MoveTongsHandleToBeakerCompleted(GameObject obj)
    {
        if(m_Finishing) return;

        // Parenting the tongs handle to the beaker makes it ride along on the beaker's spline to
        // the hotplate.
        m_TongsHandleObj.transform.parent = m_FirstSelectObject.transform;
        MoveBeakerToHotplate(m_FirstSelectObject, m_CurrentTargetObj, m_BeakerToHotPlateSpline, MoveBeakerToHotplateCompleted);
    }

    private void MoveBeakerToHotplateCompleted(GameObject obj)
    {
        if(m_Finishing) return;

        // The beaker is on the hotplate, so the tongs handle goes back along the same spline used
        // to reach the beaker.
        MoveTongsHandleToOriginPosition(obj, m_CurrentTargetObj, m_TongsHandleToBeakerSpline, MoveTongsHandleToOriginPositionCompleted);
    }

    private void MoveTongsHandleToOriginPositionCompleted(GameObject obj)
    {
        if(m_Finishing) return;

        ObjectMoving = false;
        // Registers the beaker on the hotplate's slot. This needs m_FirstSelectObject and
        // m_CurrentTargetObj, so it must run before the fields are cleared.
        MoveToMovePositionCompleted(m_FirstSelectObject);

        // Reparents the handle to the same parent as the nitric acid object, which detaches it
        // from the beaker.
        obj.transform.parent = m_NitricAcidObj.transform.parent;

        m_GlovehandsTongsObj.SetActive(false);
        m_FirstSelectObject = null;
        m_LastSelectObject = null;
    }

    private void AnimateSpoidLiquidVolumeCompleted(GameObject obj)
    {
    }

    private void AnimateBeakerLiquidVolumeCompleted(GameObject obj)
    {
    }

    private void MoveSpoidToTableCompleted(GameObject obj)
    {
        if(m_Finishing) return;

        ObjectMoving = false;
        ShowHideWiperControl(m_FirstSelectObject, true);

        SetEnterObjectDefault();
        // Registers the spoid's table slot. This must run before m_FirstSelectObject is cleared
        // below, because that call reads it.
        MoveToMovePositionCompleted(obj);
        m_FirstSelectObject = null;
        m_LastSelectObject = null;
    }

    private void MoveFunnelsGlassToMovePositionCompleted(GameObject obj)
    {
        FummelsGlassMoving = false;
    }

    private void MoveFilterPaperToFunnelsGlassCompleted(GameObject obj)
    {
        if(m_Finishing) return;

        m_FilterPaperMoving = false;

        if (m_SelectFilterPaperObj != null) {
            InitializeAimationFilterPaper(false, false);
            m_SelectFilterPaperObj.SetActive(true);
            m_SelectFilterPaperObj = null;

            // Marks the funnel that now holds filter paper. The flags are only ever set here, so
            // the four funnels can be filled in any order.
            switch (m_LastSelectObject.name) {
                case "Funnels_Glass_1" :
                    m_Funnels_Galss1_FilterPaper = true;
                    break;
                case "Funnels_Glass_2" :
                    m_Funnels_Galss2_FilterPaper = true;
                    break;
                case "Funnels_Glass_3" :
                    m_Funnels_Galss3_FilterPaper = true;
                    break;
                case "Funnels_Glass_4" :
                    m_Funnels_Galss4_FilterPaper = true;
                    break;
            }
            
            // The evaluation flag is set only once all four funnels have paper.
            if (m_Funnels_Galss1_FilterPaper && m_Funnels_Galss2_FilterPaper
                && m_Funnels_Galss3_FilterPaper && m_Funnels_Galss4_FilterPaper) {
                SingleSceneObject<GEvaluation>.G.USE_FILTER_PAPER = true;
            }
        }
        m_FirstSelectObject = null;
        m_LastSelectObject = null;
    }

    private void MoveBeakerToFunnelsGlassCompleted(GameObject obj) 
    {
        if(m_Finishing) return;

        // The beaker turns to the local angles of the funnel's "BeakerPosition" child before the
        // pour starts.
        Vector3 originRotate = m_LastSelectObject.transform.Find("BeakerPosition").localEulerAngles;

        StartCoroutine(RotateLiquidVolumeObj(obj, originRotate, RotateLiquidVolumeObjCompleted));
    }

    private void RotateLiquidVolumeObjCompleted(GameObject obj) 
    {   
        if(m_Finishing) return;

        // Pours from the rotated beaker into the funnel held in m_LastSelectObject.
        // AnimationBeakerPourLiquidVolumeCompleted then starts the falling flow.
        StartCoroutine(AnimationBeakerPourLiquidVolume(obj, m_LastSelectObject, AnimationBeakerPourLiquidVolumeCompleted));
    } 

    /// <summary>
    /// Animates over totalTime seconds. lerpScale runs from 1 down to 0. In camera mode this value
    /// is subtracted from the starting rect size, so a full rect of width 1 opens from 0 to 1. The
    /// callback runs after the loop.
    /// </summary>
    private IEnumerator AnimationScale(GameObject target, float totalTime = 1f, bool isCamera = false, Action callback = null)
    {
        Vector3 zero = Vector3.zero;
        Rect cameraRect = Camera.main.rect; 
        float elapsed = 0f;

        while (elapsed <= totalTime) {
            elapsed += Time.deltaTime;
            float lerpScale = Mathf.Lerp(1f, 0.0f, elapsed / totalTime);
            if (isCamera) {
                Camera.main.rect = new Rect(cameraRect.x, cameraRect.y, cameraRect.width - lerpScale, cameraRect.height - lerpScale);
            } else {
                target.transform.localScale = zero;
            }
            yield return null;
        }

        if (callback != null) callback();
    }

    private void AnimationBeakerPourLiquidVolumeCompleted(GameObject obj)
    {
        if(m_Finishing) return;

        // Objects whose names contain "DistilledWater" flow through the funnel already in use,
        // m_UseFunnglesGlassObj. Any other pour uses the selected funnel, and its tool contents
        // are moved into the flask first.
        if (obj.name.Contains("DistilledWater")) { //멸류수
            SetObiInit(m_UseFunnglesGlassObj);
            // The last argument true is passed only in the distilled-water branch. Both branches
            // let the sample fall for 3 s into the flask below the funnel.
            StartCoroutine(AnimationFallingSample(m_UseFunnglesGlassObj, m_SelectFunnelsGlassBelowFlaskObj, 3f, AnimationFallingSampleCompleted, FunnelsGlassObiCompleted, true));
        }
        else { // 검액 또는 공별시험용 검액
            SingleSceneObject<GLaboratoryToolInfo>.G.CombineLaboratoryToolInfo(m_FirstSelectObject, m_SelectFunnelsGlassBelowFlaskObj);
            SingleSceneObject<GLaboratoryToolInfo>.G.RemoveLaboratoryToolInfo(m_FirstSelectObject.name);
            SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
            SetObiInit(m_LastSelectObject);

            StartCoroutine(AnimationFallingSample(m_LastSelectObject, m_SelectFunnelsGlassBelowFlaskObj, 3f, AnimationFallingSampleCompleted, FunnelsGlassObiCompleted));
            // The empty beaker is sent home at the same time as the 3 s flow. Each of the two
            // completions updates the flask's falling count when it finishes.
            MoveEmptyBeakerToOriginalPosition(obj, m_OriginEmptyBeakerPosition, m_BeakertoFunnelGlassSpline, MoveEmptyBeakerToOriginalPositionCompleted);
        }
    }

    private void AnimationFallingSampleCompleted(GameObject obj)
    {
        if(m_Finishing) return;

        SetFlaskSampleFallingCount(m_SelectFunnelsGlassBelowFlaskObj);
        // The selection and the flask are released only when the first selected object's name
        // contains "B.". Otherwise they stay set for the following steps.
        if ((m_FirstSelectObject != null) && (m_FirstSelectObject.name.Contains("B."))) {
            m_SelectFunnelsGlassBelowFlaskObj = null;
            m_FirstSelectObject = null;
            m_LastSelectObject = null;
        }

        FallingSamplesState = false;
    }

    private void MoveEmptyBeakerToOriginalPositionCompleted(GameObject obj)
    {
        if(m_Finishing) return;

        ObjectMoving = false;
        SetFlaskSampleFallingCount(m_SelectFunnelsGlassBelowFlaskObj);
    }

    private void MoveDistallWaterToFunnelsGlassCompleted(GameObject obj)
    {
        if(m_Finishing) return;

        int index = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name);
        if (index >= 0) {
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name)] = string.Empty;
        }
        ObjectMoving = false;

        SetEnterObjectName(m_LastSelectObject, m_FirstSelectObject);
        m_FirstSelectObject = null;
        m_LastSelectObject = null;
    }

    private void MoveDistilledWaterBottleToOriginPositionCompleted(GameObject obj)
    {
        if(m_Finishing) return;

        // The flask reference is cleared before the bottle's table slot is recorded and the
        // entered object is reset.
        m_UseFlaskObj = null;
        MoveToMovePositionCompleted(obj);
        SetEnterObjectDefault();
        m_SelectFunnelsGlassBelowFlaskObj = null;
        m_FirstSelectObject = null;
        m_LastSelectObject = null;
    }

    private void MoveFlaskToTableCompleted(GameObject obj)
    {
    }

    private void MoveDistallWaterBottleToFlaskCompleted(GameObject obj)
    {
        if(m_Finishing) return;

        int index = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name);
        if (index >= 0) {
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name)] = string.Empty;
        }
        ObjectMoving = false;
        SetEnterObjectName(m_LastSelectObject, m_FirstSelectObject);
        m_FirstSelectObject = null;
        m_LastSelectObject = null;
    }

    private void DistilledWaterLiquidVolumeComplete(GameObject target, float addLevel)
    {
        if(m_Finishing) return;

        // Records addLevel of the entered object's first child solution on the flask in use, so
        // the tool list reflects the water just added.
        SolutionInfo solutionInfo = new SolutionInfo(GetEnterObjectFirstChildObjectName(), addLevel);
        SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(m_UseFlaskObj, solutionInfo);
        SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
    }

    private void DistilledWaterObiComplete(GameObject target)
    {
        m_DistilledWaterEmitterObj.SetActive(false);
    }

    private void SpoidObiComplete(GameObject target)
    {
        // Turns off the fluid emitter that belongs to the spoid that finished pouring. Unlisted
        // names leave all emitters on.
        switch (target.name) {
            case "HydrochoricAcid_Spoid" :
                m_HydrochoricAcidSpoidEmitterObj.SetActive(false);
                break;
            case "NitricAcid_Spoid" :
                m_NitricAcidSpoidEmitterObj.SetActive(false);
                break;
            case "DistilledWater_Spoid" :
                m_DistilledWaterSpoidEmitterObj.SetActive(false);
                break;
        }
    }

    private void FunnelsGlassObiCompleted(GameObject target)
    {
        // Turns off the emitter under the funnel whose flow finished. The mapping is one to one,
        // by funnel name.
        switch (target.name) {
            case "Funnels_Glass_1" :
                m_FunnelsGlass1EmitterObj.SetActive(false);
                break;
            case "Funnels_Glass_2" :
                m_FunnelsGlass2EmitterObj.SetActive(false);
                break;
            case "Funnels_Glass_3" :
                m_FunnelsGlass3EmitterObj.SetActive(false);
                break;
            case "Funnels_Glass_4" :
                m_FunnelsGlass4EmitterObj.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Lerps from the current rotation toward endPos with t = elapsed/1.5, so the object moves fast
    /// at first and then slows. On the last frame t is at least 1, and Quaternion.Lerp clamps it,
    /// so the object ends exactly at endPos.
    /// </summary>
    private IEnumerator RotateObj(GameObject obj, Vector3 endPos, Action<GameObject> callback = null)
    {
        float ElapsedTime = 0f;

        while(ElapsedTime <= 1.5f) {
            ElapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), (ElapsedTime / 1.5f));
            yield return null;
        }
        if (callback != null) callback(obj);
    }

    private IEnumerator RotateObj(Transform source, Vector3 endPos, Action<GameObject> callback = null, float delayTime = 0f)
    {
        float ElapsedTime = 0f;
        float clacTotalTime = 1.5f;

        if (delayTime != 0f)
            yield return new WaitForSeconds(delayTime);

        // The run time depends on the delay. With delay 0.9 the wait is 0.9 s and the rotation
        // runs 0.6 s. With delay 2 it runs 0.5 s. With no delay it runs the full 1.5 s.
        if (delayTime > 1.5f) {
            clacTotalTime = (delayTime - 1.5f);
        }
        else {
            clacTotalTime = (1.5f - delayTime);
        }

        while (ElapsedTime <= clacTotalTime) {
            ElapsedTime += Time.deltaTime;
            // t is still divided by 1.5 even when the run is shorter. For example, after a 0.9 s
            // delay t climbs only to about 0.4.
            source.rotation = Quaternion.Lerp(source.rotation, Quaternion.Euler(endPos), ElapsedTime / 1.5f);
            yield return null;
        }
        if (callback != null) callback(source.gameObject);
    }

    /// <summary>
    /// Like the first overload, except that the caller sets the duration. On the last frame t
    /// reaches 1 or more and is clamped, so the object ends at endPos.
    /// </summary>
    private IEnumerator RotateObj(GameObject obj, Vector3 endPos, float durationTime, Action<GameObject> callback)
    {
        float ElapsedTime = 0f;

        while(ElapsedTime <= durationTime) {
            ElapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), (ElapsedTime / durationTime));
            yield return null;
        }
        if (callback != null) callback(obj);
    }

    private IEnumerator CameraToMovePositionRotateObj(Transform source, Vector3 endPos, Action<GameObject> callback, float delayTime = 0f)
    {
        float ElapsedTime = 0f;

        if (delayTime != 0f)
            yield return new WaitForSeconds(delayTime);

        // The run time shrinks by the delay: a 0.5 s delay leaves a 1.0 s loop, and t is still
        // divided by 1.5.
        while (ElapsedTime <= (1.5f - delayTime)) {
            ElapsedTime += Time.deltaTime;
            source.localRotation = Quaternion.Lerp(source.rotation, Quaternion.Euler(endPos), (ElapsedTime / 1.5f));
            yield return null;
        }
        if (callback != null) callback(source.gameObject);
    }

    private IEnumerator MocroScaleDoorTransition(GameObject obj, bool openClose, float t, Action callback)
    {
        // A destroyed MonoBehaviour compares equal to null in Unity, so the door animation is
        // skipped for a destroyed component.
        if (this != null) {
            float i = 0f;
            // With t = 0.5 the rate is 2, so i gains 2 × deltaTime per frame and reaches 1 in
            // about 0.5 s.
            float rate = 1f / t;
            Quaternion fromAngle = obj.transform.rotation;
            // This overload opens the door to -90° on Y. The UnityEvent overload opens it to 60°.
            // Both close to 0°.
            Quaternion toAngle = Quaternion.Euler(openClose ? new Vector3(0, -90, 0) : new Vector3(0, 0, 0));

            // MicroScaleSound is called with false before the motion and with true after it.
            MicroScaleSound(false);
            while (i < 1f) {
                // While SlowDoorMotion is set the door turns at half speed, so a t of 0.5 s takes
                // 1 s. The loop stops once i reaches 1, so the last lerp may overshoot a little,
                // depending on frame time.
                i += (Time.deltaTime * (SlowDoorMotion ? 0.5f : 1f)) * rate;
                // The start angle was stored before the loop, so the lerp runs from a fixed start
                // rather than from the current angle. This makes the motion linear in i.
                obj.transform.rotation = Quaternion.Lerp(fromAngle, toAngle, i);
                yield return null;
            }

            MicroScaleSound(true);
            if (callback != null) callback();
        }
    }

    /// <summary>
    /// Same timing and sound calls as the Action overload, but it opens to 60° and finishes through
    /// a UnityEvent.
    /// </summary>
    private IEnumerator MocroScaleDoorTransition(GameObject obj, bool openClose, float t, UnityEvent callback)
    {
        if (this != null) {
            float i = 0f;
            float rate = 1f / t;
            Quaternion fromAngle = obj.transform.rotation;
            Quaternion toAngle = Quaternion.Euler(openClose ? new Vector3(0, 60, 0) : new Vector3(0, 0, 0));

            MicroScaleSound(false);
            while (i < 1f) {
                i += (Time.deltaTime * (SlowDoorMotion ? 0.5f : 1f)) * rate;
                obj.transform.rotation = Quaternion.Lerp(fromAngle, toAngle, i);
                yield return null;
            }

            MicroScaleSound(true);
            if (callback != null) {
                callback.Invoke();
                callback = null;
            }
        }
    }

    /// <summary>
    /// Waits the given seconds of scaled game time, then passes obj to the callback. A null
    /// callback makes the coroutine a plain delay.
    /// </summary>
    private IEnumerator ScheduleTimer(GameObject obj, float time, Action<GameObject> callback)
    {
        yield return new WaitForSeconds(time);

        if(callback != null) {
            callback(obj);
        }
    }

    private IEnumerator ScheduleTimer(GameObject obj, float time, Action callback)
    {
        yield return new WaitForSeconds(time);

        if(callback != null) {
            callback();
        }
    }

    private IEnumerator DoRotate(GameObject obj, Vector3 target, float elapse, Action<GameObject> callback)
    {
        float ElapsedTime = 0f;

        while(ElapsedTime <= elapse) {
            ElapsedTime += Time.deltaTime;
            // The flag is set on every frame while the switch turns. FumeHoodSwitchRotateCompleted
            // clears it after the callback.
            HoodSwitchRotateState = true;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(target), (ElapsedTime / elapse));
            yield return null;
        }
        if (callback != null) callback(obj);
    }

    /// <summary>
    /// Animates the spoid's LiquidVolume level, or turbulence2 when islevel is false. For example,
    /// start 0.6, end 0 and 2 s give 0.3 after 1 s. Mathf.Lerp clamps t, so the last frame sets
    /// exactly endValue. The callback runs first, then the optional obi callback.
    /// </summary>
    private IEnumerator AnimateSpoidLiquidVolume(GameObject obj, float startValue, float endValue, float totalTime, bool islevel, Action<GameObject> callback, Action<GameObject> obiCallback = null)
    {
        // Only the first LiquidVolume found in the children is animated. One must exist, or the
        // first write inside the loop fails.
        LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolume>();
        float elapsed = 0.0f;

        while (elapsed <= totalTime) {
            elapsed += Time.deltaTime;
            float lerpValue = Mathf.Lerp(startValue, endValue, (elapsed / totalTime));
            if(islevel) {
                liquidVolume.level = lerpValue;
            }
            else {
                liquidVolume.turbulence2 = lerpValue;
            }
            yield return null;
        }

        if (callback != null) {
            callback(obj);
        }

        if (obiCallback != null) {
            obiCallback(obj);
        }
    }

    private IEnumerator AnimateBeakerLiquidVolume(GameObject beakerObj, GameObject spoidObj, float startValue, float endValue, float totalTime, bool islevel, Action<GameObject> callback)
    {
        LiquidVolume liquidVolume = beakerObj.GetComponentInChildren<LiquidVolume>();
        float elapsed = 0.0f;

        while (elapsed <= totalTime) {
            elapsed += Time.deltaTime;
            float lerpValue = Mathf.Lerp(startValue, endValue, (elapsed / totalTime));
            if(islevel) {
                liquidVolume.level = lerpValue;
            }
            else {
                liquidVolume.turbulence2 = lerpValue;
            }

            // Each frame reports the beaker's current level against the spoid's name, so the check
            // sees the fill as it rises and not only the final value.
            if (spoidObj != null) CheckBeaerLiquidVolume(spoidObj.name, liquidVolume.level);
            yield return null;
        }

        if (callback != null) callback(beakerObj);

        // The hand-off runs only when a spoid poured. A plain beaker animation just calls the
        // callback.
        if (spoidObj != null) {
            MoveToComplete();
        }

        // For the two acid spoids, this hides the spoid's wiper position child and merges its
        // recorded contents into the beaker before removing the spoid's own entry. It resets that
        // spoid as the entered object unless it is the current one. m_CurrentEnterObject must not
        // be null here. Other spoid names skip this part, but ObjectMoving and the selection are
        // still cleared.
        void MoveToComplete() {
            switch (spoidObj.name) {
                case "HydrochoricAcid_Spoid" :
                    m_HydrochoricAcidObj.transform.Find("Wiper_Position").gameObject.SetActive(false);
                    SingleSceneObject<GLaboratoryToolInfo>.G.CombineLaboratoryToolInfo(beakerObj, spoidObj);
                    SingleSceneObject<GLaboratoryToolInfo>.G.RemoveLaboratoryToolInfo(spoidObj.name);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                    if (m_CurrentEnterObject.name != "HydrochoricAcid_Spoid") SetEnterObjectDefault(m_HydrochoricAcidObj);
                    break;
                case "NitricAcid_Spoid" :
                    m_NitricAcidObj.transform.Find("Wiper_Position").gameObject.SetActive(false);
                    SingleSceneObject<GLaboratoryToolInfo>.G.CombineLaboratoryToolInfo(beakerObj, spoidObj);
                    SingleSceneObject<GLaboratoryToolInfo>.G.RemoveLaboratoryToolInfo(spoidObj.name);
                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                    if (m_CurrentEnterObject.name != "NitricAcid_Spoid") SetEnterObjectDefault(m_NitricAcidObj);
                    break;
            }
            
            ObjectMoving = false;
            m_FirstSelectObject = null;
            m_LastSelectObject = null;
        }
    }

    /// <summary>
    /// Waits totalTime seconds, counted by frames, and then calls endCallback.
    /// </summary>
    private IEnumerator HeatUp(float totalTime, Action temperatureCallback, Action endCallback)
    {
        float elapsed = 0.0f;

        while (elapsed <= totalTime) {
            elapsed += Time.deltaTime;
            yield return null;
        }

        if (endCallback != null) {
            endCallback();
        }
    }

    /// <summary>
    /// Makes the scale display flicker between originValue and originValue + 0.0005, formatted to
    /// four decimals. For example, 0.1234 shows values from 0.1234 to 0.1239. The display then
    /// settles on the exact value before the callback runs.
    /// </summary>
    private IEnumerator RandomMicroScaleWeight(float originValue, float duration, Action callback)
    {
        float elapsedTime = 0.0f;
        float rangeValue = originValue + 0.0005f;
        float calcValue = 0.0f; 
        
        while (elapsedTime < duration) {
            // Elapsed time grows by twice deltaTime on each pass, and each pass also waits
            // MIN_LIQUIDVOLUME_TURBULENCE seconds.
            elapsedTime += (Time.deltaTime * 2);
            yield return new WaitForSeconds(MIN_LIQUIDVOLUME_TURBULENCE);
            calcValue = UnityEngine.Random.Range(originValue, rangeValue);
            m_MicroScaleWeightText.text = calcValue.ToString("N4");
            yield return null;
        }

        // The final text is always the unchanged original value, so the random values only ever
        // appear while the loop runs.
        m_MicroScaleWeightText.text = originValue.ToString("N4");
        if (callback != null) {
            callback();
        }
    }

    /// <summary>
    /// Poses both filter-paper Animation components on the clip "FilterPaperAnimation_1" and holds
    /// them frozen at 0.29 s for 1.25 s. Both then play at normal speed until the first component's
    /// clip time passes 3.0 s. The coroutine then stops both and calls the callback.
    /// </summary>
    private IEnumerator AnimationFilterPaper(Action callback = null)
    {
        float Threshold = 0.29f;
        AnimationState animState_1 = null;
        AnimationState animState_2 = null;

        animState_1 = m_FilterPaperAnimation_1["FilterPaperAnimation_1"];
        animState_1.enabled = true;
        animState_1.blendMode = AnimationBlendMode.Blend;
        animState_1.time = Threshold;
        // With a speed of 0, Play shows the frozen pose at the set time without advancing it.
        animState_1.speed = 0;
        m_FilterPaperAnimation_1.Play("FilterPaperAnimation_1");
        m_FilterPaperAnimation_2["FilterPaperAnimation_1"].enabled = true;
        m_FilterPaperAnimation_2["FilterPaperAnimation_1"].speed = 0;
        m_FilterPaperAnimation_2["FilterPaperAnimation_1"].time = Threshold;
        m_FilterPaperAnimation_2.Play("FilterPaperAnimation_1");

        yield return new WaitForSeconds(1.25f);
        animState_1.speed = 1;
        animState_2 = m_FilterPaperAnimation_2["FilterPaperAnimation_1"];
        animState_2.speed = 1;

        // Only the first component's clip time is checked. The second one was started at the same
        // time and speed, so it is stopped at the same moment.
        while (animState_1.time <= 3.0f) {
            yield return null;
        }

        m_FilterPaperAnimation_1.Stop();
        m_FilterPaperAnimation_2.Stop();
        
        if (callback != null) {
            callback();
        }
    }
}
