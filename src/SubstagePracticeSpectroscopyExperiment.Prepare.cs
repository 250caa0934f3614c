/*
 * Resets and builds the starting state of the UV-VIS practice stage in one method. It clears
 * progress flags, turns the FTIR objects and both hoods off and the UV-VIS instrument on, and
 * makes caps and instrument parts clickable. It records where each movable object starts and fills
 * or empties each LiquidVolume. It then wires the monitor buttons, input fields and toggles to
 * their handlers and gathers the monitor's Text and checkbox objects into lists, where the order
 * of the Add calls fixes each object's index. Nothing here clears a list or removes a listener, so
 * the method expects empty lists and unwired controls when it starts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Prot2.Utils.Dialog_Experiment;
using UnityEngine.Events;

public partial class SubstagePracticeSpectroscopyExperiment : MonoBehaviour
{
    // Initial Function Setup for Each Stage
    public void PrepareSubstage () // 실험 진행을 위한 기본 환경 셋팅
    {
        // The stage status is set before anything else, so every later step in this method runs
        // with the status already at PREPARE_SUBSTAGE.
        SetStageStatus (SubstagePracticeSpectroscopyExperiment.SampleMounting.PREPARE_SUBSTAGE);
        // The cover and message-box flags go to false and the program state to NONE, so these
        // values no longer depend on whatever was set before this call.
        m_CoverSate = false;
        m_MessageBoxClose = false;
        m_ProgramState = SubstagePracticeSpectroscopyExperiment.Program_State.NONE;
        // Indicator display and object-movement flags start cleared, so no object counts as moving
        // and no indicator counts as shown when preparation ends.
        ShowIndicate = false;
        ObjectMoving = false;

        // Ten Spoid flags, one pairing each of the five liquids (blank, 5ppm, 10ppm, 15ppm,
        // sample) with its flask and one with its cuvette, all start false.
        SpoidOnFlaskBlank = false;
        SpoidOnFlask5ppm = false;
        SpoidOnFlask10ppm = false;
        SpoidOnFlask15ppm = false;
        SpoidOnFlaskSample = false;
        SpoidOnCuvetteBlank = false;
        SpoidOnCuvette5ppm = false;
        SpoidOnCuvette10ppm = false;
        SpoidOnCuvette15ppm = false;
        SpoidOnCuvetteSample = false;

        // Five mount flags, one per cuvette, start false, so no cuvette counts as mounted at the
        // start of the stage.
        STDBlankCuvetteMountState = false;
        STD5ppmCuvetteMountState = false;
        STD10ppmCuvetteMountState = false;
        STD15ppmCuvetteMountState = false;
        SampleCuvetteMountState = false;

        // All nine check flags and the selection counter are cleared here. These are plain fields,
        // and setting them to false does not change the isOn state of the toggles wired further
        // down, so flags and visible toggles agree only if the toggles are off as well.
        CheckAll = false;
        CheckB = false;
        Check1 = false;
        Check2 = false;
        Check3 = false;
        Check4 = false;
        Check5 = false;
        Check6 = false;
        Check7 = false;
        m_SelectCount = 0;

        // The five concentration fields are appended in order, so index 0 holds m_Concentration1
        // and index 4 holds m_Concentration5. That mapping holds only when m_ConcentrationList is
        // empty on entry, because Add puts new items after any that are already there.
        m_ConcentrationList.Add (m_Concentration1);
        m_ConcentrationList.Add (m_Concentration2);
        m_ConcentrationList.Add (m_Concentration3);
        m_ConcentrationList.Add (m_Concentration4);
        m_ConcentrationList.Add (m_Concentration5);

        // Absorbance values are appended in the same order, so index i here lines up with index i
        // of m_ConcentrationList. For example, index 2 pairs m_Concentration3 with m_Absorbance3.
        // Reordering either block breaks the pairing.
        m_AbsorbanceList.Add (m_Absorbance1);
        m_AbsorbanceList.Add (m_Absorbance2);
        m_AbsorbanceList.Add (m_Absorbance3);
        m_AbsorbanceList.Add (m_Absorbance4);
        m_AbsorbanceList.Add (m_Absorbance5);

        // FTIR화면을 Off
        m_PelraRixToolbarPanel.SetActive (false);
        // The FTIR instrument and its monitor are deactivated along with the toolbar panel.
        // SetActive(false) also hides every child beneath them, so nothing under these objects
        // renders or takes clicks while the UV-VIS stage runs.
        m_FTIR.SetActive (false);
        m_FTIRMonitor.SetActive (false);

        // UV-VIS단을 On
        m_UVVIS.SetActive (true);
        // The UV-VIS monitor, group and monitor canvas are activated together with the instrument.
        // The Text objects looked up later sit under monitor objects, but transform.Find locates
        // inactive children too, so activation order does not affect those lookups.
        m_UVVISMonitor.SetActive (true);
        m_UVVISGroup.SetActive (true);
        m_UVVIS_Monitor_Canvas.SetActive (true);

        // 실험할 hood 외에는 off
        m_Hood1Obj.SetActive(false);
        // Both hood objects are deactivated, and neither is switched back on anywhere in this
        // method.
        m_Hood2Obj.SetActive(false);

        // Glass - 약품 사진 활성화
        m_ErlenmeyerFlaskBlank.SetActive (true);
        // All five flasks are made visible at once. Their origin records further down are read
        // from these same objects.
        m_ErlenmeyerFlask5ppm.SetActive (true);
        m_ErlenmeyerFlask10ppm.SetActive (true);
        m_ErlenmeyerFlask15ppm.SetActive (true);
        m_ErlenmeyerFlaskSample.SetActive (true);

        // Cuvette
        m_CuvetteBlank.SetActive (true);
        // The cuvette warning message box starts hidden, while the five cuvettes around it are all
        // made visible. SetActive calls on separate objects do not depend on each other, so their
        // order within this group does not matter.
        m_CuvetteWarningMessageBoxObj.SetActive(false);
        m_Cuvette5ppm.SetActive (true);
        m_Cuvette10ppm.SetActive (true);
        m_Cuvette15ppm.SetActive (true);
        m_CuvetteSample.SetActive (true);

        // glove hand
        m_GloveHandCuvetteBlank.SetActive (false);
        // All five glove-hand cuvette objects start inactive. Their start transforms are still
        // recorded below, because position and rotation can be read from a transform while its
        // GameObject is inactive.
        m_GloveHandCuvette5ppm.SetActive (false);
        m_GloveHandCuvette10ppm.SetActive (false);
        m_GloveHandCuvette15ppm.SetActive (false);
        m_GloveHandCuvetteSample.SetActive (false);

        // Each of the five flask caps is made clickable through EnableCapObjectClickController.
        // The instrument parts below use a different helper, EnableObjectsClickController, and no
        // flask body is passed to either helper in this method.
        EnableCapObjectClickController (m_ErlenmeyerFlaskBlank_Cap, true);
        EnableCapObjectClickController (m_ErlenmeyerFlask5ppm_Cap, true);
        EnableCapObjectClickController (m_ErlenmeyerFlask10ppm_Cap, true);
        EnableCapObjectClickController (m_ErlenmeyerFlask15ppm_Cap, true);
        EnableCapObjectClickController (m_ErlenmeyerFlaskSample_Cap, true);

        // The loop runs over a list holding only m_UVVISContainer. Adding another container to
        // this initializer would give its children the same click setup without changing the loop.
        List<GameObject> containerList = new List<GameObject>()
        {
            m_UVVISContainer,
        };
        foreach (GameObject container in containerList)
        {
            // GetChild walks direct children only, from index 0 up to childCount - 1, so
            // grandchildren are not visited by this loop. With three children, indices 0, 1 and 2
            // are passed to EnableObjectsClickController. With no children, the loop does nothing.
            for (int i = 0; i < container.transform.childCount; i++)
            {
                GameObject obj = container.transform.GetChild(i).gameObject;
                EnableObjectsClickController(obj, true);
            }
        }

        // The cover and the communication button are enabled separately from the container loop.
        // If either one is also a direct child of m_UVVISContainer, it receives the enabling call
        // twice.
        EnableObjectsClickController (m_UVVIS_Cover, true);
        EnableObjectsClickController (m_CommunicationButton, true);

        // Set OriginObjectList
        m_OriginTransformList.Add (new ObjectOriginTransform (m_UVVIS_Cover, m_UVVIS_Cover.transform.position, m_UVVIS_Cover.transform.eulerAngles, null));

        // Each record captures the object's world position and Euler angles at this moment, so the
        // scene layout at the time PrepareSubstage runs becomes the stored origin. Moving an
        // object before this call changes its origin. The list runs: cover, then five
        // flask-and-cap pairs, five cuvettes, five spoids and five glove hands, which makes 26
        // entries when it starts empty.
        m_OriginTransformList.Add (new ObjectOriginTransform (m_ErlenmeyerFlaskBlank, m_ErlenmeyerFlaskBlank.transform.position, m_ErlenmeyerFlaskBlank.transform.eulerAngles, null));
        // Only cap records pass a fourth argument, the cap's current parent GameObject; every
        // other record passes null. For a root object, transform.parent is null, and reading
        // .gameObject from it throws a NullReferenceException, so each cap must have a parent when
        // this line runs.
        m_OriginTransformList.Add (new ObjectOriginTransform (m_ErlenmeyerFlaskBlank_Cap, m_ErlenmeyerFlaskBlank_Cap.transform.position, m_ErlenmeyerFlaskBlank_Cap.transform.eulerAngles, m_ErlenmeyerFlaskBlank_Cap.transform.parent.gameObject));

        m_OriginTransformList.Add (new ObjectOriginTransform (m_ErlenmeyerFlask5ppm, m_ErlenmeyerFlask5ppm.transform.position, m_ErlenmeyerFlask5ppm.transform.eulerAngles, null));
        m_OriginTransformList.Add (new ObjectOriginTransform (m_ErlenmeyerFlask5ppm_Cap, m_ErlenmeyerFlask5ppm_Cap.transform.position, m_ErlenmeyerFlask5ppm_Cap.transform.eulerAngles, m_ErlenmeyerFlask5ppm_Cap.transform.parent.gameObject));

        m_OriginTransformList.Add (new ObjectOriginTransform (m_ErlenmeyerFlask10ppm, m_ErlenmeyerFlask10ppm.transform.position, m_ErlenmeyerFlask10ppm.transform.eulerAngles, null));
        m_OriginTransformList.Add (new ObjectOriginTransform (m_ErlenmeyerFlask10ppm_Cap, m_ErlenmeyerFlask10ppm_Cap.transform.position, m_ErlenmeyerFlask10ppm_Cap.transform.eulerAngles, m_ErlenmeyerFlask10ppm_Cap.transform.parent.gameObject));

        m_OriginTransformList.Add (new ObjectOriginTransform (m_ErlenmeyerFlask15ppm, m_ErlenmeyerFlask15ppm.transform.position, m_ErlenmeyerFlask15ppm.transform.eulerAngles, null));
        m_OriginTransformList.Add (new ObjectOriginTransform (m_ErlenmeyerFlask15ppm_Cap, m_ErlenmeyerFlask15ppm_Cap.transform.position, m_ErlenmeyerFlask15ppm_Cap.transform.eulerAngles, m_ErlenmeyerFlask15ppm_Cap.transform.parent.gameObject));

        m_OriginTransformList.Add (new ObjectOriginTransform (m_ErlenmeyerFlaskSample, m_ErlenmeyerFlaskSample.transform.position, m_ErlenmeyerFlaskSample.transform.eulerAngles, null));
        m_OriginTransformList.Add (new ObjectOriginTransform (m_ErlenmeyerFlaskSample_Cap, m_ErlenmeyerFlaskSample_Cap.transform.position, m_ErlenmeyerFlaskSample_Cap.transform.eulerAngles, m_ErlenmeyerFlaskSample_Cap.transform.parent.gameObject));

        // The five cuvette records come after the ten flask and cap records and before the spoids.
        // Any code that reaches records by position depends on this order staying as it is.
        m_OriginTransformList.Add (new ObjectOriginTransform (m_CuvetteBlank, m_CuvetteBlank.transform.position, m_CuvetteBlank.transform.eulerAngles, null));
        m_OriginTransformList.Add (new ObjectOriginTransform (m_Cuvette5ppm, m_Cuvette5ppm.transform.position, m_Cuvette5ppm.transform.eulerAngles, null));
        m_OriginTransformList.Add (new ObjectOriginTransform (m_Cuvette10ppm, m_Cuvette10ppm.transform.position, m_Cuvette10ppm.transform.eulerAngles, null));
        m_OriginTransformList.Add (new ObjectOriginTransform (m_Cuvette15ppm, m_Cuvette15ppm.transform.position, m_Cuvette15ppm.transform.eulerAngles, null));
        m_OriginTransformList.Add (new ObjectOriginTransform (m_CuvetteSample, m_CuvetteSample.transform.position, m_CuvetteSample.transform.eulerAngles, null));

        // The spoid records read the same transforms as the five spoid position fields set further
        // down. Nothing moves the spoids in between, so both sources hold the same positions when
        // this method returns.
        m_OriginTransformList.Add (new ObjectOriginTransform (m_Spoid, m_Spoid.transform.position, m_Spoid.transform.eulerAngles, null));
        m_OriginTransformList.Add (new ObjectOriginTransform (m_Spoid_5ppm, m_Spoid_5ppm.transform.position, m_Spoid_5ppm.transform.eulerAngles, null));
        m_OriginTransformList.Add (new ObjectOriginTransform (m_Spoid_10ppm, m_Spoid_10ppm.transform.position, m_Spoid_10ppm.transform.eulerAngles, null));
        m_OriginTransformList.Add (new ObjectOriginTransform (m_Spoid_15ppm, m_Spoid_15ppm.transform.position, m_Spoid_15ppm.transform.eulerAngles, null));
        m_OriginTransformList.Add (new ObjectOriginTransform (m_Spoid_sample, m_Spoid_sample.transform.position, m_Spoid_sample.transform.eulerAngles, null));

        // The glove-hand records are taken while these objects are inactive, because they were
        // deactivated earlier in this method. The stored values are their transforms as placed in
        // the scene.
        m_OriginTransformList.Add (new ObjectOriginTransform (m_GloveHandCuvetteBlank, m_GloveHandCuvetteBlank.transform.position, m_GloveHandCuvetteBlank.transform.eulerAngles, null));
        m_OriginTransformList.Add (new ObjectOriginTransform (m_GloveHandCuvette5ppm, m_GloveHandCuvette5ppm.transform.position, m_GloveHandCuvette5ppm.transform.eulerAngles, null));
        m_OriginTransformList.Add (new ObjectOriginTransform (m_GloveHandCuvette10ppm, m_GloveHandCuvette10ppm.transform.position, m_GloveHandCuvette10ppm.transform.eulerAngles, null));
        m_OriginTransformList.Add (new ObjectOriginTransform (m_GloveHandCuvette15ppm, m_GloveHandCuvette15ppm.transform.position, m_GloveHandCuvette15ppm.transform.eulerAngles, null));
        m_OriginTransformList.Add (new ObjectOriginTransform (m_GloveHandCuvetteSample, m_GloveHandCuvetteSample.transform.position, m_GloveHandCuvetteSample.transform.eulerAngles, null));

        // LiquidVolume Level Setup
        m_ErlenmeyerFlaskBlankLiquidVolume.level = FILL_FLASK250_TARGET100_LEVEL;
        // All five flasks get the same fill level constant, FILL_FLASK250_TARGET100_LEVEL. The
        // blank flask uses NORMAL_LIQUID_COLOR and each of the other four uses a reagent colour
        // constant.
        m_ErlenmeyerFlaskBlankLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
        m_ErlenmeyerFlask5ppmLiquidVolume.level = FILL_FLASK250_TARGET100_LEVEL;
        // Each liquid's colour is repeated for its cuvette and spoid below. The 5ppm flask,
        // cuvette and spoid all use COLOR_REAGENT_ALHPA30, 10ppm uses ALHPA40, 15ppm uses ALHPA50
        // and the sample uses ALHPA20. Changing one of the three without the others makes them
        // stop matching.
        m_ErlenmeyerFlask5ppmLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA30;
        m_ErlenmeyerFlask10ppmLiquidVolume.level = FILL_FLASK250_TARGET100_LEVEL;
        m_ErlenmeyerFlask10ppmLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA40;
        m_ErlenmeyerFlask15ppmLiquidVolume.level = FILL_FLASK250_TARGET100_LEVEL;
        m_ErlenmeyerFlask15ppmLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA50;
        m_ErlenmeyerFlaskSampleLiquidVolume.level = FILL_FLASK250_TARGET100_LEVEL;
        m_ErlenmeyerFlaskSampleLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA20;
        // Cuvettes start empty at level 0.0f, but their colour is already set to match their
        // flask. Only the level has to rise later for liquid of that colour to show.
        m_CuvetteBlankLiquidVolume.level = 0.0f;
        m_CuvetteBlankLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
        m_Cuvette5ppmLiquidVolume.level = 0.0f;
        m_Cuvette5ppmLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA30;
        m_Cuvette10ppmLiquidVolume.level = 0.0f;
        m_Cuvette10ppmLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA40;
        m_Cuvette15ppmLiquidVolume.level = 0.0f;
        m_Cuvette15ppmLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA50;
        m_CuvetteSampleLiquidVolume.level = 0.0f;
        m_CuvetteSampleLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA20;
        // Each liquid has its own spoid with its own LiquidVolume, all starting at level 0.0f.
        // Each spoid keeps a fixed colour instead of one spoid being recoloured from one liquid to
        // the next.
        m_SpoidBlankLiquidVolume.level = 0.0f;
        m_SpoidBlankLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
        m_Spoid5ppmLiquidVolume.level = 0.0f;
        m_Spoid5ppmLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA30;
        m_Spoid10ppmLiquidVolume.level = 0.0f;
        m_Spoid10ppmLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA40;
        m_Spoid15ppmLiquidVolume.level = 0.0f;
        m_Spoid15ppmLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA50;
        m_SpoidSampleLiquidVolume.level = 0.0f;
        m_SpoidSampleLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA20;
        
        // Set position for Spoid
        m_OriginSpoidPosition = m_Spoid.transform.position;
        // These fields hold world positions only, with no rotation, read at the same moment as the
        // spoid records in m_OriginTransformList. One field exists per spoid, in the same blank,
        // 5ppm, 10ppm, 15ppm, sample order.
        m_Origin5ppmSpoidPosition = m_Spoid_5ppm.transform.position;
        m_Origin10ppmSpoidPosition = m_Spoid_10ppm.transform.position;
        m_Origin15ppmSpoidPosition = m_Spoid_15ppm.transform.position;
        m_OriginSampleSpoidPosition = m_Spoid_sample.transform.position;

        // Window Monitor Scene Setting
        // Close warning message
        Button MessageButton = m_MessageButtonObj.GetComponent<Button>();
        // GetComponent<Button> returns null if m_MessageButtonObj has no Button, and the
        // AddListener call on it then throws. The same holds for every button lookup below.
        // AddListener adds one more runtime listener on each call, so the handler runs once for
        // every time this method has run.
        MessageButton.onClick.AddListener(OnClickWarningPopupCloseButton);

        // Monitor Open Button
        Button MonitorButton = m_MonitorButtonObj.GetComponent<Button>();
        // The monitor button is wired to OnClickMonitorPopupOpenButton. Among the listeners added
        // in this block, it is the only one whose handler name says open.
        MonitorButton.onClick.AddListener(OnClickMonitorPopupOpenButton);

        // Monitor Panel (Sub panels of Monitor)
        Button AutozeroButton = m_AutoZeroButtonObj.GetComponent<Button>();
        // The Autozero, Measure, STC Manager, New STC and STC buttons share one handler,
        // OnClickMonitorPopupClose. onClick passes no argument, so the handler's parameters cannot
        // tell it which of the five was pressed.
        AutozeroButton.onClick.AddListener(OnClickMonitorPopupClose);
        Button MeasureButton = m_MeasureButtonObj.GetComponent<Button>();
        MeasureButton.onClick.AddListener(OnClickMonitorPopupClose);
        Button STCManagerButton = m_STCManagerButtonObj.GetComponent<Button>();
        STCManagerButton.onClick.AddListener(OnClickMonitorPopupClose);
        Button NewSTCButton = m_NewSTCButtonObj.GetComponent<Button>();
        NewSTCButton.onClick.AddListener(OnClickMonitorPopupClose);
        Button STCButton = m_STCButtonObj.GetComponent<Button>();
        STCButton.onClick.AddListener(OnClickMonitorPopupClose);

        // Monitor Close panel button - Return to Monitor Panel
        Button Close = m_ClosePopupObj.GetComponent<Button>();
        // The close button uses OnClickMonitorPopupCloseButton, a different method from the
        // OnClickMonitorPopupClose shared by the five buttons above. Mixing up the two names would
        // change which handler runs on a press.
        Close.onClick.AddListener(OnClickMonitorPopupCloseButton);

        // onEndEdit fires when editing of a field ends and passes the field's text as a string.
        // The wavelength field goes to ValueChangeEnd0, and concentration field n goes to
        // ValueChangeEnd n for n from 1 to 5. For example, text typed into
        // m_ConcentrationInputField4 reaches ValueChangeEnd4.
        m_WavelengthInputField.onEndEdit.AddListener(ValueChangeEnd0);
        m_ConcentrationInputField1.onEndEdit.AddListener(ValueChangeEnd1);
        m_ConcentrationInputField2.onEndEdit.AddListener(ValueChangeEnd2);
        m_ConcentrationInputField3.onEndEdit.AddListener(ValueChangeEnd3);
        m_ConcentrationInputField4.onEndEdit.AddListener(ValueChangeEnd4);
        m_ConcentrationInputField5.onEndEdit.AddListener(ValueChangeEnd5);

        // The five absorbance fields use their own set of handlers, with field n wired to
        // ABSValueChangeEnd n. For example, field 3's text reaches ABSValueChangeEnd3 and never a
        // concentration handler.
        m_AbsorbanceorbanceInputField1.onEndEdit.AddListener(ABSValueChangeEnd1);
        m_AbsorbanceorbanceInputField2.onEndEdit.AddListener(ABSValueChangeEnd2);
        m_AbsorbanceorbanceInputField3.onEndEdit.AddListener(ABSValueChangeEnd3);
        m_AbsorbanceorbanceInputField4.onEndEdit.AddListener(ABSValueChangeEnd4);
        m_AbsorbanceorbanceInputField5.onEndEdit.AddListener(ABSValueChangeEnd5);

        // Every toggle calls the same handler with its own GameObject, and the handler tells them
        // apart by that object. The handler reads the field when it runs, so reassigning a toggle
        // field later changes what is passed.
        m_ToggleB.onValueChanged.AddListener(OnValueChangedToggleB);
        // onValueChanged passes the toggle's new bool. In the calls below, m_Toggle1 to m_Toggle7
        // each get their own handler, as do m_ToggleB and m_ToggleAll, so each handler receives
        // values from one toggle only.
        m_Toggle1.onValueChanged.AddListener(OnValueChangedToggle1);
        m_Toggle2.onValueChanged.AddListener(OnValueChangedToggle2);
        m_Toggle3.onValueChanged.AddListener(OnValueChangedToggle3);
        m_Toggle4.onValueChanged.AddListener(OnValueChangedToggle4);
        m_Toggle5.onValueChanged.AddListener(OnValueChangedToggle5);
        m_Toggle6.onValueChanged.AddListener(OnValueChangedToggle6);
        m_Toggle7.onValueChanged.AddListener(OnValueChangedToggle7);
        m_ToggleAll.onValueChanged.AddListener(OnValueChangedToggleAll);

        // togglelist is filled in the order B, 1 to 7, All. Index 0 is m_ToggleB, index n is
        // m_Toggle n for n from 1 to 7, and index 8 is m_ToggleAll, giving nine entries when the
        // list starts empty.
        togglelist.Add(m_ToggleB);
        togglelist.Add(m_Toggle1);
        togglelist.Add(m_Toggle2);
        togglelist.Add(m_Toggle3);
        togglelist.Add(m_Toggle4);
        togglelist.Add(m_Toggle5);
        togglelist.Add(m_Toggle6);
        togglelist.Add(m_Toggle7);
        togglelist.Add(m_ToggleAll);

        // Set Texts
        Text measurePopupWavelengthStr = m_MeasurePopupObj.transform.Find("Wavelength Text").gameObject.GetComponent<Text>();
        // For a plain name, transform.Find checks direct children only, and it includes inactive
        // ones. If no child is named exactly "Wavelength Text", Find returns null, the .gameObject
        // access throws, and the rest of the setup does not run. A child without a Text component
        // gives a null entry instead.
        Text measurePanelWavelengthStr = m_MeasurePanelObj.transform.Find("Wavelength Text").gameObject.GetComponent<Text>();
        Text measureResultPopupWavelengthStr = m_MeasureResultPopupObj.transform.Find("Wavelength Text").gameObject.GetComponent<Text>();
        Text autoZeroPanelWavelengthStr = m_AutoZeroPanelObj.transform.Find("Wavelength Text").gameObject.GetComponent<Text>();
        Text newSTCPanelWavelengthStr = m_NewSTCPanelObj.transform.Find("Wavelength Text").gameObject.GetComponent<Text>();
        // The STC panel's entry in wavelengthlist is its child "Wavelength Text Right". Its plain
        // "Wavelength Text" child goes to wavelengthdecimalpointlist below, so the panel has one
        // Text in each of the two lists.
        Text stcPanelWavelengthStr = m_STCPanelObj.transform.Find("Wavelength Text Right").gameObject.GetComponent<Text>();
        Text stcResultPanelWavelengthStr = m_STCResultPanelObj.transform.Find("Wavelength Text").gameObject.GetComponent<Text>();
        // wavelengthlist gathers nine Text objects: first the two fields m_WavelengthText and
        // m_WavelengthInputText, then the seven panel and popup texts found above, in the order
        // they were looked up.
        wavelengthlist.Add(m_WavelengthText);
        wavelengthlist.Add(m_WavelengthInputText);
        wavelengthlist.Add(measurePopupWavelengthStr);
        wavelengthlist.Add(measurePanelWavelengthStr);
        wavelengthlist.Add(measureResultPopupWavelengthStr);
        wavelengthlist.Add(autoZeroPanelWavelengthStr);
        wavelengthlist.Add(newSTCPanelWavelengthStr);
        wavelengthlist.Add(stcPanelWavelengthStr);
        wavelengthlist.Add(stcResultPanelWavelengthStr);

        // wavelengthdecimalpointlist collects the plain "Wavelength Text" child of the STC panel,
        // the STC popup and the STC result popup, three entries in all. The STC popup and STC
        // result popup appear only here and not in wavelengthlist, while the STC result panel
        // appears only in wavelengthlist.
        Text stcPanelWavelengthStr2 = m_STCPanelObj.transform.Find("Wavelength Text").gameObject.GetComponent<Text>();
        Text stcPopupWavelengthStr = m_STCPopupObj.transform.Find("Wavelength Text").gameObject.GetComponent<Text>();
        Text stcResultPopupWavelengthStr2 = m_STCResultPopupObj.transform.Find("Wavelength Text").gameObject.GetComponent<Text>();
        wavelengthdecimalpointlist.Add(stcPanelWavelengthStr2);
        wavelengthdecimalpointlist.Add(stcPopupWavelengthStr);
        wavelengthdecimalpointlist.Add(stcResultPopupWavelengthStr2);

        // Measure Result Popup
        Text measurePopupWavelengthText1 = m_MeasureResultPopupObj.transform.Find("WavelengthText1").gameObject.GetComponent<Text>();
        // The measure result popup has eight rows. Each of its five row lists below stores row n
        // at index n - 1, so "WavelengthText3", "ConcentrationText3", "TransmittanceText3",
        // "AbsorbanceText3" and "CellIndexText3" all sit at index 2 of their lists.
        Text measurePopupWavelengthText2 = m_MeasureResultPopupObj.transform.Find("WavelengthText2").gameObject.GetComponent<Text>();
        Text measurePopupWavelengthText3 = m_MeasureResultPopupObj.transform.Find("WavelengthText3").gameObject.GetComponent<Text>();
        Text measurePopupWavelengthText4 = m_MeasureResultPopupObj.transform.Find("WavelengthText4").gameObject.GetComponent<Text>();
        Text measurePopupWavelengthText5 = m_MeasureResultPopupObj.transform.Find("WavelengthText5").gameObject.GetComponent<Text>();
        Text measurePopupWavelengthText6 = m_MeasureResultPopupObj.transform.Find("WavelengthText6").gameObject.GetComponent<Text>();
        Text measurePopupWavelengthText7 = m_MeasureResultPopupObj.transform.Find("WavelengthText7").gameObject.GetComponent<Text>();
        Text measurePopupWavelengthText8 = m_MeasureResultPopupObj.transform.Find("WavelengthText8").gameObject.GetComponent<Text>();
        // The index comes from the order of these Add calls, not from the child names. Renaming a
        // child in the scene needs the matching Find string changed, and reordering the Add calls
        // moves a row to a different index.
        measurePopupWavelengthlist.Add(measurePopupWavelengthText1);
        measurePopupWavelengthlist.Add(measurePopupWavelengthText2);
        measurePopupWavelengthlist.Add(measurePopupWavelengthText3);
        measurePopupWavelengthlist.Add(measurePopupWavelengthText4);
        measurePopupWavelengthlist.Add(measurePopupWavelengthText5);
        measurePopupWavelengthlist.Add(measurePopupWavelengthText6);
        measurePopupWavelengthlist.Add(measurePopupWavelengthText7);
        measurePopupWavelengthlist.Add(measurePopupWavelengthText8);

        // The measure result popup's concentration column uses the same eight-slot layout. One
        // missing child stops the method at that lookup, leaving the lists filled so far
        // incomplete and the later lists empty.
        Text measurePopupConcentrationStr1 = m_MeasureResultPopupObj.transform.Find("ConcentrationText1").gameObject.GetComponent<Text>();
        Text measurePopupConcentrationStr2 = m_MeasureResultPopupObj.transform.Find("ConcentrationText2").gameObject.GetComponent<Text>();
        Text measurePopupConcentrationStr3 = m_MeasureResultPopupObj.transform.Find("ConcentrationText3").gameObject.GetComponent<Text>();
        Text measurePopupConcentrationStr4 = m_MeasureResultPopupObj.transform.Find("ConcentrationText4").gameObject.GetComponent<Text>();
        Text measurePopupConcentrationStr5 = m_MeasureResultPopupObj.transform.Find("ConcentrationText5").gameObject.GetComponent<Text>();
        Text measurePopupConcentrationStr6 = m_MeasureResultPopupObj.transform.Find("ConcentrationText6").gameObject.GetComponent<Text>();
        Text measurePopupConcentrationStr7 = m_MeasureResultPopupObj.transform.Find("ConcentrationText7").gameObject.GetComponent<Text>();
        Text measurePopupConcentrationStr8 = m_MeasureResultPopupObj.transform.Find("ConcentrationText8").gameObject.GetComponent<Text>();
        measurePopupConcentrationlist.Add(measurePopupConcentrationStr1);
        measurePopupConcentrationlist.Add(measurePopupConcentrationStr2);
        measurePopupConcentrationlist.Add(measurePopupConcentrationStr3);
        measurePopupConcentrationlist.Add(measurePopupConcentrationStr4);
        measurePopupConcentrationlist.Add(measurePopupConcentrationStr5);
        measurePopupConcentrationlist.Add(measurePopupConcentrationStr6);
        measurePopupConcentrationlist.Add(measurePopupConcentrationStr7);
        measurePopupConcentrationlist.Add(measurePopupConcentrationStr8);

        // Transmittance texts are collected only for the measure result popup and the measure
        // panel. The STC popups and panels below have concentration and absorbance lists but no
        // transmittance or cell index lists.
        Text measurePopupTransmittanceStr1 = m_MeasureResultPopupObj.transform.Find("TransmittanceText1").gameObject.GetComponent<Text>();
        Text measurePopupTransmittanceStr2 = m_MeasureResultPopupObj.transform.Find("TransmittanceText2").gameObject.GetComponent<Text>();
        Text measurePopupTransmittanceStr3 = m_MeasureResultPopupObj.transform.Find("TransmittanceText3").gameObject.GetComponent<Text>();
        Text measurePopupTransmittanceStr4 = m_MeasureResultPopupObj.transform.Find("TransmittanceText4").gameObject.GetComponent<Text>();
        Text measurePopupTransmittanceStr5 = m_MeasureResultPopupObj.transform.Find("TransmittanceText5").gameObject.GetComponent<Text>();
        Text measurePopupTransmittanceStr6 = m_MeasureResultPopupObj.transform.Find("TransmittanceText6").gameObject.GetComponent<Text>();
        Text measurePopupTransmittanceStr7 = m_MeasureResultPopupObj.transform.Find("TransmittanceText7").gameObject.GetComponent<Text>();
        Text measurePopupTransmittanceStr8 = m_MeasureResultPopupObj.transform.Find("TransmittanceText8").gameObject.GetComponent<Text>();
        measurePopupTransmittancelist.Add(measurePopupTransmittanceStr1);
        measurePopupTransmittancelist.Add(measurePopupTransmittanceStr2);
        measurePopupTransmittancelist.Add(measurePopupTransmittanceStr3);
        measurePopupTransmittancelist.Add(measurePopupTransmittanceStr4);
        measurePopupTransmittancelist.Add(measurePopupTransmittanceStr5);
        measurePopupTransmittancelist.Add(measurePopupTransmittanceStr6);
        measurePopupTransmittancelist.Add(measurePopupTransmittanceStr7);
        measurePopupTransmittancelist.Add(measurePopupTransmittanceStr8);

        // The absorbance column of the measure result popup follows the same rule:
        // "AbsorbanceText8" goes to index 7, the last slot.
        Text measurePopupAbsorbanceStr1 = m_MeasureResultPopupObj.transform.Find("AbsorbanceText1").gameObject.GetComponent<Text>();
        Text measurePopupAbsorbanceStr2 = m_MeasureResultPopupObj.transform.Find("AbsorbanceText2").gameObject.GetComponent<Text>();
        Text measurePopupAbsorbanceStr3 = m_MeasureResultPopupObj.transform.Find("AbsorbanceText3").gameObject.GetComponent<Text>();
        Text measurePopupAbsorbanceStr4 = m_MeasureResultPopupObj.transform.Find("AbsorbanceText4").gameObject.GetComponent<Text>();
        Text measurePopupAbsorbanceStr5 = m_MeasureResultPopupObj.transform.Find("AbsorbanceText5").gameObject.GetComponent<Text>();
        Text measurePopupAbsorbanceStr6 = m_MeasureResultPopupObj.transform.Find("AbsorbanceText6").gameObject.GetComponent<Text>();
        Text measurePopupAbsorbanceStr7 = m_MeasureResultPopupObj.transform.Find("AbsorbanceText7").gameObject.GetComponent<Text>();
        Text measurePopupAbsorbanceStr8 = m_MeasureResultPopupObj.transform.Find("AbsorbanceText8").gameObject.GetComponent<Text>();
        measurePopupAbsorbancelist.Add(measurePopupAbsorbanceStr1);
        measurePopupAbsorbancelist.Add(measurePopupAbsorbanceStr2);
        measurePopupAbsorbancelist.Add(measurePopupAbsorbanceStr3);
        measurePopupAbsorbancelist.Add(measurePopupAbsorbanceStr4);
        measurePopupAbsorbancelist.Add(measurePopupAbsorbanceStr5);
        measurePopupAbsorbancelist.Add(measurePopupAbsorbanceStr6);
        measurePopupAbsorbancelist.Add(measurePopupAbsorbanceStr7);
        measurePopupAbsorbancelist.Add(measurePopupAbsorbanceStr8);

        // The cell index texts complete the five parallel eight-entry lists for the measure result
        // popup: wavelength, concentration, transmittance, absorbance and cell index.
        Text measurePopupCellIndexStr1 = m_MeasureResultPopupObj.transform.Find("CellIndexText1").gameObject.GetComponent<Text>();
        Text measurePopupCellIndexStr2 = m_MeasureResultPopupObj.transform.Find("CellIndexText2").gameObject.GetComponent<Text>();
        Text measurePopupCellIndexStr3 = m_MeasureResultPopupObj.transform.Find("CellIndexText3").gameObject.GetComponent<Text>();
        Text measurePopupCellIndexStr4 = m_MeasureResultPopupObj.transform.Find("CellIndexText4").gameObject.GetComponent<Text>();
        Text measurePopupCellIndexStr5 = m_MeasureResultPopupObj.transform.Find("CellIndexText5").gameObject.GetComponent<Text>();
        Text measurePopupCellIndexStr6 = m_MeasureResultPopupObj.transform.Find("CellIndexText6").gameObject.GetComponent<Text>();
        Text measurePopupCellIndexStr7 = m_MeasureResultPopupObj.transform.Find("CellIndexText7").gameObject.GetComponent<Text>();
        Text measurePopupCellIndexStr8 = m_MeasureResultPopupObj.transform.Find("CellIndexText8").gameObject.GetComponent<Text>();
        measurePopupCellIndexlist.Add(measurePopupCellIndexStr1);
        measurePopupCellIndexlist.Add(measurePopupCellIndexStr2);
        measurePopupCellIndexlist.Add(measurePopupCellIndexStr3);
        measurePopupCellIndexlist.Add(measurePopupCellIndexStr4);
        measurePopupCellIndexlist.Add(measurePopupCellIndexStr5);
        measurePopupCellIndexlist.Add(measurePopupCellIndexStr6);
        measurePopupCellIndexlist.Add(measurePopupCellIndexStr7);
        measurePopupCellIndexlist.Add(measurePopupCellIndexStr8);

        // STC Result Popup
        Text stcResultPopupConcentrationStr1 = m_STCResultPopupObj.transform.Find("ConcentrationText1").gameObject.GetComponent<Text>();
        // The STC result popup keeps two parallel eight-entry lists, concentration and absorbance,
        // with the same index rule, so "ConcentrationText5" and "AbsorbanceText5" both sit at
        // index 4.
        Text stcResultPopupConcentrationStr2 = m_STCResultPopupObj.transform.Find("ConcentrationText2").gameObject.GetComponent<Text>();
        Text stcResultPopupConcentrationStr3 = m_STCResultPopupObj.transform.Find("ConcentrationText3").gameObject.GetComponent<Text>();
        Text stcResultPopupConcentrationStr4 = m_STCResultPopupObj.transform.Find("ConcentrationText4").gameObject.GetComponent<Text>();
        Text stcResultPopupConcentrationStr5 = m_STCResultPopupObj.transform.Find("ConcentrationText5").gameObject.GetComponent<Text>();
        Text stcResultPopupConcentrationStr6 = m_STCResultPopupObj.transform.Find("ConcentrationText6").gameObject.GetComponent<Text>();
        Text stcResultPopupConcentrationStr7 = m_STCResultPopupObj.transform.Find("ConcentrationText7").gameObject.GetComponent<Text>();
        Text stcResultPopupConcentrationStr8 = m_STCResultPopupObj.transform.Find("ConcentrationText8").gameObject.GetComponent<Text>();
        stcResultPopupConcentrationlist.Add(stcResultPopupConcentrationStr1);
        stcResultPopupConcentrationlist.Add(stcResultPopupConcentrationStr2);
        stcResultPopupConcentrationlist.Add(stcResultPopupConcentrationStr3);
        stcResultPopupConcentrationlist.Add(stcResultPopupConcentrationStr4);
        stcResultPopupConcentrationlist.Add(stcResultPopupConcentrationStr5);
        stcResultPopupConcentrationlist.Add(stcResultPopupConcentrationStr6);
        stcResultPopupConcentrationlist.Add(stcResultPopupConcentrationStr7);
        stcResultPopupConcentrationlist.Add(stcResultPopupConcentrationStr8);

        // These absorbance texts come from m_STCResultPopupObj, a different object from
        // m_STCResultPanelObj further down, even though the child names are the same. The two sets
        // of lists fill independently.
        Text stcResultPopupAbsorbanceStr1 = m_STCResultPopupObj.transform.Find("AbsorbanceText1").gameObject.GetComponent<Text>();
        Text stcResultPopupAbsorbanceStr2 = m_STCResultPopupObj.transform.Find("AbsorbanceText2").gameObject.GetComponent<Text>();
        Text stcResultPopupAbsorbanceStr3 = m_STCResultPopupObj.transform.Find("AbsorbanceText3").gameObject.GetComponent<Text>();
        Text stcResultPopupAbsorbanceStr4 = m_STCResultPopupObj.transform.Find("AbsorbanceText4").gameObject.GetComponent<Text>();
        Text stcResultPopupAbsorbanceStr5 = m_STCResultPopupObj.transform.Find("AbsorbanceText5").gameObject.GetComponent<Text>();
        Text stcResultPopupAbsorbanceStr6 = m_STCResultPopupObj.transform.Find("AbsorbanceText6").gameObject.GetComponent<Text>();
        Text stcResultPopupAbsorbanceStr7 = m_STCResultPopupObj.transform.Find("AbsorbanceText7").gameObject.GetComponent<Text>();
        Text stcResultPopupAbsorbanceStr8 = m_STCResultPopupObj.transform.Find("AbsorbanceText8").gameObject.GetComponent<Text>();
        stcResultPopupAbsorbancelist.Add(stcResultPopupAbsorbanceStr1);
        stcResultPopupAbsorbancelist.Add(stcResultPopupAbsorbanceStr2);
        stcResultPopupAbsorbancelist.Add(stcResultPopupAbsorbanceStr3);
        stcResultPopupAbsorbancelist.Add(stcResultPopupAbsorbanceStr4);
        stcResultPopupAbsorbancelist.Add(stcResultPopupAbsorbanceStr5);
        stcResultPopupAbsorbancelist.Add(stcResultPopupAbsorbanceStr6);
        stcResultPopupAbsorbancelist.Add(stcResultPopupAbsorbanceStr7);
        stcResultPopupAbsorbancelist.Add(stcResultPopupAbsorbanceStr8);

        // Measure Panel
        Text measurePanelWavelengthText1 = m_MeasurePanelObj.transform.Find("WavelengthText1").gameObject.GetComponent<Text>();
        // The measure panel repeats the popup's five columns with its own child objects. Its lists
        // are separate from the popup's, so text written to one set of Text objects does not
        // appear in the other.
        Text measurePanelWavelengthText2 = m_MeasurePanelObj.transform.Find("WavelengthText2").gameObject.GetComponent<Text>();
        Text measurePanelWavelengthText3 = m_MeasurePanelObj.transform.Find("WavelengthText3").gameObject.GetComponent<Text>();
        Text measurePanelWavelengthText4 = m_MeasurePanelObj.transform.Find("WavelengthText4").gameObject.GetComponent<Text>();
        Text measurePanelWavelengthText5 = m_MeasurePanelObj.transform.Find("WavelengthText5").gameObject.GetComponent<Text>();
        Text measurePanelWavelengthText6 = m_MeasurePanelObj.transform.Find("WavelengthText6").gameObject.GetComponent<Text>();
        Text measurePanelWavelengthText7 = m_MeasurePanelObj.transform.Find("WavelengthText7").gameObject.GetComponent<Text>();
        Text measurePanelWavelengthText8 = m_MeasurePanelObj.transform.Find("WavelengthText8").gameObject.GetComponent<Text>();
        measurePanelWavelengthlist.Add(measurePanelWavelengthText1);
        measurePanelWavelengthlist.Add(measurePanelWavelengthText2);
        measurePanelWavelengthlist.Add(measurePanelWavelengthText3);
        measurePanelWavelengthlist.Add(measurePanelWavelengthText4);
        measurePanelWavelengthlist.Add(measurePanelWavelengthText5);
        measurePanelWavelengthlist.Add(measurePanelWavelengthText6);
        measurePanelWavelengthlist.Add(measurePanelWavelengthText7);
        measurePanelWavelengthlist.Add(measurePanelWavelengthText8);

        // The measure panel's concentration column has eight entries, row n at index n - 1,
        // matching the panel's wavelength list above.
        Text measurePanelConcentrationStr1 = m_MeasurePanelObj.transform.Find("ConcentrationText1").gameObject.GetComponent<Text>();
        Text measurePanelConcentrationStr2 = m_MeasurePanelObj.transform.Find("ConcentrationText2").gameObject.GetComponent<Text>();
        Text measurePanelConcentrationStr3 = m_MeasurePanelObj.transform.Find("ConcentrationText3").gameObject.GetComponent<Text>();
        Text measurePanelConcentrationStr4 = m_MeasurePanelObj.transform.Find("ConcentrationText4").gameObject.GetComponent<Text>();
        Text measurePanelConcentrationStr5 = m_MeasurePanelObj.transform.Find("ConcentrationText5").gameObject.GetComponent<Text>();
        Text measurePanelConcentrationStr6 = m_MeasurePanelObj.transform.Find("ConcentrationText6").gameObject.GetComponent<Text>();
        Text measurePanelConcentrationStr7 = m_MeasurePanelObj.transform.Find("ConcentrationText7").gameObject.GetComponent<Text>();
        Text measurePanelConcentrationStr8 = m_MeasurePanelObj.transform.Find("ConcentrationText8").gameObject.GetComponent<Text>();
        measurePanelConcentrationlist.Add(measurePanelConcentrationStr1);
        measurePanelConcentrationlist.Add(measurePanelConcentrationStr2);
        measurePanelConcentrationlist.Add(measurePanelConcentrationStr3);
        measurePanelConcentrationlist.Add(measurePanelConcentrationStr4);
        measurePanelConcentrationlist.Add(measurePanelConcentrationStr5);
        measurePanelConcentrationlist.Add(measurePanelConcentrationStr6);
        measurePanelConcentrationlist.Add(measurePanelConcentrationStr7);
        measurePanelConcentrationlist.Add(measurePanelConcentrationStr8);

        // The measure panel's transmittance column follows the same eight-row index order as its
        // other columns.
        Text measurePanelTransmittanceStr1 = m_MeasurePanelObj.transform.Find("TransmittanceText1").gameObject.GetComponent<Text>();
        Text measurePanelTransmittanceStr2 = m_MeasurePanelObj.transform.Find("TransmittanceText2").gameObject.GetComponent<Text>();
        Text measurePanelTransmittanceStr3 = m_MeasurePanelObj.transform.Find("TransmittanceText3").gameObject.GetComponent<Text>();
        Text measurePanelTransmittanceStr4 = m_MeasurePanelObj.transform.Find("TransmittanceText4").gameObject.GetComponent<Text>();
        Text measurePanelTransmittanceStr5 = m_MeasurePanelObj.transform.Find("TransmittanceText5").gameObject.GetComponent<Text>();
        Text measurePanelTransmittanceStr6 = m_MeasurePanelObj.transform.Find("TransmittanceText6").gameObject.GetComponent<Text>();
        Text measurePanelTransmittanceStr7 = m_MeasurePanelObj.transform.Find("TransmittanceText7").gameObject.GetComponent<Text>();
        Text measurePanelTransmittanceStr8 = m_MeasurePanelObj.transform.Find("TransmittanceText8").gameObject.GetComponent<Text>();
        measurePanelTransmittancelist.Add(measurePanelTransmittanceStr1);
        measurePanelTransmittancelist.Add(measurePanelTransmittanceStr2);
        measurePanelTransmittancelist.Add(measurePanelTransmittanceStr3);
        measurePanelTransmittancelist.Add(measurePanelTransmittanceStr4);
        measurePanelTransmittancelist.Add(measurePanelTransmittanceStr5);
        measurePanelTransmittancelist.Add(measurePanelTransmittanceStr6);
        measurePanelTransmittancelist.Add(measurePanelTransmittanceStr7);
        measurePanelTransmittancelist.Add(measurePanelTransmittanceStr8);

        // The measure panel's absorbance column: "AbsorbanceText1" at index 0 through
        // "AbsorbanceText8" at index 7.
        Text measurePanelAbsorbanceStr1 = m_MeasurePanelObj.transform.Find("AbsorbanceText1").gameObject.GetComponent<Text>();
        Text measurePanelAbsorbanceStr2 = m_MeasurePanelObj.transform.Find("AbsorbanceText2").gameObject.GetComponent<Text>();
        Text measurePanelAbsorbanceStr3 = m_MeasurePanelObj.transform.Find("AbsorbanceText3").gameObject.GetComponent<Text>();
        Text measurePanelAbsorbanceStr4 = m_MeasurePanelObj.transform.Find("AbsorbanceText4").gameObject.GetComponent<Text>();
        Text measurePanelAbsorbanceStr5 = m_MeasurePanelObj.transform.Find("AbsorbanceText5").gameObject.GetComponent<Text>();
        Text measurePanelAbsorbanceStr6 = m_MeasurePanelObj.transform.Find("AbsorbanceText6").gameObject.GetComponent<Text>();
        Text measurePanelAbsorbanceStr7 = m_MeasurePanelObj.transform.Find("AbsorbanceText7").gameObject.GetComponent<Text>();
        Text measurePanelAbsorbanceStr8 = m_MeasurePanelObj.transform.Find("AbsorbanceText8").gameObject.GetComponent<Text>();
        measurePanelAbsorbancelist.Add(measurePanelAbsorbanceStr1);
        measurePanelAbsorbancelist.Add(measurePanelAbsorbanceStr2);
        measurePanelAbsorbancelist.Add(measurePanelAbsorbanceStr3);
        measurePanelAbsorbancelist.Add(measurePanelAbsorbanceStr4);
        measurePanelAbsorbancelist.Add(measurePanelAbsorbanceStr5);
        measurePanelAbsorbancelist.Add(measurePanelAbsorbanceStr6);
        measurePanelAbsorbancelist.Add(measurePanelAbsorbanceStr7);
        measurePanelAbsorbancelist.Add(measurePanelAbsorbanceStr8);

        // The measure panel's cell index column completes the panel's five parallel lists, each
        // holding eight entries when it starts empty.
        Text measurePanelCellIndexStr1 = m_MeasurePanelObj.transform.Find("CellIndexText1").gameObject.GetComponent<Text>();
        Text measurePanelCellIndexStr2 = m_MeasurePanelObj.transform.Find("CellIndexText2").gameObject.GetComponent<Text>();
        Text measurePanelCellIndexStr3 = m_MeasurePanelObj.transform.Find("CellIndexText3").gameObject.GetComponent<Text>();
        Text measurePanelCellIndexStr4 = m_MeasurePanelObj.transform.Find("CellIndexText4").gameObject.GetComponent<Text>();
        Text measurePanelCellIndexStr5 = m_MeasurePanelObj.transform.Find("CellIndexText5").gameObject.GetComponent<Text>();
        Text measurePanelCellIndexStr6 = m_MeasurePanelObj.transform.Find("CellIndexText6").gameObject.GetComponent<Text>();
        Text measurePanelCellIndexStr7 = m_MeasurePanelObj.transform.Find("CellIndexText7").gameObject.GetComponent<Text>();
        Text measurePanelCellIndexStr8 = m_MeasurePanelObj.transform.Find("CellIndexText8").gameObject.GetComponent<Text>();
        measurePanelCellIndexlist.Add(measurePanelCellIndexStr1);
        measurePanelCellIndexlist.Add(measurePanelCellIndexStr2);
        measurePanelCellIndexlist.Add(measurePanelCellIndexStr3);
        measurePanelCellIndexlist.Add(measurePanelCellIndexStr4);
        measurePanelCellIndexlist.Add(measurePanelCellIndexStr5);
        measurePanelCellIndexlist.Add(measurePanelCellIndexStr6);
        measurePanelCellIndexlist.Add(measurePanelCellIndexStr7);
        measurePanelCellIndexlist.Add(measurePanelCellIndexStr8);

        // STC Result Panel
        Text stcResultPanelConcentrationStr1 = m_STCResultPanelObj.transform.Find("ConcentrationText1").gameObject.GetComponent<Text>();
        // The STC result panel, like the STC result popup, gets only concentration and absorbance
        // lists. Its wavelength Text went into wavelengthlist earlier.
        Text stcResultPanelConcentrationStr2 = m_STCResultPanelObj.transform.Find("ConcentrationText2").gameObject.GetComponent<Text>();
        Text stcResultPanelConcentrationStr3 = m_STCResultPanelObj.transform.Find("ConcentrationText3").gameObject.GetComponent<Text>();
        Text stcResultPanelConcentrationStr4 = m_STCResultPanelObj.transform.Find("ConcentrationText4").gameObject.GetComponent<Text>();
        Text stcResultPanelConcentrationStr5 = m_STCResultPanelObj.transform.Find("ConcentrationText5").gameObject.GetComponent<Text>();
        Text stcResultPanelConcentrationStr6 = m_STCResultPanelObj.transform.Find("ConcentrationText6").gameObject.GetComponent<Text>();
        Text stcResultPanelConcentrationStr7 = m_STCResultPanelObj.transform.Find("ConcentrationText7").gameObject.GetComponent<Text>();
        Text stcResultPanelConcentrationStr8 = m_STCResultPanelObj.transform.Find("ConcentrationText8").gameObject.GetComponent<Text>();
        stcResultPanelConcentrationlist.Add(stcResultPanelConcentrationStr1);
        stcResultPanelConcentrationlist.Add(stcResultPanelConcentrationStr2);
        stcResultPanelConcentrationlist.Add(stcResultPanelConcentrationStr3);
        stcResultPanelConcentrationlist.Add(stcResultPanelConcentrationStr4);
        stcResultPanelConcentrationlist.Add(stcResultPanelConcentrationStr5);
        stcResultPanelConcentrationlist.Add(stcResultPanelConcentrationStr6);
        stcResultPanelConcentrationlist.Add(stcResultPanelConcentrationStr7);
        stcResultPanelConcentrationlist.Add(stcResultPanelConcentrationStr8);

        // The STC result panel's absorbance column is parallel to the concentration list just
        // filled, with row n at index n - 1 in both.
        Text stcResultPanelAbsorbanceStr1 = m_STCResultPanelObj.transform.Find("AbsorbanceText1").gameObject.GetComponent<Text>();
        Text stcResultPanelAbsorbanceStr2 = m_STCResultPanelObj.transform.Find("AbsorbanceText2").gameObject.GetComponent<Text>();
        Text stcResultPanelAbsorbanceStr3 = m_STCResultPanelObj.transform.Find("AbsorbanceText3").gameObject.GetComponent<Text>();
        Text stcResultPanelAbsorbanceStr4 = m_STCResultPanelObj.transform.Find("AbsorbanceText4").gameObject.GetComponent<Text>();
        Text stcResultPanelAbsorbanceStr5 = m_STCResultPanelObj.transform.Find("AbsorbanceText5").gameObject.GetComponent<Text>();
        Text stcResultPanelAbsorbanceStr6 = m_STCResultPanelObj.transform.Find("AbsorbanceText6").gameObject.GetComponent<Text>();
        Text stcResultPanelAbsorbanceStr7 = m_STCResultPanelObj.transform.Find("AbsorbanceText7").gameObject.GetComponent<Text>();
        Text stcResultPanelAbsorbanceStr8 = m_STCResultPanelObj.transform.Find("AbsorbanceText8").gameObject.GetComponent<Text>();
        stcResultPanelAbsorbancelist.Add(stcResultPanelAbsorbanceStr1);
        stcResultPanelAbsorbancelist.Add(stcResultPanelAbsorbanceStr2);
        stcResultPanelAbsorbancelist.Add(stcResultPanelAbsorbanceStr3);
        stcResultPanelAbsorbancelist.Add(stcResultPanelAbsorbanceStr4);
        stcResultPanelAbsorbancelist.Add(stcResultPanelAbsorbanceStr5);
        stcResultPanelAbsorbancelist.Add(stcResultPanelAbsorbanceStr6);
        stcResultPanelAbsorbancelist.Add(stcResultPanelAbsorbanceStr7);
        stcResultPanelAbsorbancelist.Add(stcResultPanelAbsorbanceStr8);

        // STC Panel
        Text stcPanelConcentrationStr1 = m_STCPanelObj.transform.Find("ConcentrationText1").gameObject.GetComponent<Text>();
        // The STC panel's row lists are filled from m_STCPanelObj. That object also supplied two
        // wavelength Texts earlier, one to each wavelength list.
        Text stcPanelConcentrationStr2 = m_STCPanelObj.transform.Find("ConcentrationText2").gameObject.GetComponent<Text>();
        Text stcPanelConcentrationStr3 = m_STCPanelObj.transform.Find("ConcentrationText3").gameObject.GetComponent<Text>();
        Text stcPanelConcentrationStr4 = m_STCPanelObj.transform.Find("ConcentrationText4").gameObject.GetComponent<Text>();
        Text stcPanelConcentrationStr5 = m_STCPanelObj.transform.Find("ConcentrationText5").gameObject.GetComponent<Text>();
        Text stcPanelConcentrationStr6 = m_STCPanelObj.transform.Find("ConcentrationText6").gameObject.GetComponent<Text>();
        Text stcPanelConcentrationStr7 = m_STCPanelObj.transform.Find("ConcentrationText7").gameObject.GetComponent<Text>();
        Text stcPanelConcentrationStr8 = m_STCPanelObj.transform.Find("ConcentrationText8").gameObject.GetComponent<Text>();
        stcPanelConcentrationlist.Add(stcPanelConcentrationStr1);
        stcPanelConcentrationlist.Add(stcPanelConcentrationStr2);
        stcPanelConcentrationlist.Add(stcPanelConcentrationStr3);
        stcPanelConcentrationlist.Add(stcPanelConcentrationStr4);
        stcPanelConcentrationlist.Add(stcPanelConcentrationStr5);
        stcPanelConcentrationlist.Add(stcPanelConcentrationStr6);
        stcPanelConcentrationlist.Add(stcPanelConcentrationStr7);
        stcPanelConcentrationlist.Add(stcPanelConcentrationStr8);

        // The STC panel's absorbance column shares its indices with the STC panel concentration
        // list above, for example index 6 holds the seventh row of both.
        Text stcPanelAbsorbanceStr1 = m_STCPanelObj.transform.Find("AbsorbanceText1").gameObject.GetComponent<Text>();
        Text stcPanelAbsorbanceStr2 = m_STCPanelObj.transform.Find("AbsorbanceText2").gameObject.GetComponent<Text>();
        Text stcPanelAbsorbanceStr3 = m_STCPanelObj.transform.Find("AbsorbanceText3").gameObject.GetComponent<Text>();
        Text stcPanelAbsorbanceStr4 = m_STCPanelObj.transform.Find("AbsorbanceText4").gameObject.GetComponent<Text>();
        Text stcPanelAbsorbanceStr5 = m_STCPanelObj.transform.Find("AbsorbanceText5").gameObject.GetComponent<Text>();
        Text stcPanelAbsorbanceStr6 = m_STCPanelObj.transform.Find("AbsorbanceText6").gameObject.GetComponent<Text>();
        Text stcPanelAbsorbanceStr7 = m_STCPanelObj.transform.Find("AbsorbanceText7").gameObject.GetComponent<Text>();
        Text stcPanelAbsorbanceStr8 = m_STCPanelObj.transform.Find("AbsorbanceText8").gameObject.GetComponent<Text>();
        stcPanelAbsorbancelist.Add(stcPanelAbsorbanceStr1);
        stcPanelAbsorbancelist.Add(stcPanelAbsorbanceStr2);
        stcPanelAbsorbancelist.Add(stcPanelAbsorbanceStr3);
        stcPanelAbsorbancelist.Add(stcPanelAbsorbanceStr4);
        stcPanelAbsorbancelist.Add(stcPanelAbsorbanceStr5);
        stcPanelAbsorbancelist.Add(stcPanelAbsorbanceStr6);
        stcPanelAbsorbancelist.Add(stcPanelAbsorbanceStr7);
        stcPanelAbsorbancelist.Add(stcPanelAbsorbanceStr8);

        // stc result checkbox
        stcResultPopupCheckboxlist.Add(m_STCResultCheckboxObj1);
        // The checkbox GameObjects come straight from fields rather than name lookups, so these
        // lists do not depend on child names. Each field goes into its list as it is, unchecked.
        // Object n is stored at index n - 1, the same numbering as the Text row lists.
        stcResultPopupCheckboxlist.Add(m_STCResultCheckboxObj2);
        stcResultPopupCheckboxlist.Add(m_STCResultCheckboxObj3);
        stcResultPopupCheckboxlist.Add(m_STCResultCheckboxObj4);
        stcResultPopupCheckboxlist.Add(m_STCResultCheckboxObj5);
        stcResultPopupCheckboxlist.Add(m_STCResultCheckboxObj6);
        stcResultPopupCheckboxlist.Add(m_STCResultCheckboxObj7);
        stcResultPopupCheckboxlist.Add(m_STCResultCheckboxObj8);

        // stc result panel checkbox
        stcResultPanelCheckboxlist.Add(m_STCResultPanelCheckboxObj1);
        // The STC result panel's checkboxes go into their own eight-entry list, separate from the
        // STC result popup's list above.
        stcResultPanelCheckboxlist.Add(m_STCResultPanelCheckboxObj2);
        stcResultPanelCheckboxlist.Add(m_STCResultPanelCheckboxObj3);
        stcResultPanelCheckboxlist.Add(m_STCResultPanelCheckboxObj4);
        stcResultPanelCheckboxlist.Add(m_STCResultPanelCheckboxObj5);
        stcResultPanelCheckboxlist.Add(m_STCResultPanelCheckboxObj6);
        stcResultPanelCheckboxlist.Add(m_STCResultPanelCheckboxObj7);
        stcResultPanelCheckboxlist.Add(m_STCResultPanelCheckboxObj8);

        // stc checkbox
        stcCheckboxlist.Add(m_STCCheckboxObj1);
        // The STC checkbox list has eight entries, m_STCCheckboxObj1 at index 0 through
        // m_STCCheckboxObj8 at index 7.
        stcCheckboxlist.Add(m_STCCheckboxObj2);
        stcCheckboxlist.Add(m_STCCheckboxObj3);
        stcCheckboxlist.Add(m_STCCheckboxObj4);
        stcCheckboxlist.Add(m_STCCheckboxObj5);
        stcCheckboxlist.Add(m_STCCheckboxObj6);
        stcCheckboxlist.Add(m_STCCheckboxObj7);
        stcCheckboxlist.Add(m_STCCheckboxObj8);

        // stc panel checkbox
        stcPanelCheckboxlist.Add(m_STCPanelCheckboxObj1);
        // The STC panel's checkboxes form their own list, distinct from stcCheckboxlist, though
        // both use the same numbering.
        stcPanelCheckboxlist.Add(m_STCPanelCheckboxObj2);
        stcPanelCheckboxlist.Add(m_STCPanelCheckboxObj3);
        stcPanelCheckboxlist.Add(m_STCPanelCheckboxObj4);
        stcPanelCheckboxlist.Add(m_STCPanelCheckboxObj5);
        stcPanelCheckboxlist.Add(m_STCPanelCheckboxObj6);
        stcPanelCheckboxlist.Add(m_STCPanelCheckboxObj7);
        stcPanelCheckboxlist.Add(m_STCPanelCheckboxObj8);

        // autoZero panel checkbox
        autoZeroPanelCheckboxlist.Add(m_AutoZeroPanelCheckboxObj1);
        // The autozero panel gets a checkbox list but no row Text lists in this method; its only
        // Text gathered here is the wavelength entry in wavelengthlist.
        autoZeroPanelCheckboxlist.Add(m_AutoZeroPanelCheckboxObj2);
        autoZeroPanelCheckboxlist.Add(m_AutoZeroPanelCheckboxObj3);
        autoZeroPanelCheckboxlist.Add(m_AutoZeroPanelCheckboxObj4);
        autoZeroPanelCheckboxlist.Add(m_AutoZeroPanelCheckboxObj5);
        autoZeroPanelCheckboxlist.Add(m_AutoZeroPanelCheckboxObj6);
        autoZeroPanelCheckboxlist.Add(m_AutoZeroPanelCheckboxObj7);
        autoZeroPanelCheckboxlist.Add(m_AutoZeroPanelCheckboxObj8);

        // measure panel checkbox
        measurePanelCheckboxlist.Add(m_MeasurePanelCheckboxObj1);
        // The measure panel checkbox list is the last collection built. Its index n - 1 matches
        // row n of the measure panel's five Text lists by number.
        measurePanelCheckboxlist.Add(m_MeasurePanelCheckboxObj2);
        measurePanelCheckboxlist.Add(m_MeasurePanelCheckboxObj3);
        measurePanelCheckboxlist.Add(m_MeasurePanelCheckboxObj4);
        measurePanelCheckboxlist.Add(m_MeasurePanelCheckboxObj5);
        measurePanelCheckboxlist.Add(m_MeasurePanelCheckboxObj6);
        measurePanelCheckboxlist.Add(m_MeasurePanelCheckboxObj7);
        measurePanelCheckboxlist.Add(m_MeasurePanelCheckboxObj8);
    }
}
