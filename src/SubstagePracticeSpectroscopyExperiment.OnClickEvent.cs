/*
 * Handles clicks on objects in a UV-VIS spectroscopy practice scene as a two-step selection. A
 * first click on a spoid or cuvette stores it in m_FirstSelectObject, highlights it and shows
 * target markers; a second click on a matching flask or cuvette sends the selected spoid along
 * m_SpoidSpline with a Pixelplacement spline tween. Per-sample booleans (SpoidOnFlask*,
 * SpoidOnCuvette*) record where each spoid sits and keep a second spoid from being picked up while
 * one is inserted. ObjectMoving is raised when a tween starts, and every click is a no-op while it
 * stays set. Clicks on the measurement button and the spectrometer cover check or toggle
 * instrument state instead of moving anything.
 */
using UnityEngine;
using Pixelplacement;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class SubstagePracticeSpectroscopyExperiment : MonoBehaviour
{
    /// <summary>
    /// Dispatches on obj.name, so the result of a click depends on earlier clicks through the
    /// m_FirstSelectObject field. For example, clicking "Spoid 5ppm" and then "Erlenmeyer Flask
    /// 5ppm" moves that spoid into the flask, while clicking the flask with nothing selected does
    /// nothing. Names not listed in the switch fall through with no effect.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        // Ignores all input while a tween started below is in flight. Without this, a click could
        // reposition the spline anchors under a running tween or start a second tween on the same
        // spline.
        if (ObjectMoving)
            return;

        // Fetched on every click, even when no move follows. Only anchors named "SpoidAnchor" and
        // "TargetAnchor" are used below, and moving them reshapes m_SpoidSpline before each tween.
        Pixelplacement.SplineAnchor[] anchors = m_SpoidSpline.GetComponentsInChildren<Pixelplacement.SplineAnchor>();

        // Clicking the already-selected object again cancels the selection. This runs before the
        // switch, so it applies to every name, including spoids and cuvettes whose cases would
        // otherwise treat a repeat click differently.
        if (m_FirstSelectObject == obj)
        {
            HighlightObj(m_FirstSelectObject, false);
            // Hides every target marker, whichever set ("UVVIS" or "UVVIS-Spoid") was shown when
            // the object was selected.
            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

            m_FirstSelectObject = null;
            return;
        }

        // Matches exact GameObject names, so renaming an object in the scene disconnects it from
        // this handler without any error.
        switch (obj.name)
        {
            // Starts the measurement only when the instrument is ready. Checks run in the order
            // cover, cuvette mounting, liquid volume, and the first failure shows one warning and
            // returns. The current selection is neither used nor cleared by this button.
            case "Button_6":
                {
                    // UVVISCoverState true means the cover is open, as the warning text and the
                    // cover toggle below show. The button is refused until the cover is closed
                    // again.
                    if(UVVISCoverState)
                    {
                        ShowWarningMessageBox("분광분석기기의 커버가 열려 있습니다.");
                        return;
                    }

                    // All five cuvettes (blank, 5, 10 and 15 ppm, and sample) must be mounted; a
                    // single missing one blocks the run.
                    if (!STDBlankCuvetteMountState || !STD5ppmCuvetteMountState || !STD10ppmCuvetteMountState || !STD15ppmCuvetteMountState || !SampleCuvetteMountState)
                    {
                        ShowWarningMessageBox("분광분석기기에 Cuvette이 장착되어 있지 않습니다.");
                        return;
                    }

                    // Each cuvette's liquid level must be above zero, so a level of exactly 0
                    // counts as empty. A single empty cuvette blocks the run.
                    if (m_CuvetteBlankLiquidVolume.level <= 0 ||
                        m_Cuvette5ppmLiquidVolume.level <= 0 ||
                        m_Cuvette10ppmLiquidVolume.level <= 0 ||
                        m_Cuvette15ppmLiquidVolume.level <= 0 ||
                        m_CuvetteSampleLiquidVolume.level <= 0)
                    {
                        ShowWarningMessageBox("Cuvette에 분석할 용액이 없습니다.");
                        return;
                    }

                    // The program state is advanced only from PrepareExperiment. In any other
                    // state the button does nothing, even after passing all checks.
                    if(m_ProgramState == ProgramState.PrepareExperiment)
                    {
                        UpdateProgramState();
                    }
                }
                break;

            // "Spoid" is the blank spoid, paired with "Erlenmeyer Flask Blank" and "Cuvette Blank"
            // below. No spoid case ever acts as a move target; these cases can only select the
            // spoid or refuse.
            case "Spoid":
                {
                    // Refuses while any other spoid is in a flask. The four flags tested are every
                    // flask flag except this spoid's own SpoidOnFlaskBlank, so the blank spoid can
                    // still be picked up from its own flask.
                    if(SpoidOnFlask5ppm || SpoidOnFlask10ppm || SpoidOnFlask15ppm || SpoidOnFlaskSample)
                    {
                        ShowWarningMessageBox("Flask에 스포이드가 존재하여 스포이드를 이동할 수 없습니다.");
                        return;
                    }

                    // Same rule for cuvettes: any other spoid in a cuvette blocks selection.
                    // SpoidOnCuvetteBlank is deliberately not part of the test.
                    if (SpoidOnCuvette5ppm || SpoidOnCuvette10ppm || SpoidOnCuvette15ppm || SpoidOnCuvetteSample)
                    {
                        ShowWarningMessageBox("Cuvette에 스포이드가 존재하여 스포이드를 이동할 수 없습니다.");
                        return;
                    }

                    // Reached only when a different object is already selected, because the
                    // same-object case returned before the switch. The click never replaces that
                    // selection. It warns when this spoid is not in its flask and returns silently
                    // when it is.
                    if (m_FirstSelectObject != null)
                    {
                        if (!SpoidOnFlaskBlank)
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                        }

                        return;
                    }

                    // Makes the blank spoid the pending first selection; the next click on its
                    // flask or its cuvette completes the move.
                    m_FirstSelectObject = obj;

                    // "UVVIS-Spoid" is the marker set used when a spoid is selected; a selected
                    // cuvette shows "UVVIS" instead.
                    SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS-Spoid");

                    HighlightObj(obj, true);
                }
                break;

            // Same selection rules as "Spoid", applied to the 5 ppm spoid. Here the flags left out
            // of the two occupancy checks are SpoidOnFlask5ppm and SpoidOnCuvette5ppm.
            case "Spoid 5ppm":
                {
                    if (SpoidOnFlaskBlank || SpoidOnFlask10ppm || SpoidOnFlask15ppm || SpoidOnFlaskSample)
                    {
                        ShowWarningMessageBox("Flask에 스포이드가 존재하여 스포이드를 이동할 수 없습니다.");
                        return;
                    }

                    if (SpoidOnCuvetteBlank || SpoidOnCuvette10ppm || SpoidOnCuvette15ppm || SpoidOnCuvetteSample)
                    {
                        ShowWarningMessageBox("Cuvette에 스포이드가 존재하여 스포이드를 이동할 수 없습니다.");
                        return;
                    }

                    // For example, with "Cuvette Blank" selected, clicking this spoid warns unless
                    // SpoidOnFlask5ppm is true. Either way the selection stays on the cuvette.
                    if (m_FirstSelectObject != null)
                    {
                        if (!SpoidOnFlask5ppm)
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                        }
                        return;
                    }

                    // Selects the 5 ppm spoid, which only "Erlenmeyer Flask 5ppm" and "Cuvette
                    // 5ppm" accept as a second click.
                    m_FirstSelectObject = obj;

                    SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS-Spoid");
                    HighlightObj(obj, true);
                }
                break;

            // 10 ppm spoid: same checks, with SpoidOnFlask10ppm and SpoidOnCuvette10ppm left out
            // so it can leave its own flask or cuvette.
            case "Spoid 10ppm":
                {
                    if (SpoidOnFlaskBlank || SpoidOnFlask5ppm || SpoidOnFlask15ppm || SpoidOnFlaskSample)
                    {
                        ShowWarningMessageBox("Flask에 스포이드가 존재하여 스포이드를 이동할 수 없습니다.");
                        return;
                    }

                    if (SpoidOnCuvetteBlank || SpoidOnCuvette5ppm || SpoidOnCuvette15ppm || SpoidOnCuvetteSample)
                    {
                        ShowWarningMessageBox("Cuvette에 스포이드가 존재하여 스포이드를 이동할 수 없습니다.");
                        return;
                    }

                    // A pending selection is kept; this click only warns when the 10 ppm spoid is
                    // not in its flask.
                    if (m_FirstSelectObject != null)
                    {
                        if (!SpoidOnFlask10ppm)
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                        }

                        return;
                    }

                    // Selects the 10 ppm spoid for a following click on its flask or cuvette.
                    m_FirstSelectObject = obj;

                    SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS-Spoid");
                    HighlightObj(obj, true);
                }
                break;

            // 15 ppm spoid: the occupancy checks test the other four spoids' flags and skip
            // SpoidOnFlask15ppm and SpoidOnCuvette15ppm.
            case "Spoid 15ppm":
                {
                    if (SpoidOnFlaskBlank || SpoidOnFlask5ppm || SpoidOnFlask10ppm || SpoidOnFlaskSample)
                    {
                        ShowWarningMessageBox("Flask에 스포이드가 존재하여 스포이드를 이동할 수 없습니다.");
                        return;
                    }

                    if (SpoidOnCuvetteBlank || SpoidOnCuvette5ppm || SpoidOnCuvette10ppm || SpoidOnCuvetteSample)
                    {
                        ShowWarningMessageBox("Cuvette에 스포이드가 존재하여 스포이드를 이동할 수 없습니다.");
                        return;
                    }

                    // Keeps an existing selection. It warns only if the 15 ppm spoid is not in its
                    // flask.
                    if (m_FirstSelectObject != null)
                    {
                        if (!SpoidOnFlask15ppm)
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                        }

                        return;
                    }

                    // Selects the 15 ppm spoid and shows the spoid target markers.
                    m_FirstSelectObject = obj;

                    SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS-Spoid");
                    HighlightObj(obj, true);
                }
                break;

            // Sample spoid: its own SpoidOnFlaskSample and SpoidOnCuvetteSample are the flags left
            // out of the two occupancy checks.
            case "Spoid Sample":
                {
                    if (SpoidOnFlaskBlank || SpoidOnFlask5ppm || SpoidOnFlask10ppm || SpoidOnFlask15ppm)
                    {
                        ShowWarningMessageBox("Flask에 스포이드가 존재하여 스포이드를 이동할 수 없습니다.");
                        return;
                    }

                    if (SpoidOnCuvetteBlank || SpoidOnCuvette5ppm || SpoidOnCuvette10ppm || SpoidOnCuvette15ppm)
                    {
                        ShowWarningMessageBox("Cuvette에 스포이드가 존재하여 스포이드를 이동할 수 없습니다.");
                        return;
                    }

                    // With another object already selected, this click returns without changing
                    // the selection. It warns unless the sample spoid is in its flask.
                    if (m_FirstSelectObject != null)
                    {
                        if (!SpoidOnFlaskSample)
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                        }

                        return;
                    }

                    // Selects the sample spoid, which only the sample flask and sample cuvette
                    // accept next.
                    m_FirstSelectObject = obj;

                    SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS-Spoid");
                    HighlightObj(obj, true);
                }
                break;

            // Flask cases act only as the second click; with nothing selected, clicking a flask
            // reaches the break and nothing happens. A successful click is the leg of the spoid
            // path that enters the flask and ends in CompletedSpoidFirstMoveAction.
            case "Erlenmeyer Flask Blank":
                {
                    if (m_FirstSelectObject != null)
                    {
                        // A false result from GetCapState is treated as a closed stopper, per the
                        // warning text. The spoid cannot enter, and the selection is kept for
                        // another try.
                        if (!GetCapState(obj))
                        {
                            ShowWarningMessageBox("플라스크 마개가 닫혀있습니다. 다시 이동시키세요.");
                            return;
                        }

                        // Only the blank spoid may enter the blank flask. A selected cuvette or a
                        // different spoid gets the warning and stays selected.
                        if (m_FirstSelectObject.name != "Spoid")
                        {
                            ShowWarningMessageBox("Blank용 스포이드만 이동할 수 있습니다.");
                            return;
                        }

                        // The flask must have a child named "Position Spoid"; its world position
                        // becomes the end point of the spline.
                        if (obj.transform.Find("Position Spoid").gameObject)
                        {
                            // m_LastSelectObject holds the destination flask. m_FirstSelectObject
                            // still holds the spoid, and this method clears neither.
                            m_LastSelectObject = obj;

                            // Places the start anchor at the spoid's current position and the end
                            // anchor at the flask's "Position Spoid", so the tween begins where
                            // the spoid already is. Any number of anchors with those names are all
                            // moved, and anchors with other names are left alone.
                            for (int i = 0; i < anchors.Length; i++)
                            {
                                if (anchors[i].name == "SpoidAnchor")
                                {
                                    anchors[i].gameObject.transform.position = m_FirstSelectObject.transform.position;
                                }

                                if (anchors[i].name == "TargetAnchor")
                                {
                                    GameObject obj1 = obj.transform.Find("Position Spoid").gameObject;

                                    if (obj1)
                                    {
                                        anchors[i].gameObject.transform.position = obj1.transform.position;
                                    }
                                }
                            }

                            // Removes the target markers and the spoid's highlight before the move
                            // starts.
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

                            HighlightObj(m_FirstSelectObject, false);

                            // The wiper object is hidden only if it is assigned; an unassigned
                            // reference is skipped.
                            if(m_Spoid_0ppm_WiperObj)
                            {
                                m_Spoid_0ppm_WiperObj.SetActive(false);
                            }

                            // From here on, ObjectMoving blocks further clicks. The flask flag is
                            // set at the start of the tween rather than at its end, so the
                            // occupancy checks already treat the blank spoid as inserted while it
                            // moves.
                            ObjectMoving = true;
                            SpoidOnFlaskBlank = true;

                            // Moves the spoid's transform from 0 to 1 along m_SpoidSpline over
                            // DEFAULT_MOVE_TIME, with no delay, ease-in-out, no looping, no
                            // turning to face the path, and obeying the time scale.
                            // CompletedSpoidFirstMoveAction runs at the end. The anchors must be
                            // placed first, because the tween follows the path they define.
                            Tween.Spline(m_SpoidSpline, m_FirstSelectObject.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidFirstMoveAction, true);

                            // A negative index is skipped. Otherwise the spoid's entry in
                            // ObjectLocationControl.objects is set to an empty string, so that
                            // slot no longer names the spoid; the index is looked up a second time
                            // for the assignment.
                            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                            {
                                SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                            }

                            // Called with true after every successful spoid move in this file,
                            // into flasks and cuvettes alike, and always after the tween has been
                            // started.
                            RotateSpoidObj(m_FirstSelectObject, true);
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                    }
                }
                break;

            // 5 ppm flask: same sequence as the blank flask, but it accepts only "Spoid 5ppm" and
            // hides m_Spoid_5ppm_WiperObj.
            case "Erlenmeyer Flask 5ppm":
                {
                    if (m_FirstSelectObject != null)
                    {
                        // The stopper check comes before the spoid-name check, so a closed flask
                        // gives the stopper warning whatever is selected.
                        if (!GetCapState(obj))
                        {
                            ShowWarningMessageBox("플라스크 마개가 닫혀있습니다. 다시 이동시키세요.");
                            return;
                        }

                        if (m_FirstSelectObject.name != "Spoid 5ppm")
                        {
                            ShowWarningMessageBox("5mg/L용 스포이드만 이동할 수 있습니다.");
                            return;
                        }

                        if (obj.transform.Find("Position Spoid").gameObject)
                        {
                            m_LastSelectObject = obj;

                            // Anchors go from the 5 ppm spoid's current position to this flask's
                            // "Position Spoid".
                            for (int i = 0; i < anchors.Length; i++)
                            {
                                if (anchors[i].name == "SpoidAnchor")
                                {
                                    anchors[i].gameObject.transform.position = m_FirstSelectObject.transform.position;
                                }

                                if (anchors[i].name == "TargetAnchor")
                                {
                                    GameObject obj1 = obj.transform.Find("Position Spoid").gameObject;

                                    if (obj1)
                                    {
                                        anchors[i].gameObject.transform.position = obj1.transform.position;
                                    }
                                }
                            }

                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

                            HighlightObj(m_FirstSelectObject, false);

                            if (m_Spoid_5ppm_WiperObj)
                            {
                                m_Spoid_5ppm_WiperObj.SetActive(false);
                            }

                            ObjectMoving = true;
                            // Once set, this flag lets the 5 ppm spoid be clicked silently while
                            // another object is selected, and blocks the other spoids from being
                            // selected.
                            SpoidOnFlask5ppm = true;

                            // Same tween as the blank flask, ending in
                            // CompletedSpoidFirstMoveAction.
                            Tween.Spline(m_SpoidSpline, m_FirstSelectObject.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidFirstMoveAction, true);

                            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                            {
                                SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                            }

                            RotateSpoidObj(m_FirstSelectObject, true);
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                    }
                }
                break;

            // 10 ppm flask: accepts only "Spoid 10ppm"; otherwise identical to the blank flask
            // case.
            case "Erlenmeyer Flask 10ppm":
                {
                    if (m_FirstSelectObject != null)
                    {
                        if (!GetCapState(obj))
                        {
                            ShowWarningMessageBox("플라스크 마개가 닫혀있습니다. 다시 이동시키세요.");
                            return;
                        }

                        if (m_FirstSelectObject.name != "Spoid 10ppm")
                        {
                            ShowWarningMessageBox("10mg/L용 스포이드만 이동할 수 있습니다.");
                            return;
                        }

                        // Without a "Position Spoid" child, the else branch below warns and leaves
                        // the selection in place.
                        if (obj.transform.Find("Position Spoid").gameObject)
                        {
                            m_LastSelectObject = obj;

                            for (int i = 0; i < anchors.Length; i++)
                            {
                                if (anchors[i].name == "SpoidAnchor")
                                {
                                    anchors[i].gameObject.transform.position = m_FirstSelectObject.transform.position;
                                }

                                if (anchors[i].name == "TargetAnchor")
                                {
                                    GameObject obj1 = obj.transform.Find("Position Spoid").gameObject;

                                    if (obj1)
                                    {
                                        anchors[i].gameObject.transform.position = obj1.transform.position;
                                    }
                                }
                            }

                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

                            HighlightObj(m_FirstSelectObject, false);

                            if (m_Spoid_10ppm_WiperObj)
                            {
                                m_Spoid_10ppm_WiperObj.SetActive(false);
                            }

                            ObjectMoving = true;
                            // Marks the 10 ppm spoid as in its flask from the start of the move.
                            SpoidOnFlask10ppm = true;

                            Tween.Spline(m_SpoidSpline, m_FirstSelectObject.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidFirstMoveAction, true);

                            // Empties the 10 ppm spoid's location entry when ObjectLocationControl
                            // has one.
                            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                            {
                                SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                            }

                            RotateSpoidObj(m_FirstSelectObject, true);
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                    }
                }
                break;

            // 15 ppm flask: accepts only "Spoid 15ppm" and hides m_Spoid_15ppm_WiperObj before
            // moving it.
            case "Erlenmeyer Flask 15ppm":
                {
                    if (m_FirstSelectObject != null)
                    {
                        if (!GetCapState(obj))
                        {
                            ShowWarningMessageBox("플라스크 마개가 닫혀있습니다. 다시 이동시키세요.");
                            return;
                        }

                        if (m_FirstSelectObject.name != "Spoid 15ppm")
                        {
                            ShowWarningMessageBox("15mg/L용 스포이드만 이동할 수 있습니다.");
                            return;
                        }

                        if (obj.transform.Find("Position Spoid").gameObject)
                        {
                            m_LastSelectObject = obj;

                            // The end anchor comes from this flask's own "Position Spoid" child,
                            // so each flask supplies its own entry point.
                            for (int i = 0; i < anchors.Length; i++)
                            {
                                if (anchors[i].name == "SpoidAnchor")
                                {
                                    anchors[i].gameObject.transform.position = m_FirstSelectObject.transform.position;
                                }

                                if (anchors[i].name == "TargetAnchor")
                                {
                                    GameObject obj1 = obj.transform.Find("Position Spoid").gameObject;

                                    if (obj1)
                                    {
                                        anchors[i].gameObject.transform.position = obj1.transform.position;
                                    }
                                }
                            }

                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

                            HighlightObj(m_FirstSelectObject, false);

                            if (m_Spoid_15ppm_WiperObj)
                            {
                                m_Spoid_15ppm_WiperObj.SetActive(false);
                            }

                            ObjectMoving = true;
                            // Set before the tween starts, so it already blocks other spoids
                            // during the move.
                            SpoidOnFlask15ppm = true;

                            Tween.Spline(m_SpoidSpline, m_FirstSelectObject.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidFirstMoveAction, true);

                            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                            {
                                SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                            }

                            RotateSpoidObj(m_FirstSelectObject, true);
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                    }
                }
                break;

            // Sample flask: accepts only "Spoid Sample"; the move runs inside one extra name test.
            case "Erlenmeyer Flask Sample":
                {
                    if (m_FirstSelectObject != null)
                    {
                        if (!GetCapState(obj))
                        {
                            ShowWarningMessageBox("플라스크 마개가 닫혀있습니다. 다시 이동시키세요.");
                            return;
                        }

                        if (m_FirstSelectObject.name != "Spoid Sample")
                        {
                            ShowWarningMessageBox("분석시료용 스포이드만 이동할 수 있습니다.");
                            return;
                        }

                        if (m_FirstSelectObject.name.Contains("Spoid"))
                        {
                            if (obj.transform.Find("Position Spoid").gameObject)
                            {
                                m_LastSelectObject = obj;

                                for (int i = 0; i < anchors.Length; i++)
                                {
                                    if (anchors[i].name == "SpoidAnchor")
                                    {
                                        anchors[i].gameObject.transform.position = m_FirstSelectObject.transform.position;
                                    }

                                    if (anchors[i].name == "TargetAnchor")
                                    {
                                        GameObject obj1 = obj.transform.Find("Position Spoid").gameObject;

                                        if (obj1)
                                        {
                                            anchors[i].gameObject.transform.position = obj1.transform.position;
                                        }
                                    }
                                }

                                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

                                HighlightObj(m_FirstSelectObject, false);

                                if (m_Spoid_Sample_WiperObj)
                                {
                                    m_Spoid_Sample_WiperObj.SetActive(false);
                                }

                                ObjectMoving = true;
                                // Marks the sample spoid as in its flask; clicks are blocked by
                                // ObjectMoving until the tween's completion handling runs.
                                SpoidOnFlaskSample = true;

                                // Ends in CompletedSpoidFirstMoveAction, like the other four flask
                                // moves.
                                Tween.Spline(m_SpoidSpline, m_FirstSelectObject.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidFirstMoveAction, true);

                                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                                {
                                    SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                                }

                                RotateSpoidObj(m_FirstSelectObject, true);
                            }
                            else
                            {
                                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                                return;
                            }
                        }
                    }
                }
                break;

            // Cuvette cases do two jobs. With nothing selected, the clicked cuvette itself becomes
            // the selection. With a spoid selected, the click is the leg of the spoid path into
            // the cuvette, which ends in CompletedSpoidMoveAction rather than the flask callback.
            // Unlike the flask cases, no stopper check applies here.
            case "Cuvette Blank":
                {
                    if (m_FirstSelectObject != null)
                    {
                        // Any selection other than the blank spoid is refused, including a cuvette
                        // selected first.
                        if (m_FirstSelectObject.name != "Spoid")
                        {
                            ShowWarningMessageBox("Blank용 스포이드만 이동할 수 있습니다.");
                            return;
                        }

                        // Unlike the flask cases, the wiper is hidden before the "Position Spoid"
                        // check, so it stays hidden even when that check ends in a warning.
                        if (m_Spoid_0ppm_WiperObj)
                        {
                            m_Spoid_0ppm_WiperObj.SetActive(false);
                        }

                        if (obj.transform.Find("Position Spoid").gameObject)
                        {
                            m_LastSelectObject = obj;

                            for (int i = 0; i < anchors.Length; i++)
                            {
                                if (anchors[i].name == "SpoidAnchor")
                                {
                                    anchors[i].gameObject.transform.position = m_FirstSelectObject.transform.position;
                                }

                                if (anchors[i].name == "TargetAnchor")
                                {
                                    GameObject obj1 = obj.transform.Find("Position Spoid").gameObject;

                                    if (obj1)
                                    {
                                        anchors[i].gameObject.transform.position = obj1.transform.position;
                                    }
                                }
                            }

                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

                            HighlightObj(m_FirstSelectObject, false);

                            ObjectMoving = true;
                            // Moves the blank spoid's state from flask to cuvette.
                            // SpoidOnFlaskBlank is cleared whatever its previous value; nothing
                            // here requires the spoid to have visited its flask first.
                            SpoidOnFlaskBlank = false;
                            SpoidOnCuvetteBlank = true;

                            // Same spline tween as the flask moves, but it completes with
                            // CompletedSpoidMoveAction.
                            Tween.Spline(m_SpoidSpline, m_FirstSelectObject.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidMoveAction, true);

                            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                            {
                                SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                            }

                            RotateSpoidObj(m_FirstSelectObject, true);
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                    }
                    else
                    {
                        // The cuvette becomes the selection, and the "UVVIS" markers are shown
                        // instead of "UVVIS-Spoid". A following click on a flask or cuvette then
                        // only warns, because those cases accept a spoid selection only. A
                        // following click on a spoid warns or returns without changing the
                        // selection.
                        m_FirstSelectObject = obj;

                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                        HighlightObj(obj, true);
                    }
                }
                break;

            // 5 ppm cuvette: accepts only "Spoid 5ppm" as the incoming spoid; with nothing
            // selected it selects itself.
            case "Cuvette 5ppm":
                {
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject.name != "Spoid 5ppm")
                        {
                            ShowWarningMessageBox("5mg/L용 스포이드만 이동할 수 있습니다.");
                            return;
                        }

                        // Hides the 5 ppm wiper before the position check, as in the blank cuvette
                        // case.
                        if (m_Spoid_5ppm_WiperObj)
                        {
                            m_Spoid_5ppm_WiperObj.SetActive(false);
                        }

                        if (obj.transform.Find("Position Spoid").gameObject)
                        {
                            m_LastSelectObject = obj;

                            for (int i = 0; i < anchors.Length; i++)
                            {
                                if (anchors[i].name == "SpoidAnchor")
                                {
                                    anchors[i].gameObject.transform.position = m_FirstSelectObject.transform.position;
                                }

                                if (anchors[i].name == "TargetAnchor")
                                {
                                    GameObject obj1 = obj.transform.Find("Position Spoid").gameObject;

                                    if (obj1)
                                    {
                                        anchors[i].gameObject.transform.position = obj1.transform.position;
                                    }
                                }
                            }

                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

                            HighlightObj(m_FirstSelectObject, false);

                            ObjectMoving = true;
                            // Clears the flask flag and sets the cuvette flag, so the occupancy
                            // checks now see the 5 ppm spoid in its cuvette.
                            SpoidOnFlask5ppm = false;
                            SpoidOnCuvette5ppm = true;

                            // Starts the move into the cuvette; ObjectMoving was raised just
                            // before, so clicks are ignored from this point.
                            Tween.Spline(m_SpoidSpline, m_FirstSelectObject.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidMoveAction, true);

                            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                            {
                                SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                            }

                            RotateSpoidObj(m_FirstSelectObject, true);
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                    }
                    else
                    {
                        // Selects the 5 ppm cuvette itself when nothing was selected.
                        m_FirstSelectObject = obj;

                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                        HighlightObj(obj, true);
                    }
                }
                break;

            // 10 ppm cuvette: same two roles, accepting only "Spoid 10ppm".
            case "Cuvette 10ppm":
                {
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject.name != "Spoid 10ppm")
                        {
                            ShowWarningMessageBox("10mg/L용 스포이드만 이동할 수 있습니다.");
                            return;
                        }

                        if (m_Spoid_10ppm_WiperObj)
                        {
                            m_Spoid_10ppm_WiperObj.SetActive(false);
                        }

                        // The end anchor is taken from this cuvette's "Position Spoid" child.
                        if (obj.transform.Find("Position Spoid").gameObject)
                        {
                            m_LastSelectObject = obj;

                            for (int i = 0; i < anchors.Length; i++)
                            {
                                if (anchors[i].name == "SpoidAnchor")
                                {
                                    anchors[i].gameObject.transform.position = m_FirstSelectObject.transform.position;
                                }

                                if (anchors[i].name == "TargetAnchor")
                                {
                                    GameObject obj1 = obj.transform.Find("Position Spoid").gameObject;

                                    if (obj1)
                                    {
                                        anchors[i].gameObject.transform.position = obj1.transform.position;
                                    }
                                }
                            }

                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

                            HighlightObj(m_FirstSelectObject, false);

                            ObjectMoving = true;
                            // Moves the 10 ppm spoid's occupancy from flask to cuvette before the
                            // tween runs.
                            SpoidOnFlask10ppm = false;
                            SpoidOnCuvette10ppm = true;

                            Tween.Spline(m_SpoidSpline, m_FirstSelectObject.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidMoveAction, true);

                            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                            {
                                SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                            }

                            RotateSpoidObj(m_FirstSelectObject, true);
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                    }
                    else
                    {
                        // Selects the 10 ppm cuvette and shows the "UVVIS" markers.
                        m_FirstSelectObject = obj;

                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                        HighlightObj(obj, true);
                    }
                }
                break;

            // 15 ppm cuvette: same two roles, accepting only "Spoid 15ppm".
            case "Cuvette 15ppm":
                {
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject.name != "Spoid 15ppm")
                        {
                            ShowWarningMessageBox("15mg/L용 스포이드만 이동할 수 있습니다.");
                            return;
                        }

                        if (m_Spoid_15ppm_WiperObj)
                        {
                            m_Spoid_15ppm_WiperObj.SetActive(false);
                        }

                        if (obj.transform.Find("Position Spoid").gameObject)
                        {
                            m_LastSelectObject = obj;

                            for (int i = 0; i < anchors.Length; i++)
                            {
                                if (anchors[i].name == "SpoidAnchor")
                                {
                                    anchors[i].gameObject.transform.position = m_FirstSelectObject.transform.position;
                                }

                                if (anchors[i].name == "TargetAnchor")
                                {
                                    GameObject obj1 = obj.transform.Find("Position Spoid").gameObject;

                                    if (obj1)
                                    {
                                        anchors[i].gameObject.transform.position = obj1.transform.position;
                                    }
                                }
                            }

                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

                            HighlightObj(m_FirstSelectObject, false);

                            ObjectMoving = true;
                            // Switches the 15 ppm flags from flask to cuvette at the start of the
                            // move.
                            SpoidOnFlask15ppm = false;
                            SpoidOnCuvette15ppm = true;

                            Tween.Spline(m_SpoidSpline, m_FirstSelectObject.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidMoveAction, true);

                            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                            {
                                SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                            }

                            RotateSpoidObj(m_FirstSelectObject, true);
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                    }
                    else
                    {
                        // Selects the 15 ppm cuvette when no selection is pending.
                        m_FirstSelectObject = obj;

                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                        HighlightObj(obj, true);
                    }
                }
                break;

            // Sample cuvette: same two roles, accepting only "Spoid Sample".
            case "Cuvette Sample":
                {
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject.name != "Spoid Sample")
                        {
                            ShowWarningMessageBox("분석시료용 스포이드만 이동할 수 있습니다.");
                            return;
                        }

                        if (m_Spoid_Sample_WiperObj)
                        {
                            m_Spoid_Sample_WiperObj.SetActive(false);
                        }

                        if (obj.transform.Find("Position Spoid").gameObject)
                        {
                            m_LastSelectObject = obj;

                            for (int i = 0; i < anchors.Length; i++)
                            {
                                if (anchors[i].name == "SpoidAnchor")
                                {
                                    anchors[i].gameObject.transform.position = m_FirstSelectObject.transform.position;
                                }

                                if (anchors[i].name == "TargetAnchor")
                                {
                                    GameObject obj1 = obj.transform.Find("Position Spoid").gameObject;

                                    if (obj1)
                                    {
                                        anchors[i].gameObject.transform.position = obj1.transform.position;
                                    }
                                }
                            }

                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

                            HighlightObj(m_FirstSelectObject, false);

                            ObjectMoving = true;
                            // Switches the sample spoid's flags from flask to cuvette. From now
                            // on, the other spoids stay blocked until SpoidOnCuvetteSample is
                            // cleared.
                            SpoidOnFlaskSample = false;
                            SpoidOnCuvetteSample = true;

                            // Same tween as the other cuvette moves, completing with
                            // CompletedSpoidMoveAction.
                            Tween.Spline(m_SpoidSpline, m_FirstSelectObject.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidMoveAction, true);

                            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0)
                            {
                                SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
                            }

                            RotateSpoidObj(m_FirstSelectObject, true);
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                    }
                    else
                    {
                        // Selects the sample cuvette itself when nothing is pending.
                        m_FirstSelectObject = obj;

                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus("UVVIS");
                        HighlightObj(obj, true);
                    }
                }
                break;

            // Toggles the spectrometer cover whatever is selected, and leaves m_FirstSelectObject
            // untouched. For example, a closed cover (false) becomes true (open) after one click,
            // and Button_6 then refuses to start until the cover is clicked again.
            case "Optizen_UV_Cover":
                {
                    UVVISCoverState = !UVVISCoverState;
                    // Animates the cover to match the new state, so the flag is flipped before the
                    // rotation is requested.
                    RotateSpectrometerCoverObj(m_UVVIS_Cover, UVVISCoverState);
                    HighlightObj(obj, false);
                }
                break;
        }
    }
}
