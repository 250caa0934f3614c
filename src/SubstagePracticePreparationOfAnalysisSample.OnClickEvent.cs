/*
 * Turns a click on a scene object into a lab action for the analysis-sample preparation stage.
 * First the toolbar's move-object mode can lift a flask or pipette toward the camera, or lay a
 * held pipette on a target. Then a two-click scheme runs: the first click stores and highlights a
 * source in m_FirstSelectObject and shows target focus markers; a second click on a compatible
 * target records m_LastSelectObject, sets the stage status and starts an animated move along a
 * spline with a completion callback. Pairings depend only on GameObject names, matched exactly on
 * the target and with Contains on the source. Clicking the selected object again cancels, and
 * ObjectMoving blocks selection while set.
 */
using System;
using Language.Lua;
using UnityEngine;
using UnityEngine.UI;
using LiquidVolumeFX;

public partial class SubstagePracticePreparationOfAnalysisSample
{
    /// <summary>
    /// Entry point for a click on obj, and the only method in this part of the class. Work happens
    /// in two passes. The toolbar switch may act and return. If it does not return, control falls
    /// through to the selection logic, even after a toolbar branch has already started a move or
    /// shown a warning. The method returns nothing. All results are side effects: fields such as
    /// m_FirstSelectObject, m_LastSelectObject, m_Sampletype, ObjectMoving and the stage status,
    /// plus calls into the camera director, the target-focus controller and the move helpers.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        // The toolbar's move-object button state chooses the first pass. HOLD_OBJECT lifts an
        // object toward the camera. LAY_READY places the held object on a clicked target.
        // HOLD_READY and any state without a case do nothing in this pass.
        switch (SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState())
        {
            // In HOLD_READY the first pass does nothing, so the click goes straight to the
            // ObjectMoving guard and the selection logic below.
            case ToolbarButtonState.HOLD_READY:
                break;
            // HOLD_OBJECT: only the two named flasks and Pipette5000 can be lifted. Every other
            // name gets a warning. None of these branches returns except the pipette-without-tip
            // case, so the selection switch still runs for the same click afterwards.
            case ToolbarButtonState.HOLD_OBJECT:
                {
                    switch (obj.name)
                    {
                        // Both flask names share one branch. The clicked object itself is the one
                        // sent toward the camera.
                        case "F.T1.1000_1":
                        case "F.H1.500_1":
                            // The held object's name is stored so that the LAY_READY pass can
                            // later compare it with the clicked target and look up the held object
                            // under the camera by this exact name.
                            m_HoldObjectName = obj.name;
                            // The camera director is locked before the lift starts. This method
                            // never unlocks it, so the unlock has to happen somewhere else, such
                            // as the completion callback.
                            SingleSceneObject<GCameraDirector>.G.Lock();

                            // At most one powder object is made kinematic. The checks run in a
                            // fixed order: potassium, metavanadate, molybdate, then monoammonium.
                            // Only the first one that is non-null and active in its own right is
                            // changed. For example, if both the molybdate and monoammonium powders
                            // are active, only molybdate is set, because the else-if chain stops
                            // at the first match.
                            if (m_PowderParticle != null && m_PowderParticle.activeSelf)
                                PowderSetKinematic(m_PowderParticle, true);
                            else if (m_PowderParticleMetaVanadate != null && m_PowderParticleMetaVanadate.activeSelf)
                                PowderSetKinematic(m_PowderParticleMetaVanadate, true);
                            else if (m_PowderParticleMolybdate != null && m_PowderParticleMolybdate.activeSelf)
                                PowderSetKinematic(m_PowderParticleMolybdate, true);
                            else if (m_PowderParticleMonoAmmonium != null && m_PowderParticleMonoAmmonium.activeSelf)
                                PowderSetKinematic(m_PowderParticleMonoAmmonium, true);

                            // The flask moves along m_ObjectToCameraSpline, and
                            // MoveObjectToCameraCompleted is passed as its callback. The same
                            // spline and callback are used again below for the pipette lift and
                            // for laying a held pipette down.
                            MoveObjectToMainCamera(obj, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
                            break;
                        // Pipette5000 can only be lifted while a tip is mounted. Without a tip,
                        // the method shows a warning and returns before anything else, including
                        // the selection pass.
                        case "Pipette5000":
                            // The tip is checked on the m_Pipet5000Obj field, not on obj. The two
                            // are expected to be the same pipette, since this case only matches
                            // the name Pipette5000.
                            if (IsMountPipetTip(m_Pipet5000Obj) == false)
                            {
                                ShowWarningMessageBox("팁이 장착되어 있지 않습니다.");
                                return;
                            }

                            // From here on, the pipette is handled the same way as the flask
                            // branch: its name is recorded, the camera is locked, at most one
                            // active powder is made kinematic, and the move goes along the same
                            // spline and callback.
                            m_HoldObjectName = obj.name;
                            SingleSceneObject<GCameraDirector>.G.Lock();

                            if (m_PowderParticle != null && m_PowderParticle.activeSelf)
                                PowderSetKinematic(m_PowderParticle, true);
                            else if (m_PowderParticleMetaVanadate != null && m_PowderParticleMetaVanadate.activeSelf)
                                PowderSetKinematic(m_PowderParticleMetaVanadate, true);
                            else if (m_PowderParticleMolybdate != null && m_PowderParticleMolybdate.activeSelf)
                                PowderSetKinematic(m_PowderParticleMolybdate, true);
                            else if (m_PowderParticleMonoAmmonium != null && m_PowderParticleMonoAmmonium.activeSelf)
                                PowderSetKinematic(m_PowderParticleMonoAmmonium, true);

                            MoveObjectToMainCamera(obj, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
                            break;
                        // Any other object shows a "cannot be moved" warning. Because the branch
                        // only breaks, the click still reaches the ObjectMoving guard and can
                        // select or target that object in the second pass.
                        default:
                            ShowWarningMessageBox("이동할 수 없는 기구 입니다.");
                            break;
                    }
                }
                // Leaving HOLD_OBJECT here means a successful lift does not end the click. The
                // selection logic below also sees obj.
                break;
            // LAY_READY: only the two flasks, the H2 beaker and the waste basket are recognised as
            // drop targets. Other names have no case, so they pass straight through to the
            // selection logic.
            case ToolbarButtonState.LAY_READY:
                {
                    switch (obj.name)
                    {
                        // Four target names share one branch. Which action applies depends on the
                        // held object's name, not on which of these four was clicked.
                        case "F.T1.1000_1":
                        case "F.H1.500_1":
                        case "B.H2.500_1":
                        case "WasteBasket":
                            // When the clicked target is the held object itself, the branch breaks
                            // and the click continues to the selection logic. Any different target
                            // is handled here and always ends with a return.
                            if (m_HoldObjectName != obj.name)
                            {
                                // A held pipette laid on the H2 500 beaker is moved to that
                                // beaker. The name tests use Contains, so any held name that
                                // includes "Pipette" qualifies, such as Pipette5000 or Pipette100.
                                if (m_HoldObjectName.Contains("Pipette") && obj.name.Contains("B.H2.500_1"))
                                {
                                    // The target markers are hidden, and m_MoveObjectPositionName
                                    // is reset to the empty string, before the held object is
                                    // moved. This clears the pending drop position for this lay
                                    // action.
                                    SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                                    m_MoveObjectPositionName = string.Empty;
                                    // The held object is looked up by its stored name under the
                                    // first child of the camera director's target camera. With a
                                    // plain name and no path, Transform.Find only searches that
                                    // child's direct children.
                                    Transform child = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).Find(m_HoldObjectName);
                                    // If no child with the held name is found, nothing moves and
                                    // the camera is not locked again. The branch still returns, so
                                    // the click is used up without any effect.
                                    if (child != null)
                                    {
                                        SingleSceneObject<GCameraDirector>.G.Lock();
                                        // The held object is moved from the camera to the clicked
                                        // target. MoveObjectToCameraCompleted is reused as the
                                        // completion callback.
                                        MoveObjectToSelectPosition(child.gameObject, obj, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
                                    }
                                    
                                    // The return keeps a completed lay action from also running
                                    // the selection pass on the same click.
                                    return;
                                }
                                else if (m_HoldObjectName.Contains("Pipette") && obj.name.Contains("WasteBasket"))
                                {
                                    // For the waste basket, the Pipette5000 ejector button
                                    // controller is enabled before the move starts. The ejector
                                    // object used is always m_Pipet5000Ejector, whichever pipette
                                    // name is being held.
                                    EnablePipetTipEjectorButtonController(m_Pipet5000EjectorObj, true);
                                    SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                                    m_MoveObjectPositionName = string.Empty;
                                    Transform child = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).Find(m_HoldObjectName);
                                    if (child != null)
                                    {
                                        SingleSceneObject<GCameraDirector>.G.Lock();
                                        MoveObjectToSelectPosition(child.gameObject, obj, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
                                    }

                                    return;
                                }
                                else
                                {
                                    // Any other combination of held object and recognised target
                                    // shows a "cannot be moved" warning and returns. For example,
                                    // holding a flask and clicking the waste basket ends here.
                                    ShowWarningMessageBox("이동할 수 없는 기구 입니다.");
                                    return;
                                }
                            }
                            else
                                break;
                    }
                }
                break;
        }

        // While ObjectMoving is set, the selection pass ignores clicks. This method sets the flag
        // only in some move branches: tip boxes, pipette-to-flask, and several flask and cylinder
        // pours. It never clears the flag, so other code has to reset it.
        if (ObjectMoving)
            return;

        if (m_FirstSelectObject == obj) // 같은 객체가 선택될 경우
        {
            // This cancels the pending selection. It removes the highlight, hides all target
            // markers, clears the origin name, drops the selection, and hides the weight panel if
            // it is open. No move takes place.
            HighlightObj(m_FirstSelectObject, false);
            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
            SetOriginObjectName(null);
            m_FirstSelectObject = null;
            if (m_WeightPanel.activeSelf)
                m_WeightPanel.SetActive(false);
        }
        else
        {
            // Second pass. The clicked object's exact name picks the case. Inside most cases, the
            // current m_FirstSelectObject decides whether obj starts a new selection (when nothing
            // is selected) or acts as a target for the selected source.
            switch (obj.name)
            {
                // These two spoids and the Spoid object can never start a selection. With nothing
                // selected they show an "unusable tool" warning. With a selection active, the
                // click does nothing and the selection stays.
                case "P.T1.1":
                case "P.T1.2":
                case "Spoid":
                    if (m_FirstSelectObject == null)
                    {
                        ShowWarningMessageBox("사용할 수 없는 도구 입니다.");
                        return;
                    }
                    break;
                // The scale power toggle does not depend on any selection. It plays the click
                // sound, flips MicroScalePowerState, and passes the new value to OnOffMicroScale.
                case "MicroScalePowerButton":
                    m_PowerButton_AudioSource.Play();
                    MicroScalePowerState = !(MicroScalePowerState);
                    OnOffMicroScale(MicroScalePowerState);
                    break;
                // Zeroing only works while the scale is powered. When it is off, the click is
                // silent and changes nothing.
                case "ZeroButton":
                    if (MicroScalePowerState)
                    {
                        m_ZeroButton_AudioSource.Play();
                        // MicroScaleZeroState is flipped on each press rather than set to true, so
                        // two presses in a row leave it back at its earlier value.
                        MicroScaleZeroState = !MicroScaleZeroState;
                        // The display is set to ZERO_MICROSCALE_VALUE. The dish branch below
                        // refuses to take powder unless m_Scale_Text.text equals this same
                        // constant, so this press is what allows weighing.
                        SetMicroScaleText(ZERO_MICROSCALE_VALUE);
                    }
                    break;
                // The hot plate power toggles on each click regardless of selection, and the new
                // state is passed to OnOffHotPlate.
                case "HotPlate_PowerButton":
                    HotplatePowerState = !HotplatePowerState;
                    OnOffHotPlate(HotplatePowerState);
                    break;
                // Pipette5000 can be selected but never acts as a target here. If another object
                // is already selected, the click shows a "not a valid position" warning and the
                // selection stays.
                case "Pipette5000":
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject == obj)
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            HighlightObj(m_FirstSelectObject, false);
                            m_FirstSelectObject = null;
                        }
                        else
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                    }
                    else
                    {
                        // Selecting the pipette only highlights it. Unlike most sources, it does
                        // not show any target focus markers.
                        m_FirstSelectObject = obj;
                        HighlightObj(obj, true);
                    }
                    break;
                // The green-blue tip box accepts only Pipette5000. Pipette1000 and Pipette100 get
                // a "tip cannot be mounted" warning, any other selection gets a "cannot move to
                // tip box" warning, and with nothing selected the click returns silently.
                case "Pipette GreenBlue Tips Box":
                    if (m_FirstSelectObject != null)
                    {
                        switch (m_FirstSelectObject.name)
                        {
                            case "Pipette5000":
                                {
                                    // A pipette that already has a tip is turned away with a
                                    // warning. This keeps a second tip from being mounted.
                                    if (IsMountPipetTip(m_FirstSelectObject))
                                    {
                                        ShowWarningMessageBox("팁이 장착되어 있습니다.");
                                        return;
                                    }

                                    // The box becomes the last selection, and ObjectMoving is set
                                    // before the animation. This blocks further selection clicks
                                    // until the flag is cleared elsewhere.
                                    m_LastSelectObject = obj;
                                    ObjectMoving = true;
                                    // The pipette travels along m_SpoidSpline to
                                    // m_PipetTipGreenBlueContainerObj, and MovePipetToBoxCompleted
                                    // is its callback. In parallel, a coroutine rotates it toward
                                    // m_PipetStandRotate. The selection and highlight are not
                                    // cleared in this branch.
                                    MoveToPipetTipBox(m_FirstSelectObject, m_PipetTipGreenBlueContainerObj, m_SpoidSpline, MovePipetToBoxCompleted);
                                    StartCoroutine(RotateObj(m_FirstSelectObject, m_PipetStandRotate));
                                }
                                break;
                            // Pipettes of the other two sizes are rejected for this box, which
                            // keeps each tip colour paired with one pipette size.
                            case "Pipette1000":
                            case "Pipette100":
                                ShowWarningMessageBox("장착 할수없는 팁입니다.");
                                return;
                            default:
                                ShowWarningMessageBox("마이크로 피펫 팁 박스로 이동할 수 없습니다.");
                                return;
                        }
                    }
                    else
                        return;
                    // Reached only after a successful green-blue mount. The other paths in this
                    // case have already returned.
                    break;
                // The blue tip box follows the same rules as the green-blue box, but its matching
                // pipette is Pipette1000 and the tips come from m_PipetTipBlueContainerObj.
                case "Pipette Blue Tips Box":
                    if (m_FirstSelectObject != null)
                    {
                        switch (m_FirstSelectObject.name)
                        {
                            case "Pipette1000":
                                {
                                    if (IsMountPipetTip(m_FirstSelectObject))
                                    {
                                        ShowWarningMessageBox("팁이 장착되어 있습니다.");
                                        return;
                                    }

                                    m_LastSelectObject = obj;
                                    ObjectMoving = true;
                                    MoveToPipetTipBox(m_FirstSelectObject, m_PipetTipBlueContainerObj, m_SpoidSpline, MovePipetToBoxCompleted);
                                    StartCoroutine(RotateObj(m_FirstSelectObject, m_PipetStandRotate));
                                }
                                break;
                            case "Pipette5000":
                            case "Pipette100":
                                ShowWarningMessageBox("장착 할수없는 팁입니다.");
                                return;
                            default:
                                ShowWarningMessageBox("마이크로 피펫 팁 박스로 이동할 수 없습니다.");
                                return;
                        }
                    }
                    else
                        return;
                    break;
                // The yellow tip box pairs only with Pipette100 and uses
                // m_PipetTipYellowContainerObj. The already-mounted check, ObjectMoving, spline,
                // callback and rotation are the same as for the other boxes.
                case "Pipette Yellow Tips Box":
                    if (m_FirstSelectObject != null)
                    {
                        switch (m_FirstSelectObject.name)
                        {
                            case "Pipette100":
                                {
                                    if (IsMountPipetTip(m_FirstSelectObject))
                                    {
                                        ShowWarningMessageBox("팁이 장착되어 있습니다.");
                                        return;
                                    }

                                    m_LastSelectObject = obj;
                                    ObjectMoving = true;
                                    MoveToPipetTipBox(m_FirstSelectObject, m_PipetTipYellowContainerObj, m_SpoidSpline, MovePipetToBoxCompleted);
                                    StartCoroutine(RotateObj(m_FirstSelectObject, m_PipetStandRotate));
                                }
                                break;
                            case "Pipette5000":
                            case "Pipette1000":
                                ShowWarningMessageBox("장착 할수없는 팁입니다.");
                                return;
                            default:
                                ShowWarningMessageBox("마이크로 피펫 팁 박스로 이동할 수 없습니다.");
                                return;
                        }
                    }
                    else
                        return;
                    break;
                // The waste basket only receives a selected pipette that has a tip. Non-pipettes
                // get a warning, and with no selection the click returns silently.
                case "WasteBasket":
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject.name.Contains("Pipette"))
                        {
                            // Here the tip check uses the selected pipette itself, unlike the hold
                            // and F.H2 paths, which check m_Pipet5000Obj.
                            if (IsMountPipetTip(m_FirstSelectObject) == false)
                            {
                                ShowWarningMessageBox("팁이 장착되어 있지 않아 폐기물 바구니로 이동할 수 없습니다.");
                                return;
                            }
                            m_LastSelectObject = obj;
                            // The pipette moves along m_SpoidSpline with MoveToCompleted as its
                            // callback, its highlight is removed, and the Pipette5000 ejector
                            // button is enabled. ObjectMoving is not set on this path, and
                            // m_FirstSelectObject stays assigned.
                            MovePipetToWasteBasket(m_FirstSelectObject, obj, m_SpoidSpline, MoveToCompleted);
                            HighlightObj(m_FirstSelectObject, false);
                            EnablePipetTipEjectorButtonController(m_Pipet5000EjectorObj, true);

                        }
                        else
                        {
                            ShowWarningMessageBox("폐기물 바구니로 이동할 수 없습니다.");
                            return;
                        }
                    }
                    else
                        return;
                    break;

                // The three fume hood door names all go to OpenCloseFumeHoodDoor with the clicked
                // door, whatever the selection state.
                case "FumeHood1_Door":
                case "FumeHood2_Door":
                case "FumeHood3_Door":
                    OpenCloseFumeHoodDoor(obj);
                    break;
                // The opener only works while m_CurrentDistilledWaterInObj is set. When it is
                // null, the click is ignored.
                case "Distilled_Water_Opener":
                    if (m_CurrentDistilledWaterInObj == null)
                        return;
                    // The stage status is set to OPEN_DISTILLEDWATEROPENER on every click,
                    // including the click that closes the opener again. Only
                    // DistilledWaterOpenerState alternates.
                    SetStageStatus(PreparationOfAnalysisSample.OPEN_DISTILLEDWATEROPENER);
                    DistilledWaterOpenerState = !DistilledWaterOpenerState;
                    OpenDistilledWaterOpener(obj, DistilledWaterOpenerState);
                    break;
                // The potassium bottle works two ways. It can be selected on its own, or it can be
                // the target for a selected spoon, which scoops from it. Sources whose name lacks
                // "Spoon" get a "not a valid position" warning.
                case "Potassium":
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject.name.Contains("Spoon"))
                        {
                            // GetCapState returning true means the bottle is open. A false result
                            // shows the "cap is closed" warning and returns before any state
                            // changes.
                            if (GetCapState(obj) == true)
                            {
                                // SPOON_ON_SAMPLE is the state that the Spoon and dish cases check
                                // later. It makes a later spoon click pre-fill the weight field,
                                // and it makes the dish parse that weight.
                                SetStageStatus(PreparationOfAnalysisSample.SPOON_ON_SAMPLE);

                                // m_Sampletype chooses two things later: which weight constant
                                // fills the input field when the spoon is clicked, and which
                                // powder prefab is spawned on the spoon when it reaches the dish.
                                m_Sampletype = SampleType.POTASSIUM;
                                m_LastSelectObject = obj;
                                // The spoon's wiper control is hidden before the spoon moves to
                                // the bottle.
                                ShowHideWiperControl(m_FirstSelectObject, false);
                                // CompletedSpoonAction is handed to both the spline move and the
                                // rotation coroutine, so it can be called once by each. The
                                // rotation aims the spoon at (-65, -90, 180).
                                MoveSpoonToTargetObject(m_FirstSelectObject, m_SpoonSpline, obj, CompletedSpoonAction);
                                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-65f, -90f, 180f), false, CompletedSpoonAction));
                            }
                            else
                            {
                                ShowWarningMessageBox("시약통의 마개가 닫혀 있습니다. 시약통의 마개를 열고 다시 이동시키세요.");
                                return;
                            }
                            // The markers and highlight are cleared only after the move has
                            // started. The spoon stays in m_FirstSelectObject, so the next target
                            // click, such as a dish, still treats it as the source.
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            HighlightObj(m_FirstSelectObject, false);
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                    }
                    else
                    {
                        // With nothing selected, the bottle becomes the source. The origin name is
                        // recorded and the Table markers are shown, whatever the bottle's parent
                        // is.
                        m_FirstSelectObject = obj;
                        SetOriginObjectName(m_FirstSelectObject);
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;
                // Same flow as the potassium bottle: the spoon must be selected and the bottle
                // open. The only difference is that m_Sampletype becomes METAVANADATE, which later
                // selects the metavanadate weight and powder prefab.
                case "MetaVanadate":
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject.name.Contains("Spoon"))
                        {
                            if (GetCapState(obj) == true)
                            {
                                SetStageStatus(PreparationOfAnalysisSample.SPOON_ON_SAMPLE);

                                m_Sampletype = SampleType.METAVANADATE;
                                m_LastSelectObject = obj;
                                ShowHideWiperControl(m_FirstSelectObject, false);
                                MoveSpoonToTargetObject(m_FirstSelectObject, m_SpoonSpline, obj, CompletedSpoonAction);
                                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-65f, -90f, 180f), false, CompletedSpoonAction));
                            }
                            else
                            {
                                ShowWarningMessageBox("시약통의 마개가 닫혀 있습니다. 시약통의 마개를 열고 다시 이동시키세요.");
                                return;
                            }
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            HighlightObj(m_FirstSelectObject, false);
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SetOriginObjectName(m_FirstSelectObject);
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;
                // Same flow as the potassium bottle, with m_Sampletype set to MOLYBDATE. On the
                // dish this produces the molybdate powder at full 1.0 scale.
                case "Molybdate":
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject.name.Contains("Spoon"))
                        {
                            if (GetCapState(obj) == true)
                            {
                                SetStageStatus(PreparationOfAnalysisSample.SPOON_ON_SAMPLE);

                                m_Sampletype = SampleType.MOLYBDATE;
                                m_LastSelectObject = obj;
                                ShowHideWiperControl(m_FirstSelectObject, false);
                                MoveSpoonToTargetObject(m_FirstSelectObject, m_SpoonSpline, obj, CompletedSpoonAction);
                                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-65f, -90f, 180f), false, CompletedSpoonAction));
                            }
                            else
                            {
                                ShowWarningMessageBox("시약통의 마개가 닫혀 있습니다. 시약통의 마개를 열고 다시 이동시키세요.");
                                return;
                            }
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            HighlightObj(m_FirstSelectObject, false);
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SetOriginObjectName(m_FirstSelectObject);
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;
                // Same flow as the potassium bottle, with m_Sampletype set to MONOAMMONIUM. On the
                // dish this produces the monoammonium powder at 0.5 scale.
                case "MonoAmmonium Phosphate":
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject.name.Contains("Spoon"))
                        {
                            if (GetCapState(obj) == true)
                            {
                                SetStageStatus(PreparationOfAnalysisSample.SPOON_ON_SAMPLE);

                                m_Sampletype = SampleType.MONOAMMONIUM;
                                m_LastSelectObject = obj;
                                ShowHideWiperControl(m_FirstSelectObject, false);
                                MoveSpoonToTargetObject(m_FirstSelectObject, m_SpoonSpline, obj, CompletedSpoonAction);
                                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-65f, -90f, 180f), false, CompletedSpoonAction));
                            }
                            else
                            {
                                ShowWarningMessageBox("시약통의 마개가 닫혀 있습니다. 시약통의 마개를 열고 다시 이동시키세요.");
                                return;
                            }
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            HighlightObj(m_FirstSelectObject, false);
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SetOriginObjectName(m_FirstSelectObject);
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;
                // Three nitric acid bottle names share this case. The source must have "P." in its
                // name, and the bottle must be open. Unlike the powder bottles, a bottle selected
                // on its own must also be open.
                case "NitricAcid":
                case "NitricAcid.H1":
                case "NitricAcid.H2":
                    if (m_FirstSelectObject != null)
                    {
                        // "P." is a loose test. It matches names such as P.T1.1 or P.H2.x, but a
                        // selected Spoon or pipette fails it and gets a warning.
                        if (m_FirstSelectObject.name.Contains("P."))
                        {
                            if (GetCapState(obj) == true)
                            {
                                // The markers and highlight are cleared, the sample type is set
                                // and m_LastSelectObject is recorded before the P.H2 check. A "P."
                                // source without "P.H2." therefore only clears the selection
                                // visuals and moves nothing.
                                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                                HighlightObj(m_FirstSelectObject, false);

                                m_Sampletype = SampleType.NITRICACID;
                                m_LastSelectObject = obj;

                                // Only sources whose name includes "P.H2." actually travel to the
                                // bottle, along m_SpoidSpline with CompletedSpoidAction.
                                if (m_FirstSelectObject.name.Contains("P.H2."))
                                {
                                    // The bottle must have a direct child named Position_Spoid.
                                    // Otherwise the click shows the position warning and returns,
                                    // after the highlight has already been removed.
                                    if (obj.transform.Find("Position_Spoid").gameObject)
                                    {
                                        m_LastSelectObject = obj;
                                        SetOriginObjectName(m_FirstSelectObject);
                                        MoveSpoidToTargetObject(m_FirstSelectObject, m_SpoidSpline, m_LastSelectObject, CompletedSpoidAction);

                                        // This RotateObj overload takes the target object and a
                                        // flag. It is called directly, not through StartCoroutine
                                        // as the spoon rotations are.
                                        RotateObj(m_FirstSelectObject, obj, true);
                                    }
                                    else
                                    {
                                        ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                ShowWarningMessageBox("시약통의 마개가 닫혀 있습니다. 시약통의 마개를 열고 다시 이동시키세요.");
                                return;
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                    }
                    else
                    {
                        // With nothing selected, a closed nitric acid bottle cannot be picked up.
                        // An open one becomes both the first and the last selection, and the
                        // sample type is set to NITRICACID right away.
                        if(GetCapState(obj)==true)
                        {
                            m_Sampletype = SampleType.NITRICACID;
                            m_LastSelectObject = obj;

                            m_FirstSelectObject = obj;
                            
                            SetOriginObjectName(m_FirstSelectObject);

                            // The marker set is chosen by the parent's name. The tests run in
                            // order and stop at the first match: UVVIS, then Hood1, then Hood2,
                            // otherwise Table. For example, a parent named "Hood2_Shelf" shows the
                            // Hood2 markers. The Contains checks are case-sensitive.
                            if (obj.transform.parent.gameObject.name.Contains("UVVIS"))
                                SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                            else if (obj.transform.parent.gameObject.name.Contains("Hood1"))
                                SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood1");
                            else if (obj.transform.parent.gameObject.name.Contains("Hood2"))
                                SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood2");
                            else
                                SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");

                            HighlightObj(obj, true);
                        }
                        else
                        {

                            ShowWarningMessageBox("시약통의 마개가 닫혀 있습니다. 시약통의 마개를 열고 다시 이동시키세요.");
                            return;
                        }
                    }
                    break;
                // Both hydrochloric acid bottle names use the nitric acid rules: a "P." source, an
                // open cap, P.H2 sources only for the actual move, and parent-based markers when
                // nothing is selected. m_Sampletype becomes HYDROCHORICACID.
                case "HydrochoricAcid":
                case "HydrochoricAcid.H2":
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject.name.Contains("P."))
                        {
                            if (GetCapState(obj) == true)
                            {
                                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                                HighlightObj(m_FirstSelectObject, false);

                                m_Sampletype = SampleType.HYDROCHORICACID;
                                m_LastSelectObject = obj;

                                // As with nitric acid, other "P." sources only get their markers
                                // and highlight cleared. Only a "P.H2." spoid moves to the
                                // Position_Spoid child.
                                if (m_FirstSelectObject.name.Contains("P.H2."))
                                {
                                    if (obj.transform.Find("Position_Spoid").gameObject)
                                    {
                                        m_LastSelectObject = obj;
                                        SetOriginObjectName(m_FirstSelectObject);
                                        MoveSpoidToTargetObject(m_FirstSelectObject, m_SpoidSpline, m_LastSelectObject, CompletedSpoidAction);

                                        RotateObj(m_FirstSelectObject, obj, true);
                                    }
                                    else
                                    {
                                        ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                ShowWarningMessageBox("시약통의 마개가 닫혀 있습니다. 시약통의 마개를 열고 다시 이동시키세요.");
                                return;
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                    }
                    else
                    {
                        // Selecting a closed hydrochloric acid bottle is refused. An open one
                        // becomes the source and also m_LastSelectObject, with markers chosen by
                        // parent name.
                        if (GetCapState(obj) == true)
                        {
                            m_Sampletype = SampleType.HYDROCHORICACID;
                            m_LastSelectObject = obj;

                            m_FirstSelectObject = obj;

                            SetOriginObjectName(m_FirstSelectObject);

                            if (obj.transform.parent.gameObject.name.Contains("UVVIS"))
                                SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                            else if (obj.transform.parent.gameObject.name.Contains("Hood1"))
                                SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood1");
                            else if (obj.transform.parent.gameObject.name.Contains("Hood2"))
                                SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood2");
                            else
                                SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");

                            HighlightObj(obj, true);
                        }
                        else
                        {

                            ShowWarningMessageBox("시약통의 마개가 닫혀 있습니다. 시약통의 마개를 열고 다시 이동시키세요.");
                            return;
                        }
                    }
                    break;
                // The three weighing dishes receive powder from a selected spoon. Any other
                // source, such as a flask, gets the position warning. With nothing selected, a
                // dish becomes the source, and later flask and beaker cases match it by "D.T1.".
                case "D.T1.1":
                case "D.T1.2":
                case "D.T1.3":
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject.name.Contains("Spoon"))
                        {
                            // The dish is accepted only while ObjectLocationControl reports
                            // position index 48 for its name. Any other index, including a
                            // negative one for an unregistered name, gives the position warning.
                            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name) == 48)
                            {
                                // Two guards run in order. The spoon must be carrying sample
                                // (SpoonOnSample), and then the scale display must read exactly
                                // ZERO_MICROSCALE_VALUE. This comparison is an ordinary string
                                // equality, so the Zero button text must match exactly.
                                if (SpoonOnSample == false)
                                {
                                    ShowWarningMessageBox("스푼이 비어있어 이동할 수 없습니다. 다시 이동시키세요.");
                                    return;
                                }
                                else if (m_Scale_Text.text != ZERO_MICROSCALE_VALUE)
                                {
                                    ShowWarningMessageBox("저울의 0점이 맞지 않습니다.");
                                    return;
                                }
                                // Once both guards pass, the markers and highlight are cleared
                                // before any state changes for the transfer.
                                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                                HighlightObj(m_FirstSelectObject, false);

                                m_LastSelectObject = obj;

                                // The weight is read only when the stage is SPOON_ON_SAMPLE or
                                // MOVE_DISH_TO_MICROSCALE. In any other state, m_WeightSample
                                // keeps its earlier value, and the panel and collider stay as they
                                // are.
                                if (m_State == PreparationOfAnalysisSample.SPOON_ON_SAMPLE || m_State == PreparationOfAnalysisSample.MOVE_DISH_TO_MICROSCALE)
                                {
                                    // float.Parse uses the current culture and throws
                                    // FormatException on text that is not a number. For example,
                                    // clicking Spoon with m_Sampletype MOLYBDATE fills the field
                                    // with MOLYBDATE_MICROSCALE_VALUE, and if the user leaves it
                                    // alone, that text is what gets parsed here into
                                    // m_WeightSample.
                                    m_WeightSample = float.Parse(m_WeightValueInputField.text);
                                    m_WeightPanel.SetActive(false);
                                    // The dish's BoxCollider is switched off, so the dish stops
                                    // receiving raycast clicks while the transfer is running.
                                    obj.GetComponent<BoxCollider>().enabled = false;
                                }
                                // A powder prefab is spawned on the spoon according to the sample
                                // type chosen at the bottle. Types without a case here, such as
                                // NITRICACID or HYDROCHORICACID set by the acid branches, spawn no
                                // powder.
                                switch (m_Sampletype)
                                {
                                    case SampleType.POTASSIUM:
                                        {
                                            // Resources.Load looks up the path under a Resources
                                            // folder. The result is cast with as, so an asset that
                                            // is not a GameObject becomes null.
                                            var prefab = Resources.Load("Prefabs/Powder_Potassium") as GameObject;
                                            m_PowderParticle = Instantiate(prefab);
                                            // Assigning transform.parent keeps the world position
                                            // at first. The localPosition set after it then places
                                            // the powder at the fixed spoon offset (0.001, 0.0862,
                                            // -0.0008).
                                            m_PowderParticle.transform.parent = m_Spoon.transform;
                                            // Potassium powder is drawn at 0.8 of the spoon's
                                            // local scale. The other samples use 0.7, 1.0 and 0.5,
                                            // while all four share the same local offset.
                                            m_PowderParticle.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                                            m_PowderParticle.transform.localPosition = new Vector3(0.001f, 0.0862f, -0.0008f);
                                            break;
                                        }
                                    case SampleType.METAVANADATE:
                                        {
                                            var prefab = Resources.Load("Prefabs/Powder_Metavanadate") as GameObject;
                                            // The metavanadate instance goes into its own field.
                                            // The hold pass's kinematic chain checks that field
                                            // second.
                                            m_PowderParticleMetaVanadate = Instantiate(prefab);
                                            m_PowderParticleMetaVanadate.transform.parent = m_Spoon.transform;
                                            m_PowderParticleMetaVanadate.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                                            m_PowderParticleMetaVanadate.transform.localPosition = new Vector3(0.001f, 0.0862f, -0.0008f);
                                            break;
                                        }
                                    case SampleType.MOLYBDATE:
                                        {
                                            var prefab = Resources.Load("Prefabs/Powder_Molybdate") as GameObject;
                                            // The molybdate instance keeps the prefab's size at
                                            // 1.0 and uses the same offset as the other powders.
                                            m_PowderParticleMolybdate = Instantiate(prefab);
                                            m_PowderParticleMolybdate.transform.parent = m_Spoon.transform;
                                            m_PowderParticleMolybdate.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                                            m_PowderParticleMolybdate.transform.localPosition = new Vector3(0.001f, 0.0862f, -0.0008f);
                                            break;
                                        }
                                    case SampleType.MONOAMMONIUM:
                                        {
                                            var prefab = Resources.Load("Prefabs/Powder_Monoammonium") as GameObject;
                                            // The monoammonium instance is the smallest at 0.5,
                                            // and it is the last field the hold pass's kinematic
                                            // chain checks.
                                            m_PowderParticleMonoAmmonium = Instantiate(prefab);
                                            m_PowderParticleMonoAmmonium.transform.parent = m_Spoon.transform;
                                            m_PowderParticleMonoAmmonium.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                                            m_PowderParticleMonoAmmonium.transform.localPosition = new Vector3(0.001f, 0.0862f, -0.0008f);
                                            break;
                                        }
                                }

                                // SPOON_ON_DISH is set before the move. In this state, clicks on
                                // the Spoon are ignored by the Spoon case below.
                                SetStageStatus(PreparationOfAnalysisSample.SPOON_ON_DISH);
                                MoveSpoonToTargetObject(m_FirstSelectObject, m_SpoonSpline, obj, CompletedSpoonAction);
                                // The spoon turns to (-90, -90, 180), which is 25 degrees further
                                // about x than the (-65, -90, 180) used at the bottle (-90 minus
                                // -65 is -25). CompletedSpoonAction is again passed to both the
                                // move and the rotation.
                                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-90f, -90f, 180f), false, CompletedSpoonAction));
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                    }
                    else
                    {
                        // Selecting a dish on its own records its origin name and shows the Table
                        // markers.
                        m_FirstSelectObject = obj;
                        SetOriginObjectName(m_FirstSelectObject);
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }

                    break;
                // A Spoon click is routed by the stage state instead of by the current selection.
                // This makes the spoon the source and, in the weighing states, prepares the weight
                // panel.
                case "Spoon":
                    switch (m_State)
                    {
                        // In the two weighing states the weight panel matches SpoonOnSample. It is
                        // shown when the spoon carries sample and hidden when it is empty.
                        case PreparationOfAnalysisSample.MOVE_DISH_TO_MICROSCALE:
                        case PreparationOfAnalysisSample.SPOON_ON_SAMPLE:
                            if (SpoonOnSample == true)
                            {
                                m_WeightPanel.SetActive(true);
                            }
                            else
                            {
                                m_WeightPanel.SetActive(false);
                            }
                            // The input field is pre-filled with the weight constant for the
                            // current sample type. For a type without a case, such as an acid, the
                            // field keeps its earlier text.
                            switch (m_Sampletype)
                            {
                                case SampleType.POTASSIUM:
                                    m_WeightValueInputField.text = POTASSIUM_MICROSCALE_VALUE;
                                    break;
                                case SampleType.METAVANADATE:
                                    m_WeightValueInputField.text = METAVANADATE_MICROSCALE_VALUE;
                                    break;
                                case SampleType.MOLYBDATE:
                                    m_WeightValueInputField.text = MOLYBDATE_MICROSCALE_VALUE;
                                    break;
                                case SampleType.MONOAMMONIUM:
                                    m_WeightValueInputField.text = MONOAMMONIUM_MICROSCALE_VALUE;
                                    break;
                            }
                            // The spoon becomes the source with its origin name recorded. This
                            // happens even if another object was already selected, and that
                            // object's highlight is not removed here.
                            m_FirstSelectObject = obj;
                            SetOriginObjectName(m_FirstSelectObject);
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                            HighlightObj(obj, true);
                            break;
                        // While SPOON_ON_DISH is active, clicks on the spoon do nothing. The spoon
                        // cannot be picked up again during the dish transfer.
                        case PreparationOfAnalysisSample.SPOON_ON_DISH:
                            break;
                        // SPOON_ON_TABLE and every other state select the spoon with Table markers
                        // but do not call SetOriginObjectName. Any origin name from an earlier
                        // selection stays as it was.
                        case PreparationOfAnalysisSample.SPOON_ON_TABLE:
                            m_FirstSelectObject = obj;
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                            HighlightObj(obj, true);
                            break;
                        default:
                            m_FirstSelectObject = obj;
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                            HighlightObj(obj, true);
                            break;
                    }
                    
                    break;
                // As a target, the 1000 flask accepts, in this order: a "D.T1." dish, a "P.T1."
                // spoid, the C.H2.100_2 or _3 cylinder, or any name containing "DistilledWater".
                // Each sets its own stage status and spline. As a source, it shows markers based
                // on its parent's name.
                case "F.T1.1000_1":
                    if (m_FirstSelectObject != null)
                    {
                        // LiquidState is cleared on every target click that gets this far, even
                        // one later rejected by the cap or position checks.
                        if(LiquidState == true)
                            LiquidState = false;
                        
                        // For flasks, a false cap state blocks pouring with a "stopper is closed"
                        // warning. True is treated as open, as it is for the reagent bottles.
                        if(GetCapState(obj) == false)
                        {
                            ShowWarningMessageBox("플라스크 마개가 닫혀있습니다. 다시 이동시키세요.");
                            return;
                        }
                        
                        // For a dish source, MOVE_POWDER_TO_FLASK is set first. The transfer then
                        // depends on where the dish is.
                        if (m_FirstSelectObject.name.Contains("D.T1."))
                        {
                            m_LastSelectObject = obj;

                            SetStageStatus(PreparationOfAnalysisSample.MOVE_POWDER_TO_FLASK);

                            // If the dish is on the micro scale, only the scale door coroutine
                            // starts (0.5 is its duration argument), with CompletedTransition as
                            // callback. The dish move itself is not started in that case.
                            // Otherwise the dish goes straight along m_DishSpline with
                            // CompletedDishAction.
                            if(m_DishState == DishState.MICROSCALE)
                                StartCoroutine(DoorTransition(m_MicroScale_Door, true, 0.5f, CompletedTransition));
                            else
                                MoveObjectToFlask(m_FirstSelectObject, m_DishSpline, m_LastSelectObject, CompletedDishAction);
                        }
                        else if (m_FirstSelectObject.name.Contains("P.T1."))
                        {
                            // The flask must have a direct child named Position_Spoid before a
                            // spoid may pour into it.
                            if (obj.transform.Find("Position_Spoid").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_SPOID_TO_FLASK);
                                MoveObjectToFlask(m_FirstSelectObject, m_SpoidSpline, m_LastSelectObject, CompletedSpoidAction);

                                // RotateObj is called with a null target here, while the
                                // distilled-water branches pass the flask.
                                RotateObj(m_FirstSelectObject, null, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("C.H2.100_2") || m_FirstSelectObject.name.Contains("C.H2.100_3"))
                        {
                            // Only the C.H2.100_2 and C.H2.100_3 cylinders may pour into this
                            // flask. They need a Position_Messzylinder child and use m_FlaskSpline
                            // with CompletedFlaskAction.
                            if (obj.transform.Find("Position_Messzylinder").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_MESSZYLINDER_TO_FLASK1000);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("DistilledWater"))
                        {
                            // This test is Contains, so names such as "DistilledWater.H1" also
                            // reach this branch. The F.T1.1000_2 to _4 and F.T1.100 cases require
                            // the exact name instead.
                            if (obj.transform.Find("Position_DistilledWater").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                // If ObjectLocationControl knows the wash bottle, its slot in
                                // objects is blanked so that position no longer lists the bottle.
                                // A negative index, meaning the name is unknown, leaves the table
                                // unchanged. The index is looked up twice with the same name.
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                                    SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                                // The target's first LiquidVolume found by GetComponentInChildren
                                // becomes m_CurrentLiquidVolume, ready for the fill that follows.
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolume>();
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_FLASK);
                                MoveObjectToFlask(m_FirstSelectObject, m_DistilledWaterSpline, m_LastSelectObject, CompletedFlaskAction);
                                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                        // Only reached when a branch started an action. Every rejection has
                        // already returned, and in those cases the markers and highlight stay on.
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        // Selecting this flask does not call SetOriginObjectName, unlike the dish
                        // and bottle selections.
                        m_FirstSelectObject = obj;

                        if(obj.transform.parent.gameObject.name.Contains("UVVIS"))
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                        else if(obj.transform.parent.gameObject.name.Contains("Hood1"))
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood1");
                        else if (obj.transform.parent.gameObject.name.Contains("Hood2"))
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood2");
                        else
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");

                        HighlightObj(obj, true);
                    }
                    break;
                // These three 1000 flasks accept a spoid or the exact "DistilledWater" source.
                // Unlike the other flask cases, each accepted branch clears markers and highlight
                // itself, and there is no shared cleanup after the chain.
                case "F.T1.1000_2":
                case "F.T1.1000_3":
                case "F.T1.1000_4":
                    if (m_FirstSelectObject != null)
                    {
                        if(LiquidState == true)
                            LiquidState = false;
                        
                        if(GetCapState(obj) == false)
                        {
                            ShowWarningMessageBox("플라스크 마개가 닫혀있습니다. 다시 이동시키세요.");
                            return;
                        }

                        if (m_FirstSelectObject.name.Contains("D.T1."))
                        {

                        }
                        else if (m_FirstSelectObject.name.Contains("P.T1."))
                        {
                            if (obj.transform.Find("Position_Spoid").gameObject)
                            {
                                // Cleanup happens before the move starts. That order differs from
                                // F.T1.1000_1, where cleanup runs after the if-else chain.
                                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                                HighlightObj(m_FirstSelectObject, false);
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_SPOID_TO_FLASK);
                                MoveObjectToFlask(m_FirstSelectObject, m_SpoidSpline, m_LastSelectObject, CompletedSpoidAction);

                                RotateObj(m_FirstSelectObject, null, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else if (m_FirstSelectObject.name == "DistilledWater")
                        {
                            // Exact equality is used, so "DistilledWater.H1" is not accepted here
                            // and falls to the position warning.
                            if (obj.transform.Find("Position_DistilledWater").gameObject)
                            {
                                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                                HighlightObj(m_FirstSelectObject, false);
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                                    SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolume>();
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_FLASK);
                                MoveObjectToFlask(m_FirstSelectObject, m_DistilledWaterSpline, m_LastSelectObject, CompletedFlaskAction);
                                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                    }
                    else
                    {
                        // These flasks always show the Table markers, whatever their parent's name
                        // is.
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;
                // The fifth 1000 flask uses the same source rules as F.T1.1000_1, except that
                // distilled water must match the name exactly. It also has no cylinder branch, so
                // a measuring cylinder source gets the position warning.
                case "F.T1.1000_5":
                    if (m_FirstSelectObject != null)
                    {
                        if (LiquidState == true)
                            LiquidState = false;
                        
                        if(GetCapState(obj) == false)
                        {
                            ShowWarningMessageBox("플라스크 마개가 닫혀있습니다. 다시 이동시키세요.");
                            return;
                        }
                        
                        if (m_FirstSelectObject.name.Contains("D.T1."))
                        {
                            m_LastSelectObject = obj;

                            SetStageStatus(PreparationOfAnalysisSample.MOVE_POWDER_TO_FLASK);

                            if(m_DishState == DishState.MICROSCALE)
                                StartCoroutine(DoorTransition(m_MicroScale_Door, true, 0.5f, CompletedTransition));
                            else
                                MoveObjectToFlask(m_FirstSelectObject, m_DishSpline, m_LastSelectObject, CompletedDishAction);
                        }
                        else if (m_FirstSelectObject.name.Contains("P.T1."))
                        {
                            if (obj.transform.Find("Position_Spoid").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_SPOID_TO_FLASK);
                                MoveObjectToFlask(m_FirstSelectObject, m_SpoidSpline, m_LastSelectObject, CompletedSpoidAction);

                                RotateObj(m_FirstSelectObject, null, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else if (m_FirstSelectObject.name == "DistilledWater")
                        {
                            if (obj.transform.Find("Position_DistilledWater").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                                    SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolume>();
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_FLASK);
                                MoveObjectToFlask(m_FirstSelectObject, m_DistilledWaterSpline, m_LastSelectObject, CompletedFlaskAction);
                                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;

                        if (obj.transform.parent.gameObject.name.Contains("UVVIS"))
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                        else if (obj.transform.parent.gameObject.name.Contains("Hood1"))
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood1");
                        else if (obj.transform.parent.gameObject.name.Contains("Hood2"))
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood2");
                        else
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");

                        HighlightObj(obj, true);
                    }
                    break;
                // The five 100 flasks accept a dish, a "P.T1." spoid, a "C.T1." cylinder, the
                // exact "DistilledWater" bottle, or any pipette. The tests run in that order. A
                // pipette is caught only after the earlier tests fail.
                case "F.T1.100_1":
                case "F.T1.100_2":
                case "F.T1.100_3":
                case "F.T1.100_4":
                case "F.T1.100_5":
                    if (m_FirstSelectObject != null)
                    {
                        if (LiquidState == true)
                            LiquidState = false;
                        
                        if(GetCapState(obj) == false)
                        {
                            ShowWarningMessageBox("플라스크 마개가 닫혀있습니다. 다시 이동시키세요.");
                            return;
                        }

                        if (m_FirstSelectObject.name.Contains("D.T1."))
                        {
                            // The dish-to-100-flask transfer reuses MOVE_POWDER_TO_FLASK and the
                            // micro scale door check from the 1000 flask cases.
                            m_LastSelectObject = obj;

                            SetStageStatus(PreparationOfAnalysisSample.MOVE_POWDER_TO_FLASK);

                            if (m_DishState == DishState.MICROSCALE)
                                StartCoroutine(DoorTransition(m_MicroScale_Door, true, 0.5f, CompletedTransition));
                            else
                                MoveObjectToFlask(m_FirstSelectObject, m_DishSpline, m_LastSelectObject, CompletedDishAction);
                        }
                        else if (m_FirstSelectObject.name.Contains("P.T1."))
                        {
                            if (obj.transform.Find("Position_Spoid").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_SPOID_TO_FLASK);
                                MoveObjectToFlask(m_FirstSelectObject, m_SpoidSpline, m_LastSelectObject, CompletedSpoidAction);

                                RotateObj(m_FirstSelectObject, null, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("C.T1."))
                        {
                            // A table cylinder ("C.T1.") pours into a 100 flask under
                            // MOVE_MESSZYLINDER_TO_FLASK100, and the flask needs a
                            // Position_Messzylinder child.
                            if (obj.transform.Find("Position_Messzylinder").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_MESSZYLINDER_TO_FLASK100);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else if (m_FirstSelectObject.name == "DistilledWater")
                        {
                            if (obj.transform.Find("Position_DistilledWater").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                                    SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolume>();
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_FLASK);
                                MoveObjectToFlask(m_FirstSelectObject, m_DistilledWaterSpline, m_LastSelectObject, CompletedFlaskAction);
                                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("Pipette"))
                        {
                            // A pipette is placed at the flask's Position_Pipet child. No tip
                            // check happens here, unlike F.H2.100_1.
                            if (obj.transform.Find("Position_Pipet").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                // As with the wash bottle, the pipette's slot in the location
                                // table is blanked only when its index is zero or more.
                                if(SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                                    SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                                // ObjectMoving is raised before MovePipetToTargetObject, so
                                // further selection clicks are ignored until it is cleared
                                // elsewhere. No stage status is set for this move.
                                ObjectMoving = true;
                                MovePipetToTargetObject(m_FirstSelectObject, obj, m_SpoidSpline, MoveToCompleted);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;

                        if (obj.transform.parent.gameObject.name.Contains("UVVIS"))
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                        else if (obj.transform.parent.gameObject.name.Contains("Hood1"))
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood1");
                        else if (obj.transform.parent.gameObject.name.Contains("Hood2"))
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood2");
                        else
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");

                        HighlightObj(obj, true);
                    }
                    break;
                // The four T3 100 flasks take a "P.T" spoid, the STD or ColorReagent cylinder, a
                // wash bottle matched by Contains, or a pipette. Cap and LiquidState handling is
                // the same as for the other flasks, but their selection always shows Table
                // markers.
                case "F.T3.100_1_blank":
                case "F.T3.100_2_5ppm":
                case "F.T3.100_3_10ppm":
                case "F.T3.100_4_15ppm":
                    if (m_FirstSelectObject != null)
                    {
                        if (LiquidState == true)
                            LiquidState = false;
                        
                        if(GetCapState(obj) == false)
                        {
                            ShowWarningMessageBox("플라스크 마개가 닫혀있습니다. 다시 이동시키세요.");
                            return;
                        }

                        // "P.T" is wider than the "P.T1." used by the T1 flasks, so spoids with
                        // any P.T prefix qualify.
                        if (m_FirstSelectObject.name.Contains("P.T"))
                        {
                            if (obj.transform.Find("Position_Spoid").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_SPOID_TO_FLASK);
                                MoveObjectToFlask(m_FirstSelectObject, m_SpoidSpline, m_LastSelectObject, CompletedSpoidAction);
                                RotateObj(m_FirstSelectObject, null, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("C.T3.100_1_STD"))
                        {
                            // Both T3 cylinders set MOVE_MESSZYLINDER_TO_FLASK100, so the stage
                            // status alone does not show which cylinder poured.
                            if (obj.transform.Find("Position_Messzylinder").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_MESSZYLINDER_TO_FLASK100);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("C.T3.100_2_ColorReagent"))
                        {
                            if (obj.transform.Find("Position_Messzylinder").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_MESSZYLINDER_TO_FLASK100);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("DistilledWater"))
                        {
                            if (obj.transform.Find("Position_DistilledWater").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                                    SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolume>();
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_FLASK);
                                MoveObjectToFlask(m_FirstSelectObject, m_DistilledWaterSpline, m_LastSelectObject, CompletedFlaskAction);
                                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("Pipette"))
                        {
                            if (obj.transform.Find("Position_Pipet").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                                    SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                                ObjectMoving = true;
                                MovePipetToTargetObject(m_FirstSelectObject, obj, m_SpoidSpline, MoveToCompleted);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;
                // The 1000 beakers have no cap check. A dish moves in directly with
                // CompletedDishAction, without setting a stage status and without the micro scale
                // door check used for flasks and smaller beakers.
                case "B.T1.1000_1":
                case "B.T1.1000_2":
                case "B.T1.1000_3":
                case "B.T1.1000_4":
                    if (m_FirstSelectObject != null)
                    {
                        if (LiquidState == true)
                            LiquidState = false;

                        if (m_FirstSelectObject.name.Contains("D.T1."))
                        {
                            m_LastSelectObject = obj;
                            MoveObjectToFlask(m_FirstSelectObject, m_DishSpline, m_LastSelectObject, CompletedDishAction);
                        }
                        else if (m_FirstSelectObject.name.Contains("P.T1."))
                        {
                            if (obj.transform.Find("Position_Spoid").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                // Spoids into any beaker share the MOVE_SPOID_TO_BEAKER status.
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_SPOID_TO_BEAKER);
                                MoveObjectToFlask(m_FirstSelectObject, m_SpoidSpline, m_LastSelectObject, CompletedSpoidAction);

                                RotateObj(m_FirstSelectObject, null, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("C.T1."))
                        {
                            // A "C.T1." cylinder needs the Position_Messzylinder child. This
                            // branch has no else, so the shared cleanup below runs after it.
                            if (obj.transform.Find("Position_Messzylinder").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_MESSZYLINDER_TO_BEAKER);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                        }
                        else if (m_FirstSelectObject.name == "DistilledWater")
                        {
                            if (obj.transform.Find("Position_DistilledWater").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                                    SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolume>();
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_BEAKER);
                                MoveObjectToFlask(m_FirstSelectObject, m_DistilledWaterSpline, m_LastSelectObject, CompletedFlaskAction);
                                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;
                // The 500 beakers take a dish (status MOVE_POWDER_TO_BEAKER500, with the micro
                // scale door check), a spoid, a "C.T1." or "C.H1.100_" cylinder, or the exact wash
                // bottle. There is no cap check.
                case "B.T1.500_1":
                case "B.T1.500_2":
                    if (m_FirstSelectObject != null)
                    {
                        if (LiquidState == true)
                            LiquidState = false;

                        if (m_FirstSelectObject.name.Contains("D.T1."))
                        {
                            m_LastSelectObject = obj;

                            SetStageStatus(PreparationOfAnalysisSample.MOVE_POWDER_TO_BEAKER500);

                            if (m_DishState == DishState.MICROSCALE)
                                StartCoroutine(DoorTransition(m_MicroScale_Door, true, 0.5f, CompletedTransition));
                            else
                                MoveObjectToFlask(m_FirstSelectObject, m_DishSpline, m_LastSelectObject, CompletedDishAction);
                        }
                        else if (m_FirstSelectObject.name.Contains("P.T1."))
                        {
                            if (obj.transform.Find("Position_Spoid").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_SPOID_TO_BEAKER);
                                MoveObjectToFlask(m_FirstSelectObject, m_SpoidSpline, m_LastSelectObject, CompletedSpoidAction);

                                RotateObj(m_FirstSelectObject, null, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("C.T1."))
                        {
                            if (obj.transform.Find("Position_Messzylinder").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_MESSZYLINDER_TO_BEAKER);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("C.H1.100_"))
                        {
                            // Any hood-1 100 cylinder ("C.H1.100_" prefix) may pour into a 500
                            // beaker, under the same MOVE_MESSZYLINDER_TO_BEAKER status as the
                            // table cylinders.
                            if (obj.transform.Find("Position_Messzylinder").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_MESSZYLINDER_TO_BEAKER);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                        }
                        else if (m_FirstSelectObject.name == "DistilledWater")
                        {
                            if (obj.transform.Find("Position_DistilledWater").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                                    SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolume>();
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_BEAKER);
                                MoveObjectToFlask(m_FirstSelectObject, m_DistilledWaterSpline, m_LastSelectObject, CompletedFlaskAction);
                                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;

                        if (obj.transform.parent.gameObject.name.Contains("UVVIS"))
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                        else if (obj.transform.parent.gameObject.name.Contains("Hood1"))
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood1");
                        else if (obj.transform.parent.gameObject.name.Contains("Hood2"))
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood2");
                        else
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");

                        HighlightObj(obj, true);
                    }
                    break;
                // The 250 beakers follow the 500 rules but set MOVE_POWDER_TO_BEAKER250 for
                // dishes. Of the hood-1 cylinders, only C.H1.100_3 and _4 are accepted, and they
                // are tested last.
                case "B.T1.250_1":
                case "B.T1.250_2":
                    if (m_FirstSelectObject != null)
                    {
                        if (LiquidState == true)
                            LiquidState = false;
                        if (m_FirstSelectObject.name.Contains("D.T1."))
                        {
                            m_LastSelectObject = obj;

                            SetStageStatus(PreparationOfAnalysisSample.MOVE_POWDER_TO_BEAKER250);

                            if (m_DishState == DishState.MICROSCALE)
                                StartCoroutine(DoorTransition(m_MicroScale_Door, true, 0.5f, CompletedTransition));
                            else
                                MoveObjectToFlask(m_FirstSelectObject, m_DishSpline, m_LastSelectObject, CompletedDishAction);
                        }
                        else if (m_FirstSelectObject.name.Contains("P.T1."))
                        {
                            if (obj.transform.Find("Position_Spoid").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_SPOID_TO_BEAKER);
                                MoveObjectToFlask(m_FirstSelectObject, m_SpoidSpline, m_LastSelectObject, CompletedSpoidAction);

                                RotateObj(m_FirstSelectObject, null, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("C.T1."))
                        {
                            if (obj.transform.Find("Position_Messzylinder").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_MESSZYLINDER_TO_BEAKER);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                        }
                        else if (m_FirstSelectObject.name == "DistilledWater")
                        {
                            if (obj.transform.Find("Position_DistilledWater").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                                    SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolume>();
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_BEAKER);
                                MoveObjectToFlask(m_FirstSelectObject, m_DistilledWaterSpline, m_LastSelectObject, CompletedFlaskAction);
                                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("C.H1.100_3") || m_FirstSelectObject.name.Contains("C.H1.100_4"))
                        {
                            if (obj.transform.Find("Position_Messzylinder").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_MESSZYLINDER_TO_BEAKER);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;

                        if (obj.transform.parent.gameObject.name.Contains("UVVIS"))
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                        else if (obj.transform.parent.gameObject.name.Contains("Hood1"))
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood1");
                        else if (obj.transform.parent.gameObject.name.Contains("Hood2"))
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood2");
                        else
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");

                        HighlightObj(obj, true);
                    }
                        break;
                // The table cylinders receive from a "F.T1." flask, a spoid, the exact wash
                // bottle, or a 1000 beaker. They have no cap check, and their selection always
                // shows Table markers.
                case "C.T1.100_1":
                case "C.T1.100_2":
                        if (m_FirstSelectObject != null)
                    {
                        if (LiquidState == true)
                            LiquidState = false;
                        
                        if (m_FirstSelectObject.name.Contains("F.T1."))
                        {
                            m_LastSelectObject = obj;
                            SetOriginObjectName(m_FirstSelectObject);

                            // If the flask being poured out is the one holding distilled water,
                            // m_CurrentDistilledWaterInObj is cleared. The opener click then
                            // ignores clicks until it is set again.
                            if (m_CurrentDistilledWaterInObj != null && m_CurrentDistilledWaterInObj == m_FirstSelectObject)
                            {
                                m_CurrentDistilledWaterInObj = null;
                            }

                            SetStageStatus(PreparationOfAnalysisSample.MOVE_FLASK_TO_MESSZYLINDER);
                            MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                        }
                        else if (m_FirstSelectObject.name.Contains("P.T1."))
                        {
                            if (obj.transform.Find("Position_Spoid").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_SPOID_TO_MESSZYLINDER);
                                MoveObjectToFlask(m_FirstSelectObject, m_SpoidSpline, m_LastSelectObject, CompletedSpoidAction);

                                RotateObj(m_FirstSelectObject, null, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else if (m_FirstSelectObject.name == "DistilledWater")
                        {
                            if (obj.transform.Find("Position_DistilledWater").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                                    SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolume>();
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_MESSZYLINDER);
                                MoveObjectToFlask(m_FirstSelectObject, m_DistilledWaterSpline, m_LastSelectObject, CompletedFlaskAction);
                                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("B.T1.1000_"))
                        {
                            // A 1000 beaker pours in through the Position_Beaker1000 child. It is
                            // the only path here that uses CompletedBeakerAction.
                            if (obj.transform.Find("Position_Beaker1000").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_BEAKER1000_TO_MESSZYLINDER);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedBeakerAction);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;
                // This hood cylinder only takes a nitric acid source, under
                // MOVE_NITRICACID100_TO_MESSZYLINDER. ObjectMoving is raised before the move, and
                // the cylinder's LiquidVolume is cached for the fill.
                case "C.H1.100_1":
                        if (m_FirstSelectObject != null)
                    {
                        if (LiquidState == true)
                            LiquidState = false;
                        
                        if (m_FirstSelectObject.name.Contains("NitricAcid"))
                        {
                            if (obj.transform.Find("Position_NitricAcid").gameObject)
                            {
                                m_LastSelectObject = obj;
                                ObjectMoving = true;
                                SetOriginObjectName(m_FirstSelectObject);
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolume>();

                                SetStageStatus(PreparationOfAnalysisSample.MOVE_NITRICACID100_TO_MESSZYLINDER);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;
                // Same as C.H1.100_1, but the status is MOVE_NITRICACID25_TO_MESSZYLINDER. The
                // different status is what tells the two nitric acid measurements apart.
                case "C.H1.100_2":
                    if (m_FirstSelectObject != null)
                    {
                        if (LiquidState == true)
                            LiquidState = false;

                        if (m_FirstSelectObject.name.Contains("NitricAcid"))
                        {
                            if (obj.transform.Find("Position_NitricAcid").gameObject)
                            {
                                ObjectMoving = true;
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolume>();
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_NITRICACID25_TO_MESSZYLINDER);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;
                // These two hood cylinders only take a source whose name contains
                // "DistilledWater.H1". The plain "DistilledWater" bottle is refused. The status is
                // the hood-1 distilled water variant.
                case "C.H1.100_3":
                case "C.H1.100_4":
                    if (m_FirstSelectObject != null)
                    {
                        if (LiquidState == true)
                            LiquidState = false;
                        
                        if (m_FirstSelectObject.name.Contains("DistilledWater.H1"))
                        {
                            if (obj.transform.Find("Position_DistilledWater").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                                    SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolume>();
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_MESSZYLINDER_IN_HOOD1);
                                MoveObjectToFlask(m_FirstSelectObject, m_DistilledWaterSpline, m_LastSelectObject, CompletedFlaskAction);
                                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;
                // The STD cylinder only takes the F.T1.100_5 flask. If that flask holds the
                // distilled water, m_CurrentDistilledWaterInObj is cleared, as in the table
                // cylinders.
                case "C.T3.100_1_STD":
                        if (m_FirstSelectObject != null)
                    {
                        if (LiquidState == true)
                            LiquidState = false;
                        
                        if (m_FirstSelectObject.name.Contains("F.T1.100_5"))
                        {
                            m_LastSelectObject = obj;
                            SetOriginObjectName(m_FirstSelectObject);

                            if (m_CurrentDistilledWaterInObj != null && m_CurrentDistilledWaterInObj == m_FirstSelectObject)
                            {
                                m_CurrentDistilledWaterInObj = null;
                            }

                            SetStageStatus(PreparationOfAnalysisSample.MOVE_FLASK_TO_MESSZYLINDER);
                            MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;
                // The ColorReagent cylinder only takes F.H1.500_1. There is no position-child
                // check, and ObjectMoving is set before the move.
                case "C.T3.100_2_ColorReagent":
                    if (m_FirstSelectObject != null)
                    {
                        if (LiquidState == true)
                            LiquidState = false;
                        
                        if (m_FirstSelectObject.name.Contains("F.H1.500_1"))
                        {
                            ObjectMoving = true;
                            m_LastSelectObject = obj;
                            SetOriginObjectName(m_FirstSelectObject);
                            SetStageStatus(PreparationOfAnalysisSample.MOVE_FLASK_TO_MESSZYLINDER);
                            MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;
                // The hood-2 cylinder C.H2.100_2 takes nitric acid under
                // MOVE_NITRICACID10_TO_MESSZYLINDER, with the same Position_NitricAcid check as
                // the hood-1 cylinders.
                case "C.H2.100_2":
                    if (m_FirstSelectObject != null)
                    {
                        if (LiquidState == true)
                            LiquidState = false;
                        
                        if (m_FirstSelectObject.name.Contains("NitricAcid"))
                        {
                            if (obj.transform.Find("Position_NitricAcid").gameObject)
                            {
                                ObjectMoving = true;
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolume>();

                                SetStageStatus(PreparationOfAnalysisSample.MOVE_NITRICACID10_TO_MESSZYLINDER);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;
                // C.H2.100_3 is the only target for hydrochloric acid. It needs a
                // Position_HydrochoricAcid child and sets MOVE_HYDROCHORICACID30_TO_MESSZYLINDER.
                case "C.H2.100_3":
                    if (m_FirstSelectObject != null)
                    {
                        if (LiquidState == true)
                            LiquidState = false;
                        
                        if (m_FirstSelectObject.name.Contains("HydrochoricAcid"))
                        {
                            if (obj.transform.Find("Position_HydrochoricAcid").gameObject)
                            {
                                ObjectMoving = true;
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolume>();

                                SetStageStatus(PreparationOfAnalysisSample.MOVE_HYDROCHORICACID30_TO_MESSZYLINDER);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;
                // C.H2.100_1 only takes the F.T1.1000_1 flask, through a Position_Flask child. It
                // clears the distilled-water marker if that flask holds the water, and it caches
                // the cylinder's LiquidVolume.
                case "C.H2.100_1":
                        if (m_FirstSelectObject != null)
                    {
                        if (LiquidState == true)
                            LiquidState = false;
                        
                        if (m_FirstSelectObject.name.Contains("F.T1.1000_1"))
                        {
                            if (obj.transform.Find("Position_Flask").gameObject)
                            {
                                ObjectMoving = true;
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);

                                if (m_CurrentDistilledWaterInObj != null && m_CurrentDistilledWaterInObj == m_FirstSelectObject)
                                {
                                    m_CurrentDistilledWaterInObj = null;
                                }

                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolume>();

                                SetStageStatus(PreparationOfAnalysisSample.MOVE_FLASK_TO_MESSZYLINDER);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;
                // C.H2.100_4 only takes the F.H1.500_1 flask, through a Position_Flask500 child.
                // Unlike C.H2.100_1, it does not touch m_CurrentDistilledWaterInObj.
                case "C.H2.100_4":
                    if (m_FirstSelectObject != null)
                    {
                        if (LiquidState == true)
                            LiquidState = false;
                        if (m_FirstSelectObject.name.Contains("F.H1.500_1"))
                        {
                            if (obj.transform.Find("Position_Flask500").gameObject)
                            {
                                ObjectMoving = true;
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolume>();

                                SetStageStatus(PreparationOfAnalysisSample.MOVE_FLASK_TO_MESSZYLINDER);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;
                // The H2 500 beaker in the selection pass only accepts the C.H2.100_1 or _4
                // cylinders. A held pipette is handled by the LAY_READY pass instead, before this
                // point is reached.
                case "B.H2.500_1":
                    if (m_FirstSelectObject != null)
                    {
                        if (LiquidState == true)
                            LiquidState = false;
                        if (m_FirstSelectObject.name.Contains("C.H2.100_1") || m_FirstSelectObject.name.Contains("C.H2.100_4"))
                        {
                            if (obj.transform.Find("Position_Messzylinder").gameObject)
                            {
                                ObjectMoving = true;
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolume>();

                                SetStageStatus(PreparationOfAnalysisSample.MOVE_MESSZYLINDER_TO_BEAKER);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;
                // The H2 100 flask takes a "P.T" spoid, a wash bottle matched by Contains, or a
                // pipette, after the usual cap check.
                case "F.H2.100_1":
                        if (m_FirstSelectObject != null)
                    {
                        if (LiquidState == true)
                            LiquidState = false;
                        
                        if(GetCapState(obj)==false)
                        {
                            ShowWarningMessageBox("플라스크 마개가 닫혀있습니다. 다시 이동시키세요.");
                            return;
                        }

                        if (m_FirstSelectObject.name.Contains("P.T"))
                        {
                            if (obj.transform.Find("Position_Spoid").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_SPOID_TO_FLASK);
                                MoveObjectToFlask(m_FirstSelectObject, m_SpoidSpline, m_LastSelectObject, CompletedSpoidAction);
                                RotateObj(m_FirstSelectObject, null, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("DistilledWater"))
                        {
                            if (obj.transform.Find("Position_DistilledWater").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                                    SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolume>();
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_FLASK);
                                MoveObjectToFlask(m_FirstSelectObject, m_DistilledWaterSpline, m_LastSelectObject, CompletedFlaskAction);
                                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("Pipette"))
                        {
                            // The tip check always looks at m_Pipet5000Obj, whichever pipette name
                            // is selected, and a missing tip stops the move with a warning.
                            if (IsMountPipetTip(m_Pipet5000Obj) == false)
                            {
                                ShowWarningMessageBox("팁이 장착되어 있지 않습니다.");
                                return;
                            }
                            
                            if (obj.transform.Find("Position_Pipet").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                                    SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                                ObjectMoving = true;
                                MovePipetToTargetObject(m_FirstSelectObject, obj, m_SpoidSpline, MoveToCompleted);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;
                // The hood-1 500 flask takes a 250 or 500 beaker, or a wash bottle named exactly
                // "DistilledWater" or containing "DistilledWater.". Each source has its own
                // status, and all of them use CompletedFlaskAction.
                case "F.H1.500_1":
                        if (m_FirstSelectObject != null)
                    {
                        if (LiquidState == true)
                            LiquidState = false;
                        
                        if(GetCapState(obj)==false)
                        {
                            ShowWarningMessageBox("플라스크 마개가 닫혀있습니다. 다시 이동시키세요.");
                            return;
                        }

                        // "B.T1.250" is tested before "B.T1.500". Each beaker name contains only
                        // one of these, so the order does not change the result. The two map to
                        // different stage statuses.
                        if (m_FirstSelectObject.name.Contains("B.T1.250"))
                        {
                            if (obj.transform.Find("Position_Beaker250").gameObject != null)
                            {
                                ObjectMoving = true;
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);

                                SetStageStatus(PreparationOfAnalysisSample.MOVE_BEAKER250_TO_FLASK500);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("B.T1.500"))
                        {
                            if (obj.transform.Find("Position_Beaker500").gameObject != null)
                            {
                                ObjectMoving = true;
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);

                                SetStageStatus(PreparationOfAnalysisSample.MOVE_BEAKER500_TO_FLASK500);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else if (m_FirstSelectObject.name == "DistilledWater" || m_FirstSelectObject.name.Contains("DistilledWater."))
                        {
                            // Distilled water into this flask uses
                            // MOVE_DISTILLEDWATER_TO_FLASK500, and the bottle's location slot is
                            // cleared when it is known.
                            if (obj.transform.Find("Position_DistilledWater").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                                    SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolume>();
                                SetStageStatus(PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_FLASK500);
                                MoveObjectToFlask(m_FirstSelectObject, m_DistilledWaterSpline, m_LastSelectObject, CompletedFlaskAction);
                                RotateObj(m_FirstSelectObject, m_LastSelectObject, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;

                        if (obj.transform.parent.gameObject.name.Contains("UVVIS"))
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                        else if (obj.transform.parent.gameObject.name.Contains("Hood1"))
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood1");
                        else if (obj.transform.parent.gameObject.name.Contains("Hood2"))
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood2");
                        else
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");

                        HighlightObj(obj, true);
                    }
                    break;
                // Names without a case can only start a selection. With something already
                // selected, clicking them does nothing, and the existing selection and markers
                // stay.
                default:
                    if (m_FirstSelectObject == null)
                    {
                        m_FirstSelectObject = obj;

                        if (obj.transform.parent.gameObject.name.Contains("UVVIS"))
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                        else if (obj.transform.parent.gameObject.name.Contains("Hood1"))
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood1");
                        else if (obj.transform.parent.gameObject.name.Contains("Hood2"))
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood2");
                        else
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");

                        HighlightObj(obj, true);
                    }
                    break;
            }
        }
    }
}
