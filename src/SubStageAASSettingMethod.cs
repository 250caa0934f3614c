/*
 * Runs one step of an atomic-absorption training scene: the learner clicks the monitor, opens the
 * worksheet, types three standard values and confirms them. The step methods (SettingMethodStart,
 * ClickWorksheetButton, InputMethodSetting) each set m_State, and the click handlers act only when
 * m_State matches, so that state decides which click is accepted. Each finished step calls
 * CompleteAction, which runs the callback given to SetCallback once. Which panel is shown and
 * which input field is expected are tracked separately, in m_ProgramState and m_InputFieldState.
 * PrepareSubstage sets the machine to a running look and wires UI listeners; FinalizeSubstage
 * removes them, stops animation and restores the saved transforms.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using HighlightingSystem;

public class SubStageAASSettingMethod : MonoBehaviour
{
    /// <summary>
    /// Last panel the monitor program showed. OnMoniterScreenClickControl reads it to reopen that
    /// panel, and NONE means the program has not been opened yet in this substage.
    /// </summary>
    private enum PROGRAMSTATE
    {
        NONE = 0,
        MAIN,
        DEVELOP,
    }
    /// <summary>
    /// Commands handled by AASProgramControl. Only the two SHOW commands change m_ProgramState; the
    /// CLOSE commands and MINIMIZED_PANEL leave it as it was.
    /// </summary>
    private enum PROGRAMCOMMAND
    {
        SHOW_MAIN_PANEL= 0,
        SHOW_DEVELOP_PANEL,
        MINIMIZED_PANEL,
        CLOSE_MAIN_PANEL,
        CLOSE_DEVELOP_PANEL,
    }
    /// <summary>
    /// Which of the three standard-value fields the input callbacks act on. NONE makes both
    /// InputChangedCallBack and InputSubmitCallBack do nothing.
    /// </summary>
    private enum INPUTFIELDSTATE
    {
        NONE = 0,
        FIRST,
        SECOND,
        THIRD,
    }

    public GameObject m_AcetyleneGasValveObj;
    public GameObject m_AirGasValveObj;
    public GameObject m_AcetyleneGasGageObj;
    public GameObject m_AirGasGageObj;
    public GameObject[] m_ZincLampObjs;
    public GameObject m_AASFireObj;
    public Material m_AASGlow;
    public Material m_GlowGlass;
    public Material m_AASFire;

    public GameObject m_MoniterHighlightObj;
    public GameObject m_MoniterScreenMainObj;
    public GameObject m_MoniterScreenDevelopObj;
    public Button m_MoniterScreenBtn;

    public GameObject m_ProgramMainObj;
    public GameObject m_ProgramDevelopObj;
    public InputField m_StandardFirstValueInputField;
    public InputField m_StdandardSecondValueInputField;
    public InputField m_StandardThirdValueInputField;
    public Button m_ProgramWorksheetBtn;
    public Button m_ProgramMainCancelBtn;
    public Button m_ProgramDevelopPanelOKBtn;
    public Button m_ProgramDevelopPanelCancelBtn;
    public Button m_ProgramMinimizedBtn;
    public GameObject m_ProgramMinimizedObj;

    public GameObject m_AASProgramLayerObj;

    public GameObject m_AASMachinePowerButtonObj;
    public GameObject m_AASMachinePowerLampObj;

    public GameObject m_WarningMessageBoxObj;
    public Text m_MessageText;
    public Button m_MessageButton;

    /// <summary>
    /// Set by SetCallback and cleared in DelayedAction after it runs, so each registered callback
    /// fires at most once.
    /// </summary>
    private UnityAction m_DoneAction = null;
    /// <summary>
    /// Read only in CompleteHighLight's guard.
    /// </summary>
    private bool m_InteractionMode = true;
    /// <summary>
    /// Loop condition for the FireAnimation coroutine; clearing it ends the loop on the coroutine's
    /// next frame.
    /// </summary>
    private bool m_FireAnimation = false;
    private GameObject m_CurrentUseObject = null;
    private GameObject m_CurrentHighlightObject = null;
    /// <summary>
    /// World positions and Euler angles of the gas valves and gauges, saved before GasControl
    /// rotates them and written back in FinalizeSubstage.
    /// </summary>
    private List<ObjectOriginTransform> m_OriginTransformList = null;
    private SETTINGMETHODSTATE m_State;
    private PROGRAMSTATE m_ProgramState;
    private INPUTFIELDSTATE m_InputFieldState;

    /// <summary>
    /// World Euler angles for the power button; on and off differ only in the sign of the x tilt
    /// (-15 versus 15).
    /// </summary>
    private Vector3 m_PowerButtonOnRotate = new Vector3(-15, -90, 0);
    private Vector3 m_PowerButtonOffRotate = new Vector3(15, -90, 0);


    /// <summary>
    /// Step sequence of this substage; m_State holds the current one and gates the click handlers.
    /// </summary>
    enum SETTINGMETHODSTATE
    {
        PREPARE_SUBSTAGE = 0,
        SETTING_METHOD_START,
        ClICK_WORKSHEET_BUTTON,
        INPUT_METHOD_SETTING,
        FINALIZE_SUBSTAGE
    }

    /// <summary>
    /// Creates the list here so AddOriginTransformList can add to it as soon as PrepareSubstage
    /// runs.
    /// </summary>
    public SubStageAASSettingMethod()
    {
        m_OriginTransformList = new List<ObjectOriginTransform>();
    }

    void Update()
    {
    }

    /// <summary>
    /// Turns off the emission, hides the fire object and clears the animation flag whenever the
    /// component is disabled.
    /// </summary>
    void OnDisable()
    {
        AASFireLampControl(false);
    }

    /// <summary>
    /// Resets all three state fields to their start values, attaches the UI listeners, and then
    /// puts the machine in its running look: flame lit, gas valves open, power on.
    /// </summary>
    public void PrepareSubstage()
    {
        m_State = SETTINGMETHODSTATE.PREPARE_SUBSTAGE;
        m_ProgramState = PROGRAMSTATE.NONE;
        m_InputFieldState = INPUTFIELDSTATE.NONE;

        if (m_ProgramWorksheetBtn)
            m_ProgramWorksheetBtn.onClick.AddListener(OnProgramWorksheetClickControl);

        if (m_ProgramMainCancelBtn)
            m_ProgramMainCancelBtn.onClick.AddListener(OnMoniterMainCancelClickControl);

        if (m_ProgramDevelopPanelOKBtn)
            m_ProgramDevelopPanelOKBtn.onClick.AddListener(OnMoniterDevelopOKClickControl);

        // The develop panel's cancel button is given the same handler as OK, so pressing it also
        // runs the three-value check.
        if (m_ProgramDevelopPanelCancelBtn)
            m_ProgramDevelopPanelCancelBtn.onClick.AddListener(OnMoniterDevelopOKClickControl);

        if (m_ProgramMinimizedBtn)
            m_ProgramMinimizedBtn.onClick.AddListener(OnProgramMinimizedClickControl);

        // onEndEdit moves the sequence to the next field, and onValueChanged hides the blinking
        // hint once typing starts. The lambdas ignore their string argument because the callbacks
        // read each field's text directly.
        if (m_StandardFirstValueInputField) {
            m_StandardFirstValueInputField.onEndEdit.AddListener((string a) => {
                InputSubmitCallBack();
            });

            m_StandardFirstValueInputField.onValueChanged.AddListener((string a) => {
                InputChangedCallBack();
            });
        }

        if (m_StdandardSecondValueInputField) {
            m_StdandardSecondValueInputField.onEndEdit.AddListener((string a) => {
                InputSubmitCallBack();
            }); 

            m_StdandardSecondValueInputField.onValueChanged.AddListener((string a) => {
                InputChangedCallBack();
            });
        }

        if (m_StandardThirdValueInputField) {
            m_StandardThirdValueInputField.onEndEdit.AddListener((string a) => {
                InputSubmitCallBack();
            }); 

            m_StandardThirdValueInputField.onValueChanged.AddListener((string a) => {
                InputChangedCallBack();
            });
        }

        // Unlike the buttons, the warning box is not null-checked here, so it must be assigned.
        m_WarningMessageBoxObj.SetActive(false);
        if (m_MessageButton) {
            m_MessageButton.onClick.AddListener(OnClickWarningPopupCloseButton);
        }

        // The transforms must be saved before GasControl(true) rotates the valves and gauges, or
        // FinalizeSubstage would restore the rotated pose.
        AddOriginTransformList();
        AASFireLampControl(true);
        GasControl(true);
        AASPowerButtonControl(true);
    }

    /// <summary>
    /// Returns the monitor to its main image with both program panels hidden, resets the states and
    /// removes the listeners that PrepareSubstage added.
    /// </summary>
    public void FinalizeSubstage()
    {
        m_State = SETTINGMETHODSTATE.FINALIZE_SUBSTAGE;
        m_ProgramState = PROGRAMSTATE.NONE;
        m_InputFieldState = INPUTFIELDSTATE.NONE;
        m_MoniterScreenMainObj.SetActive(true);
        m_MoniterScreenDevelopObj.SetActive(false);
        m_ProgramMainObj.SetActive(false);
        m_ProgramDevelopObj.SetActive(false);

        if (m_ProgramWorksheetBtn)
            m_ProgramWorksheetBtn.onClick.RemoveAllListeners();

        if (m_ProgramMainCancelBtn)
            m_ProgramMainCancelBtn.onClick.RemoveAllListeners();

        if (m_ProgramDevelopPanelOKBtn)
            m_ProgramDevelopPanelOKBtn.onClick.RemoveAllListeners();

        if (m_ProgramDevelopPanelCancelBtn)
            m_ProgramDevelopPanelCancelBtn.onClick.RemoveAllListeners();

        if (m_StandardFirstValueInputField)
            m_StandardFirstValueInputField.onEndEdit.RemoveAllListeners();

        if (m_StdandardSecondValueInputField)
            m_StdandardSecondValueInputField.onEndEdit.RemoveAllListeners();

        if (m_StandardThirdValueInputField)
            m_StandardThirdValueInputField.onEndEdit.RemoveAllListeners();

        if (m_ProgramMinimizedBtn)
            m_ProgramMinimizedBtn.onClick.RemoveAllListeners();

        m_WarningMessageBoxObj.SetActive(false);
        if (m_MessageButton) {
            m_MessageButton.onClick.RemoveAllListeners();
        }

        // Stopping coroutines ends FireAnimation at once; AASFireLampControl(false) below also
        // clears its loop flag and resets the emission.
        StopAllCoroutines();
        Pixelplacement.Tween.FinishAll();
        HighlighterInteraction.TriggerAllOff();
        AASFireLampControl(false);
        AASPowerButtonControl(false);
        // Writes back world position and Euler angles for each saved object, undoing the valve and
        // gauge rotations from GasControl.
        foreach (ObjectOriginTransform t in m_OriginTransformList)
        {
            t.Object.transform.position = t.Position;
            t.Object.transform.eulerAngles = t.EulerAngle;
        }
    }


    // *************************************** 실습준비 ***************************************

    public void SettingMethodStart()
    {
        m_State = SETTINGMETHODSTATE.SETTING_METHOD_START;
        // The monitor becomes the highlight target; OnClickEvent later turns the highlight off on
        // this same object.
        m_CurrentUseObject = m_MoniterHighlightObj;

        if (m_MoniterScreenBtn) {
            m_MoniterScreenBtn.onClick.AddListener(OnMoniterScreenClickControl);
        }

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void ClickWorksheetButton()
    {
        m_State = SETTINGMETHODSTATE.ClICK_WORKSHEET_BUTTON;
        // The first child of the button carries the MarkTargetBlink hint that points at it.
        GameObject targetObject = m_ProgramWorksheetBtn.gameObject.transform.GetChild(0).gameObject;
        MarkTargetBlinkControl(targetObject, true);
    }

    public void InputMethodSetting()
    {
        m_State = SETTINGMETHODSTATE.INPUT_METHOD_SETTING;
        // Focuses the first field and sets FIRST so the input callbacks start with that field.
        m_StandardFirstValueInputField.ActivateInputField();
        m_InputFieldState = INPUTFIELDSTATE.FIRST;

        GameObject handObject = m_StandardFirstValueInputField.gameObject.transform.GetChild(0).gameObject;
        MarkTargetBlinkControl(handObject, true);
    }
    // ************************************************************************************

    // *************************************** Normal Method ***************************************
    private void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback)
    {
        // Turns the Highlighter and its tween on or off for every Highlighter under obj, including
        // obj itself. It records obj as the current highlight, or clears it, and then calls the
        // callback with obj in both cases.
        Highlighter[] highLighters = obj.GetComponentsInChildren<Highlighter>();
        foreach (Highlighter onoff in highLighters)
        {
            onoff.enabled = enable ? true : false;
            onoff.tween = enable ? true : false;
        }

        if (enable)
            m_CurrentHighlightObject = obj;
        else
            m_CurrentHighlightObject = null;

        if (callback != null)
            callback(obj);
    }

    private void CompleteHighLight(GameObject obj)
    {
        // This guard is the method's only statement, so the callback has no further effect in any
        // state.
        if (!m_InteractionMode || m_State != SETTINGMETHODSTATE.SETTING_METHOD_START)
            return;
    }

    public void OnClickEvent(GameObject obj)
    {
        // The highlight is removed whatever the state, but the main panel opens only during
        // SETTING_METHOD_START. Unlike the monitor button path, this path does not call
        // CompleteAction.
        HighlightObj(m_CurrentUseObject, false, null);

        if (m_State != SETTINGMETHODSTATE.SETTING_METHOD_START)
            return;

        AASProgramControl(PROGRAMCOMMAND.SHOW_MAIN_PANEL);
    }

    public void SetCallback(UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

    private void OnClickWarningPopupCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);
    }

    /// <summary>
    /// Only assigned objects are saved; each call adds new entries to the list.
    /// </summary>
    private void AddOriginTransformList()
    {
        if (m_AcetyleneGasValveObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_AcetyleneGasValveObj, m_AcetyleneGasValveObj.transform.position, m_AcetyleneGasValveObj.transform.eulerAngles));
        if (m_AirGasValveObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_AirGasValveObj, m_AirGasValveObj.transform.position, m_AirGasValveObj.transform.eulerAngles));
        if (m_AcetyleneGasGageObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_AcetyleneGasGageObj, m_AcetyleneGasGageObj.transform.position, m_AcetyleneGasGageObj.transform.eulerAngles));
        if (m_AirGasGageObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_AirGasGageObj, m_AirGasGageObj.transform.position, m_AirGasGageObj.transform.eulerAngles));

    }

    private void MoveCamera(GameObject obj)
    {
        if (obj == null)
            return;

        // Points the camera director at obj in look-at mode and then starts the move;
        // MoveCameraComplete is the completion callback.
        GCameraDirector.G.ShootLocation = obj.transform;
        GCameraDirector.G.MoveMode = MoveControlMode.LOOK_AT;
        GCameraDirector.G.MoveToShootLocation(MoveCameraComplete);
    }

    void MoveCameraComplete()
    {
    }

    private void CompleteAction()
    {
        // A zero-delay Invoke runs DelayedAction through Unity's Invoke scheduling instead of
        // inside the current click handler.
        Invoke("DelayedAction", 0.0f);
    }

    void DelayedAction()
    {
        // Closes the story message box before running the callback. Any callback that m_DoneAction
        // registers through SetCallback while it runs is cleared by the null assignment that
        // follows.
        if (m_DoneAction != null)
        {
            MessageBoxController<GMessageBoxStory>.G.CloseMessage();
            m_DoneAction();
            m_DoneAction = null;
        }
    }

    private void MeshColliderControl(GameObject obj, bool enabled)
    {
        if (obj == null)
            return;

        // Reuses an existing MeshCollider or adds one, so later calls only switch enabled.
        MeshCollider mc = obj.GetComponent<MeshCollider>();
        if (mc == null)
            mc = obj.AddComponent<MeshCollider>();

        mc.enabled = enabled;
    }

    private void AddSubStageObjectClickControl(GameObject obj, string selectObjectName = null)
    {
        if (obj == null)
            return;

        SubStageObjectClickControl co = null;
        // With no name, obj itself gets the click component; an existing one is kept rather than
        // duplicated.
        if (selectObjectName == null)
        {
            co = obj.GetComponent<SubStageObjectClickControl>();
            if (co == null)
                co = obj.AddComponent<SubStageObjectClickControl>();
            return;
        }

        // With a name, only the first Highlighter child whose name matches exactly gets the
        // component; if none matches, nothing is added.
        Highlighter[] renderers = obj.GetComponentsInChildren<Highlighter>();
        foreach (Highlighter r in renderers)
        {
            if (r.name == selectObjectName)
            {
                co = r.gameObject.GetComponent<SubStageObjectClickControl>();
                if (co == null)
                    co = r.gameObject.AddComponent<SubStageObjectClickControl>();
                break;
            }
        }
    }

    private void DestroySubStageObjectClickControl(GameObject obj)
    {
        if (obj == null)
            return;

        SubStageObjectClickControl co = obj.GetComponent<SubStageObjectClickControl>();
        if (co)
            Destroy(co);
    }

    private void AASFireLampControl(bool on)
    {
        // The on path needs both glow materials and the fire object assigned. The off path
        // tolerates a missing fire object but still needs both materials.
        if (on)
        {
            m_AASGlow.SetColor("_EmissionColor", Color.white);
            m_GlowGlass.SetColor("_EmissionColor", Color.white);
            m_AASFireObj.SetActive(true);
            m_FireAnimation = true;
            StartCoroutine(FireAnimation());
        }
        else
        {
            m_FireAnimation = false;
            m_AASGlow.SetColor("_EmissionColor", Color.black);
            m_GlowGlass.SetColor("_EmissionColor", Color.black);
            if (m_AASFireObj)
                m_AASFireObj.SetActive(false);
        }
    }

    IEnumerator FireAnimation()
    {
        while (m_FireAnimation)
        {
            // The offset grows by one texture unit per second. At Time.time 2.5 the offset is (0,
            // -2.5), which scrolls the flame texture steadily along V.
            float offset = Time.time * 1f;
            m_AASFire.SetTextureOffset("_MainTex", new Vector2(0, -offset));
            yield return null;
        }
    }

    private void GasControl(bool on)
    {
        // Both valves receive the acetylene valve's angles and both gauges receive the air gauge's
        // angles. Off applies the reverse deltas, -180 on the valve x and +145 on the gauge x.
        Vector3 euler;
        if (on)
        {
            euler = m_AcetyleneGasValveObj.transform.localEulerAngles;
            // Flips the valve x by 180 and sets y and z to -90 and 90, whatever they were before.
            euler = new Vector3(euler.x + 180, -90, 90);
            m_AcetyleneGasValveObj.transform.localEulerAngles = euler;
            m_AirGasValveObj.transform.localEulerAngles = euler;

            euler = m_AirGasGageObj.transform.localEulerAngles;
            // Turns the gauge x by -145 and keeps y and z. Unity may read the angle back
            // normalized, for example 215 rather than -145 from 0, but the rotation is the same.
            euler = new Vector3(euler.x - 145, euler.y, euler.z);
            m_AcetyleneGasGageObj.transform.localEulerAngles = euler;
            m_AirGasGageObj.transform.localEulerAngles = euler;
        }
        else
        {
            euler = m_AcetyleneGasValveObj.transform.localEulerAngles;
            euler = new Vector3(euler.x - 180, -90, 90);
            m_AcetyleneGasValveObj.transform.localEulerAngles = euler;
            m_AirGasValveObj.transform.localEulerAngles = euler;

            euler = m_AirGasGageObj.transform.localEulerAngles;
            euler = new Vector3(euler.x + 145, euler.y, euler.z);
            m_AcetyleneGasGageObj.transform.localEulerAngles = euler;
            m_AirGasGageObj.transform.localEulerAngles = euler;
        }
    }

    private void AASPowerButtonControl(bool on)
    {
        MeshRenderer renderer = null;

        if (on)
        {
            // Sets world rotation, not local, so the result does not depend on the parent's
            // orientation.
            m_AASMachinePowerButtonObj.transform.eulerAngles = m_PowerButtonOnRotate;
            renderer = m_AASMachinePowerLampObj.GetComponent<MeshRenderer>();
            // The lamp material is loaded from Resources on each call; if the asset is missing,
            // Load returns null and the cast assigns null.
            renderer.material = Resources.Load("Materials/Green_Light_LED") as Material;
        }
        else
        {
            m_AASMachinePowerButtonObj.transform.eulerAngles = m_PowerButtonOffRotate;
            renderer = m_AASMachinePowerLampObj.GetComponent<MeshRenderer>();
            renderer.material = Resources.Load("Materials/Green_LED") as Material;
        }
    }

    private void OnMoniterScreenClickControl()
    {
        // NONE is the first click: it removes the monitor highlight, opens the main panel and
        // finishes the step only during SETTING_METHOD_START. In MAIN or DEVELOP the click reopens
        // the last panel after it was closed, because closing leaves m_ProgramState unchanged.
        switch (m_ProgramState) {
            case PROGRAMSTATE.NONE:
                HighlightObj(m_MoniterHighlightObj, false, null);
                AASProgramControl(PROGRAMCOMMAND.SHOW_MAIN_PANEL);

                if (m_State == SETTINGMETHODSTATE.SETTING_METHOD_START)
                    CompleteAction();
                break;
            case PROGRAMSTATE.MAIN:
                AASProgramControl(PROGRAMCOMMAND.SHOW_MAIN_PANEL);
                break;
            case PROGRAMSTATE.DEVELOP:
                AASProgramControl(PROGRAMCOMMAND.SHOW_DEVELOP_PANEL);
                break;
        }
    }

    private void OnProgramWorksheetClickControl()
    {
        // Ignored outside its step, so early worksheet clicks do nothing.
        if (m_State != SETTINGMETHODSTATE.ClICK_WORKSHEET_BUTTON)
            return;

        GameObject targetObject = m_ProgramWorksheetBtn.gameObject.transform.GetChild(0).gameObject;
        MarkTargetBlinkControl(targetObject, false);
        AASProgramControl(PROGRAMCOMMAND.SHOW_DEVELOP_PANEL);
        CompleteAction();
    }

    private void OnProgramMinimizedClickControl()
    {
        // Hides the whole program layer and leaves m_ProgramState unchanged.
        AASProgramControl(PROGRAMCOMMAND.MINIMIZED_PANEL);
    }

    private void OnMoniterMainCancelClickControl()
    {
        AASProgramControl(PROGRAMCOMMAND.CLOSE_MAIN_PANEL);
    }

    private void OnMoniterDevelopOKClickControl()
    {
        // Accepted only during INPUT_METHOD_SETTING.
        if (m_State != SETTINGMETHODSTATE.INPUT_METHOD_SETTING)
            return;

        // Compares text exactly: "1" or "1.00" in the third field fails just as a wrong value
        // would. On any mismatch the warning is shown and the step stays open.
        if (m_StandardFirstValueInputField.text != "0.1" || m_StdandardSecondValueInputField.text != "0.5" || m_StandardThirdValueInputField.text != "1.0")
        {
            m_WarningMessageBoxObj.SetActive(true);
            m_MessageText.text = "표준 원액의 용량이 맞지 않습니다.";
            return;
        }

        GameObject targetObject = m_ProgramDevelopPanelOKBtn.gameObject.transform.GetChild(0).gameObject;
        MarkTargetBlinkControl(targetObject, false);
        AASProgramControl(PROGRAMCOMMAND.CLOSE_DEVELOP_PANEL);
        CompleteAction();
    }

    private void AASProgramControl(PROGRAMCOMMAND cmd)
    {
        // SHOW commands set m_ProgramState and show one panel while hiding the other. CLOSE
        // commands hide the panel and switch the monitor image to match, leaving the state so the
        // next monitor click reopens the same panel.
        switch(cmd)
        {
            case PROGRAMCOMMAND.SHOW_MAIN_PANEL:
                m_ProgramState = PROGRAMSTATE.MAIN;
                m_ProgramMainObj.SetActive(true);
                m_ProgramDevelopObj.SetActive(false);
                break;
            case PROGRAMCOMMAND.SHOW_DEVELOP_PANEL:
                m_ProgramState = PROGRAMSTATE.DEVELOP;
                m_ProgramMainObj.SetActive(false);
                m_ProgramDevelopObj.SetActive(true);
                break;
            case PROGRAMCOMMAND.CLOSE_MAIN_PANEL:
                m_ProgramMainObj.SetActive(false);
                MoniterScreenImageControl(PROGRAMSTATE.MAIN);
                break;
            case PROGRAMCOMMAND.CLOSE_DEVELOP_PANEL:
                m_ProgramDevelopObj.SetActive(false);
                MoniterScreenImageControl(PROGRAMSTATE.DEVELOP);
                break;
            case PROGRAMCOMMAND.MINIMIZED_PANEL:
                m_AASProgramLayerObj.SetActive(false);
                break;
        }
    }

    private void MoniterScreenImageControl(PROGRAMSTATE state)
    {
        // Shows one monitor image and hides the other; NONE changes nothing.
        switch(state)
        {
            case PROGRAMSTATE.MAIN:
                m_MoniterScreenMainObj.SetActive(true);
                m_MoniterScreenDevelopObj.SetActive(false);
                break;
            case PROGRAMSTATE.DEVELOP:
                m_MoniterScreenMainObj.SetActive(false);
                m_MoniterScreenDevelopObj.SetActive(true);
                break;
        }
    }

    private void InputChangedCallBack()
    {
        // On each keystroke, reactivates the expected field to keep it focused and hides that
        // field's blinking hint.
        switch (m_InputFieldState)
        {
            case INPUTFIELDSTATE.FIRST:
                m_StandardFirstValueInputField.ActivateInputField();
                GameObject targetObject = m_StandardFirstValueInputField.gameObject.transform.GetChild(0).gameObject;
                MarkTargetBlinkControl(targetObject, false);
                break;
            case INPUTFIELDSTATE.SECOND:
                m_StdandardSecondValueInputField.ActivateInputField();
                targetObject = m_StdandardSecondValueInputField.gameObject.transform.GetChild(0).gameObject;
                MarkTargetBlinkControl(targetObject, false);
                break;
            case INPUTFIELDSTATE.THIRD:
                m_StandardThirdValueInputField.ActivateInputField();
                targetObject = m_StandardThirdValueInputField.gameObject.transform.GetChild(0).gameObject;
                MarkTargetBlinkControl(targetObject, false);
                break;
        }
    }

    private void InputSubmitCallBack()
    {
        // An entry of exactly "0.0" keeps the state and shows the hint again. Any other text,
        // including empty or wrong values, moves on; only the OK handler checks the actual values.
        // For example, FIRST with "0.1" focuses the second field, sets SECOND and moves the hint
        // there.
        switch(m_InputFieldState)
        {
            case INPUTFIELDSTATE.FIRST:
                GameObject targetObject = m_StandardFirstValueInputField.gameObject.transform.GetChild(0).gameObject;
                if (m_StandardFirstValueInputField.text == "0.0")
                {
                    MarkTargetBlinkControl(targetObject, true);
                    return;
                }
                MarkTargetBlinkControl(targetObject, false);

                m_StdandardSecondValueInputField.ActivateInputField();
                m_InputFieldState = INPUTFIELDSTATE.SECOND;
                targetObject = m_StdandardSecondValueInputField.gameObject.transform.GetChild(0).gameObject;
                MarkTargetBlinkControl(targetObject, true);
                break;
            case INPUTFIELDSTATE.SECOND:
                targetObject = m_StdandardSecondValueInputField.gameObject.transform.GetChild(0).gameObject;
                if (m_StdandardSecondValueInputField.text == "0.0")
                {
                    MarkTargetBlinkControl(targetObject, true);
                    return;
                }
                MarkTargetBlinkControl(targetObject, false);

                m_StandardThirdValueInputField.ActivateInputField();
                m_InputFieldState = INPUTFIELDSTATE.THIRD;
                targetObject = m_StandardThirdValueInputField.gameObject.transform.GetChild(0).gameObject;
                MarkTargetBlinkControl(targetObject, true);
                break;
            case INPUTFIELDSTATE.THIRD:
                targetObject = m_StandardThirdValueInputField.gameObject.transform.GetChild(0).gameObject;
                if (m_StandardThirdValueInputField.text == "0.0")
                {
                    MarkTargetBlinkControl(targetObject, true);
                    return;
                }
                MarkTargetBlinkControl(targetObject, false);
                // After the third field, NONE stops further field handling, and the hint and
                // selection move to the OK button.
                m_InputFieldState = INPUTFIELDSTATE.NONE;

                targetObject = m_ProgramDevelopPanelOKBtn.gameObject.transform.GetChild(0).gameObject;
                MarkTargetBlinkControl(targetObject, true);
                m_ProgramDevelopPanelOKBtn.Select();
                break;
        }
    }

    private void MarkTargetBlinkControl(GameObject obj, bool show)
    {
        if (obj == null)
            return;

        // obj must carry a MarkTargetBlink component; only a null obj is guarded. The same object
        // is shown or hidden and its blinking switched to match.
        MarkTargetBlink handObj = obj.GetComponent<MarkTargetBlink>();
        handObj.gameObject.SetActive(show);
        handObj.EnableBlink(show);
    }
}
