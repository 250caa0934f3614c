///////////////////////////////////////////////////////////////////////////////////////////////
// OnMovePositionClickEvent


using System.Collections;
using Condition.Manager;
using M4NetworkLogin;
using TMPro;
using Pixelplacement;
using LiquidVolumeFX;

using UnityEngine;
using UnityEngine.UI;

public partial class SubstagePracticeSpectroscopyExperiment : MonoBehaviour
{
    /// <summary>
    /// Handles a click on a destination after an object has been chosen as m_FirstSelectObject. It
    /// checks that the object and target go together, then starts a spline tween that carries the
    /// object to the target. Cuvette moves finish in CompletedCuvetteAction and spoid moves finish
    /// in CompletedSpoidAction. A rejected pair only shows a warning and leaves the selection as it
    /// was.
    /// </summary>
    public void OnMovePositionClickEvent(GameObject target)
    {
        // With nothing selected, a click on a target does nothing, so this method relies on an
        // earlier selection step having set m_FirstSelectObject.
        if (!m_FirstSelectObject)
        {
            return;
        }

        // The cover check applies only to names containing "Cuvette " with its trailing space. All
        // five cuvette cases below have that text and no spoid name does, so spoids can move
        // whatever UVVISCoverState is.
        if (!UVVISCoverState && m_FirstSelectObject.name.Contains("Cuvette "))
        {
            ShowWarningMessageBox("분광분석기기의 커버가 닫혀 있습니다.");
            return;
        }

        // Every object, spoids included, must be dropped on something whose name contains "UVVIS
        // Target Pos"; any other target warns and returns before the switch.
        if (!target.name.Contains("UVVIS Target Pos"))
        {
            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
            return;
        }

        // Names are matched exactly here. A selected object whose name is none of these ten
        // strings passes the checks above and then does nothing.
        switch (m_FirstSelectObject.name)
        {
            // Each cuvette has one accepted slot: Blank goes to Pos06, 5ppm to Pos07, 10ppm to
            // Pos08, 15ppm to Pos09 and Sample to Pos10. Because Contains is used, any target name
            // that includes the slot text also matches.
            case "Cuvette Blank":
                if (!target.name.Contains("UVVIS Target Pos06"))
                {
                    ShowWarningMessageBox("Blank Cuvette의 이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                    // A wrong slot clears this cuvette's mount flag even though the cuvette has
                    // not moved, so a cuvette mounted earlier reads as unmounted after a misplaced
                    // drop.
                    STDBlankCuvetteMountState = false;
                    return;
                }
                // Once the drop is accepted, the target focus markers and the selection highlight
                // are turned off before anything moves.
                SingleSceneObject< TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false);

                // m_CurrentTargetObj keeps the accepted slot after this method returns.
                m_CurrentTargetObj = target;

                // The glove hand model is shown for the length of the move and hidden again in
                // CompletedCuvetteAction.
                m_GloveHandCuvetteBlank.SetActive(true);

                // The cuvette runs along its own fixed spline from 0 to 1 over DEFAULT_MOVE_TIME.
                // The clicked target's position is not fed into this spline, so the spline itself
                // must end at the slot. CompletedCuvetteAction fires on arrival.
                Tween.Spline(m_CuvetteBlankSpline, m_CuvetteBlank.transform, 0f, 1, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, completeCallback: CompletedCuvetteAction);
                // The turn runs alongside the tween for about two seconds in RotateObj. With state
                // false, no rotation callback is invoked.
                StartCoroutine(RotateObj(m_CuvetteBlank, new Vector3(-90f, -90f, -90f), false, true, null));

                // The mount flag is set true right away, before the tween finishes, so anything
                // reading it during the move already sees the cuvette as mounted.
                STDBlankCuvetteMountState = true;

                // The camera zooms toward the instrument while the cuvette travels;
                // CompletedCuvetteAction later moves it back through DelayCameraMove.
                MoveCamera(m_MoveCameraUVVISZoomObj, DEFAULT_MOVE_TIME);

                break;
            
            // Follows the same steps as the blank cuvette, using the 5ppm spline, glove and flag;
            // only the slot and the end rotation differ.
            case "Cuvette 5ppm":
                if (!target.name.Contains("UVVIS Target Pos07"))
                {
                    ShowWarningMessageBox("Cuvette의 이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                    STD5ppmCuvetteMountState = false;
                    return;
                }
                SingleSceneObject< TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false);

                m_CurrentTargetObj = target;

                m_GloveHandCuvette5ppm.SetActive(true);

                Tween.Spline(m_Cuvette5ppmSpline, m_Cuvette5ppm.transform, 0f, 1, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, completeCallback: CompletedCuvetteAction);
                StartCoroutine(RotateObj(m_Cuvette5ppm, new Vector3(-90f, -90f, -45f), false, true, null));

                STD5ppmCuvetteMountState = true;

                MoveCamera(m_MoveCameraUVVISZoomObj, DEFAULT_MOVE_TIME);

                break;
            
            // Same flow for the 10ppm cuvette, which is accepted only on Pos08.
            case "Cuvette 10ppm":
                if (!target.name.Contains("UVVIS Target Pos08"))
                {
                    ShowWarningMessageBox("Cuvette의 이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                    STD10ppmCuvetteMountState = false;
                    return;
                }
                SingleSceneObject< TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false);

                m_CurrentTargetObj = target;

                m_GloveHandCuvette10ppm.SetActive(true);

                Tween.Spline(m_Cuvette10ppmSpline, m_Cuvette10ppm.transform, 0f, 1, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, completeCallback: CompletedCuvetteAction);
                StartCoroutine(RotateObj(m_Cuvette10ppm, new Vector3(-89.98f, -90f, 0f), false, true, null));

                STD10ppmCuvetteMountState = true;

                MoveCamera(m_MoveCameraUVVISZoomObj, DEFAULT_MOVE_TIME);

                break;

            // Same flow for the 15ppm cuvette, which is accepted only on Pos09.
            case "Cuvette 15ppm":
                if (!target.name.Contains("UVVIS Target Pos09"))
                {
                    ShowWarningMessageBox("Cuvette의 이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                    STD15ppmCuvetteMountState = false;
                    return;
                }
                SingleSceneObject< TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false);

                m_CurrentTargetObj = target;

                m_GloveHandCuvette15ppm.SetActive(true);

                Tween.Spline(m_Cuvette15ppmSpline, m_Cuvette15ppm.transform, 0f, 1, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, completeCallback: CompletedCuvetteAction);
                StartCoroutine(RotateObj(m_Cuvette15ppm, new Vector3(-90f, 90f, 45f), false, true, null));

                STD15ppmCuvetteMountState = true;

                MoveCamera(m_MoveCameraUVVISZoomObj, DEFAULT_MOVE_TIME);

                break;

            // Same flow for the sample cuvette, which is accepted only on Pos10 and ends at the
            // same rotation as the blank.
            case "Cuvette Sample":
                if (!target.name.Contains("UVVIS Target Pos10"))
                {
                    ShowWarningMessageBox("Cuvette의 이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                    SampleCuvetteMountState = false;
                    return;
                }
                SingleSceneObject< TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false);

                m_CurrentTargetObj = target;

                m_GloveHandCuvetteSample.SetActive(true);

                Tween.Spline(m_CuvetteSampleSpline, m_CuvetteSample.transform, 0f, 1, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, completeCallback: CompletedCuvetteAction);
                StartCoroutine(RotateObj(m_CuvetteSample, new Vector3(-90f, -90f, -90f), false, true, null));

                SampleCuvetteMountState = true;

                MoveCamera(m_MoveCameraUVVISZoomObj, DEFAULT_MOVE_TIME);

                break;

            // All five spoids share one spline and one completion callback. Unlike cuvettes, they
            // have no fixed slot and may go to any target that passed the "UVVIS Target Pos"
            // check.
            case "Spoid":
            case "Spoid 5ppm":
            case "Spoid 10ppm":
            case "Spoid 15ppm":
            case "Spoid Sample":
                SingleSceneObject< TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false);


                // Every case label here contains "Spoid", so this branch runs for each spoid.
                if (m_FirstSelectObject.name.Contains("Spoid"))
                {
                    // A result of -1 means the target name is not in the location list, and in
                    // that case no position index is recorded for the spoid.
                    if (SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(target.name) > -1)
                    {
                        int PosIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(target.name);
                        
                        // The index is stored under the spoid's name. CompletedSpoidAction writes
                        // a fixed index for the same name once the move ends.
                        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(PosIndex, m_FirstSelectObject.name);
                    }
                }

                // The shared spline is reshaped for each move. The anchor named SpoidAnchor is
                // placed on the spoid's current position and TargetAnchor on the target, so one
                // spline serves every start and end point. Anchors with other names stay where
                // they are.
                SplineAnchor[] splinePoints = m_SpoidSpline.GetComponentsInChildren<SplineAnchor>();

                foreach (SplineAnchor anchor in splinePoints)
                {
                    if (anchor.name == "SpoidAnchor")
                    {
                        anchor.gameObject.transform.position = m_FirstSelectObject.transform.position;
                    }

                    if (anchor.name == "TargetAnchor")
                    {
                        anchor.gameObject.transform.position = target.transform.position;
                    }
                }

                // Because the spline now starts at the spoid itself, tweening from 0 to 1 carries
                // it from where it stands to the clicked target.
                Tween.Spline(m_SpoidSpline, m_FirstSelectObject.transform, 0f, 1, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, completeCallback: CompletedSpoidAction);

                // Passing false makes RotateSpoidObj call RotateObj with state false, so
                // CompleteRotation is not called for this turn.
                RotateSpoidObj(m_FirstSelectObject, false);

                break;
        }
    }

    /// <summary>
    /// Toggles a flask stopper open or closed, chosen by name. The open flag is flipped first and
    /// the new value is passed to MoveCapObjectToTable, which picks the direction of travel from
    /// it.
    /// </summary>
    public void OnCapClickEvent(GameObject obj)
    {
        // Objects without "_Cap" in their name are ignored. Names that contain it but match none
        // of the five cases below also fall through with no effect.
        if (!obj.name.Contains("_Cap"))
        {
            return;
        }

        switch (obj.name)
        {
            case "Erlenmeyer Flask Blank_Cap":
                // While a spoid is marked as sitting on this flask, the click is refused whether
                // the cap would open or close, and the open flag is left as it was.
                // CompletedSpoidAction clears this flag when the spoid moves away.
                if (SpoidOnFlaskBlank == true)
                {
                    ShowWarningMessageBox("Blank용 Flask에 스포이드가 존재하여 Flask 마개를 닫을 수 없습니다.");
                    return;
                }

                // The flip happens before the call. For example, a closed cap (false) becomes
                // true, so the cap is lifted off along the open spline.
                ErlenmeyerFlaskBlankCapOpenState = !ErlenmeyerFlaskBlankCapOpenState;
                MoveCapObjectToTable(obj, m_OpenErlenmeyerFlaskBlankCapSpline, ErlenmeyerFlaskBlankCapOpenState,
                    CompletedCapAction);

                break;

            case "Erlenmeyer Flask 5ppm_Cap":
                if (SpoidOnFlask5ppm == true)
                {
                    ShowWarningMessageBox("5mg/L용 Flask에 스포이드가 존재하여 Flask 마개를 닫을 수 없습니다.");
                    return;
                }

                ErlenmeyerFlask5ppmCapOpenState = !ErlenmeyerFlask5ppmCapOpenState;
                MoveCapObjectToTable(obj, m_OpenErlenmeyerFlask5ppmCapSpline, ErlenmeyerFlask5ppmCapOpenState,
                    CompletedCapAction);

                break;

            case "Erlenmeyer Flask 10ppm_Cap":
                if (SpoidOnFlask10ppm == true)
                {
                    ShowWarningMessageBox("10mg/L용 Flask에 스포이드가 존재하여 Flask 마개를 닫을 수 없습니다.");
                    return;
                }

                ErlenmeyerFlask10ppmCapOpenState = !ErlenmeyerFlask10ppmCapOpenState;
                MoveCapObjectToTable(obj, m_OpenErlenmeyerFlask10ppmCapSpline, ErlenmeyerFlask10ppmCapOpenState,
                    CompletedCapAction);

                break;

            case "Erlenmeyer Flask 15ppm_Cap":
                if (SpoidOnFlask15ppm == true)
                {
                    ShowWarningMessageBox("15mg/L용 Flask에 스포이드가 존재하여 Flask 마개를 닫을 수 없습니다.");
                    return;
                }

                ErlenmeyerFlask15ppmCapOpenState = !ErlenmeyerFlask15ppmCapOpenState;
                MoveCapObjectToTable(obj, m_OpenErlenmeyerFlask15ppmCapSpline, ErlenmeyerFlask15ppmCapOpenState,
                    CompletedCapAction);

                break;

            case "Erlenmeyer Flask Sample_Cap":
                if (SpoidOnFlaskSample == true)
                {
                    ShowWarningMessageBox("분석시료용 Flask에 스포이드가 존재하여 Flask 마개를 닫을 수 없습니다.");
                    return;
                }

                ErlenmeyerFlaskSampleCapOpenState = !ErlenmeyerFlaskSampleCapOpenState;
                MoveCapObjectToTable(obj, m_OpenErlenmeyerFlaskSampleCapSpline, ErlenmeyerFlaskSampleCapOpenState,
                    CompletedCapAction);

                break;
        }
    }

    /// <summary>
    /// Moves a cap along its spline and reparents it. State true means opening: the tween runs 0 to
    /// 1 and the cap is detached from the flask. State false means closing: the tween runs 1 to 0
    /// and the cap is reattached. The callback becomes the tween's completion action.
    /// </summary>
    private void MoveCapObjectToTable(GameObject obj, Spline spline, bool state, System.Action<GameObject> callback)
    {
        bool result = true;

        // The flask name is the cap name without "_Cap", so "Erlenmeyer Flask 5ppm_Cap" gives
        // "Erlenmeyer Flask 5ppm".
        string parentObjname = obj.name.ToString().Replace("_Cap", string.Empty);

        if (state == false)
        {
            // When closing, Find searches the cap's current parent for a direct child with the
            // flask's name and makes that child the new parent. This works because opening moved
            // the cap up to the flask's own parent.
            obj.transform.parent = obj.transform.parent.Find(parentObjname);

            // Running the spline backward from 1 to 0 brings the cap home along the same path it
            // took when it was opened.
            Tween.Spline(spline, obj.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, completeCallback: callback);
        }
        else if (state == result)
        {
            // Opening moves the cap one level up the hierarchy, from the flask to the flask's
            // parent, so the cap's transform no longer moves with the flask.
            obj.transform.parent = obj.transform.parent.parent;

            Tween.Spline(spline, obj.transform, 0f, 1, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, completeCallback: callback);
        }
    }
    
    /// <summary>
    /// Handles spoid press and release, driven by m_SpoidState and by which object was last
    /// selected. A long press either begins drawing from a flask or empties the spoid into a
    /// cuvette. A release either finishes drawing from a flask or ends a cuvette step. Each
    /// accepted step ends with a call to UpdateSpoidState.
    /// </summary>
    public void OnLongPressEvent(GameObject obj, bool longPressed)
    {
        // m_LastSelectObject names the flask or cuvette the spoid is working on; without it the
        // event is ignored.
        if (!m_LastSelectObject)
        {
            return;
        }

        // Only the pressed object's name is checked here; the five spoid names are handled and any
        // other object is ignored.
        switch (obj.name)
        {
            case "Spoid":
            case "Spoid 5ppm":
            case "Spoid 10ppm":
            case "Spoid 15ppm":
            case "Spoid Sample":
                
                if (longPressed == true)
                {
                    switch (m_SpoidState)
                    {
                        // In None, a press counts only over one of the five flasks. A press over
                        // anything else leaves the state unchanged.
                        case Spoid_State.None:
                            switch (m_LastSelectObject.name)
                            {
                                case "Erlenmeyer Flask Blank":
                                case "Erlenmeyer Flask 5ppm":
                                case "Erlenmeyer Flask 10ppm":
                                case "Erlenmeyer Flask 15ppm":
                                case "Erlenmeyer Flask Sample":
                                    UpdateSpoidState();
                                    break;
                            }
                            
                            break;

                        // Spoid -> First Release
                        case Spoid_State.First_Release:
                            // In First_Release, a press over a cuvette moves liquid. The cuvette
                            // rises from its current level to FILL_CELL_TARGET_LEVEL while the
                            // spoid drains to 0, both over one second.
                            switch (m_LastSelectObject.name)
                            {
                                case "Cuvette Blank":
                                    // Only the cuvette animation has a completion callback; the
                                    // spoid's is null, so CompleteAnimateLiquidVolume runs once
                                    // per transfer. It receives obj, which is the spoid, not the
                                    // cuvette.
                                    StartCoroutine(AnimateLiquidVolume(m_CuvetteBlankLiquidVolume, m_CuvetteBlankLiquidVolume.level, FILL_CELL_TARGET_LEVEL, 1f, true, obj, CompleteAnimateLiquidVolume));
                                    StartCoroutine(AnimateLiquidVolume(m_SpoidBlankLiquidVolume, m_SpoidBlankLiquidVolume.level, 0f, 1f, true, obj, null));

                                    // The solution record is attached to the spoid (obj), not to
                                    // the cuvette, and the whole tool list is logged after each
                                    // add.
                                    SolutionInfo STDBlankBlindSolution = new SolutionInfo("STD Blank", DEFAULT_VOLUME_LEVEL);
                                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(obj, STDBlankBlindSolution);
                                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                                    break;

                                case "Cuvette 5ppm":
                                    StartCoroutine(AnimateLiquidVolume(m_Cuvette5ppmLiquidVolume, m_Cuvette5ppmLiquidVolume.level, FILL_CELL_TARGET_LEVEL, 1f, true, obj, CompleteAnimateLiquidVolume));
                                    StartCoroutine(AnimateLiquidVolume(m_Spoid5ppmLiquidVolume, m_Spoid5ppmLiquidVolume.level, 0f, 1f, true, obj, null));

                                    SolutionInfo STD5ppmBlankSolution = new SolutionInfo("STD Blank", DEFAULT_VOLUME_LEVEL);
                                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(obj, STD5ppmBlankSolution);
                                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                                    break;

                                case "Cuvette 10ppm":
                                    StartCoroutine(AnimateLiquidVolume(m_Cuvette10ppmLiquidVolume, m_Cuvette10ppmLiquidVolume.level, FILL_CELL_TARGET_LEVEL, 1f, true, obj, CompleteAnimateLiquidVolume));
                                    StartCoroutine(AnimateLiquidVolume(m_Spoid10ppmLiquidVolume, m_Spoid10ppmLiquidVolume.level, 0f, 1f, true, obj, null));

                                    SolutionInfo STD10ppmBlankSolution = new SolutionInfo("STD Blank", DEFAULT_VOLUME_LEVEL);
                                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(obj, STD10ppmBlankSolution);
                                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                                    break;

                                case "Cuvette 15ppm":
                                    StartCoroutine(AnimateLiquidVolume(m_Cuvette15ppmLiquidVolume, m_Cuvette15ppmLiquidVolume.level, FILL_CELL_TARGET_LEVEL, 1f, true, obj, CompleteAnimateLiquidVolume));
                                    StartCoroutine(AnimateLiquidVolume(m_Spoid15ppmLiquidVolume, m_Spoid15ppmLiquidVolume.level, 0f, 1f, true, obj, null));

                                    SolutionInfo STD15ppmBlankSolution = new SolutionInfo("STD Blank", DEFAULT_VOLUME_LEVEL);
                                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(obj, STD15ppmBlankSolution);
                                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                                    break;

                                case "Cuvette Sample":
                                    StartCoroutine(AnimateLiquidVolume(m_CuvetteSampleLiquidVolume, m_CuvetteSampleLiquidVolume.level, FILL_CELL_TARGET_LEVEL, 1f, true, obj, CompleteAnimateLiquidVolume));
                                    StartCoroutine(AnimateLiquidVolume(m_SpoidSampleLiquidVolume, m_SpoidSampleLiquidVolume.level, 0f, 1f, true, obj, null));

                                    SolutionInfo STDBlindSolution = new SolutionInfo("STD Blank", DEFAULT_VOLUME_LEVEL);
                                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(obj, STDBlindSolution);
                                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                                    break;
                            }

                            // In this state, UpdateSpoidState runs for any last-selected object,
                            // including objects that are not cuvettes and got no animation.
                            UpdateSpoidState();
                            break;
                    }
                }
                else
                {
                    // A release in None or First_Release, like a press in First_Press or
                    // Second_Press, falls through with no effect.
                    switch (m_SpoidState)
                    {
                        // On release in First_Press, the flask's level is animated to
                        // FILL_FLASK250_TARGET_LEVEL and the spoid fills to FILL_SPOID_FULL_LEVEL.
                        case Spoid_State.First_Press:
                            switch (m_LastSelectObject.name)
                            {
                                case "Erlenmeyer Flask Blank":
                                    StartCoroutine(AnimateLiquidVolume(m_ErlenmeyerFlaskBlankLiquidVolume, m_ErlenmeyerFlaskBlankLiquidVolume.level, FILL_FLASK250_TARGET_LEVEL, 1f, true, obj, CompleteAnimateLiquidVolume));
                                    // Both animations here have callbacks, so
                                    // CompleteAnimateLiquidVolume and CompleteSpoidLiquidVolume
                                    // each run once, and both receive the spoid.
                                    StartCoroutine(AnimateLiquidVolume(m_SpoidBlankLiquidVolume, m_SpoidBlankLiquidVolume.level, FILL_SPOID_FULL_LEVEL, 1f, true, obj, CompleteSpoidLiquidVolume));

                                    SolutionInfo STDBlankBlindSolution = new SolutionInfo("STD Blank", DEFAULT_VOLUME_LEVEL);
                                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(obj, STDBlankBlindSolution);
                                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                                    break;

                                case "Erlenmeyer Flask 5ppm":
                                    StartCoroutine(AnimateLiquidVolume(m_ErlenmeyerFlask5ppmLiquidVolume, m_ErlenmeyerFlask5ppmLiquidVolume.level, FILL_FLASK250_TARGET_LEVEL, 1f, true, obj, CompleteAnimateLiquidVolume));
                                    StartCoroutine(AnimateLiquidVolume(m_Spoid5ppmLiquidVolume, m_Spoid5ppmLiquidVolume.level, FILL_SPOID_FULL_LEVEL, 1f, true, obj, CompleteSpoidLiquidVolume));

                                    // The label stored with the spoid follows the flask: "STD
                                    // Blank", "STD 5ppm", "STD 10ppm", "STD 15ppm" or "Sample".
                                    SolutionInfo STD5ppmBlankSolution = new SolutionInfo("STD 5ppm", DEFAULT_VOLUME_LEVEL);
                                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(obj, STD5ppmBlankSolution);
                                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                                    break;

                                case "Erlenmeyer Flask 10ppm":
                                    StartCoroutine(AnimateLiquidVolume(m_ErlenmeyerFlask10ppmLiquidVolume, m_ErlenmeyerFlask10ppmLiquidVolume.level, FILL_FLASK250_TARGET_LEVEL, 1f, true, obj, CompleteAnimateLiquidVolume));
                                    StartCoroutine(AnimateLiquidVolume(m_Spoid10ppmLiquidVolume, m_Spoid10ppmLiquidVolume.level, FILL_SPOID_FULL_LEVEL, 1f, true, obj, CompleteSpoidLiquidVolume));

                                    SolutionInfo STD10ppmBlankSolution = new SolutionInfo("STD 10ppm", DEFAULT_VOLUME_LEVEL);
                                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(obj, STD10ppmBlankSolution);
                                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                                    break;

                                case "Erlenmeyer Flask 15ppm":
                                    StartCoroutine(AnimateLiquidVolume(m_ErlenmeyerFlask15ppmLiquidVolume, m_ErlenmeyerFlask15ppmLiquidVolume.level, FILL_FLASK250_TARGET_LEVEL, 1f, true, obj, CompleteAnimateLiquidVolume));
                                    StartCoroutine(AnimateLiquidVolume(m_Spoid15ppmLiquidVolume, m_Spoid15ppmLiquidVolume.level, FILL_SPOID_FULL_LEVEL, 1f, true, obj, CompleteSpoidLiquidVolume));

                                    SolutionInfo STD15ppmBlankSolution = new SolutionInfo("STD 15ppm", DEFAULT_VOLUME_LEVEL);
                                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(obj, STD15ppmBlankSolution);
                                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                                    break;

                                case "Erlenmeyer Flask Sample":
                                    StartCoroutine(AnimateLiquidVolume(m_ErlenmeyerFlaskSampleLiquidVolume, m_ErlenmeyerFlaskSampleLiquidVolume.level, FILL_FLASK250_TARGET_LEVEL, 1f, true, obj, CompleteAnimateLiquidVolume));
                                    StartCoroutine(AnimateLiquidVolume(m_SpoidSampleLiquidVolume, m_SpoidSampleLiquidVolume.level, FILL_SPOID_FULL_LEVEL, 1f, true, obj, CompleteSpoidLiquidVolume));

                                    SolutionInfo STDBlindSolution = new SolutionInfo("Sample", DEFAULT_VOLUME_LEVEL);
                                    SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(obj, STDBlindSolution);
                                    SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                                    break;
                            }

                            // As in First_Release, the state update happens whatever the last
                            // selected object is.
                            UpdateSpoidState();
                            break;

                        // Spoid -> Second Press
                        case Spoid_State.Second_Press:
                            // In Second_Press, a release over any of the five cuvettes only
                            // updates the state and no liquid moves. Over anything else the state
                            // stays as it is.
                            switch (m_LastSelectObject.name)
                            {
                                case "Cuvette Blank":

                                case "Cuvette 5ppm":

                                case "Cuvette 10ppm":

                                case "Cuvette 15ppm":

                                case "Cuvette Sample":
                                    UpdateSpoidState();
                                    break;
                            }

                            break;
                    }
                }

                break;
        }
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////
    // SpoidObject

    private void RotateSpoidObj(GameObject obj, bool rotating)
    {
        // There are two fixed end orientations. Rotating true turns the spoid to (-180, -90, 180)
        // and calls CompleteRotation afterward. False returns it to (-90, 0, 90) with no callback,
        // because state is passed as false.
        if (rotating)
        {
            StartCoroutine(RotateObj(obj, new Vector3(-180f, -90f, 180f), true, rotating, CompleteRotation));
        }
        else
        {
            StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, 90f), false, rotating, CompleteRotation));
        }
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////

    private void RotateSpectrometerCoverObj(GameObject obj, bool rotating)
    {
        // Both directions pass state true, so CompleteRotation is called with the rotating flag
        // once the two-second turn ends.
        if (rotating)
        {
            StartCoroutine(RotateObj(obj, new Vector3(-180f, -90f, 0f), true, rotating, CompleteRotation));
        }
        else
        {
            StartCoroutine(RotateObj(obj, new Vector3(-90f, -90f, 0f), true, rotating, CompleteRotation));
        }
    }

    /// <summary>
    /// Waits two seconds, then hands the object to the callback. A null callback would throw at
    /// that point.
    /// </summary>
    IEnumerator HighlightObjForSeconds(GameObject obj, System.Action<GameObject> callback)
    {
        yield return new WaitForSeconds(2f);

        callback(obj);
    }

    /// <summary>
    /// Turns obj toward the Euler angles in endPos over about two seconds. Only when state is true
    /// does it report back through callback(obj, rotating).
    /// </summary>
    IEnumerator RotateObj(GameObject obj, Vector3 endPos, bool state, bool rotating,
        System.Action<GameObject, bool> callback)
    {
        float elapsedTime = 0f;
        while (elapsedTime <= 2f)
        {
            elapsedTime += Time.deltaTime;

            // Each frame interpolates from the current rotation rather than the starting one,
            // using t = elapsedTime / 2, so the turn eases out. At 1 s, t is 0.5 and that frame
            // covers half the remaining angle. Once elapsedTime passes 2, t exceeds 1, Lerp clamps
            // it, and the object lands exactly on the target.
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos),
                elapsedTime / 2);
            yield return null;
        }

        // With state false the callback is skipped, which is why callers pass null in that case.
        if (state == true)
        {
            callback(obj, rotating);
        }
    }

    /// <summary>
    /// Moves a LiquidVolume level from startValue to endValue over totalTime with a small wobble,
    /// then passes sopidObj to the callback.
    /// </summary>
    IEnumerator AnimateLiquidVolume(LiquidVolume liquidVolume, float startValue, float endValue, float totalTime,
        bool islevel, GameObject sopidObj, System.Action<GameObject> callback)
    {
        float lastTime = 0f;
        // The loop uses fixed 0.02 s steps, so a totalTime of 1 gives 50 steps. Each step waits at
        // least 0.02 s, so with slow frames the whole animation takes longer than totalTime.
        float timeStep = 0.02f;

        // The level is set to startValue first; callers pass the current level, so nothing jumps.
        liquidVolume.level = startValue;
        while (lastTime < totalTime)
        {
            lastTime += timeStep;
            // A sine wobble of plus or minus 0.05, driven by Time.time times 20, is added on top
            // of the linear level. For example, halfway through a 0 to 1 move the level sits
            // between 0.45 and 0.55.
            liquidVolume.level =
                Mathf.Lerp(startValue, endValue, lastTime / totalTime) + 0.05f * Mathf.Sin(Time.time * 20f);
            yield return new WaitForSeconds(timeStep);
        }

        // This final assignment removes the wobble so the level ends exactly at endValue.
        liquidVolume.level = endValue;

        // If islevel is false or the callback is null, the animation finishes without a callback.
        if (islevel == true && callback != null)
        {
            callback(sopidObj);
        }
    }

    /// <summary>
    /// Waits half a second, moves the camera back to m_MoveCameraUVVISObj over DEFAULT_MOVE_TIME,
    /// then waits elapse more seconds before the coroutine ends.
    /// </summary>
    IEnumerator DelayCameraMove(GameObject cuvetteObj, float elapse)
    {
            yield return new WaitForSeconds(0.5f);

            MoveCamera(m_MoveCameraUVVISObj, DEFAULT_MOVE_TIME);
        
            yield return new WaitForSeconds(elapse);
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////

    private void CompletedCapAction(GameObject obj)
    {
    }

    /// <summary>
    /// Completion for a spoid move that also drops the current selection and lowers ObjectMoving.
    /// </summary>
    private void CompletedSpoidMoveAction(GameObject obj)
    {
        if (m_FirstSelectObject != null)
        {
            m_FirstSelectObject = null;
        }

        ObjectMoving = false;
    }

    /// <summary>
    /// Unlike CompletedSpoidMoveAction, this keeps m_FirstSelectObject and only lowers
    /// ObjectMoving.
    /// </summary>
    private void CompletedSpoidFirstMoveAction(GameObject obj)
    {
        ObjectMoving = false;
    }

    /// <summary>
    /// Completion for spoid tweens started in OnMovePositionClickEvent. It clears focus, highlight
    /// and selection, and lowers ObjectMoving. Then, for the arriving spoid, it shows its wiper
    /// object if one is assigned, records a fixed position index, and clears both its flask and
    /// cuvette flags.
    /// </summary>
    private void CompletedSpoidAction(GameObject obj)
    {
        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
        HighlightObj(obj, false);


        if (m_FirstSelectObject != null)
        {
            m_FirstSelectObject = null;
        }

        ObjectMoving = false;

        switch (obj.name)
        {
            case "Spoid":
                if (m_Spoid_0ppm_WiperObj)
                {
                    m_Spoid_0ppm_WiperObj.SetActive(true);
                }

                // The fixed indices are 113 for Spoid, 114 for 5ppm, 115 for 10ppm, 116 for 15ppm
                // and 112 for Sample. Each replaces the index taken from the target list when the
                // move started.
                SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(113, obj.name);

                // Clearing SpoidOnFlaskBlank lets OnCapClickEvent toggle the blank flask's cap
                // again.
                SpoidOnFlaskBlank = false;
                SpoidOnCuvetteBlank = false;
                break;

            case "Spoid 5ppm":
                if (m_Spoid_5ppm_WiperObj)
                {
                    m_Spoid_5ppm_WiperObj.SetActive(true);
                }

                SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(114, obj.name);

                SpoidOnFlask5ppm = false;
                SpoidOnCuvette5ppm = false;
                break;

            case "Spoid 10ppm":
                if (m_Spoid_10ppm_WiperObj)
                {
                    m_Spoid_10ppm_WiperObj.SetActive(true);
                }

                SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(115, obj.name);

                SpoidOnFlask10ppm = false;
                SpoidOnCuvette10ppm = false;
                break;

            case "Spoid 15ppm":
                if (m_Spoid_15ppm_WiperObj)
                {
                    m_Spoid_15ppm_WiperObj.SetActive(true);
                }

                SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(116, obj.name);

                SpoidOnFlask15ppm = false;
                SpoidOnCuvette15ppm = false;
                break;
            case "Spoid Sample":
                if (m_Spoid_Sample_WiperObj)
                {
                    m_Spoid_Sample_WiperObj.SetActive(true);
                }

                SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(112, obj.name);

                SpoidOnFlaskSample = false;
                SpoidOnCuvetteSample = false;
                break;
        }
    }

    /// <summary>
    /// Completion for cuvette tweens. It clears the selection, hides the matching glove hand,
    /// records the cuvette's slot index, and starts the camera return.
    /// </summary>
    private void CompletedCuvetteAction(GameObject obj)
    {
        if (m_FirstSelectObject != null)
        {
            m_FirstSelectObject = null;
        }

        switch (obj.name)
        {
            case "Cuvette Blank":
                if (m_GloveHandCuvetteBlank.activeSelf)
                {
                    m_GloveHandCuvetteBlank.SetActive(false);
                }

                // Indices 105 to 109 go to Blank, 5ppm, 10ppm, 15ppm and Sample, in that order.
                SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(105, obj.name);

                break;

            case "Cuvette 5ppm":
                if (m_GloveHandCuvette5ppm.activeSelf)
                {
                    m_GloveHandCuvette5ppm.SetActive(false);
                }

                SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(106, obj.name);

                break;

            case "Cuvette 10ppm":
                if (m_GloveHandCuvette10ppm.activeSelf)
                {
                    m_GloveHandCuvette10ppm.SetActive(false);
                }

                SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(107, obj.name);

                break;

            case "Cuvette 15ppm":
                if (m_GloveHandCuvette15ppm.activeSelf)
                {
                    m_GloveHandCuvette15ppm.SetActive(false);
                }

                SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(108, obj.name);

                break;

            case "Cuvette Sample":
                if (m_GloveHandCuvetteSample.activeSelf)
                {
                    m_GloveHandCuvetteSample.SetActive(false);
                }

                SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(109, obj.name);

                break;
        }

        // Runs for every name, including names not matched above. The camera moves back after 0.5
        // s, and the 3 s only lengthens the coroutine's wait after that.
        StartCoroutine(DelayCameraMove(obj, 3));
    }
}
