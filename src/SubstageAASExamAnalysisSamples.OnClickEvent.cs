/*
 * Handles every click on the lab scene, dispatching on the clicked object's exact name. Most tools
 * use a select-then-target pattern. The first click stores the tool in m_FirstSelectObject and
 * highlights it, and clicking the same object again clears that selection. A click on another
 * object treats it as the target: its state is checked (caps, covers, occupancy, scale reading,
 * fitted paper), then a spline move starts whose completion callback carries the step on.
 * ObjectMoving, set when most moves start, makes later clicks return early. The scale, hot plate
 * and fume hood doors are plain toggles that need no selection.
 */
#define IGNORE_LOG
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common.Data;
using Common.Fsm;
using Common.Base;
using Common.Vector;
using Common.Pattern;
using Common.Utils;
using TMPro;
using DG.Tweening;
using PlayerData;

public partial class SubstageAASExamAnalysisSamples : MonoBehaviour
{
    #region Public Method

    /// <summary>
    /// obj is matched by its full name in both switches. A name that matches no case does nothing
    /// once the guards pass, because the second switch has no default.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        // In HOLD_READY the click picks an object to carry toward the main camera instead of
        // running the table flow. Every path in this branch returns, so the code below never runs
        // for it.
        if(PelraRixToolbar.G.GetMoveObjectButtonState() == ToolbarButtonState.HOLD_READY)
        {
            switch (obj.name)
            {
                // Only these eight beaker and flask names can be held. Any other object reaches
                // the default warning.
                case "B.T3.250_blank":
                case "B.T3.250_1":
                case "B.T3.250_2":
                case "B.T3.250_3":
                case "F.H2.100_blank":
                case "F.H2.100_1":
                case "F.H2.100_2":
                case "F.H2.100_3":
                    // The camera director is locked before the move starts. m_HoldObjectName
                    // records the held object for the HOLD_OBJECT check below.
                    GCameraDirector.G.Lock();
                    m_HoldObjectName = obj.name;
                    MoveObjectToMainCamera(obj, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
                    return;

                // This path fills the warning panel and text directly rather than calling
                // ShowWarningMessageBox.
                default:
                    m_WarningMessageBoxObj.SetActive(true);
                    m_MessageText.text = "이동할 수 없는 기구 입니다.";
                    return;

            }
        }
        else if(PelraRixToolbar.G.GetMoveObjectButtonState() == ToolbarButtonState.HOLD_OBJECT)
        {
            // In HOLD_OBJECT, clicking the held object again is ignored. A click on any other
            // object falls through to the normal handling below.
            if(m_HoldObjectName == obj.name)
            {
                return;
            }
        }

        Debug.Log(" ### OnClickEvent obj.name = " + obj.name + ", ObjectMoving = " + ObjectMoving);

        // This guard sits before the switch, so while a move runs it drops every click. That
        // includes the scale power, zero and hot plate buttons as well as tool selections.
        if (ObjectMoving == true)
        {
            return;
        }

        // Tool cases share one shape. With no selection, the clicked object becomes the selection.
        // A click on the selected object deselects it. With a different selection, the clicked
        // object is the target of a move.
        switch (obj.name)
        {
            // Beakers are either a selectable tool or the target for a dish, a spoid or a watch
            // glass.
            case "B.T3.250_blank":
            case "B.T3.250_1":
            case "B.T3.250_2":
            case "B.T3.250_3":
                if (m_FirstSelectObject != null)
                {

                    if(m_FirstSelectObject == obj)
                    {
                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_FirstSelectObject = null;
                        return;
                    }

                    // Checks run in order: the beaker must not be covered by a watch glass, and
                    // then nothing may already be inside it. Either failure returns with the
                    // selection kept.
                    if(GetBeakerWatchGlassOpenState(obj) == false)
                    {
                        ShowWarningMessageBox("시계접시로 닫혀 있습니다.");
                        return;
                    }

                    // Any entered-object name other than "None" counts as occupied.
                    if(GetEnterObjectName(obj).Equals("None") == false)
                    {
                        ShowWarningMessageBox("비커가 사용중입니다.");
                        return;
                    }


                    // NOTE: 스푼이면 이동할 수 없습니다.
                    if (m_FirstSelectObject.name.Contains("AAS_Spoon"))
                    {
                        ShowWarningMessageBox("비커로 이동할 수 없습니다.");
                        return;
                    }

                    //평량접시
                    if (m_FirstSelectObject.name.Contains("AAS_Dish"))
                    {
                        // The dish's current table position is stored before it leaves. Its
                        // collider is disabled for the duration of the move.
                        ObjectMoving = true;
                        m_LastSelectObject = obj;
                        DisableObjectBoxCollider(m_FirstSelectObject);
                        m_DishTableOriginPosition = m_FirstSelectObject.transform.position;
                        // With the dish on the micro scale, this branch only sets
                        // MoveCooperDishState and starts the 0.5 second door coroutine; it calls
                        // no move function itself. The dish move therefore depends on
                        // MicroScaleDoorTransitionCompleted. Off the scale, the dish moves
                        // straight to the beaker.
                        if(ObjectOnMicroScale == true)
                        {
                            MoveCooperDishState = true;
                            StartCoroutine(MocroScaleDoorTransition(m_MicroScaleDoorObj, true, 0.5f, MicroScaleDoorTransitionCompleted));
                            TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                            HighlightObj(m_FirstSelectObject, false);
                        }
                        else
                        {
                            MoveDishToBeaker(m_FirstSelectObject, m_LastSelectObject, m_CopperDishToBeakerSpline, MoveDishToBeakerCompleted);
                            TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                            HighlightObj(m_FirstSelectObject, false);
                        }
                    }
                    //스포이드
                    else if (m_FirstSelectObject.name.Contains("Spoid"))
                    {
                        // A selection that is none of dish, spoid or watch glass (a flask, for
                        // example) reaches no branch. Nothing is shown and it stays selected.
                        ObjectMoving = true;
                        m_LastSelectObject = obj;
                        // UseSpoidName marks this spoid as in use. A non-empty value blocks
                        // selecting the spoon or any other spoid further down.
                        UseSpoidName = m_FirstSelectObject.name;
                        SpoidCurrentStayObject = obj;
                        // The volume panel is hidden for a beaker target, while the acid and water
                        // branches show it.
                        m_VolumeSetPanelObj.SetActive(false);
                        ShowHideWiperControl(m_FirstSelectObject, false);
                        MoveSpoidToBeaker(m_FirstSelectObject, m_LastSelectObject, m_SpoidToBeakerSpline, MoveSpoidToBeakerCompleted);
                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    //시계접시
                    else if (m_FirstSelectObject.name.Contains("WatchGlass"))
                    {
                        ObjectMoving = true;
                        m_LastSelectObject = obj;
                        // The selected watch glass moves onto the clicked beaker, which covers it
                        // for the watch-glass check above.
                        MoveWatchGlassToBeaker(m_FirstSelectObject, m_LastSelectObject, m_WatchGlassToBeakerSpline, MoveWatchGlassToBeakerCompleted);
                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }

                }
                else
                {
                    // First click on a beaker. The target markers show where it can go.
                    m_FirstSelectObject = obj;
                    TableTargetLocationControl.G.ShowMoveToTargetFocus();
                    HighlightObj(obj, true);
                }

                break;

            // The copper bottle is selectable, but as a target it only accepts the spoon.
            case "Copper_Bottle":


                if (m_FirstSelectObject != null)
                {

                    if (m_FirstSelectObject == obj)
                    {
                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_FirstSelectObject = null;
                        return;
                    }

                    // Occupancy is checked first and the cap second. GetCapState returning false
                    // means the cap is closed.
                    if (GetEnterObjectName(obj).Equals("None") == false)
                    {
                        ShowWarningMessageBox("구리합금(Cu) 통이 사용중입니다.");
                        return;
                    }

                    if(GetCapState(obj) == false)
                    {
                        ShowWarningMessageBox("구리합금(Cu) 통의 마개가 닫혀 있어 사용할 수 없습니다.");
                        return;
                    }

                    // NOTE: 스푼만 이동할 수 있습니다.
                    if (m_FirstSelectObject.name.Contains("AAS_Spoon"))
                    {
                        // The spoon's table position is stored before it moves into the bottle.
                        // Any other selected tool gets no message and stays selected.
                        ObjectMoving = true;
                        m_LastSelectObject = obj;
                        m_SpoonTableOriginPosition = m_FirstSelectObject.transform.position;
                        ShowHideWiperControl(m_FirstSelectObject, false);
                        MoveSpoonToCopperBottle(m_FirstSelectObject, obj, m_SpoonToCopperSpline, MoveSpoonToCopperBottleCompleted);

                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);

                        // This explicit return gives the same result as the break below.
                        return;
                    }


                }
                else
                {
                    m_FirstSelectObject = obj;
                    TableTargetLocationControl.G.ShowMoveToTargetFocus();
                    HighlightObj(obj, true);

                }

                break;
            // The spoon can be selected but is never a target.
            case "AAS_Spoon":

                if (m_FirstSelectObject != null)
                {
                    if (m_FirstSelectObject == obj)
                    {
                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_FirstSelectObject = null;
                        return;
                    }

                    // There is no return here, so the earlier selection stays active after the
                    // warning.
                    ShowWarningMessageBox("스푼으로 이동할 수 없습니다.");
                }
                else
                {
                    // The spoon's name never equals a spoid's name. So any non-empty UseSpoidName
                    // blocks selecting the spoon; for example, "NitricAcid_Spoid" recorded here
                    // gives the warning.
                    if(UseSpoidName != string.Empty && UseSpoidName != obj.name)
                    {
                        ShowWarningMessageBox("사용중인 스포이드가 있습니다.");
                        return;
                    }

                    // When the spoon was last entered into the copper bottle, clicking it can load
                    // copper before it is selected again.
                    if (m_CurrentEnterObject != null)
                    {
                        switch (m_CurrentEnterObject.name)
                        {
                            case "Copper_Bottle":


                                // The code expects the spoon's first child to be the copper piece.
                                if (obj.transform.childCount > 0)
                                {
                                    GameObject child = (GameObject)obj.transform.GetChild(0).gameObject;

                                    if(child.name.Contains("Copper") == false)
                                    {

                                        // Re-parenting to another object and back makes the child
                                        // the last sibling, so GetChild(0) then returns the next
                                        // child. Example: children [Tip, Copper] become [Copper,
                                        // Tip]. The next check does not re-test the name.
                                        child.transform.parent = m_CurrentEnterObject.transform;
                                        child.transform.parent = obj.transform;
                                        child = (GameObject)obj.transform.GetChild(0).gameObject;
                                    }


                                    float inputValue;
                                    // Loading needs a hidden copper child and a number in the
                                    // weight field; otherwise the spoon is only selected. Once
                                    // loaded, the child is active, so later clicks do not load
                                    // again.
                                    if (child.activeSelf == false && float.TryParse(m_WeightValueInputField.text, out inputValue))
                                    {

                                        // Instantiating the still-inactive child gives an inactive
                                        // clone. The original is then shown. The spoon ends with a
                                        // visible copper piece at index 0 and a hidden copy as its
                                        // last child.
                                        GameObject targetObj1 = GameObject.Instantiate(child);
                                        child.SetActive(true);
                                        targetObj1.name = child.name;
                                        targetObj1.transform.parent = obj.transform;
                                        targetObj1.transform.position = child.transform.position;
                                        targetObj1.transform.localScale = child.transform.localScale;
                                        // The clone's parent, position and scale copy the
                                        // original's, and its local rotation is reset to zero.
                                        targetObj1.transform.localEulerAngles = Vector3.zero;


                                        // The typed weight becomes the amount of Cu recorded for
                                        // the spoon. Copper is loaded only when the input field
                                        // holds a number. The value is not range-checked.
                                        SolutionInfo solutionInfo = new SolutionInfo("Cu", inputValue);
                                        SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(obj, solutionInfo);
                                        // The tool info list is logged after the new record is
                                        // added.
                                        SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();

                                    }
                                }

                                break;
                        }

                    }


                    // The spoon is selected whether or not copper was loaded.
                    m_FirstSelectObject = obj;
                    TableTargetLocationControl.G.ShowMoveToTargetFocus();
                    HighlightObj(obj, true);

                }

                break;

            // The dish accepts only a spoon as the incoming tool.
            case "AAS_Dish":
                if (m_FirstSelectObject != null)
                {
                    if (m_FirstSelectObject == obj)
                    {
                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_FirstSelectObject = null;
                        return;
                    }

                    if (m_FirstSelectObject.name.Contains("AAS_Spoon"))
                    {
                        // An inactive first child marks an empty spoon. A spoon with no children
                        // skips this check.
                        if(m_FirstSelectObject.transform.childCount > 0)
                        {
                            GameObject child = (GameObject)m_FirstSelectObject.transform.GetChild(0).gameObject;
                            if(child.activeSelf == false)
                            {
                                ShowWarningMessageBox("스푼이 비어있어 이동할 수 없습니다.");
                                return;
                            }
                        }


                        // The check compares the displayed text as a string, so the reading must
                        // match ZERO_MICROSCALE_VALUE character for character.
                        if (m_MicroScaleWeightText.text != ZERO_MICROSCALE_VALUE)
                        {
                            ShowWarningMessageBox("저울의 0점이 맞지 않습니다.");
                            return;
                        }
                        else if (m_MicroScaleWeightText.text == ZERO_MICROSCALE_VALUE && ObjectOnMicroScale == true)
                        {
                            ObjectMoving = true;
                            m_LastSelectObject = obj;
                            // Colliders on both spoon and dish are disabled before the scoop
                            // motion starts.
                            DisableObjectBoxCollider(m_FirstSelectObject);
                            DisableObjectBoxCollider(obj);
                            // The weight panel and its open flag are closed together.
                            m_WeightSetPanelObj.SetActive(false);
                            WeightSetPanelOpenState = false;
                            MoveCopperSpoonToUp(m_FirstSelectObject, obj, m_ScoopUpCopperSpline, MoveCopperSpoonToUpCompleted);
                            TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                            HighlightObj(m_FirstSelectObject, false);
                        }

                    }
                    else
                    {
                        // A non-spoon selection gets the warning but stays selected.
                        ShowWarningMessageBox("평량접시로 이동할 수 없습니다.");
                    }
                    
                }
                else
                {
                    // First click on the dish selects it as a tool.
                    m_FirstSelectObject = obj;
                    TableTargetLocationControl.G.ShowMoveToTargetFocus();
                    HighlightObj(obj, true);
                }
                break;



            case "MicroScalePowerButton":

                // Each press toggles power and resets the zero state to None, so a power cycle
                // discards any earlier zero press.
                m_PowerButton_AudioSource.Play();
                MicroScalePowerButtonState = !MicroScalePowerButtonState;
                m_ZeroButtonState = ZeroButton_State.None;

                if (MicroScalePowerButtonState == true)
                {
                    // The display shows the power-on value when turning on and an empty string
                    // when turning off.
                    UpdateMicroScaleWeightText(POWERON_MICROSCALE_VALUE);
                }
                else
                {
                    UpdateMicroScaleWeightText(string.Empty);
                }

                break;

            case "ZeroButton":

                // The zero button works only with the scale powered; otherwise it warns and
                // returns.
                if(MicroScalePowerButtonState == true)
                {
                    m_ZeroButton_AudioSource.Play();

                    if (ObjectOnMicroScale == true)
                    {

                        // More than two children under m_DishObj records the press as On_Cu_Press.
                        // Two or fewer counts as a dish press.
                        if(m_DishObj.transform.childCount > 2)
                        {
                            m_ZeroButtonState = ZeroButton_State.On_Cu_Press;
                        }
                        else
                        {

                            // A dish press that follows a Cu press resets
                            // COPPERDISH_MICROSCALE_VALUE to the zero reading. Example: press with
                            // three children, remove one, then press again.
                            if(m_ZeroButtonState == ZeroButton_State.On_Cu_Press)
                            {
                                COPPERDISH_MICROSCALE_VALUE = SubstageAASExamAnalysisSamples.ZERO_MICROSCALE_VALUE;
                            }

                            m_ZeroButtonState = ZeroButton_State.On_Dish_Press;
                        }

                    }
                    else
                    {
                        // With nothing on the scale, the press is recorded as Default_Press.
                        m_ZeroButtonState = ZeroButton_State.Default_Press;
                    }

                    // Every accepted zero press sets the display to the zero reading.
                    UpdateMicroScaleWeightText(ZERO_MICROSCALE_VALUE, true);

                }
                else
                {
                    ShowWarningMessageBox("저울의 전원이 꺼져 있습니다.");
                    return;
                }

                break;

            case "HotPlate_PowerButton":
                // Initialisation takes the state being switched to, and the flag flips afterward.
                // Example: off (false) calls HotPlateTemperatureInit(true) and then sets the flag
                // to true.
                if (HotPlatePowerOnState == true)
                {
                    HotPlateTemperatureInit(false);
                }
                else
                {
                    HotPlateTemperatureInit(true);
                }

                m_HotPlate_PowerButton_AudioSource.Play();
                HotPlatePowerOnState = !HotPlatePowerOnState;

                break;


            // The acid bottle is only a target. With no selection the empty else does nothing, so
            // the bottle itself is never selected.
            case "HydrochoricAcid":
                if(m_FirstSelectObject != null)
                {
                    if(m_FirstSelectObject == obj)
                    {
                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_FirstSelectObject = null;
                        return;
                    }

                    // Occupancy is checked before the cap. Here a true cap state is the only one
                    // that lets a spoid proceed.
                    if (GetEnterObjectName(obj).Equals("None") == false)
                    {
                        ShowWarningMessageBox("염산(HCl)용액이 사용중입니다.");
                        return;
                    }


                    if(GetCapState(obj) == true)
                    {
                        // A non-spoid selection with the cap open gets no message and stays
                        // selected.
                        if(m_FirstSelectObject.name.Contains("Spoid"))
                        {

                            // A spoid may enter if it was never used (its solution name contains
                            // "None") or was last used with this same bottle. Example: a spoid
                            // recorded with "NitricAcid" clicked on HydrochoricAcid takes the else
                            // branch.
                            if (GetUseSolutionName(m_FirstSelectObject) == obj.name || GetUseSolutionName(m_FirstSelectObject).Contains("None"))
                            {
                                // This move does not set ObjectMoving, unlike the beaker moves
                                // above. It shows the volume panel rather than hiding it.
                                m_LastSelectObject = obj;
                                UseSpoidName = m_FirstSelectObject.name;
                                SpoidCurrentStayObject = obj;
                                m_VolumeSetPanelObj.SetActive(true);
                                ShowHideWiperControl(m_FirstSelectObject, false);
                                // MoveToCompleted is the shared callback for spoid moves into the
                                // acid and distilled water targets.
                                MoveSpoidToTargetObject(m_FirstSelectObject, obj, m_SpoidToBeakerSpline, MoveToCompleted);
                                TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                                HighlightObj(m_FirstSelectObject, false);

                            }
                            else
                            {
                                // Only the two known previous solutions produce a message. Any
                                // other recorded name returns silently.
                                switch (GetUseSolutionName(m_FirstSelectObject))
                                {
                                    case "NitricAcid":
                                        ShowWarningMessageBox("질산(HNO₃)용액에 사용했던 스포이드 입니다.");
                                        break;
                                    case "DistilledWaterBeaker":
                                        ShowWarningMessageBox("증류수에 사용했던 스포이드 입니다.");
                                        break;

                                }
                                return;
                            }

                        }
                    }
                    else
                    {
                        ShowWarningMessageBox("염산(HCl)용액의 마개가 닫혀 있어 사용할 수 없습니다.");
                        return;
                    }
                }
                else
                {

                }


                break;


            // The nitric acid bottle follows the same steps as the hydrochloric one, with the
            // solution names swapped.
            case "NitricAcid":
                if (m_FirstSelectObject != null)
                {
                    if (m_FirstSelectObject == obj)
                    {
                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_FirstSelectObject = null;
                        return;
                    }

                    if (GetEnterObjectName(obj).Equals("None") == false)
                    {
                        ShowWarningMessageBox("질산(HNO₃)용액이 사용중입니다.");
                        return;
                    }


                    // As above, the cap must be open for a spoid to go in.
                    if (GetCapState(obj) == true)
                    {
                        if (m_FirstSelectObject.name.Contains("Spoid"))
                        {
                            // Example: a spoid recorded with "HydrochoricAcid" is refused here and
                            // gets the matching warning.
                            if (GetUseSolutionName(m_FirstSelectObject) == obj.name || GetUseSolutionName(m_FirstSelectObject).Contains("None"))
                            {
                                m_LastSelectObject = obj;
                                UseSpoidName = m_FirstSelectObject.name;
                                SpoidCurrentStayObject = obj;
                                m_VolumeSetPanelObj.SetActive(true);
                                ShowHideWiperControl(m_FirstSelectObject, false);
                                MoveSpoidToTargetObject(m_FirstSelectObject, obj, m_SpoidToBeakerSpline, MoveToCompleted);
                                TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                                HighlightObj(m_FirstSelectObject, false);

                            }
                            else
                            {
                                switch (GetUseSolutionName(m_FirstSelectObject))
                                {
                                    case "HydrochoricAcid":
                                        ShowWarningMessageBox("염산(HCl)용액에 사용했던 스포이드 입니다.");
                                        break;
                                    case "DistilledWaterBeaker":
                                        ShowWarningMessageBox("증류수에 사용했던 스포이드 입니다.");
                                        break;

                                }
                                return;
                            }
                        }
                    }
                    else
                    {
                        ShowWarningMessageBox("질산(HNO₃)용액의 마개가 닫혀 있어 사용할 수 없습니다.");
                        return;
                    }
                }
                else
                {

                }

                break;

            // Distilled water has no cap check. Its spoid move uses m_SpoidSpline instead of
            // m_SpoidToBeakerSpline.
            case "DistilledWaterBeaker":
                if (m_FirstSelectObject != null)
                {
                    if (m_FirstSelectObject == obj)
                    {
                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_FirstSelectObject = null;
                        return;
                    }

                    if (GetEnterObjectName(obj).Equals("None") == false)
                    {
                        ShowWarningMessageBox("증류수가 사용중입니다.");
                        return;
                    }


                    // A non-spoid selection gets no message and stays selected.
                    if (m_FirstSelectObject.name.Contains("Spoid"))
                    {

                        // As with the acids, the spoid must be unused or last used with this
                        // beaker.
                        if (GetUseSolutionName(m_FirstSelectObject) == obj.name || GetUseSolutionName(m_FirstSelectObject).Contains("None"))
                        {
                            m_LastSelectObject = obj;
                            UseSpoidName = m_FirstSelectObject.name;
                            SpoidCurrentStayObject = obj;
                            m_VolumeSetPanelObj.SetActive(true);
                            ShowHideWiperControl(m_FirstSelectObject, false);
                            MoveSpoidToTargetObject(m_FirstSelectObject, obj, m_SpoidSpline, MoveToCompleted);
                            TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                            HighlightObj(m_FirstSelectObject, false);

                        }
                        else
                        {
                            switch (GetUseSolutionName(m_FirstSelectObject))
                            {
                                case "HydrochoricAcid":
                                    ShowWarningMessageBox("염산(HCl)용액에 사용했던 스포이드 입니다.");
                                    break;
                                case "NitricAcid":
                                    ShowWarningMessageBox("질산(HNO₃)용액에 사용했던 스포이드 입니다.");
                                    break;

                            }
                            return;
                        }




                    }


                }
                else
                {

                }

                break;

            // Spoids can be selected but never targeted. A clicked spoid with another tool
            // selected warns and keeps that selection.
            case "HydrochoricAcid_Spoid":

                if(m_FirstSelectObject != null)
                {
                    if (m_FirstSelectObject == obj)
                    {
                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_FirstSelectObject = null;
                        return;
                    }

                    ShowWarningMessageBox("스포이드로 이동할 수 없습니다.");
                }
                else
                {
                    // An active spoon blocks every spoid. Then another spoid in use blocks it,
                    // though the spoid already named in UseSpoidName may be reselected.
                    if(m_UseSpoon == true)
                    {
                        ShowWarningMessageBox("스푼이 사용중 입니다.");
                        return;
                    }

                    if (UseSpoidName != string.Empty && UseSpoidName != obj.name)
                    {
                        ShowWarningMessageBox("사용중인 스포이드가 있습니다.");
                        return;
                    }

                    m_FirstSelectObject = obj;
                    TableTargetLocationControl.G.ShowMoveToTargetFocus();
                    HighlightObj(obj, true);

                }


                break;

            case "NitricAcid_Spoid":

                if (m_FirstSelectObject != null)
                {
                    if (m_FirstSelectObject == obj)
                    {
                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_FirstSelectObject = null;
                        return;
                    }

                    ShowWarningMessageBox("스포이드로 이동할 수 없습니다.");
                }
                else
                {
                    // Same guards as the hydrochloric acid spoid.
                    if (m_UseSpoon == true)
                    {
                        ShowWarningMessageBox("스푼이 사용중 입니다.");
                        return;
                    }

                    if (UseSpoidName != string.Empty && UseSpoidName != obj.name)
                    {
                        ShowWarningMessageBox("사용중인 스포이드가 있습니다.");
                        return;
                    }

                    m_FirstSelectObject = obj;
                    TableTargetLocationControl.G.ShowMoveToTargetFocus();
                    HighlightObj(obj, true);

                }

                break;

            case "DistilledWater_Spoid":

                if (m_FirstSelectObject != null)
                {
                    if (m_FirstSelectObject == obj)
                    {
                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_FirstSelectObject = null;
                        return;
                    }

                    ShowWarningMessageBox("스포이드로 이동할 수 없습니다.");
                }
                else
                {
                    // Same guards as the other spoids.
                    if (m_UseSpoon == true)
                    {
                        ShowWarningMessageBox("스푼이 사용중 입니다.");
                        return;
                    }

                    if (UseSpoidName != string.Empty && UseSpoidName != obj.name)
                    {
                        ShowWarningMessageBox("사용중인 스포이드가 있습니다.");
                        return;
                    }

                    m_FirstSelectObject = obj;
                    TableTargetLocationControl.G.ShowMoveToTargetFocus();
                    HighlightObj(obj, true);

                }
                break;

            // Watch glasses are tools only. Clicking one while another object is selected warns
            // and keeps the first selection.
            case "WatchGlass_1":
            case "WatchGlass_2":
            case "WatchGlass_3":
            case "WatchGlass_4":
                if(m_FirstSelectObject != null)
                {
                    // Deselecting has no return here, but the break below ends the method the same
                    // way.
                    if(m_FirstSelectObject == obj)
                    {
                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_FirstSelectObject = null;
                    }
                    else
                    {
                        ShowWarningMessageBox("시계 접시로 이동할 수 없습니다.");
                        return;
                    }


                }
                else
                {
                    m_FirstSelectObject = obj;
                    TableTargetLocationControl.G.ShowMoveToTargetFocus();
                    HighlightObj(obj, true);
                }
                break;

            // Door clicks toggle the clicked hood door whatever is selected, and leave the
            // selection unchanged.
            case "FumeHood1_Door":
            case "FumeHood2_Door":
            case "FumeHood3_Door":

                OpenCloseFumeHoodDoor(obj);
                break;

            // Funnels are targets when something is selected. With no selection, the funnel itself
            // moves.
            case "Funnels_Glass_1":
            case "Funnels_Glass_2":
            case "Funnels_Glass_3":
            case "Funnels_Glass_4":

                if (m_FirstSelectObject != null)
                {
                    if(m_FirstSelectObject == obj)
                    {
                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_FirstSelectObject = null;
                        return;
                    }

                    // The scan runs before the tool checks. It records the first child whose name
                    // contains "Filter_Paper" in m_SelectFilterPaperObj even if a later check
                    // refuses the move. With no such child, the state stays false and the field
                    // keeps its earlier value.
                    bool filterPaperState = false;

                    for (int i = 0; i < obj.transform.childCount; ++i)
                    {
                        Transform child = obj.transform.GetChild(i);

                        if (child.name.Contains("Filter_Paper") == true)
                        {
                            filterPaperState = child.gameObject.activeSelf;
                            m_SelectFilterPaperObj = child.gameObject;
                            break;                         
                        }
                    }



                    // A spoid selection is refused before the occupancy check.
                    if (m_FirstSelectObject.name.Contains("Spoid"))
                    {
                        ShowWarningMessageBox("플라스크로 이동할 수 없습니다.");
                        return;
                    }

                    if (GetEnterObjectName(obj).Equals("None") == false)
                    {
                        ShowWarningMessageBox("깔대기가 사용중입니다.");
                        return;
                    }



                    // The filter paper branch is tested before the beaker branch. It is guarded by
                    // m_FilterPaperMoving rather than ObjectMoving, so the general move guard
                    // above does not block it.
                    if (m_FirstSelectObject.name.Contains("Click_Filter_paper"))
                    {
                        if (filterPaperState == true)
                        {
                            ShowWarningMessageBox("거름종이를 사용하고 있습니다.");
                            return;
                        }

                        // A second paper click during a running paper move is ignored without a
                        // message.
                        if (m_FilterPaperMoving == true)
                        {
                            return;
                        }

                        m_LastSelectObject = obj;

                        m_FilterPaperMoving = true;
                        // Only the funnel is passed, not the selected paper object.
                        MoveFilterPaperToFunnelsGlass(obj, m_FilterPaperToFunnelGlassSpline, MoveFilterPaperToFunnelsGlassCompleted);
                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else if (m_FirstSelectObject.name.Contains("B."))
                    {

                        // Beaker pouring checks run in order: not covered, has recorded contents,
                        // funnel not in open state, flask below, paper fitted, copper dissolved.
                        // The first failure warns and returns.
                        if(GetBeakerWatchGlassOpenState(m_FirstSelectObject) == false)
                        {
                            ShowWarningMessageBox("비커가 시계접시로 닫혀 있습니다.");
                            return;
                        }

                        SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                        // Contents are looked up by the beaker's name. A null record is reported
                        // as an empty beaker.
                        LaboratoryToolInfo beakerLaboratoryToolInfo = SingleSceneObject<GLaboratoryToolInfo>.G.GetLaboratoryToolInfo(m_FirstSelectObject.name);

                        if(beakerLaboratoryToolInfo == null)
                        {
                            ShowWarningMessageBox("비커가 비어 있습니다.");
                            return;
                        }

                        // An open funnel gets the same missing-flask warning as a funnel with no
                        // flask below.
                        if(GetFunnelsGlassOpenState(obj) == true)
                        {
                            ShowWarningMessageBox("깔대기 아래에 플라스크가 없어 사용할 수 없습니다.");
                            return;
                        }

                        GameObject checkObj = GetFunnelsGlassBelowObject(obj);                      
                        if(checkObj == null)
                        {
                            ShowWarningMessageBox("깔대기 아래에 플라스크가 없어 사용할 수 없습니다.");
                            return;
                        }
                        else
                        {
                            // The flask is stored before the paper check, so it is set even when
                            // that check refuses the move.
                            m_SelectFunnelsGlassBelowFlaskObj = checkObj;
                            Debug.Log(" ### m_SelectFunnelsGlassBelowFlaskObj.name = " + m_SelectFunnelsGlassBelowFlaskObj);
                        }

                        if (filterPaperState == false)
                        {
                            ShowWarningMessageBox("거름종이를 장착하지 않아 이동할 수 없습니다.");
                            return;
                        }
                        else
                        {
                            bool isCopperSoluion = false;

                            List<SolutionInfo> tempLaboratoryToolInfo = beakerLaboratoryToolInfo.GetAllSolutionInfo();
                            foreach (SolutionInfo v in tempLaboratoryToolInfo)
                            {
                                Debug.Log(" ### tool name = " + beakerLaboratoryToolInfo.Name + ", v.name = " + v.Name + ", v.Capacity" + v.Capacity);

                                // Every Cu entry requires the beaker's copper object to have zero
                                // scale. Unity's Vector3 comparison tolerates tiny differences, so
                                // a scale shrunk to nearly zero passes. GetCopperObject's result
                                // is used without a null check.
                                if (v.Name == "Cu")
                                {
                                    isCopperSoluion = true;

                                    GameObject tempObj = GetCopperObject(m_FirstSelectObject);
                                    if(tempObj.transform.localScale != Vector3.zero)
                                    {
                                        ShowWarningMessageBox("구리 합금이 용해되어 있지 않습니다.");
                                        return;
                                    }


                                }
                            }



                            ObjectMoving = true;
                            m_LastSelectObject = obj;
                            // The beaker's position and local rotation are stored before it moves
                            // to pour.
                            m_OriginEmptyBeakerPosition = m_FirstSelectObject.transform.position;
                            m_OriginEmptyBeakerRotate = m_FirstSelectObject.transform.localEulerAngles;

                            MoveBeakerToFunnelsGlass(m_FirstSelectObject, obj, m_BeakertoFunnelGlassSpline, MoveBeakerToFunnelsGlassCompleted);
                            TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                            HighlightObj(m_FirstSelectObject, false);
                        }
                    }
                    else if (m_FirstSelectObject.name.Contains("DistilledWater"))
                    {

                        // Only the distilled water bottle reaches here. DistilledWater_Spoid also
                        // contains "DistilledWater" but is stopped by the Spoid check above, and
                        // the distilled water beaker is never selected. No filter paper is needed.
                        if (GetFunnelsGlassOpenState(obj) == true)
                        {
                            ShowWarningMessageBox("깔대기 아래에 플라스크가 없어 사용할 수 없습니다.");
                            return;
                        }

                        GameObject checkObj = GetFunnelsGlassBelowObject(obj);
                        if (checkObj == null)
                        {
                            ShowWarningMessageBox("깔대기 아래에 플라스크가 없어 사용할 수 없습니다.");
                            return;
                        }
                        else
                        {
                            m_SelectFunnelsGlassBelowFlaskObj = checkObj;
                            Debug.Log(" ### m_SelectFunnelsGlassBelowFlaskObj.name = " + m_SelectFunnelsGlassBelowFlaskObj);
                        }



                        ObjectMoving = true;
                        // The flask field is cleared and the funnel is recorded, which tells this
                        // pour apart from the direct flask pour below.
                        m_UseFlaskObj = null;
                        m_LastSelectObject = obj;
                        m_UseFunnglesGlassObj = obj;
                        MoveDistallWaterToFunnelsGlass(m_FirstSelectObject, obj, m_DistilledWaterToFunnelGlassSpline, MoveDistallWaterToFunnelsGlassCompleted);
                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                }
                else
                {
                    // With no selection, an occupied funnel warns. FummelsGlassMoving drops repeat
                    // clicks while a funnel move runs.
                    if (GetEnterObjectName(obj).Equals("None") == false)
                    {
                        ShowWarningMessageBox("깔대기가 사용중입니다.");
                        return;
                    }

                    if (FummelsGlassMoving == true)
                    {
                        return;
                    }

                    FummelsGlassMoving = true;

                    // The open state is set before the move along
                    // m_FunnelGlassToBackPositionSpline starts. The funnel is never stored as
                    // m_FirstSelectObject.
                    SetFunnelsGlassOpenState(obj);

                    MoveFunnelsGlassToMovePosition(obj, m_FunnelGlassToBackPositionSpline, MoveFunnelsGlassToMovePositionCompleted);
                }


                break;

            // A flask is either a selectable tool or a target for the distilled water bottle only.
            case "F.H2.100_blank":
            case "F.H2.100_1":
            case "F.H2.100_2":
            case "F.H2.100_3":

                if (m_FirstSelectObject != null)
                {
                    if (m_FirstSelectObject == obj)
                    {
                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_FirstSelectObject = null;
                        return;
                    }

                    if (GetEnterObjectName(obj).Equals("None") == false)
                    {
                        ShowWarningMessageBox("플라스크가 사용중입니다.");
                        return;
                    }

                    // The cap is checked after occupancy. A false cap state refuses the move.
                    if(GetCapState(obj) == false)
                    {
                        ShowWarningMessageBox("플라스크의 마개가 닫혀 있어 사용할 수 없습니다.");
                        return;
                    }

                    // The Spoid test comes before the DistilledWater test, so DistilledWater_Spoid
                    // is refused here.
                    if (m_FirstSelectObject.name.Contains("Spoid"))
                    {
                        ShowWarningMessageBox("플라스크로 이동할 수 없습니다.");
                        return;
                    }

                    if (m_FirstSelectObject.name.Contains("DistilledWater"))
                    {
                        // Only flasks listed in m_FlaskOnTableList can be filled directly.
                        if(m_FlaskOnTableList.Contains(obj) == false)
                        {
                            ShowWarningMessageBox("플라스크가 깔대기 스탠드에 있어 사용할 수 없습니다.");
                            return;
                        }

                        // m_UseFlaskObj records the flask for this pour. The move reuses the
                        // funnel-pour spline.
                        m_UseFlaskObj = obj;
                        m_LastSelectObject = obj;
                        ObjectMoving = true;
                        MoveDistallWaterBottleToFlask(m_FirstSelectObject, obj, m_DistilledWaterToFunnelGlassSpline, MoveDistallWaterBottleToFlaskCompleted);
                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        // Any other tool warns and stays selected.
                        ShowWarningMessageBox("플라스크로 이동할 수 없습니다.");
                    }
                }
                else
                {
                    m_FirstSelectObject = obj;
                    TableTargetLocationControl.G.ShowMoveToTargetFocus();
                    HighlightObj(obj, true);

                }

                break;

            // The bottle is a tool only. It pours into a funnel or a flask and cannot be targeted.
            case "DistilledWaterBottle":

                if (m_FirstSelectObject != null)
                {
                    if (m_FirstSelectObject == obj)
                    {
                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_FirstSelectObject = null;
                        return;
                    }

                    ShowWarningMessageBox("증류수로 이동할 수 없습니다.");
                }
                else
                {
                    m_FirstSelectObject = obj;
                    TableTargetLocationControl.G.ShowMoveToTargetFocus();
                    HighlightObj(obj, true);

                }


                break;


            case "Click_Filter_paper":

                // Clicking the paper while another object is selected does nothing.
                if(m_FirstSelectObject != null)
                {
                    if(m_FirstSelectObject == obj)
                    {
                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_FirstSelectObject = null;
                        return;
                    }
                }
                else
                {
                    // The paper is highlighted without showing target markers, unlike the other
                    // tools.
                    m_FirstSelectObject = obj;
                    HighlightObj(obj, true);
                }

                break;

        }

    }



    #endregion

}
