/*
 * Drives the interactive steps of a copper sample analysis scene and keeps their state in fields
 * shared across this partial class. It adds and removes click, mouse-over and hot-plate
 * components, switches colliders, and tracks per-object flags for caps, watch glasses, funnels and
 * flask drop counts, keyed by GameObject name. It also turns micro-scale events into display text,
 * runs pour, gravity, tongs and camera-move sequences through coroutines and callbacks, and fills
 * liquid volumes step by step. Names stored in marker children and in the shared location table
 * link objects to one another. A Pour method starts a timer, and the timer later calls the
 * matching gravity handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Pixelplacement;
using LiquidVolumeFX;

public partial class SubstageAASExamAnalysisSamples : MonoBehaviour
{
    /// <summary>
    /// Makes an object clickable as a tool. The component is added only when missing, so repeated
    /// calls never stack a second one, and a mouse-over manager is always ensured alongside it.
    /// </summary>
    private void AddObjectClickControl(GameObject obj)
    {
        if (obj == null)
            return;

        ToolObjectClickControl tool_obj = obj.GetComponent<ToolObjectClickControl>();
        if (tool_obj == null)
        {
            obj.AddComponent<ToolObjectClickControl>();
        }
        AddObjectMouseOverControl(obj);
    }
    /// <summary>
    /// Undoes AddObjectClickControl by removing the click component and the mouse-over manager.
    /// Unity's Destroy takes effect at the end of the frame, so GetComponent can still return them
    /// until then.
    /// </summary>
    private void DestroyObjectClickControl(GameObject obj)
    {
        if (obj == null)
            return;

        ToolObjectClickControl tool_obj = obj.GetComponent<ToolObjectClickControl>();
        if (tool_obj != null)
            Destroy(tool_obj);

        DestroyObjectMouseOverControl(obj);
    }

    /// <summary>
    /// Same pattern as AddObjectClickControl, but for cap objects, which get the practice cap click
    /// component instead of the tool one.
    /// </summary>
    private void AddCapClickControl(GameObject obj)
    {
        if (obj == null)
            return;

        PracticeCapObjectClickControl cap_obj = obj.GetComponent<PracticeCapObjectClickControl>();
        if (cap_obj == null)
        {
            obj.AddComponent<PracticeCapObjectClickControl>();
        }
        AddObjectMouseOverControl(obj);
    }
    private void DestroyCapClickControl(GameObject obj)
    {
        if (obj == null)
            return;

        PracticeCapObjectClickControl cap_obj = obj.GetComponent<PracticeCapObjectClickControl>();
        if (cap_obj != null)
            Destroy(cap_obj);

        DestroyObjectMouseOverControl(obj);
    }

    /// <summary>
    /// The returned component is not used here; the call only makes sure exactly one mouse-over
    /// manager exists on the object.
    /// </summary>
    private void AddObjectMouseOverControl(GameObject obj)
    {
        if (obj == null)
            return;

        ObjectMouseOverManager mouse_manager = obj.GetComponent<ObjectMouseOverManager>();
        if (mouse_manager == null)
        {
            mouse_manager = obj.AddComponent<ObjectMouseOverManager>();
        }
    }
    private void DestroyObjectMouseOverControl(GameObject obj)
    {
        if (obj == null)
            return;

        ObjectMouseOverManager mouse_manager = obj.GetComponent<ObjectMouseOverManager>();
        if (mouse_manager)
            Destroy(mouse_manager);
    }

    /// <summary>
    /// Only the first BoxCollider that GetComponent returns is touched, and objects without one are
    /// silently skipped.
    /// </summary>
    private void EnableObjectBoxCollider(GameObject obj)
    {
        if (obj == null)
            return;

        BoxCollider collider = obj.GetComponent<BoxCollider>();
        if (collider != null)
        {
            collider.enabled = true;
        }
    }
    private void DisableObjectBoxCollider(GameObject obj)
    {
        if (obj == null)
            return;

        BoxCollider collider = obj.GetComponent<BoxCollider>();
        if (collider != null)
        {
            collider.enabled = false;
        }
    }

    /// <summary>
    /// Reuses an existing temperature component if there is one, but always points its
    /// SampleDissolution back at this scene object, so the hot plate reports to this controller
    /// even when the component came from elsewhere.
    /// </summary>
    private void ADDHotPlateTemperatureControl(GameObject obj)
    {
        if (obj == null)
            return;

        HotPlateTemperatureControl control = obj.GetComponent<HotPlateTemperatureControl>();
        if (control == null)
        {
            control = obj.AddComponent<HotPlateTemperatureControl>();
        }
        control.SampleDissolution = this.gameObject;
    }
    private void DestroyHotPlateTemperatureControl(GameObject obj)
    {
        if (obj == null)
            return;

        HotPlateTemperatureControl control = obj.GetComponent<HotPlateTemperatureControl>();
        if (control)
            Destroy(control);
    }

    /// <summary>
    /// Activates the warning box first and then sets its text, so the message is visible right
    /// away.
    /// </summary>
    private void ShowWarningMessageBox(string msg)
    {
        m_WarningMessageBoxObj.SetActive(true);
        m_MessageText.text = msg;
    }
    /// <summary>
    /// Reads the name of the first child of the object's "EnterObject" marker, which names whatever
    /// was placed into the object. Returns an empty string when there is no marker, and expects the
    /// marker to have at least one child.
    /// </summary>
    private string GetEnterObjectName(GameObject obj)
    {
        Transform enter_observe = obj.transform.Find("EnterObject");
        if (enter_observe == null)
            return string.Empty;

        GameObject none_object = enter_observe.gameObject.transform.GetChild(0).gameObject;
        return none_object.name;
    }
    /// <summary>
    /// Records enterObj as placed into obj by renaming the marker child. Only one object holds an
    /// entry at a time: the previous holder's marker is reset to "None" before the new one is
    /// written.
    /// </summary>
    private void SetEnterObjectName(GameObject obj, GameObject enterObj)
    {
        Transform enter_observe = obj.transform.Find("EnterObject");
        if (enter_observe == null)
            return;

        // The previous holder is assumed to have an "EnterObject" marker, because only objects
        // that passed the marker check above are ever stored in m_CurrentEnterObject.
        if (m_CurrentEnterObject != null)
        {
            GameObject pre_enter_observe = m_CurrentEnterObject.transform.Find("EnterObject").gameObject;
            pre_enter_observe.transform.GetChild(0).gameObject.name = "None";
            m_CurrentEnterObject = null;
        }

        GameObject none_object = enter_observe.gameObject.transform.GetChild(0).gameObject;
        none_object.name = enterObj.name;
        m_CurrentEnterObject = obj;
    }
    /// <summary>
    /// Clears the current entry by putting the holder's marker back to "None" and forgetting the
    /// holder. Does nothing when no entry exists.
    /// </summary>
    private void SetEnterObjectDefault()
    {
        if (m_CurrentEnterObject == null)
            return;

        GameObject enter_observe = m_CurrentEnterObject.transform.Find("EnterObject").gameObject;
        enter_observe.transform.GetChild(0).gameObject.name = "None";
        m_CurrentEnterObject = null;
    }

    /// <summary>
    /// Returns null when nothing is entered, unlike GetEnterObjectName, which returns an empty
    /// string for a missing marker. Callers can therefore tell "no holder" apart from a holder
    /// whose marker is blank.
    /// </summary>
    private string GetEnterObjectFirstChildObjectName()
    {
        if (m_CurrentEnterObject == null)
            return null;

        GameObject enter_observe = m_CurrentEnterObject.transform.Find("EnterObject").gameObject;
        return enter_observe.transform.GetChild(0).name;
    }
    /// <summary>
    /// Maps a bottle or flask name to its cap-open flag. Any other name counts as closed (false).
    /// </summary>
    private bool GetCapState(GameObject obj)
    {
        switch (obj.name)
        {
            case "Copper_Bottle":
                return CopperBottleCapOpenState;

            case "HydrochoricAcid":
                return HydrochoricAcidCapOpenState;

            case "NitricAcid":
                return NitricAcidCapOpenState;

            case "F.H2.100_blank":
                return FlaskBlankCapOpenState;

            case "F.H2.100_1":
                return Flask1CapOpenState;

            case "F.H2.100_2":
                return Flask2CapOpenState;

            case "F.H2.100_3":
                return Flask3CapOpenState;
        }
        return false;
    }
    /// <summary>
    /// Turns a scale event value into display text. The result depends on which zero (tare) state
    /// the scale is in. press forces the zero reading, and an empty value blanks the display. In
    /// the None and Default_Press states, values other than the ones listed leave the text
    /// unchanged.
    /// </summary>
    private void UpdateMicroScaleWeightText(string value, bool press = false)
    {
        if (press)
        {
            m_MicroScaleWeightText.text = ZERO_MICROSCALE_VALUE;
            return;
        }

        if (value == string.Empty)
        {
            m_MicroScaleWeightText.text = value;
        }
        else
        {
            switch (m_ZeroButtonState)
            {
                // With no tare done, both the zero and the power-on readings show the power-on
                // value. The dish reading is shown as given.
                case ZeroButton_State.None:
                    {
                        switch (value)
                        {
                            case DISH_MICROSCALE_VALUE:
                                {
                                    m_MicroScaleWeightText.text = value;
                                }
                                break;

                            case ZERO_MICROSCALE_VALUE:
                            case POWERON_MICROSCALE_VALUE:
                                {
                                    m_MicroScaleWeightText.text = POWERON_MICROSCALE_VALUE;
                                }
                                break;
                        }
                    }
                    break;

                // After a plain tare, the dish shows a fixed literal reading rather than the value
                // passed in.
                case ZeroButton_State.Default_Press:
                    {
                        switch (value)
                        {
                            case DISH_MICROSCALE_VALUE:
                                {
                                    m_MicroScaleWeightText.text = "2.3910";
                                }
                                break;

                            case ZERO_MICROSCALE_VALUE:
                                {
                                    m_MicroScaleWeightText.text = value;
                                }
                                break;
                        }
                    }
                    break;

                // After taring with the dish on, any value that is not one of the two constants is
                // treated as a fresh copper-plus-dish weight. It is stored and the random weight
                // jitter starts.
                case ZeroButton_State.On_Dish_Press:
                    {
                        switch (value)
                        {
                            case DISH_MICROSCALE_VALUE:
                                // More than two children under the dish are taken to mean copper
                                // is on it, so the stored copper weight is shown; otherwise the
                                // display reads zero.
                                if (m_DishObj.transform.childCount > 2)
                                {
                                    m_MicroScaleWeightText.text = COPPERDISH_MICROSCALE_VALUE;
                                }
                                else
                                {
                                    m_MicroScaleWeightText.text = ZERO_MICROSCALE_VALUE;
                                }
                                break;

                            case ZERO_MICROSCALE_VALUE:
                                {
                                    // Removing everything shows the negative of the copper weight
                                    // plus the fixed literal. For example, a stored "0.5000" gives
                                    // 2.891, formatted as "-2.8910" with four decimals in the
                                    // current culture.
                                    float micro_value = float.Parse(COPPERDISH_MICROSCALE_VALUE) + float.Parse("2.3910");
                                    string neg_value = "-" + micro_value.ToString("N4");
                                    m_MicroScaleWeightText.text = neg_value;
                                }
                                break;

                            default:
                                {
                                    m_MicroScaleWeightText.text = value;

                                    COPPERDISH_MICROSCALE_VALUE = value;

                                    RandomWeightControl(value);
                                }
                                break;
                        }
                    }
                    break;

                // After taring with copper on the dish, copper on the dish reads zero. Without
                // copper, the display shows minus the stored copper weight, except when that
                // weight is already zero, so "-" is never put in front of a zero value.
                case ZeroButton_State.On_Cu_Press:
                    {
                        switch (value)
                        {
                            case DISH_MICROSCALE_VALUE:
                                {
                                    if (m_DishObj.transform.childCount > 2)
                                    {
                                        m_MicroScaleWeightText.text = ZERO_MICROSCALE_VALUE;
                                    }
                                    else
                                    {
                                        if (COPPERDISH_MICROSCALE_VALUE == ZERO_MICROSCALE_VALUE)
                                        {
                                            m_MicroScaleWeightText.text = COPPERDISH_MICROSCALE_VALUE;
                                        }
                                        else
                                        {
                                            m_MicroScaleWeightText.text = "-" + COPPERDISH_MICROSCALE_VALUE;
                                        }
                                    }
                                }
                                break;

                            case ZERO_MICROSCALE_VALUE:
                                {
                                    m_MicroScaleWeightText.text = "-" + COPPERDISH_MICROSCALE_VALUE;
                                }
                                break;
                        }
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Parses the displayed text as a float (non-numeric text makes float.Parse throw) and starts
    /// the random weight coroutine around it for m_MicroScaleRandomValueTime, with no completion
    /// callback.
    /// </summary>
    private void RandomWeightControl(string text)
    {
        float value = float.Parse(text);
        StartCoroutine(RandomMicroScaleWeight(value, m_MicroScaleRandomValueTime, null));
    }

    /// <summary>
    /// Tilts the dish toward the beaker and, half a second later, lets DishCopperGravityControl
    /// release the copper. The state flag is set before the timer fires, so the handler runs its
    /// release branch.
    /// </summary>
    private void PourCopperToBeaker(GameObject target)
    {
        StartCoroutine(RotateObj(target.transform, m_DishCopperPourRotate, DishCopperPourRotateCompleted, 0f));

        DishCopperGravityState = true;
        StartCoroutine(ScheduleTimer(m_FirstSelectObject, 0.5f, DishCopperGravityControl));
    }
    /// <summary>
    /// Rotates the spoon to the local Euler angles of the dish's "SpoonPosition" child. After 0.5
    /// s, SpoonCopperGravityControl then drops the spoon's contents into the dish.
    /// </summary>
    private void PourCopperToDish(GameObject target)
    {
        Vector3 target_rotation = Vector3.zero;
        GameObject spoon_position = m_DishObj.transform.Find("SpoonPosition").gameObject;
        if (spoon_position)
        {
            target_rotation = spoon_position.transform.localEulerAngles;
        }

        StartCoroutine(RotateObj(m_SpoonObj.transform, target_rotation, SpoonCopperPourRotateCompleted, 0f));

        SpoonCopperGravityState = true;
        StartCoroutine(ScheduleTimer(target, 0.5f, SpoonCopperGravityControl));
    }
    /// <summary>
    /// Only acts when the dish is the last selected object. With the state flag on, it takes obj's
    /// first child as the copper, moves it under the dish and makes every Rigidbody in it
    /// non-kinematic so physics lets it fall. With the flag off, it freezes those bodies again and
    /// re-enables the dish collider.
    /// </summary>
    private void SpoonCopperGravityControl(GameObject obj)
    {
        switch (m_LastSelectObject.name)
        {
            case "AAS_Dish":
                {
                    if (SpoonCopperGravityState)
                    {
                        if (obj.transform.childCount > 0)
                        {
                            // If obj has no children, m_GravityControlObject keeps whatever copper
                            // object it held from an earlier pour.
                            m_GravityControlObject = obj.transform.GetChild(0).gameObject;
                        }
                        if (m_GravityControlObject != null)
                        {
                            m_GravityControlObject.transform.parent = m_LastSelectObject.transform;
                            Transform[] _child_trans = m_GravityControlObject.GetComponentsInChildren<Transform>();
                            foreach (Transform child_obj in _child_trans)
                            {
                                Rigidbody _rigidbody = child_obj.gameObject.GetComponent<Rigidbody>();
                                if (_rigidbody)
                                {
                                    _rigidbody.isKinematic = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (m_GravityControlObject != null)
                        {
                            Transform[] _child_trans = m_GravityControlObject.GetComponentsInChildren<Transform>();
                            foreach (Transform child_obj in _child_trans)
                            {
                                Rigidbody _rigidbody = child_obj.gameObject.GetComponent<Rigidbody>();
                                if (_rigidbody)
                                {
                                    _rigidbody.isKinematic = true;
                                }
                            }
                        }

                        EnableObjectBoxCollider(m_LastSelectObject);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Beaker counterpart of the spoon handler for the four beaker names. It does not pick the
    /// copper itself and relies on m_GravityControlObject being set earlier.
    /// </summary>
    private void DishCopperGravityControl(GameObject obj)
    {
        switch (m_LastSelectObject.name)
        {
            case "B.T3.250_blank":
            case "B.T3.250_1":
            case "B.T3.250_2":
            case "B.T3.250_3":
                {
                    if (DishCopperGravityState)
                    {
                        if (m_GravityControlObject != null)
                        {
                            m_GravityControlObject.transform.parent = m_LastSelectObject.transform;
                            Transform[] _child_trans = m_GravityControlObject.GetComponentsInChildren<Transform>();
                            foreach (Transform child_obj in _child_trans)
                            {
                                Rigidbody _rigidbody = child_obj.gameObject.GetComponent<Rigidbody>();
                                if (_rigidbody)
                                {
                                    _rigidbody.isKinematic = false;
                                }
                            }
                        }

                        // Once the copper has left a dish tared with copper on it, the stored
                        // copper weight becomes zero, so later readings in
                        // UpdateMicroScaleWeightText show zero rather than the old weight.
                        if (m_ZeroButtonState == ZeroButton_State.On_Dish_Press)
                        {
                            COPPERDISH_MICROSCALE_VALUE = ZERO_MICROSCALE_VALUE;
                        }
                    }
                    else
                    {
                        if (m_GravityControlObject != null)
                        {
                            Transform[] _child_trans = m_GravityControlObject.GetComponentsInChildren<Transform>();
                            foreach (Transform child_obj in _child_trans)
                            {
                                Rigidbody _rigidbody = child_obj.gameObject.GetComponent<Rigidbody>();
                                if (_rigidbody)
                                {
                                    _rigidbody.isKinematic = true;
                                }
                            }
                        }

                        // The freeze branch also clears the flag, so a later timer call takes the
                        // freeze path again instead of releasing the copper a second time.
                        DishCopperGravityState = false;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Opens or closes the tongs half a second after the call, by way of the shared ScheduleTimer
    /// coroutine.
    /// </summary>
    private void RotateTongs(bool rotating)
    {
        if (rotating)
        {
            StartCoroutine(ScheduleTimer(m_TongsHandleObj, 0.5f, TongsOpen));
        }
        else
        {
            StartCoroutine(ScheduleTimer(m_TongsHandleObj, 0.5f, TongsClose));
        }
    }

    /// <summary>
    /// Turning on shows a current temperature of "0" and the default setpoint. Turning off blanks
    /// both readouts, stops heating, and calms the liquid on every object on the plate by zeroing
    /// turbulence and turning smoke off.
    /// </summary>
    private void HotPlateTemperatureInit(bool isOn)
    {
        if(isOn)
        {
            m_HotPlateCurrentTemperatureText.text = "0";
            m_HotPlateSettingTemperatureText.text = HOTPLATE_DEFAULT_SET_VELUE;
        }
        else
        {
            m_HotPlateCurrentTemperatureText.text = string.Empty;
            m_HotPlateSettingTemperatureText.text = string.Empty;

            HotPlateHeatUpStartState = false;
            
            foreach(GameObject obj in m_ObjectOnHotPlateList)
            {
                // Each object on the hot plate is expected to carry a LiquidVolume somewhere in
                // its hierarchy.
                LiquidVolume lv = obj.GetComponentInChildren<LiquidVolume>();
                lv.turbulence2 = 0f;
                lv.smokeEnabled = false;
            }
        }
    }

    /// <summary>
    /// Moves the dropper through a fixed four-step cycle: None, First_Press, First_Release,
    /// Second_Press, then back to None. Four calls therefore return it to where it started.
    /// </summary>
    private void UpdateSpoidState()
    {
        switch (m_SpoidState)
        {
            case Spoid_State.None:
                m_SpoidState = Spoid_State.First_Press;
                break;

            case Spoid_State.First_Press:
                m_SpoidState = Spoid_State.First_Release;
                break;

            case Spoid_State.First_Release:
                m_SpoidState = Spoid_State.Second_Press;
                break;

            case Spoid_State.Second_Press:
                m_SpoidState = Spoid_State.None;
                break;
        }
    }

    /// <summary>
    /// Stores an explicit open flag per beaker name. Unknown names are ignored.
    /// </summary>
    private void SetBeakerWatchGlassOpenState(GameObject obj, bool state)
    {
        Debug.Log(" ### SetBeakerWatchGlassOpenState obj.name = " + obj.name + ", state = " + state);
        switch (obj.name)
        {
            case "B.T3.250_blank":
                BlankBeakerWatchGlassOpenState = state;
                break;

            case "B.T3.250_1":
                FirstBeakerWatchGlassOpenState = state;
                break;

            case "B.T3.250_2":
                SecondBeakerWatchGlassOpenState = state;
                break;

            case "B.T3.250_3":
                ThirdBeakerWatchGlassOpenState = state;
                break;
        }
    }
    /// <summary>
    /// Unknown beaker names report a closed watch glass (false).
    /// </summary>
    private bool GetBeakerWatchGlassOpenState(GameObject obj)
    {
        switch (obj.name)
        {
            case "B.T3.250_blank":
                return BlankBeakerWatchGlassOpenState;

            case "B.T3.250_1":
                return FirstBeakerWatchGlassOpenState;

            case "B.T3.250_2":
                return SecondBeakerWatchGlassOpenState;

            case "B.T3.250_3":
                return ThirdBeakerWatchGlassOpenState;
        }
        return false;
    }

    /// <summary>
    /// A dropper records which solution it holds as the name of the first child of its
    /// "UseSolution" marker. This returns an empty string when the marker is missing.
    /// </summary>
    private string GetUseSolutionName(GameObject spoidObj)
    {
        Transform use_solution_trans = spoidObj.transform.Find("UseSolution");
        if (use_solution_trans == null)
            return string.Empty;

        GameObject first_object = use_solution_trans.GetChild(0).gameObject;
        return first_object.name;
    }
    /// <summary>
    /// Writes the solution's name into the dropper's marker child, and does nothing when the marker
    /// is missing.
    /// </summary>
    private void SetUseSolutionName(GameObject spoidObj, GameObject solutionObj)
    {
        Transform use_solution_trans = spoidObj.transform.Find("UseSolution");
        if (use_solution_trans == null)
            return;

        GameObject first_object = use_solution_trans.GetChild(0).gameObject;
        first_object.name = solutionObj.name;
    }

    private void CompleteTemperature()
    {
    }

    /// <summary>
    /// With nothing on the hot plate, heating just stops silently. Otherwise the
    /// dissolution-finished message is shown before the heat-up flag is cleared.
    /// </summary>
    private void CompleteHeatUp()
    {
        if(m_ObjectOnHotPlateList.Count < 1)
        {
            HotPlateHeatUpStartState = false;
            return;
        }

        ShowWarningMessageBox("구리합금(Cu)의 용해가 완료되었습니다.");
        HotPlateHeatUpStartState = false;
    }

    /// <summary>
    /// Call with true first to remember where the three filter paper stages sit. A later false call
    /// restores unit scale and those recorded positions, then hides all three.
    /// </summary>
    private void InitializeAimationFilterPaper(bool state, bool final = false)
    {
        if (state)
        {
            m_OriginFullFilterPaperPosition = m_FullFilterPaperObj.transform.position;
            m_OriginHalfFilterPaperPosition = m_HalfFilterPaperObj.transform.position;
            m_OriginFoldFilterPaperPosition = m_FoldFilterPaperObj.transform.position;
        }
        else
        {
            // 원래 크기로 복원
            m_FullFilterPaperObj.transform.localScale = Vector3.one;
            m_FullFilterPaperObj.transform.position = m_OriginFullFilterPaperPosition;

            m_HalfFilterPaperObj.transform.localScale = Vector3.one;
            m_HalfFilterPaperObj.transform.position = m_OriginHalfFilterPaperPosition;

            m_FoldFilterPaperObj.transform.localScale = Vector3.one;
            m_FoldFilterPaperObj.transform.position = m_OriginFoldFilterPaperPosition;

            m_FullFilterPaperObj.SetActive(state);
            m_HalfFilterPaperObj.SetActive(state);
            m_FoldFilterPaperObj.SetActive(state);
        }
    }

    /// <summary>
    /// Unlike the beaker setter, this flips the funnel's flag instead of taking a value, so each
    /// call alternates between open and closed.
    /// </summary>
    private void SetFunnelsGlassOpenState(GameObject obj)
    {
        switch (obj.name)
        {
            case "Funnels_Glass_1":
                FunnelsGlass1OpenState = !FunnelsGlass1OpenState;
                break;

            case "Funnels_Glass_2":
                FunnelsGlass2OpenState = !FunnelsGlass2OpenState;
                break;

            case "Funnels_Glass_3":
                FunnelsGlass3OpenState = !FunnelsGlass3OpenState;
                break;

            case "Funnels_Glass_4":
                FunnelsGlass4OpenState = !FunnelsGlass4OpenState;
                break;
        }
    }
    private bool GetFunnelsGlassOpenState(GameObject obj)
    {
        switch (obj.name)
        {
            case "Funnels_Glass_1":
                return FunnelsGlass1OpenState;

            case "Funnels_Glass_2":
                return FunnelsGlass2OpenState;

            case "Funnels_Glass_3":
                return FunnelsGlass3OpenState;

            case "Funnels_Glass_4":
                return FunnelsGlass4OpenState;
        }
        return false;
    }

    /// <summary>
    /// Finds the flask under a funnel. Funnel n reads slot 95+n of the location table (1→96 …
    /// 4→99), and the name stored there is mapped to its flask object. It returns null for an
    /// unknown funnel, or for an empty or unknown slot name.
    /// </summary>
    private GameObject GetFunnelsGlassBelowObject(GameObject obj)
    {
        string flask_name = null;
        switch (obj.name)
        {
            case "Funnels_Glass_1":
                flask_name = SingleSceneObject<ObjectLocationControl>.G.objects[96];
                break;

            case "Funnels_Glass_2":
                flask_name = SingleSceneObject<ObjectLocationControl>.G.objects[97];
                break;

            case "Funnels_Glass_3":
                flask_name = SingleSceneObject<ObjectLocationControl>.G.objects[98];
                break;

            case "Funnels_Glass_4":
                flask_name = SingleSceneObject<ObjectLocationControl>.G.objects[99];
                break;
        }

        if (flask_name == null)
            return null;

        switch (flask_name)
        {
            case "F.H2.100_blank":
                return m_FlaskBlankObj;

            case "F.H2.100_1":
                return m_Flask1Obj;

            case "F.H2.100_2":
                return m_Flask2Obj;

            case "F.H2.100_3":
                return m_Flask3Obj;
        }
        return null;
    }

    /// <summary>
    /// True only for the four fume hood stand flask target names.
    /// </summary>
    private bool FunnglesGlassStandTargetPositionCheck(GameObject obj)
    {
        switch (obj.name)
        {
            case "FumeHood2 Stand Target Pos Flask 1":
            case "FumeHood2 Stand Target Pos Flask 2":
            case "FumeHood2 Stand Target Pos Flask 3":
            case "FumeHood2 Stand Target Pos Flask 4":
                return true;
        }
        return false;
    }

    /// <summary>
    /// Gives the target's position number from 1 to 4, or -1 for any other name.
    /// </summary>
    private int FunnglesGlassStandTargetPositionIndex(GameObject obj)
    {
        switch (obj.name)
        {
            case "FumeHood2 Stand Target Pos Flask 1":
                return 1;

            case "FumeHood2 Stand Target Pos Flask 2":
                return 2;

            case "FumeHood2 Stand Target Pos Flask 3":
                return 3;

            case "FumeHood2 Stand Target Pos Flask 4":
                return 4;
        }
        return -1;
    }

    /// <summary>
    /// Finds which stand slot holds obj by scanning table slots 96 to 99, the same range
    /// GetFunnelsGlassBelowObject reads. For example, a match in slot 98 returns 3. It returns -1
    /// when there is no match.
    /// </summary>
    private int FunnglesGlassStandFalskPositionIndex(GameObject obj)
    {
        int default_index = -1;
        for (int i = 96; i < 100; i++)
        {
            if (SingleSceneObject<ObjectLocationControl>.G.objects[i] == obj.name)
            {
                return i - 95;
            }
        }
        return default_index;
    }

    /// <summary>
    /// Looks only at direct children and returns the first whose name contains "Copper" (a
    /// case-sensitive match), or null when there is none.
    /// </summary>
    private GameObject GetCopperObject(GameObject obj)
    {
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            GameObject child_obj = obj.transform.GetChild(i).gameObject;
            if (child_obj.name.Contains("Copper"))
            {
                return child_obj;
            }
        }
        return null;
    }
    
    /// <summary>
    /// Same child scan as GetCopperObject, but collects every match; the list is empty when there
    /// is none.
    /// </summary>
    private List<GameObject> GetCopperObjectList(GameObject obj)
    {
        List<GameObject> copper_obj_list = new List<GameObject>();
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            GameObject child_obj = obj.transform.GetChild(i).gameObject;
            if (child_obj.name.Contains("Copper"))
            {
                copper_obj_list.Add(child_obj);
            }
        }
        return copper_obj_list;
    }

    /// <summary>
    /// Adds one to the sample drop counter of the named flask. Other names are ignored.
    /// </summary>
    private void SetFlaskSampleFallingCount(GameObject obj)
    {
        switch (obj.name)
        {
            case "F.H2.100_blank":
                ++m_FlaskBlankSampleFallingCount;
                break;

            case "F.H2.100_1":
                ++m_Flask1SampleFallingCount;
                break;

            case "F.H2.100_2":
                ++m_Flask2SampleFallingCount;
                break;

            case "F.H2.100_3":
                ++m_Flask3SampleFallingCount;
                break;
        }
    }
    /// <summary>
    /// Returns -1 for an unknown flask name, so callers can tell it apart from a real count of
    /// zero.
    /// </summary>
    private int GatFlaskSampleFallingCount(GameObject obj)
    {
        switch (obj.name)
        {
            case "F.H2.100_blank":
                return m_FlaskBlankSampleFallingCount;

            case "F.H2.100_1":
                return m_Flask1SampleFallingCount;

            case "F.H2.100_2":
                return m_Flask2SampleFallingCount;

            case "F.H2.100_3":
                return m_Flask3SampleFallingCount;
        }
        return -1;
    }

    /// <summary>
    /// Advances one fill step of the distilled-water flow. The rise is calcTime × 0.10525, so 2 s
    /// of pouring adds 0.2105 to the level. callback receives the object and the old level minus
    /// the new one.
    /// </summary>
    private void LiquidVolumeControl(GameObject obj, float calcTime, bool press, Action<GameObject, float> callback, Action<GameObject> obiCallback)
    {
        LiquidVolume liquid_volume = obj.GetComponentInChildren<LiquidVolume>();
        float tmp_level = liquid_volume != null ? liquid_volume.level : 0f;
        float diff_calc_level = 0f;

        // 최대치까지 찼으면 리턴
        if (liquid_volume == null || liquid_volume.level == FILL_MASSFLASK_FULLLEVEL)
        {
            if (callback != null)
            {
                callback.Invoke(obj, 0f);
                obiCallback.Invoke(obj);
            }

            return;
        }

        float calc_speed = 0.10525f;
        float calc_level = calcTime * calc_speed;
        if (liquid_volume.level < FILL_MASSFLASK_FULLLEVEL)
        {
            m_DistilledWaterState = DISTILLEDWATER_STATE.FILLING;
            liquid_volume.level += calc_level;
            liquid_volume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;

            // When the button is released mid-fill, the flow stops at once. The difference passed
            // on is zero or negative, because the level has just risen.
            if (!press)
            {
                diff_calc_level = tmp_level - liquid_volume.level;
                liquid_volume.turbulence2 = 0f;
                callback.Invoke(obj, diff_calc_level);
                obiCallback.Invoke(obj);
            }
        }
        else if (liquid_volume.level >= FILL_MASSFLASK_FULLLEVEL && m_DistilledWaterState == DISTILLEDWATER_STATE.FILLING)
        {
            m_DistilledWaterState = DISTILLEDWATER_STATE.FULL;
            liquid_volume.level = FILL_MASSFLASK_FULLLEVEL;
            diff_calc_level = tmp_level - liquid_volume.level;
            liquid_volume.turbulence2 = 0f;
            callback.Invoke(obj, diff_calc_level);
            obiCallback.Invoke(obj);
        }
    }

    /// <summary>
    /// Starts the liquid stream under the named funnel: it activates that funnel's emitter and then
    /// initialises and shows its LiquidFlow with the shared end life span. Other names do nothing.
    /// </summary>
    private void SetObiInit(GameObject obj)
    {
        if (obj == null)
            return;

        Debug.Log(" ### SetObiInit obj.name = " + obj.name);

        switch (obj.name)
        {
            case "Funnels_Glass_1":
                {
                    Debug.Log(" ### SetObiInit m_FunnelsGlass1EmitterObj obj.name = " + obj.name);
                    m_FunnelsGlass1EmitterObj.SetActive(true);
                    LiquidFlow flow_control = m_FunnelsGlass1EmitterObj.GetComponentInChildren<LiquidFlow>();
                    flow_control.Init(0.3f, m_FunnelsGlassObiEndLifeSpan, 4f);
                    flow_control.Show();
                }
                break;

            case "Funnels_Glass_2":
                {
                    m_FunnelsGlass2EmitterObj.SetActive(true);
                    LiquidFlow flow_control = m_FunnelsGlass2EmitterObj.GetComponentInChildren<LiquidFlow>();
                    flow_control.Init(0.3f, m_FunnelsGlassObiEndLifeSpan, 4f);
                    flow_control.Show();
                }
                break;

            case "Funnels_Glass_3":
                {
                    m_FunnelsGlass3EmitterObj.SetActive(true);
                    LiquidFlow flow_control = m_FunnelsGlass3EmitterObj.GetComponentInChildren<LiquidFlow>();
                    flow_control.Init(0.3f, m_FunnelsGlassObiEndLifeSpan, 4f);
                    flow_control.Show();
                }
                break;

            case "Funnels_Glass_4":
                {
                    m_FunnelsGlass4EmitterObj.SetActive(true);
                    LiquidFlow flow_control = m_FunnelsGlass4EmitterObj.GetComponentInChildren<LiquidFlow>();
                    flow_control.Init(0.3f, m_FunnelsGlassObiEndLifeSpan, 4f);
                    flow_control.Show();
                }
                break;
        }
    }

    /// <summary>
    /// Flies obj to the camera. The spline's StartAnchor is put on the object and its EndAnchor on
    /// the camera's first child. The object is then parented there and tweened along the full
    /// spline over one second with ease-in-out, which calls callback at the end, while the scale
    /// coroutine runs alongside.
    /// </summary>
    private void MoveObjectToMainCamera(GameObject obj, Spline spline, Action<GameObject> callback)
    {
        // 스플라인 시작 지점을 선택 오브젝트의 중점으로 변경
        SplineAnchor[] anc = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var anc_obj in anc)
        {
            if (anc_obj.name == "StartAnchor")
            {
                anc_obj.gameObject.transform.position = obj.transform.position;
            }
            if (anc_obj.name == "EndAnchor")
            {
                anc_obj.gameObject.transform.position = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).position;
            }
        }

        // The world rotation is saved before reparenting, so it can be put back when the object is
        // laid down again.
        m_MoveObjectRotation = obj.transform.eulerAngles;

        obj.transform.parent = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0);
        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);

        StartCoroutine(AnimationScale(obj, 1f, true, null));
    }
    /// <summary>
    /// Ignored once m_Finishing is set. Otherwise it unlocks the camera and completes the toolbar
    /// move. For a hold, it centres the object on the camera anchor, clears its old slot in the
    /// location table, and shows the target focus. For a lay, it writes the held object's name into
    /// the chosen target slot.
    /// </summary>
    private void MoveObjectToCameraCompleted(GameObject target)
    {
        if (m_Finishing)
            return;

        SingleSceneObject<GCameraDirector>.G.UnLock();
        ToolbarButtonState button_state = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();
        if (button_state == ToolbarButtonState.HOLD_READY)
        {
            target.transform.localPosition = Vector3.zero;
            SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();

            // GetPositionIndex returns a negative value for objects with no slot, and those
            // objects are skipped, so only tracked objects have their slot emptied.
            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
            {
                SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
            }

            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
        }
        if (button_state == ToolbarButtonState.LAY_READY)
        {
            SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();

            // m_MoveObjectPositionName is cleared after use, so a later lay cannot reuse a stale
            // target.
            int target_list_index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_MoveObjectPositionName);
            SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(target_list_index, m_HoldObjectName);
            m_MoveObjectPositionName = string.Empty;
        }
    }
}
