/*
 * Routes each click on a lab object or button in the reference-material preparation scene to an
 * action, using a select-then-target scheme. A first click on a movable item stores it in
 * m_FirstSelectObject, highlights it and shows focus markers for its area. A second click on
 * another object checks the pairing by name substrings, cap state, a named anchor child or the
 * scale reading, then starts a spline move with a completion callback; a failed check shows a
 * warning and keeps the selection. Before this, the toolbar's move-object state can take the click
 * to lift a vessel toward the camera, and the ObjectMoving flag drops later clicks. Fields shared
 * with the rest of the class carry the state between clicks: m_FirstSelectObject,
 * m_LastSelectObject, m_State set through SetStageStatus, m_Sampletype, the powder instances and
 * the device power flags.
 */
using UnityEngine;

public partial class SubstagePracticePreparationOfReferenceMaterials : MonoBehaviour
{
    /// <summary>
    /// Handles one click on obj, which must not be null. Nothing is returned; the effect is the
    /// fields set and the moves, coroutines and warnings started. Every warning branch returns at
    /// once and leaves m_FirstSelectObject and its highlight in place, so the user can simply pick
    /// another target. A successful second click hides the focus markers and highlight but does not
    /// clear m_FirstSelectObject here, so the moving object is still held in that field while its
    /// animation runs.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        // The toolbar state is read first. HOLD_READY handles the click completely and returns on
        // every path; HOLD_OBJECT only filters out one kind of click; any other state skips this
        // switch and goes on to the regular select-and-target logic below.
        switch (SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState())
        {
            case ToolbarButtonState.HOLD_READY:
                // In HOLD_READY only the names listed in this inner switch can be lifted toward
                // the camera; any other name gets a warning and the click ends without changing
                // the selection.
                switch (obj.name)
                {
                    // F.T1.100_5 reaches this case only in HOLD_READY; outside that state the same
                    // name is handled by the 100 flask case further down, which treats it as an
                    // ordinary select-or-target flask.
                    case "F.T1.100_5":
                        // If this flask is already the first selection, the click cancels that
                        // selection instead of lifting the flask, so the same click toggles
                        // between selected and lifted depending on what was selected before.
                        if (m_FirstSelectObject == obj)
                        {
                            // The cancel undoes the three parts of a selection, highlight, focus
                            // markers and stored origin name, before dropping the reference,
                            // matching the general cancel further down.
                            HighlightObj(m_FirstSelectObject, false);
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            SetOriginObjectName(null);
                            m_FirstSelectObject = null;
                        }
                        else
                        {
                            // m_HoldObjectName records which object is being lifted; in
                            // HOLD_OBJECT a later click on an object with this name is ignored.
                            m_HoldObjectName = obj.name;
                            // The camera director is locked before the move starts, and the powder
                            // freeze below also happens before the move, so both are in place when
                            // the object begins to travel.
                            SingleSceneObject<GCameraDirector>.G.Lock();
                            // At most one powder instance is made kinematic, the first active one
                            // in this fixed order: potassium, metavanadate, molybdate,
                            // monoammonium. Each field passes Unity's object bool test first,
                            // which is false for null and for destroyed objects, so activeSelf is
                            // never read from a missing instance. Example: with both the potassium
                            // and the molybdate powder active, only the potassium one is frozen.
                            if (m_PowderParticle && m_PowderParticle.activeSelf) { PowderSetKinematic(m_PowderParticle, true); }
                            else if (m_PowderParticleMetaVanadate && m_PowderParticleMetaVanadate.activeSelf) { PowderSetKinematic(m_PowderParticleMetaVanadate, true); }
                            else if (m_PowderParticleMolybdate && m_PowderParticleMolybdate.activeSelf) { PowderSetKinematic(m_PowderParticleMolybdate, true); }
                            else if (m_PowderParticleMonoAmmonium && m_PowderParticleMonoAmmonium.activeSelf) { PowderSetKinematic(m_PowderParticleMonoAmmonium, true); }

                            // The object travels on m_ObjectToCameraSpline and
                            // MoveObjectToCameraCompleted is passed as the callback for the end of
                            // that move.
                            MoveObjectToMainCamera(obj, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
                        }
                        // Returning here keeps a lift click away from the ObjectMoving check and
                        // from the normal selection logic, so a lift can start even while
                        // ObjectMoving is set.
                        return;

                    // The 250 beaker, the 500 beaker and the 500 flask run the same lift steps as
                    // the 100 flask case above, including the same cancel-on-second-click toggle.
                    case "B.T1.250_1":                    
                    case "B.T1.500_1": // 비커500
                    case "F.H1.500_1":                    
                        if (m_FirstSelectObject == obj)
                        {
                            HighlightObj(m_FirstSelectObject, false);
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            SetOriginObjectName(null);
                            m_FirstSelectObject = null;
                        }
                        else
                        {
                            m_HoldObjectName = obj.name;
                            SingleSceneObject<GCameraDirector>.G.Lock();
                            // Same powder priority as the flask case: one powder at most is frozen
                            // per lift, chosen by the first active instance in the fixed order.
                            if (m_PowderParticle && m_PowderParticle.activeSelf) { PowderSetKinematic(m_PowderParticle, true); }
                            else if (m_PowderParticleMetaVanadate && m_PowderParticleMetaVanadate.activeSelf) { PowderSetKinematic(m_PowderParticleMetaVanadate, true); }
                            else if (m_PowderParticleMolybdate && m_PowderParticleMolybdate.activeSelf) { PowderSetKinematic(m_PowderParticleMolybdate, true); }
                            else if (m_PowderParticleMonoAmmonium && m_PowderParticleMonoAmmonium.activeSelf) { PowderSetKinematic(m_PowderParticleMonoAmmonium, true); }

                            MoveObjectToMainCamera(obj, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
                        }
                        return;
                    // Any other name cannot be lifted in HOLD_READY; the warning ends the click
                    // without touching the selection or the camera.
                    default:
                        ShowWarningMessageBox("이동할 수 없는 기구 입니다.");
                        return;
                }
            // While an object is held, clicking that same object does nothing; clicking anything
            // else breaks out of the switch and is processed as a normal click below.
            case ToolbarButtonState.HOLD_OBJECT:
                if (m_HoldObjectName == obj.name) { return; }
                break;
        }

        // Every click that gets past the toolbar check is dropped while ObjectMoving is true.
        // Several move branches below set it before starting an animation, and this method never
        // sets it back to false.
        if (ObjectMoving) { return; }

        // Names containing "Spoid" or "P." are refused as direct clicks, so this method never
        // stores such an object as the first selection. The match is an ordinal, case-sensitive
        // substring test: "P.T1.5" is refused, while "Pipette100" passes because no dot follows
        // its P.
        if (obj.name.Contains("Spoid") || obj.name.Contains("P."))
        {
            ShowWarningMessageBox("사용할 수 없는 도구 입니다.");
            return;
        }

        // A second click on the currently selected object is the general cancel. Besides clearing
        // highlight, focus markers and origin name, it hides the weight panel, which the Spoon
        // case may have opened during loading.
        if (m_FirstSelectObject == obj)
        {
            HighlightObj(m_FirstSelectObject, false);
            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
            SetOriginObjectName(null);
            m_FirstSelectObject = null;
            if (m_WeightPanel.activeSelf) { m_WeightPanel.SetActive(false); }
        }
        else
        {

            // Otherwise the click is dispatched on the exact name of obj. Each case either works a
            // device button, stores obj as the first selection, or treats obj as the target for
            // the object already held in m_FirstSelectObject.
            switch (obj.name)
            {
                // Power toggles on each click and the button sound plays whether the scale is
                // turning on or off; OnOffMicroScale receives the new state.
                case "MicroScalePowerButton":
                    m_PowerButton_AudioSource.Play();
                    MicroScalePowerState = !MicroScalePowerState;
                    OnOffMicroScale(MicroScalePowerState);
                    break;

                case "ZeroButton":
                    // The zero button is ignored while the scale is off. When on, it toggles
                    // MicroScaleZeroState and passes ZERO_MICROSCALE_VALUE to SetMicroScaleText;
                    // the dish case later requires m_Scale_Text.text to equal that same constant
                    // before a loaded spoon may move onto a dish.
                    if (MicroScalePowerState)
                    {
                        m_ZeroButton_AudioSource.Play();
                        MicroScaleZeroState = !MicroScaleZeroState;
                        SetMicroScaleText(ZERO_MICROSCALE_VALUE, false);
                    }
                    break;

                // The hot plate toggles with no sound and no precondition, independent of the
                // current selection.
                case "HotPlate_PowerButton":
                    HotplatePowerState = !HotplatePowerState;
                    OnOffHotPlate(HotplatePowerState);
                    break;

                // Pipette5000 has its own case, while Pipette1000 and Pipette100 are not listed
                // and get selected through the default branch. Selecting this pipette sets no
                // origin name and shows no focus markers, unlike most items.
                case "Pipette5000":
                    if (m_FirstSelectObject)
                    {
                        if (m_FirstSelectObject == obj)
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            HighlightObj(m_FirstSelectObject, false);
                            m_FirstSelectObject = null;
                        }
                        else
                        {
                            // Clicking this pipette while another object is selected is refused:
                            // the pipette is never a target, and the earlier selection stays
                            // highlighted.
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        HighlightObj(obj, true);
                    }
                    break;

                // Tip boxes are targets only, and with nothing selected the click is ignored. Each
                // box accepts exactly one pipette: green-blue takes Pipette5000, blue takes
                // Pipette1000, yellow takes Pipette100; the other two pipettes get a wrong-tip
                // warning and any other first selection a generic refusal.
                case "Pipette GreenBlue Tips Box":
                    if (m_FirstSelectObject)
                    {
                        switch (m_FirstSelectObject.name)
                        {
                            case "Pipette5000":
                                // A pipette that already carries a tip cannot pick up a second
                                // one; IsMountPipetTip decides this before any state changes.
                                if (IsMountPipetTip(m_FirstSelectObject))
                                {
                                    ShowWarningMessageBox("팁이 장착되어 있습니다.");
                                    return;
                                }
                                // m_LastSelectObject and ObjectMoving are set before the move so
                                // the completion callback and later clicks see the box as the
                                // target and a move in progress.
                                m_LastSelectObject = obj;
                                ObjectMoving = true;
                                // The pipette travels on m_SpoidSpline to this box's container
                                // object while a coroutine turns it toward m_PipetStandRotate;
                                // MovePipetToBoxCompleted is the move's callback and the rotation
                                // gets none. Highlight and focus markers are left as they are by
                                // this case.
                                MoveToPipetTipBox(m_FirstSelectObject, m_PipetTipGreenBlueContainerObj, m_SpoidSpline, MovePipetToBoxCompleted);
                                StartCoroutine(RotateObj(m_FirstSelectObject, m_PipetStandRotate, false, null));
                                break;

                            case "Pipette1000":
                            case "Pipette100":
                                ShowWarningMessageBox("장착 할수없는 팁입니다.");
                                return;

                            default:
                                ShowWarningMessageBox("마이크로 피펫 팁 박스로 이동할 수 없습니다.");
                                return;
                        }
                    }
                    else { return; }
                    break;

                case "Pipette Blue Tips Box":
                    if (m_FirstSelectObject)
                    {
                        switch (m_FirstSelectObject.name)
                        {
                            // Blue box: only Pipette1000 may take a tip here, with the same
                            // mounted-tip check, ordering and spline as the green-blue box, but
                            // m_PipetTipBlueContainerObj as the destination.
                            case "Pipette1000":
                                if (IsMountPipetTip(m_FirstSelectObject))
                                {
                                    ShowWarningMessageBox("팁이 장착되어 있습니다.");
                                    return;
                                }
                                m_LastSelectObject = obj;
                                ObjectMoving = true;
                                MoveToPipetTipBox(m_FirstSelectObject, m_PipetTipBlueContainerObj, m_SpoidSpline, MovePipetToBoxCompleted);
                                StartCoroutine(RotateObj(m_FirstSelectObject, m_PipetStandRotate, false, null));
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
                    else { return; }
                    break;

                case "Pipette Yellow Tips Box":
                    if (m_FirstSelectObject)
                    {
                        switch (m_FirstSelectObject.name)
                        {
                            // Yellow box: only Pipette100 is accepted, moving to
                            // m_PipetTipYellowContainerObj with the same steps as the other two
                            // boxes.
                            case "Pipette100":
                                if (IsMountPipetTip(m_FirstSelectObject))
                                {
                                    ShowWarningMessageBox("팁이 장착되어 있습니다.");
                                    return;
                                }
                                m_LastSelectObject = obj;
                                ObjectMoving = true;
                                MoveToPipetTipBox(m_FirstSelectObject, m_PipetTipYellowContainerObj, m_SpoidSpline, MovePipetToBoxCompleted);
                                StartCoroutine(RotateObj(m_FirstSelectObject, m_PipetStandRotate, false, null));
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
                    else { return; }
                    break;

                // The waste basket only works as a target. Any first selection whose name contains
                // "Pipette" is accepted, but only while it carries a tip; without a tip, or for
                // any other item, a warning ends the click.
                case "WasteBasket":
                    if (m_FirstSelectObject)
                    {
                        if (m_FirstSelectObject.name.Contains("Pipette"))
                        {
                            if (!IsMountPipetTip(m_FirstSelectObject))
                            {
                                ShowWarningMessageBox("팁이 장착되어 있지 않아 폐기물 바구니로 이동할 수 없습니다.");
                                return;
                            }
                            m_LastSelectObject = obj;
                            // The pipette moves to the basket on m_SpoidSpline with
                            // MoveToCompleted as callback; only the highlight is removed here, and
                            // ObjectMoving is not set by this branch.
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
                    else { return; }
                    break;

                // Each of the three fume hood doors toggles through OpenCloseFumeHoodDoor
                // regardless of what is selected, and the selection is left untouched.
                case "FumeHood1_Door":
                case "FumeHood2_Door":
                case "FumeHood3_Door":
                    OpenCloseFumeHoodDoor(obj);
                    break;

                case "Distilled_Water_Opener":
                    // The opener only works while m_CurrentDistilledWaterInObj passes Unity's bool
                    // test; the cylinder-target cases below set that field to null when its flask
                    // is poured out, which makes this case ignore clicks again.
                    if (!m_CurrentDistilledWaterInObj) { return; }

                    // The stage is set to OPEN_DISTILLEDWATEROPENER on each click, whether the
                    // opener is about to open or close, and only then does the state flag flip.
                    SetStageStatus(ReferenceMaterialStage.OPEN_DISTILLEDWATEROPENER);
                    DistilledWaterOpenerState = !DistilledWaterOpenerState;
                    OpenDistilledWaterOpener(obj, DistilledWaterOpenerState);
                    break;

                // A sample bottle is both a selectable item and the target for a spoon. Once a
                // spoon is selected, clicking a bottle records the sample type that the Spoon and
                // dish cases later use to prefill the weight and to create the matching powder.
                case "Potassium":
                    if (m_FirstSelectObject)
                    {
                        if (m_FirstSelectObject.name.Contains("Spoon"))
                        {
                            // Only a true cap state lets the spoon approach; false shows a warning
                            // and keeps the spoon selected so the user can open the cap and try
                            // again.
                            if (GetCapState(obj) == true)
                            {

                                // The stage SPOON_ON_SAMPLE and m_Sampletype are set before the
                                // move starts; the Spoon case reads both to open the weight panel
                                // and pick the prefilled value, and the dish case reads both to
                                // parse the weight and spawn the powder.
                                SetStageStatus(ReferenceMaterialStage.SPOON_ON_SAMPLE);
                                m_Sampletype = SampleType.POTASSIUM;
                                m_LastSelectObject = obj;
                                // The spoon's wiper control is hidden before the spoon starts
                                // moving toward the bottle.
                                ShowHideWiperControl(m_FirstSelectObject, false);
                                // The spline move on m_SpoonSpline and a rotation coroutine start
                                // together, and both are handed CompletedSpoonAction. The rotation
                                // target here is (-65, -90, 180), different from the (-90, -90,
                                // 180) used when the spoon moves onto a dish.
                                MoveSpoonToTargetObject(m_FirstSelectObject, m_SpoonSpline, obj, CompletedSpoonAction);
                                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-65.0f, -90.0f, 180.0f), false, CompletedSpoonAction));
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
                        // Reached only after a spoon move has started: markers and highlight come
                        // off while m_FirstSelectObject still refers to the moving spoon.
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        // With nothing selected, the bottle itself becomes the first selection
                        // with Table focus and an origin name. Any later target then receives a
                        // first selection named after the bottle, so only cases that test for that
                        // name can use it.
                        m_FirstSelectObject = obj;
                        SetOriginObjectName(m_FirstSelectObject);
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;

                // Same flow as the potassium bottle, recording SampleType.METAVANADATE; the
                // resulting powder is created from its own prefab at scale 0.7.
                case "MetaVanadate":
                    if (m_FirstSelectObject)
                    {
                        if (m_FirstSelectObject.name.Contains("Spoon"))
                        {
                            if (GetCapState(obj) == true)
                            {
                                SetStageStatus(ReferenceMaterialStage.SPOON_ON_SAMPLE);
                                m_Sampletype = SampleType.METAVANADATE;
                                m_LastSelectObject = obj;
                                ShowHideWiperControl(m_FirstSelectObject, false);
                                MoveSpoonToTargetObject(m_FirstSelectObject, m_SpoonSpline, obj, CompletedSpoonAction);
                                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-65.0f, -90.0f, 180.0f), false, CompletedSpoonAction));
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
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SetOriginObjectName(m_FirstSelectObject);
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;

                // Same flow again, recording SampleType.MOLYBDATE; its powder is later created at
                // scale 1.0.
                case "Molybdate":
                    if (m_FirstSelectObject)
                    {
                        if (m_FirstSelectObject.name.Contains("Spoon"))
                        {
                            if (GetCapState(obj) == true)
                            {
                                SetStageStatus(ReferenceMaterialStage.SPOON_ON_SAMPLE);
                                m_Sampletype = SampleType.MOLYBDATE;
                                m_LastSelectObject = obj;
                                ShowHideWiperControl(m_FirstSelectObject, false);
                                MoveSpoonToTargetObject(m_FirstSelectObject, m_SpoonSpline, obj, CompletedSpoonAction);
                                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-65.0f, -90.0f, 180.0f), false, CompletedSpoonAction));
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
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SetOriginObjectName(m_FirstSelectObject);
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;

                // Same flow, recording SampleType.MONOAMMONIUM; its powder is later created at
                // scale 0.5.
                case "MonoAmmonium Phosphate":
                    if (m_FirstSelectObject)
                    {
                        if (m_FirstSelectObject.name.Contains("Spoon"))
                        {
                            if (GetCapState(obj) == true)
                            {
                                SetStageStatus(ReferenceMaterialStage.SPOON_ON_SAMPLE);
                                m_Sampletype = SampleType.MONOAMMONIUM;
                                m_LastSelectObject = obj;
                                ShowHideWiperControl(m_FirstSelectObject, false);
                                MoveSpoonToTargetObject(m_FirstSelectObject, m_SpoonSpline, obj, CompletedSpoonAction);
                                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-65.0f, -90.0f, 180.0f), false, CompletedSpoonAction));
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
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SetOriginObjectName(m_FirstSelectObject);
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;

                // Three nitric acid bottle names share one body. As a target, a bottle accepts a
                // first selection whose name contains "P." and requires a true cap state; as a
                // first click, it is selected only with a true cap state.
                case "NitricAcid":
                case "NitricAcid.H1":
                case "NitricAcid.H2":
                    if (m_FirstSelectObject)
                    {
                        if (m_FirstSelectObject.name.Contains("P."))
                        {
                            if (GetCapState(obj) == true)
                            {
                                // Markers and highlight are cleared and the sample type recorded
                                // before the name test below, so they change even when no move
                                // follows.
                                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                                HighlightObj(m_FirstSelectObject, false);
                                m_Sampletype = SampleType.NITRICACID;
                                m_LastSelectObject = obj;
                                // Only a first selection containing "P.H2." is moved; for other
                                // "P." names the branch ends after the clearing and recording
                                // above, with no move and no warning.
                                if (m_FirstSelectObject.name.Contains("P.H2."))
                                {
                                    // Transform.Find searches only the direct children of the
                                    // bottle by name, so the Position_Spoid anchor has to sit
                                    // directly under it.
                                    if (obj.transform.Find("Position_Spoid").gameObject)
                                    {
                                        m_LastSelectObject = obj;
                                        SetOriginObjectName(m_FirstSelectObject);
                                        // The spoid travels on m_SpoidSpline toward
                                        // m_LastSelectObject, which is the bottle, with
                                        // CompletedSpoidAction as callback; the origin name is
                                        // recorded first so the spoid's start position is known.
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
                        // Selecting an acid bottle also needs a true cap state. It records the
                        // acid type and stores obj in both m_FirstSelectObject and
                        // m_LastSelectObject before the markers are shown.
                        if (GetCapState(obj) == true)
                        {
                            m_Sampletype = SampleType.NITRICACID;
                            m_LastSelectObject = obj;
                            m_FirstSelectObject = obj;
                            SetOriginObjectName(m_FirstSelectObject);
                            // The focus area comes from the parent's name, tested in the order
                            // UVVIS, Hood1, Hood2, with Table as the fallback; the first substring
                            // found wins. Example: a parent named "Hood2_Rack" shows the "Hood2"
                            // markers, one named "Shelf" shows "Table". obj.transform.parent must
                            // not be null here, or the name lookup throws.
                            if (obj.transform.parent.gameObject.name.Contains("UVVIS"))
                            {
                                SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                            }
                            else if (obj.transform.parent.gameObject.name.Contains("Hood1"))
                            {
                                SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood1");
                            }
                            else if (obj.transform.parent.gameObject.name.Contains("Hood2"))
                            {
                                SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood2");
                            }
                            else
                            {
                                SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                            }
                            HighlightObj(obj, true);
                        }
                        else
                        {
                            ShowWarningMessageBox("시약통의 마개가 닫혀 있습니다. 시약통의 마개를 열고 다시 이동시키세요.");
                            return;
                        }
                    }
                    break;

                // The hydrochloric acid bottles follow the nitric acid flow step by step,
                // recording SampleType.HYDROCHORICACID instead.
                case "HydrochoricAcid":
                case "HydrochoricAcid.H2":
                    if (m_FirstSelectObject)
                    {
                        if (m_FirstSelectObject.name.Contains("P."))
                        {
                            if (GetCapState(obj) == true)
                            {
                                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                                HighlightObj(m_FirstSelectObject, false);
                                m_Sampletype = SampleType.HYDROCHORICACID;
                                m_LastSelectObject = obj;
                                // As with nitric acid, only a "P.H2." spoid actually moves; other
                                // "P." first selections stop after markers and highlight are
                                // cleared.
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
                        // Selection needs a true cap state and picks the focus area from the
                        // parent name in the same UVVIS, Hood1, Hood2, Table order.
                        if (GetCapState(obj) == true)
                        {
                            m_Sampletype = SampleType.HYDROCHORICACID;
                            m_LastSelectObject = obj;
                            m_FirstSelectObject = obj;
                            SetOriginObjectName(m_FirstSelectObject);
                            if (obj.transform.parent.gameObject.name.Contains("UVVIS"))
                            {
                                SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                            }
                            else if (obj.transform.parent.gameObject.name.Contains("Hood1"))
                            {
                                SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood1");
                            }
                            else if (obj.transform.parent.gameObject.name.Contains("Hood2"))
                            {
                                SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood2");
                            }
                            else
                            {
                                SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                            }
                            HighlightObj(obj, true);
                        }
                        else
                        {
                            ShowWarningMessageBox("시약통의 마개가 닫혀 있습니다. 시약통의 마개를 열고 다시 이동시키세요.");
                            return;
                        }
                    }
                    break;

                // The three dishes share one body. As a target, a dish takes only a spoon, and
                // only when it stands at position index 48, the spoon is loaded and the scale
                // display reads zero; each failed check has its own warning.
                case "D.T1.1":
                case "D.T1.2":
                case "D.T1.3":
                    if (m_FirstSelectObject)
                    {
                        if (m_FirstSelectObject.name.Contains("Spoon"))
                        {

                            // GetPositionIndex(obj.name) must return exactly 48; a dish at any
                            // other position gets the generic refusal and the spoon stays
                            // selected.
                            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name) == 48)
                            {
                                // SpoonOnSample must be true; false gives a warning and keeps the
                                // spoon selected.
                                if (SpoonOnSample == true)
                                {
                                    // This is a string comparison, so the display must match
                                    // ZERO_MICROSCALE_VALUE character for character; the same
                                    // number written differently fails and brings the not-zeroed
                                    // warning.
                                    if (m_Scale_Text.text == ZERO_MICROSCALE_VALUE)
                                    {
                                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                                        HighlightObj(m_FirstSelectObject, false);

                                        m_LastSelectObject = obj;

                                        // The weight is only read in these two stages. float.Parse
                                        // uses the current culture and throws FormatException on
                                        // text that is not a number, so the field must hold a
                                        // parsable value; the Spoon case prefills it with the
                                        // sample's constant. The dish must also have a
                                        // BoxCollider, which is switched off here.
                                        if (m_State == ReferenceMaterialStage.SPOON_ON_SAMPLE || m_State == ReferenceMaterialStage.MOVE_DISH_TO_MICROSCALE)
                                        {
                                            m_WeightSample = float.Parse(m_WeightValueInputField.text);
                                            m_WeightPanel.SetActive(false);
                                            obj.GetComponent<BoxCollider>().enabled = false;
                                        }

                                        // The powder instance is picked by m_Sampletype; a sample
                                        // type outside these four creates no powder, but the spoon
                                        // still moves to the dish.
                                        switch (m_Sampletype)
                                        {
                                            case SampleType.POTASSIUM:
                                                // Resources.Load returns null for a path with no
                                                // asset, and Instantiate then throws, so each prefab
                                                // must exist under a Resources folder at exactly
                                                // this path.
                                                Object prefabs_Potassium = Resources.Load("Prefabs/Powder_Potassium") as GameObject;
                                                // The instances stored in these four fields are the
                                                // ones the HOLD_READY branch tests with activeSelf
                                                // and freezes through PowderSetKinematic when a
                                                // vessel is lifted.
                                                m_PowderParticle = Instantiate(prefabs_Potassium as GameObject);
                                                // Assigning transform.parent keeps the world
                                                // position, so the localPosition set just after is
                                                // what places the powder on the spoon; scale and
                                                // position are both relative to m_Spoon once
                                                // parented.
                                                m_PowderParticle.transform.parent = m_Spoon.transform;

                                                m_PowderParticle.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                                                m_PowderParticle.transform.localPosition = new Vector3(0.001f, 0.0862f, -0.0008f);
                                                break;

                                            case SampleType.METAVANADATE:
                                                Object prefabs_MetaVanadate = Resources.Load("Prefabs/Powder_Metavanadate") as GameObject;
                                                m_PowderParticleMetaVanadate = Instantiate(prefabs_MetaVanadate as GameObject);
                                                m_PowderParticleMetaVanadate.transform.parent = m_Spoon.transform;

                                                // Metavanadate differs from potassium only in prefab
                                                // path, storage field and local scale, 0.7 here
                                                // against 0.8; the local offset on the spoon is the
                                                // same.
                                                m_PowderParticleMetaVanadate.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                                                m_PowderParticleMetaVanadate.transform.localPosition = new Vector3(0.001f, 0.0862f, -0.0008f);
                                                break;

                                            case SampleType.MOLYBDATE:
                                                Object prefabs_Molybdate = Resources.Load("Prefabs/Powder_Molybdate") as GameObject;
                                                m_PowderParticleMolybdate = Instantiate(prefabs_Molybdate as GameObject);
                                                m_PowderParticleMolybdate.transform.parent = m_Spoon.transform;

                                                // Molybdate uses scale 1.0 with the same offset; the
                                                // three scale components are kept equal for every
                                                // kind.
                                                m_PowderParticleMolybdate.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                                                m_PowderParticleMolybdate.transform.localPosition = new Vector3(0.001f, 0.0862f, -0.0008f);
                                                break;

                                            case SampleType.MONOAMMONIUM:
                                                Object prefabs_MonoAmmonium = Resources.Load("Prefabs/Powder_Monoammonium") as GameObject;
                                                m_PowderParticleMonoAmmonium = Instantiate(prefabs_MonoAmmonium as GameObject);
                                                m_PowderParticleMonoAmmonium.transform.parent = m_Spoon.transform;

                                                // Monoammonium uses scale 0.5, the smallest of the
                                                // four, with the same offset.
                                                m_PowderParticleMonoAmmonium.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                                                m_PowderParticleMonoAmmonium.transform.localPosition = new Vector3(0.001f, 0.0862f, -0.0008f);
                                                break;
                                        }

                                        // The stage becomes SPOON_ON_DISH before the spoon
                                        // travels; in that stage the Spoon case ignores clicks on
                                        // the spoon, so it cannot be grabbed until the stage
                                        // changes.
                                        SetStageStatus(ReferenceMaterialStage.SPOON_ON_DISH);
                                        // The spoon moves onto the dish on m_SpoonSpline while the
                                        // rotation coroutine turns it to (-90, -90, 180); both
                                        // again receive CompletedSpoonAction.
                                        MoveSpoonToTargetObject(m_FirstSelectObject, m_SpoonSpline, obj, CompletedSpoonAction);
                                        StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-90.0f, -90.0f, 180.0f), false, CompletedSpoonAction));
                                    }
                                    else
                                    {
                                        ShowWarningMessageBox("저울의 0점이 맞지 않습니다.");
                                        return;
                                    }
                                }
                                else
                                {
                                    ShowWarningMessageBox("스푼이 비어있어 이동할 수 없습니다. 다시 이동시키세요.");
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
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                    }
                    else
                    {
                        // With nothing selected, the dish becomes the first selection with Table
                        // focus; the flask and beaker cases accept it through their "D.T1." name
                        // test.
                        m_FirstSelectObject = obj;
                        SetOriginObjectName(m_FirstSelectObject);
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;

                // The spoon's behaviour depends only on m_State, never on the current selection:
                // every stage except SPOON_ON_DISH stores the spoon as the first selection,
                // replacing whatever was held before.
                case "Spoon":
                    switch (m_State)
                    {
                        case ReferenceMaterialStage.MOVE_DISH_TO_MICROSCALE:
                        case ReferenceMaterialStage.SPOON_ON_SAMPLE:
                            // In the two loading stages the weight panel shows only when
                            // SpoonOnSample is true, and the input field is prefilled with the
                            // constant for m_Sampletype; the dish case parses this same text into
                            // m_WeightSample. A sample type not listed leaves the field unchanged.
                            if (SpoonOnSample) { m_WeightPanel.SetActive(true); }
                            else { m_WeightPanel.SetActive(false); }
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

                            // Only these loading stages record an origin name for the spoon; the
                            // SPOON_ON_TABLE and default branches select it without one.
                            m_FirstSelectObject = obj;
                            SetOriginObjectName(m_FirstSelectObject);
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                            HighlightObj(obj, true);
                            break;
                        // In SPOON_ON_DISH the click is ignored: no selection, no highlight, no
                        // warning.
                        case ReferenceMaterialStage.SPOON_ON_DISH:
                            break;
                        // SPOON_ON_TABLE and every stage not listed above select the spoon the
                        // same way, with Table focus and no origin name.
                        case ReferenceMaterialStage.SPOON_ON_TABLE:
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

                // As a target this flask accepts five kinds of first selection, told apart by name
                // substring in this order: dish ("D.T1."), spoid ("P.T1."), the cylinders
                // C.H2.100_2 and C.H2.100_3, and any name containing "DistilledWater". Each kind
                // has its own anchor child, spline, stage and callback, and the first matching
                // test decides.
                case "F.T1.1000_1":
                    if (m_FirstSelectObject)
                    {
                        // LiquidState is reset on each second click onto this flask before the cap
                        // check, so it ends up false even when the move is then refused.
                        if (LiquidState == true) { LiquidState = false; }

                        // The flask refuses every incoming item while GetCapState returns false;
                        // the warning keeps the first selection.
                        if (GetCapState(obj) == false)
                        {
                            ShowWarningMessageBox("플라스크 마개가 닫혀있습니다. 다시 이동시키세요.");
                            return;
                        }

                        if (m_FirstSelectObject.name.Contains("D.T1."))
                        {
                            m_LastSelectObject = obj;
                            SetStageStatus(ReferenceMaterialStage.MOVE_POWDER_TO_FLASK);
                            // When the dish sits on the microscale, no dish move starts here: the
                            // scale door coroutine runs with 0.5f and CompletedTransition instead.
                            // Otherwise the dish goes straight to the flask on m_DishSpline with
                            // CompletedDishAction. The stage is set to MOVE_POWDER_TO_FLASK in
                            // both cases.
                            if (m_DishState == DishState.MICROSCALE)
                            {
                                StartCoroutine(DoorTransition(m_MicroScale_Door, true, 0.5f, CompletedTransition));
                            }
                            else
                            {
                                MoveObjectToFlask(m_FirstSelectObject, m_DishSpline, m_LastSelectObject, CompletedDishAction);
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("P.T1."))
                        {
                            // Each liquid source must find its own named anchor directly under the
                            // target: Position_Spoid for spoids, Position_Messzylinder for
                            // cylinders, Position_DistilledWater for the water bottle.
                            if (obj.transform.Find("Position_Spoid").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(ReferenceMaterialStage.MOVE_SPOID_TO_FLASK);
                                // The spoid moves on m_SpoidSpline with CompletedSpoidAction, and
                                // RotateObj gets null as its reference object, where the distilled
                                // water branch passes the target flask.
                                MoveObjectToFlask(m_FirstSelectObject, m_SpoidSpline, m_LastSelectObject, CompletedSpoidAction);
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
                            if (obj.transform.Find("Position_Messzylinder").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(ReferenceMaterialStage.MOVE_MESSZYLINDER_TO_FLASK1000);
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
                                // The water bottle's slot in ObjectLocationControl.objects is set
                                // to the empty string before it moves, so the table no longer
                                // lists it at its old place; a negative index from
                                // GetPositionIndex skips the clearing. Example: an index of 12
                                // empties objects[12].
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0) { SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty; }
                                // GetComponentInChildren checks the flask itself before its
                                // children and by default skips inactive objects; the LiquidVolume
                                // found is stored in m_CurrentLiquidVolume before the move starts.
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                                SetStageStatus(ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_FLASK);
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
                        // Shared tail for every branch above that started a move or door
                        // transition; failed branches have already returned.
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        // With nothing selected the flask becomes the first selection; the focus
                        // area comes from its parent's name in the UVVIS, Hood1, Hood2, Table
                        // order, and no origin name is recorded.
                        m_FirstSelectObject = obj;
                        if (obj.transform.parent.gameObject.name.Contains("UVVIS"))
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                        }
                        else if (obj.transform.parent.gameObject.name.Contains("Hood1"))
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood1");
                        }
                        else if (obj.transform.parent.gameObject.name.Contains("Hood2"))
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood2");
                        }
                        else
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        }
                        HighlightObj(obj, true);
                    }
                    break;

                // These three flasks take a spoid ("P.T1.") or the bottle named exactly
                // "DistilledWater"; markers and highlight are cleared inside each successful
                // branch instead of in a shared tail.
                case "F.T1.1000_2":
                case "F.T1.1000_3":
                case "F.T1.1000_4":
                    if (m_FirstSelectObject)
                    {
                        if (LiquidState == true) { LiquidState = false; }

                        if (GetCapState(obj) == false)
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
                                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                                HighlightObj(m_FirstSelectObject, false);
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(ReferenceMaterialStage.MOVE_SPOID_TO_FLASK);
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
                                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                                HighlightObj(m_FirstSelectObject, false);
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0) { SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty; }
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                                SetStageStatus(ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_FLASK);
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
                        // Selection of these flasks shows Table focus with no parent-name check
                        // and no origin name.
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;

                // Flask _5 runs the same dish, spoid and distilled water branches as flask _1, but
                // accepts no cylinder, and the water bottle must be named exactly
                // "DistilledWater".
                case "F.T1.1000_5":
                    if (m_FirstSelectObject)
                    {
                        if (LiquidState == true) { LiquidState = false; }

                        if (GetCapState(obj) == false)
                        {
                            ShowWarningMessageBox("플라스크 마개가 닫혀있습니다. 다시 이동시키세요.");
                            return;
                        }

                        // The dish branch has the same microscale door split as flask _1: door
                        // transition when the dish is on the scale, direct move otherwise.
                        if (m_FirstSelectObject.name.Contains("D.T1."))
                        {
                            m_LastSelectObject = obj;
                            SetStageStatus(ReferenceMaterialStage.MOVE_POWDER_TO_FLASK);
                            if (m_DishState == DishState.MICROSCALE)
                            {
                                StartCoroutine(DoorTransition(m_MicroScale_Door, true, 0.5f, CompletedTransition));
                            }
                            else
                            {
                                MoveObjectToFlask(m_FirstSelectObject, m_DishSpline, m_LastSelectObject, CompletedDishAction);
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("P.T1."))
                        {
                            if (obj.transform.Find("Position_Spoid").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(ReferenceMaterialStage.MOVE_SPOID_TO_FLASK);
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
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0) { SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty; }
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                                SetStageStatus(ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_FLASK);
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
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                        }
                        else if (obj.transform.parent.gameObject.name.Contains("Hood1"))
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood1");
                        }
                        else if (obj.transform.parent.gameObject.name.Contains("Hood2"))
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood2");
                        }
                        else
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        }
                        HighlightObj(obj, true);
                    }
                    break;

                // The five 100 flasks; F.T1.100_5 comes here only outside HOLD_READY, because that
                // state returns earlier. Besides dish, spoid and distilled water they accept
                // "C.T1." cylinders with stage MOVE_MESSZYLINDER_TO_FLASK100 and any pipette with
                // a Position_Pipet anchor.
                case "F.T1.100_1":
                case "F.T1.100_2":
                case "F.T1.100_3":
                case "F.T1.100_4":
                case "F.T1.100_5":
                    if (m_FirstSelectObject)
                    {
                        if (LiquidState == true) { LiquidState = false; }

                        if (GetCapState(obj) == false)
                        {
                            ShowWarningMessageBox("플라스크 마개가 닫혀있습니다. 다시 이동시키세요.");
                            return;
                        }

                        if (m_FirstSelectObject.name.Contains("D.T1."))
                        {
                            m_LastSelectObject = obj;
                            SetStageStatus(ReferenceMaterialStage.MOVE_POWDER_TO_FLASK);
                            if (m_DishState == DishState.MICROSCALE)
                            {
                                StartCoroutine(DoorTransition(m_MicroScale_Door, true, 0.5f, CompletedTransition));
                            }
                            else
                            {
                                MoveObjectToFlask(m_FirstSelectObject, m_DishSpline, m_LastSelectObject, CompletedDishAction);
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("P.T1."))
                        {
                            if (obj.transform.Find("Position_Spoid").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(ReferenceMaterialStage.MOVE_SPOID_TO_FLASK);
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
                            // The cylinder pours through m_FlaskSpline with CompletedFlaskAction,
                            // like every other cylinder branch in this method.
                            if (obj.transform.Find("Position_Messzylinder").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(ReferenceMaterialStage.MOVE_MESSZYLINDER_TO_FLASK100);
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
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0) { SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty; }
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                                SetStageStatus(ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_FLASK);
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
                            // Branch order matters because the first match wins. Example:
                            // "Pipette100" contains none of "D.T1.", "P.T1.", "C.T1." and is not
                            // exactly "DistilledWater", so it lands here and needs a
                            // Position_Pipet child on the flask.
                            if (obj.transform.Find("Position_Pipet").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                // The pipette's slot in the location table is emptied,
                                // ObjectMoving is raised and the pipette moves on m_SpoidSpline
                                // with MoveToCompleted; no stage is set for this move.
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0) { SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty; }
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
                        // Shared tail: reached only when one of the branches above started a move.
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        if (obj.transform.parent.gameObject.name.Contains("UVVIS"))
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                        }
                        else if (obj.transform.parent.gameObject.name.Contains("Hood1"))
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood1");
                        }
                        else if (obj.transform.parent.gameObject.name.Contains("Hood2"))
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood2");
                        }
                        else
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        }
                        HighlightObj(obj, true);
                    }
                    break;

                // The four T3 flasks accept a broader spoid test ("P.T", without the trailing
                // "1."), two specific T3 cylinders, any name containing "DistilledWater", and
                // pipettes; every incoming item needs a true cap state.
                case "F.T3.100_1_blank":
                case "F.T3.100_2_5ppm":
                case "F.T3.100_3_10ppm":
                case "F.T3.100_4_15ppm":
                    if (m_FirstSelectObject)
                    {
                        if (LiquidState == true) { LiquidState = false; }

                        if (GetCapState(obj) == false)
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
                                SetStageStatus(ReferenceMaterialStage.MOVE_SPOID_TO_FLASK);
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
                            if (obj.transform.Find("Position_Messzylinder").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(ReferenceMaterialStage.MOVE_MESSZYLINDER_TO_FLASK100);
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
                                SetStageStatus(ReferenceMaterialStage.MOVE_MESSZYLINDER_TO_FLASK100);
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
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0) { SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty; }
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                                SetStageStatus(ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_FLASK);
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
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0) { SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty; }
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
                        // Selecting a T3 flask always shows Table focus; there is no parent-name
                        // check and no origin name.
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;

                // The 1000 beakers have no cap check. A dish goes straight to the beaker on
                // m_DishSpline with no stage set and no m_DishState check, unlike the flask and
                // smaller beaker cases.
                case "B.T1.1000_1":
                case "B.T1.1000_2":
                case "B.T1.1000_3":
                case "B.T1.1000_4":
                    if (m_FirstSelectObject)
                    {
                        if (LiquidState == true) { LiquidState = false; }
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
                                // A spoid into a beaker uses stage MOVE_SPOID_TO_BEAKER, shared
                                // with the 500 and 250 beakers.
                                SetStageStatus(ReferenceMaterialStage.MOVE_SPOID_TO_BEAKER);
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
                                SetStageStatus(ReferenceMaterialStage.MOVE_MESSZYLINDER_TO_BEAKER);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                        }
                        else if (m_FirstSelectObject.name == "DistilledWater")
                        {
                            if (obj.transform.Find("Position_DistilledWater").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0) { SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty; }
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                                // Distilled water into a beaker uses
                                // MOVE_DISTILLEDWATER_TO_BEAKER, with the same slot clearing and
                                // LiquidVolume capture as the flask branches.
                                SetStageStatus(ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_BEAKER);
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
                        // Beaker selection shows Table focus with no origin name.
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        HighlightObj(obj, true);
                    }
                    break;

                // B.T1.500_1 is also in the HOLD_READY lift list and reaches this case only
                // outside that state. These beakers accept a dish (with the microscale door split
                // and stage MOVE_POWDER_TO_BEAKER500), a spoid, "C.T1." and "C.H1.100_" cylinders,
                // and the exact "DistilledWater" bottle.
                case "B.T1.500_1":                   
                case "B.T1.500_2":
                    if (m_FirstSelectObject)
                    {
                        if (LiquidState == true) { LiquidState = false; }
                        if (m_FirstSelectObject.name.Contains("D.T1."))
                        {
                            m_LastSelectObject = obj;
                            SetStageStatus(ReferenceMaterialStage.MOVE_POWDER_TO_BEAKER500);
                            if (m_DishState == DishState.MICROSCALE)
                            {
                                StartCoroutine(DoorTransition(m_MicroScale_Door, true, 0.5f, CompletedTransition));
                            }
                            else
                            {
                                MoveObjectToFlask(m_FirstSelectObject, m_DishSpline, m_LastSelectObject, CompletedDishAction);
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("P.T1."))
                        {
                            if (obj.transform.Find("Position_Spoid").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(ReferenceMaterialStage.MOVE_SPOID_TO_BEAKER);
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
                                SetStageStatus(ReferenceMaterialStage.MOVE_MESSZYLINDER_TO_BEAKER);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("C.H1.100_"))
                        {
                            if (obj.transform.Find("Position_Messzylinder").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(ReferenceMaterialStage.MOVE_MESSZYLINDER_TO_BEAKER);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                        }
                        else if (m_FirstSelectObject.name == "DistilledWater")
                        {
                            if (obj.transform.Find("Position_DistilledWater").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0) { SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty; }
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                                SetStageStatus(ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_BEAKER);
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
                        // Selection picks the focus area from the parent name, UVVIS first and
                        // Table as fallback.
                        m_FirstSelectObject = obj;
                        if (obj.transform.parent.gameObject.name.Contains("UVVIS"))
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                        }
                        else if (obj.transform.parent.gameObject.name.Contains("Hood1"))
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood1");
                        }
                        else if (obj.transform.parent.gameObject.name.Contains("Hood2"))
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood2");
                        }
                        else
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        }
                        HighlightObj(obj, true);
                    }
                    break;

                // The 250 beakers mirror the 500 beakers with stage MOVE_POWDER_TO_BEAKER250 for
                // the dish; of the H1 cylinders only C.H1.100_3 and C.H1.100_4 are accepted, and
                // that test comes after the distilled water test.
                case "B.T1.250_1":
                case "B.T1.250_2":
                    if (m_FirstSelectObject)
                    {
                        if (LiquidState == true) { LiquidState = false; }
                        if (m_FirstSelectObject.name.Contains("D.T1."))
                        {
                            m_LastSelectObject = obj;
                            SetStageStatus(ReferenceMaterialStage.MOVE_POWDER_TO_BEAKER250);
                            if (m_DishState == DishState.MICROSCALE)
                            {
                                StartCoroutine(DoorTransition(m_MicroScale_Door, true, 0.5f, CompletedTransition));
                            }
                            else
                            {
                                MoveObjectToFlask(m_FirstSelectObject, m_DishSpline, m_LastSelectObject, CompletedDishAction);
                            }
                        }
                        else if (m_FirstSelectObject.name.Contains("P.T1."))
                        {
                            if (obj.transform.Find("Position_Spoid").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(ReferenceMaterialStage.MOVE_SPOID_TO_BEAKER);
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
                                SetStageStatus(ReferenceMaterialStage.MOVE_MESSZYLINDER_TO_BEAKER);
                                MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                            }
                        }
                        else if (m_FirstSelectObject.name == "DistilledWater")
                        {
                            if (obj.transform.Find("Position_DistilledWater").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0) { SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty; }
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                                SetStageStatus(ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_BEAKER);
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
                                SetStageStatus(ReferenceMaterialStage.MOVE_MESSZYLINDER_TO_BEAKER);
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
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                        }
                        else if (obj.transform.parent.gameObject.name.Contains("Hood1"))
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood1");
                        }
                        else if (obj.transform.parent.gameObject.name.Contains("Hood2"))
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood2");
                        }
                        else
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        }
                        HighlightObj(obj, true);
                    }
                    break;

                // The T1 cylinders as targets accept a "F.T1." flask poured in, a spoid, the exact
                // "DistilledWater" bottle, or a "B.T1.1000_" beaker. The flask branch checks no
                // anchor child.
                case "C.T1.100_1":
                case "C.T1.100_2":
                    if (m_FirstSelectObject)
                    {
                        if (LiquidState == true) { LiquidState = false; }
                        if (m_FirstSelectObject.name.Contains("F.T1."))
                        {
                            m_LastSelectObject = obj;
                            SetOriginObjectName(m_FirstSelectObject);
                            // If the flask being poured is the one tracked as holding distilled
                            // water, the link is dropped, and the Distilled_Water_Opener case then
                            // ignores clicks until the field is set again.
                            if (m_CurrentDistilledWaterInObj != null && m_CurrentDistilledWaterInObj == m_FirstSelectObject)
                            {
                                m_CurrentDistilledWaterInObj = null;
                            }
                            SetStageStatus(ReferenceMaterialStage.MOVE_FLASK_TO_MESSZYLINDER);
                            MoveObjectToFlask(m_FirstSelectObject, m_FlaskSpline, m_LastSelectObject, CompletedFlaskAction);
                        }
                        else if (m_FirstSelectObject.name.Contains("P.T1."))
                        {
                            if (obj.transform.Find("Position_Spoid").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(ReferenceMaterialStage.MOVE_SPOID_TO_MESSZYLINDER);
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
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0) { SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty; }
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                                SetStageStatus(ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_MESSZYLINDER);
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
                            // The 1000 beaker needs a Position_Beaker1000 anchor and finishes
                            // through CompletedBeakerAction, the only place in this method that
                            // uses that callback.
                            if (obj.transform.Find("Position_Beaker1000").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(ReferenceMaterialStage.MOVE_BEAKER1000_TO_MESSZYLINDER);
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

                // C.H1.100_1 takes only a first selection containing "NitricAcid", which must find
                // Position_NitricAcid; ObjectMoving is raised and the cylinder's LiquidVolume
                // captured before the stage MOVE_NITRICACID100_TO_MESSZYLINDER is set.
                case "C.H1.100_1":
                    if (m_FirstSelectObject)
                    {
                        if (LiquidState == true) { LiquidState = false; }
                        if (m_FirstSelectObject.name.Contains("NitricAcid"))
                        {
                            if (obj.transform.Find("Position_NitricAcid").gameObject)
                            {
                                m_LastSelectObject = obj;
                                ObjectMoving = true;
                                SetOriginObjectName(m_FirstSelectObject);
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                                SetStageStatus(ReferenceMaterialStage.MOVE_NITRICACID100_TO_MESSZYLINDER);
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

                // C.H1.100_2 follows the same nitric acid flow, differing only in its stage,
                // MOVE_NITRICACID25_TO_MESSZYLINDER.
                case "C.H1.100_2":
                    if (m_FirstSelectObject)
                    {
                        if (LiquidState == true) { LiquidState = false; }
                        if (m_FirstSelectObject.name.Contains("NitricAcid"))
                        {
                            if (obj.transform.Find("Position_NitricAcid").gameObject)
                            {
                                ObjectMoving = true;
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                                SetStageStatus(ReferenceMaterialStage.MOVE_NITRICACID25_TO_MESSZYLINDER);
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

                // These two cylinders accept only a first selection containing
                // "DistilledWater.H1"; a bottle named plain "DistilledWater" is refused here.
                case "C.H1.100_3":
                case "C.H1.100_4":
                    if (m_FirstSelectObject)
                    {
                        if (LiquidState == true) { LiquidState = false; }
                        if (m_FirstSelectObject.name.Contains("DistilledWater.H1"))
                        {
                            if (obj.transform.Find("Position_DistilledWater").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0) { SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty; }
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                                // The stage MOVE_DISTILLEDWATER_TO_MESSZYLINDER_IN_HOOD1 is used
                                // only by these two cylinders.
                                SetStageStatus(ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_MESSZYLINDER_IN_HOOD1);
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

                // The STD cylinder accepts only a first selection containing "F.T1.100_5" and
                // drops the distilled water link if that flask held it, before stage
                // MOVE_FLASK_TO_MESSZYLINDER.
                case "C.T3.100_1_STD":
                    if (m_FirstSelectObject)
                    {
                        if (LiquidState == true) { LiquidState = false; }
                        if (m_FirstSelectObject.name.Contains("F.T1.100_5"))
                        {
                            m_LastSelectObject = obj;
                            SetOriginObjectName(m_FirstSelectObject);
                            if (m_CurrentDistilledWaterInObj != null && m_CurrentDistilledWaterInObj == m_FirstSelectObject)
                            {
                                m_CurrentDistilledWaterInObj = null;
                            }
                            SetStageStatus(ReferenceMaterialStage.MOVE_FLASK_TO_MESSZYLINDER);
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

                // The colour reagent cylinder accepts only the "F.H1.500_1" flask, with no anchor
                // check; ObjectMoving is raised before the move.
                case "C.T3.100_2_ColorReagent":
                    if (m_FirstSelectObject)
                    {
                        if (LiquidState == true) { LiquidState = false; }
                        if (m_FirstSelectObject.name.Contains("F.H1.500_1"))
                        {
                            ObjectMoving = true;
                            m_LastSelectObject = obj;
                            SetOriginObjectName(m_FirstSelectObject);
                            SetStageStatus(ReferenceMaterialStage.MOVE_FLASK_TO_MESSZYLINDER);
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

                // C.H2.100_2 takes a nitric acid bottle through Position_NitricAcid with stage
                // MOVE_NITRICACID10_TO_MESSZYLINDER.
                case "C.H2.100_2":
                    if (m_FirstSelectObject)
                    {
                        if (LiquidState == true) { LiquidState = false; }
                        if (m_FirstSelectObject.name.Contains("NitricAcid"))
                        {
                            if (obj.transform.Find("Position_NitricAcid").gameObject)
                            {
                                ObjectMoving = true;
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                                SetStageStatus(ReferenceMaterialStage.MOVE_NITRICACID10_TO_MESSZYLINDER);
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

                // C.H2.100_3 takes a "HydrochoricAcid" bottle through Position_HydrochoricAcid
                // with stage MOVE_HYDROCHORICACID30_TO_MESSZYLINDER.
                case "C.H2.100_3":
                    if (m_FirstSelectObject)
                    {
                        if (LiquidState == true) { LiquidState = false; }
                        if (m_FirstSelectObject.name.Contains("HydrochoricAcid"))
                        {
                            if (obj.transform.Find("Position_HydrochoricAcid").gameObject)
                            {
                                ObjectMoving = true;
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                                SetStageStatus(ReferenceMaterialStage.MOVE_HYDROCHORICACID30_TO_MESSZYLINDER);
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

                // C.H2.100_1 accepts only a first selection containing "F.T1.1000_1", which needs
                // a Position_Flask anchor; the distilled water link is cleared if it pointed at
                // that flask.
                case "C.H2.100_1":
                    if (m_FirstSelectObject)
                    {
                        if (LiquidState == true) { LiquidState = false; }
                        if (m_FirstSelectObject.name.Contains("F.T1.1000_1"))
                        {
                            if (obj.transform.Find("Position_Flask").gameObject)
                            {
                                ObjectMoving = true;
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                if (m_CurrentDistilledWaterInObj != null && m_CurrentDistilledWaterInObj == m_FirstSelectObject)
                                { m_CurrentDistilledWaterInObj = null; }
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                                SetStageStatus(ReferenceMaterialStage.MOVE_FLASK_TO_MESSZYLINDER);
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

                // C.H2.100_4 accepts only the "F.H1.500_1" flask through a Position_Flask500
                // anchor and does not touch the distilled water link.
                case "C.H2.100_4":
                    if (m_FirstSelectObject)
                    {
                        if (LiquidState == true) { LiquidState = false; }
                        if (m_FirstSelectObject.name.Contains("F.H1.500_1"))
                        {
                            if (obj.transform.Find("Position_Flask500").gameObject)
                            {
                                ObjectMoving = true;
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                                SetStageStatus(ReferenceMaterialStage.MOVE_FLASK_TO_MESSZYLINDER);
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

                // B.H2.500_1 takes either C.H2.100_1 or C.H2.100_4 through its
                // Position_Messzylinder anchor, with stage MOVE_MESSZYLINDER_TO_BEAKER.
                case "B.H2.500_1":
                    if (m_FirstSelectObject)
                    {
                        if (LiquidState == true) { LiquidState = false; }
                        if (m_FirstSelectObject.name.Contains("C.H2.100_1") || m_FirstSelectObject.name.Contains("C.H2.100_4"))
                        {
                            if (obj.transform.Find("Position_Messzylinder").gameObject)
                            {
                                ObjectMoving = true;
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                                SetStageStatus(ReferenceMaterialStage.MOVE_MESSZYLINDER_TO_BEAKER);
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

                // F.H2.100_1 needs a true cap state and accepts a "P.T" spoid, any name containing
                // "DistilledWater", or a pipette with Position_Pipet, tested in that order.
                case "F.H2.100_1":
                    if (m_FirstSelectObject)
                    {
                        if (LiquidState == true) { LiquidState = false; }

                        if (GetCapState(obj) == false)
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
                                SetStageStatus(ReferenceMaterialStage.MOVE_SPOID_TO_FLASK);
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
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0) { SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty; }
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                                SetStageStatus(ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_FLASK);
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
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0) { SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty; }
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

                // The 500 flask needs a true cap state and accepts a 250 or 500 T1 beaker, each
                // through its own anchor and stage, or a distilled water bottle.
                case "F.H1.500_1":
                    if (m_FirstSelectObject)
                    {
                        if (LiquidState == true) { LiquidState = false; }

                        if (GetCapState(obj) == false)
                        {
                            ShowWarningMessageBox("플라스크 마개가 닫혀있습니다. 다시 이동시키세요.");
                            return;
                        }

                        if (m_FirstSelectObject.name.Contains("B.T1.250"))
                        {
                            // Comparing the GameObject with != null uses Unity's overloaded
                            // equality, the same test the other branches make through the implicit
                            // bool.
                            if (obj.transform.Find("Position_Beaker250").gameObject != null)
                            {
                                ObjectMoving = true;
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                SetStageStatus(ReferenceMaterialStage.MOVE_BEAKER250_TO_FLASK500);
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
                                SetStageStatus(ReferenceMaterialStage.MOVE_BEAKER500_TO_FLASK500);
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
                            if (obj.transform.Find("Position_DistilledWater").gameObject)
                            {
                                m_LastSelectObject = obj;
                                SetOriginObjectName(m_FirstSelectObject);
                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0) { SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty; }
                                m_CurrentLiquidVolume = obj.transform.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                                SetStageStatus(ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_FLASK500);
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
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                        }
                        else if (obj.transform.parent.gameObject.name.Contains("Hood1"))
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood1");
                        }
                        else if (obj.transform.parent.gameObject.name.Contains("Hood2"))
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood2");
                        }
                        else
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        }
                        HighlightObj(obj, true);
                    }
                    break;

                // Names with no case of their own can only be selected; with something already
                // selected, clicking one of them does nothing, neither a move nor a warning.
                default:
                    if (!m_FirstSelectObject)
                    {
                        m_FirstSelectObject = obj;
                        // The same parent-name lookup as the flask cases: UVVIS, Hood1, Hood2 in
                        // that order, otherwise Table.
                        if (obj.transform.parent.gameObject.name.Contains("UVVIS"))
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                        }
                        else if (obj.transform.parent.gameObject.name.Contains("Hood1"))
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood1");
                        }
                        else if (obj.transform.parent.gameObject.name.Contains("Hood2"))
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Hood2");
                        }
                        else
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("Table");
                        }
                        HighlightObj(obj, true);
                    }
                    break;
            }

        }

    }
}
