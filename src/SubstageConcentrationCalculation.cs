/*
 * Runs the STC steps of the UV-VIS monitor as a small state machine kept in m_State.
 * PrepareSubstage shows the UV-VIS instrument, hides the FTIR instrument, the popups and the
 * cuvettes, locks the glassware, and attaches the button and input-field listeners.
 * SelectSTCManager, StartSTC and the two shared monitor handlers then move the state from
 * START_STC_MANAGER through SELECT_NEW_STC and START_STC to STC_RESULT, and the current state
 * decides what each click shows. Five concentration fields and five absorbance fields are filled
 * in a fixed chain, and each end-edit parses its value and focuses the next field. CompleteAction
 * invokes the one-shot callback from SetCallback at the hand-off points, and FinalizeSubstage
 * stops motion, resets the views and removes the runtime listeners.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Pixelplacement;
using HighlightingSystem;

#pragma warning disable 0414

public class SubstageConcentrationCalculation : MonoBehaviour
{
    public GameObject m_CameraDirector;

    // 실험기구
    public GameObject m_GlasswareGroup01 = null;
    /// <summary>
    /// EnableExperimentalInstrument walks the four glassware groups together with the sample,
    /// dish-pipette and pipette groups, and it dereferences each of them with no null check, so
    /// every one must be assigned in the scene.
    /// </summary>
    public GameObject m_GlasswareGroup02 = null;
    public GameObject m_GlasswareGroup03 = null;
    public GameObject m_GlasswareGroup04 = null;
    public GameObject m_SampleGroup = null;
    public GameObject m_DishPipetteGroup = null;
    public GameObject m_PipetteGroup = null;
    /// <summary>
    /// Shown by PrepareSubstage and hidden again by FinalizeSubstage.
    /// </summary>
    public GameObject m_UVVISGroup = null;

    // Unit 4. Step 5-3
    public GameObject m_MonitorObj = null;
    /// <summary>
    /// Made active by PrepareSubstage and deactivated by FinalizeSubstage, so the monitor UI is
    /// visible only while this substage runs.
    /// </summary>
    public GameObject m_UVVIS_Monitor_Canvas = null;
    /// <summary>
    /// PrepareSubstage wires this button's click to OnClickMonitorPopupOpenButton, which turns the
    /// click into the popup that matches the current state.
    /// </summary>
    public GameObject m_MonitorButtonObj = null;
    /// <summary>
    /// These six monitor panels are switched as a set by OnClickMonitorPopupCloseButton, and each
    /// state branch there leaves exactly one of them active. PrepareSubstage starts with the
    /// measure panel visible, and FinalizeSubstage ends with the STC result panel visible.
    /// </summary>
    public GameObject m_WaveLengthPanelObj = null;
    public GameObject m_AutoZeroPanelObj = null;
    public GameObject m_MeasurePanelObj = null;
    public GameObject m_NewSTCPanelObj = null;
    public GameObject m_STCPanelObj = null;
    public GameObject m_STCResultPanelObj = null;
    /// <summary>
    /// Activated by every branch of the open handler and hidden again when the START_STC close
    /// branch shows the result panel.
    /// </summary>
    public GameObject m_MonitorDisplayObj = null;
    public GameObject m_WavelengthObj = null;

    /// <summary>
    /// The popup handlers look up labels such as "Wavelength Text" by name with Transform.Find,
    /// which searches only direct children. If a child is renamed or moved, Find returns null and
    /// the following .gameObject throws.
    /// </summary>
    public GameObject m_MeasurePopupObj = null;
    public GameObject m_MeasureResultPopupObj = null;
    /// <summary>
    /// This button, the New STC button, the STC button and the close-popup button all go to
    /// OnClickMonitorPopupCloseButton, so what a click does depends only on m_State and not on
    /// which of them was pressed.
    /// </summary>
    public GameObject m_STCManagerButtonObj = null;
    /// <summary>
    /// Every highlight object that gets blinked must carry a MarkTargetBlink component, because the
    /// handlers call GetComponent&lt;MarkTargetBlink&gt;() on it without checking the result.
    /// </summary>
    public GameObject m_STCManagerButtonHighlightObj = null;
    public GameObject m_STCManagerPopupObj = null;
    public GameObject m_STCPopupObj = null;
    public GameObject m_STCResultPopupObj = null;

    /// <summary>
    /// Concentration fields in entry order blank, 5, 10, 15, sample. ValueChangeEnd stores them in
    /// m_ConcentrationB, m_Concentration1, m_Concentration2, m_Concentration3 and m_Concentration4
    /// in that order.
    /// </summary>
    public InputField m_ConcentrationBlankInputField = null;
    public GameObject m_ConcentrationBlankInputTextObj = null;
    public InputField m_Concentration5ppmInputField = null;
    public GameObject m_Concentration5ppmInputTextObj = null;
    public InputField m_Concentration10ppmInputField = null;
    public GameObject m_Concentration10ppmInputTextObj = null;
    public InputField m_Concentration15ppmInputField = null;
    public GameObject m_Concentration15ppmInputTextObj = null;
    public InputField m_ConcentrationSampleInputField = null;
    public GameObject m_ConcentrationSampleInputTextObj = null;

    /// <summary>
    /// Each highlight is hidden as soon as text changes in its field (ValueChangeCheck) and shown
    /// again when the previous field finishes while this field is still empty.
    /// </summary>
    public GameObject m_ConcentrationBlankInputFieldHighlightObj = null;
    public GameObject m_Concentration5ppmInputFieldHighlightObj = null;
    public GameObject m_Concentration10ppmInputFieldHighlightObj = null;
    public GameObject m_Concentration15ppmInputFieldHighlightObj = null;
    public GameObject m_ConcentrationSampleInputFieldHighlightObj = null;

    /// <summary>
    /// Absorbance fields in entry order blank, 5, 10, 15, sample. ABSValueChangeEnd stores them in
    /// m_Absorbance5, m_Absorbance1, m_Absorbance2, m_Absorbance3 and m_Absorbance4, so the blank
    /// uses index 5 rather than 0.
    /// </summary>
    public InputField m_ABSBlankInputField = null;
    public GameObject m_ABSBlankInputTextObj = null;
    public InputField m_ABS5ppmInputField = null;
    public GameObject m_ABS5ppmInputTextObj = null;
    public InputField m_ABS10ppmInputField = null;
    public GameObject m_ABS10ppmInputTextObj = null;
    public InputField m_ABS15ppmInputField = null;
    public GameObject m_ABS15ppmInputTextObj = null;
    public InputField m_ABSSampleInputField = null;
    public GameObject m_ABSSampleInputTextObj = null;

    public GameObject m_ABSBlankInputFieldHighlightObj = null;
    public GameObject m_ABS5ppmInputFieldHighlightObj = null;
    public GameObject m_ABS10ppmInputFieldHighlightObj = null;
    public GameObject m_ABS15ppmInputFieldHighlightObj = null;
    public GameObject m_ABSSampleInputFieldHighlightObj = null;

    /// <summary>
    /// The blink objects for these buttons are turned on by the open handler (New STC) and by the
    /// last absorbance entry (STC).
    /// </summary>
    public GameObject m_NewSTCButtonObj = null;
    public GameObject m_NewSTCButtonHighlightObj = null;
    public GameObject m_ClosePopupObj = null;
    public GameObject m_STCButtonObj = null;
    public GameObject m_STCButtonHighlightObj = null;

    // Cuvette
    public GameObject m_CuvetteBlank = null;
    /// <summary>
    /// PrepareSubstage deactivates these cuvettes together with the blank cuvette, and nothing in
    /// this class activates them again.
    /// </summary>
    public GameObject m_Cuvette5ppm = null;
    public GameObject m_Cuvette10ppm = null;
    public GameObject m_Cuvette15ppm = null;
    public GameObject m_CuvetteSample = null;

    // Indicators
    public GameObject m_Indicator5ppmObj = null;
    /// <summary>
    /// World-space markers that UpdateIndicatorPosition raises once by 450 or 470 units per
    /// absorbance unit. The 5, 10, 15 and sample markers follow m_Absorbance1 to m_Absorbance4, and
    /// the blank has no marker.
    /// </summary>
    public GameObject m_Indicator10ppmObj = null;
    public GameObject m_Indicator15ppmObj = null;
    public GameObject m_IndicatorSampleObj = null;

    // Indicators in panel
    public GameObject m_PanelIndicator5ppmObj = null;
    /// <summary>
    /// Panel copies of the markers above. They are raised with the same factors at a scale of 5
    /// instead of 1000.
    /// </summary>
    public GameObject m_PanelIndicator10ppmObj = null;
    public GameObject m_PanelIndicator15ppmObj = null;
    public GameObject m_PanelIndicatorSampleObj = null;

    // UVVIS, FTIR and AAS
    public GameObject m_UVVIS = null;
    public GameObject m_UVVIS_Cover = null;
    public GameObject m_UVVISMonitor = null;
    /// <summary>
    /// PrepareSubstage hides the FTIR instrument and its monitor so that only the UV-VIS instrument
    /// is shown.
    /// </summary>
    public GameObject m_FTIR = null;
    public GameObject m_FTIRMonitor = null;
    public GameObject m_AAS = null;
    public GameObject m_AASMonitor = null;

    public GameObject m_MoveCameraUVVISControlPanelObj = null;
    public GameObject m_MoveCameraUVVISMonitorObj = null;
    /// <summary>
    /// FinalizeSubstage adds a HighlighterInteraction to this camera if it has none.
    /// </summary>
    public GameObject m_MainCameraObj = null;
    /// <summary>
    /// Opened with a message by ShowWarningMessageBox and closed by the message button's listener.
    /// </summary>
    public GameObject m_WarningMessageBoxObj = null;
    public Text m_MessageText = null;
    public GameObject m_MessageButtonObj = null;

    private const float m_DefaultTransitionTime = 1.0f;
    private const float DEFAULT_MOVE_TIME = 1.5f;
    private const float MAX_HIGHLIGHT_TIME = 2f;
    private const float MAX_ROTATION_TIME = 2f;

    private float m_LaboratoryScaleFactor = 0;
    private bool m_CoverSate = false;
    private bool m_InteractionMode = true;

    /// <summary>
    /// -1 means no wavelength yet. PrepareSubstage fills it from FindManager, or SetWaveLength can
    /// set it. Every use checks &gt; 0, and only the START_STC_MANAGER branch of the open handler
    /// refuses to continue without one.
    /// </summary>
    private int m_Wavelength = -1;
    
    /// <summary>
    /// -1 marks a concentration that has not been entered, because ValueChangeEnd returns before
    /// assigning when a field is empty. The START_STC close branch relies on this sentinel to
    /// reject missing blank or standard values.
    /// </summary>
    private int m_Concentration1 = -1;
    private int m_Concentration2 = -1;
    private int m_Concentration3 = -1;
    private int m_Concentration4 = -1;
    private int m_ConcentrationB = -1;

    /// <summary>
    /// Preset absorbances, shown until the user overwrites them: 1 to 4 are the 5, 10, 15 and
    /// sample readings, and 5 is the blank. Because these defaults are non-negative, the START_STC
    /// absorbance check passes even when no absorbance was typed.
    /// </summary>
    private float m_Absorbance1 = 0.017f;
    private float m_Absorbance2 = 0.122f;
    private float m_Absorbance3 = 0.231f;
    private float m_Absorbance4 = 0.339f;
    private float m_Absorbance5 = 0.187f;
    private float m_Absorbance6 = 0.0f;
    private float m_Absorbance7 = 0.0f;
    private float m_Absorbance8 = 0.0f;
    
    /// <summary>
    /// Guard for UpdateIndicatorPosition. It is set to true after the first move and nothing here
    /// clears it, so the markers are offset at most once for each instance.
    /// </summary>
    private bool m_ShowIndicate = false;
    /// <summary>
    /// Set to true just before CompleteAction is called so that it also closes the story message
    /// box. CompleteAction clears it again, and PrepareSubstage and FinalizeSubstage reset it to
    /// false.
    /// </summary>
    private bool m_MessageBoxClose = false;

    /// <summary>
    /// Substage states in the order the flow visits them. m_State starts at the enum default 0,
    /// which is PREPARE_SUBSTAGE and not NONE, and NONE is never assigned in this class.
    /// </summary>
    public enum ConcentrationCalculation
        : int
    {
        NONE = -1,
        PREPARE_SUBSTAGE = 0,
        START_STC_MANAGER,
        SELECT_NEW_STC,
        START_STC,
        STC_RESULT,
        FINALIZE_SUBSTAGE
    }

    /// <summary>
    /// Tells the shared input handlers which field pair to act on. Each lambda in PrepareSubstage
    /// passes a fixed constant, so one method can serve all five rows.
    /// </summary>
    private enum ConcentrationType
        : int
    {
        BLANK = 0,
        PPM5,
        PPM10,
        PPM15,
        SAMPLE
    }

    // Done Action
    private UnityAction m_DoneAction = null;
    private GameObject m_CurrentObj = null;

    /// <summary>
    /// Read by both monitor handlers to pick a branch. A state without a branch, such as
    /// PREPARE_SUBSTAGE or FINALIZE_SUBSTAGE, makes them do nothing, apart from the open handler
    /// first turning the monitor highlight off.
    /// </summary>
    private ConcentrationCalculation m_State;
    private bool ShowIndicate
    {
        get
        {
            return m_ShowIndicate;
        }
        set
        {
            m_ShowIndicate = value;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Must run before the other public steps. It sets the state, reads the wavelength, sets up the
    /// objects and attaches listeners, and it adds a new copy of every listener on each call, so
    /// calling it twice without FinalizeSubstage in between makes every handler fire twice.
    /// </summary>
    public void PrepareSubstage()
    {
        SetStageStatus(ConcentrationCalculation.PREPARE_SUBSTAGE);

        // InteractionMode Setting
        m_CoverSate = false;
        m_MessageBoxClose = false;

        // If FindManager returns 0 or a negative value, the first monitor popup shows a warning
        // instead of opening.
        m_Wavelength = SingleSceneObject<FindManager>.G.GetWaveLength();

        if (m_FTIR.activeSelf == true)
        {
            m_FTIR.SetActive(false);
        }

        if (m_FTIRMonitor.activeSelf == true)
        {
            m_FTIRMonitor.SetActive(false);
        }

        if (m_UVVIS.activeSelf == false)
        {
            m_UVVIS.SetActive(true);
        }

        if (m_UVVISMonitor.activeSelf == false)
        {
            m_UVVISMonitor.SetActive(true);
        }

        if (m_UVVIS_Monitor_Canvas.activeSelf == false)
        {
            m_UVVIS_Monitor_Canvas.SetActive(true);
        }

        if (m_UVVISGroup.activeSelf == false)
        {
            m_UVVISGroup.SetActive(true);
        }

        if (m_WavelengthObj.activeSelf == false)
        {
            m_WavelengthObj.SetActive(true);
        }

        if (m_MeasurePopupObj.activeSelf == true)
        {
            m_MeasurePopupObj.SetActive(false);
        }

        if (m_STCManagerPopupObj.activeSelf == true)
        {
            m_STCManagerPopupObj.SetActive(false);
        }

        if (m_STCPopupObj.activeSelf == true)
        {
            m_STCPopupObj.SetActive(false);
        }

        if (m_STCResultPopupObj.activeSelf == true)
        {
            m_STCResultPopupObj.SetActive(false);
        }

        if (m_MonitorDisplayObj.activeSelf == true)
        {
            m_MonitorDisplayObj.SetActive(false);
        }

        if (m_WaveLengthPanelObj.activeSelf == true)
        {
            m_WaveLengthPanelObj.SetActive(false);
        }

        if (m_AutoZeroPanelObj.activeSelf == true)
        {
            m_AutoZeroPanelObj.SetActive(false);
        }

        // The measure panel is left as the only visible panel among the six, which gives the
        // starting screen.
        if (m_MeasurePanelObj.activeSelf == false)
        {
            m_MeasurePanelObj.SetActive(true);
        }

        if (m_NewSTCPanelObj.activeSelf == true)
        {
            m_NewSTCPanelObj.SetActive(false);
        }

        if (m_STCResultPanelObj.activeSelf == true)
        {
            m_STCResultPanelObj.SetActive(false);
        }

        if (m_CuvetteBlank.activeSelf == true)
        {
            m_CuvetteBlank.SetActive(false);
        }

        if (m_Cuvette5ppm.activeSelf == true)
        {
            m_Cuvette5ppm.SetActive(false);
        }

        if (m_Cuvette10ppm.activeSelf == true)
        {
            m_Cuvette10ppm.SetActive(false);
        }

        if (m_Cuvette15ppm.activeSelf == true)
        {
            m_Cuvette15ppm.SetActive(false);
        }

        if (m_CuvetteSample.activeSelf == true)
        {
            m_CuvetteSample.SetActive(false);
        }

        // Turns off the colliders and dragging of the glassware groups. Nothing in this class
        // turns them back on.
        EnableExperimentalInstrument(false);

        //Attach event listeners
        Button messageClose = m_MessageButtonObj.GetComponent<Button>();
        // The warning box's button only hides the box and does not change the state.
        messageClose.onClick.AddListener(OnClickWarningPopupCloseButton);

        Button monitorButton = m_MonitorButtonObj.GetComponent<Button>();
        monitorButton.onClick.AddListener(OnClickMonitorPopupOpenButton);

        Button stcManagerButton = m_STCManagerButtonObj.GetComponent<Button>();
        // All four buttons share one handler, so the flow moves forward from whichever of them the
        // user clicks, and only m_State decides what happens.
        stcManagerButton.onClick.AddListener(OnClickMonitorPopupCloseButton);

        Button newSTCButton = m_NewSTCButtonObj.GetComponent<Button>();
        newSTCButton.onClick.AddListener(OnClickMonitorPopupCloseButton);

        Button stcButton = m_STCButtonObj.GetComponent<Button>();
        stcButton.onClick.AddListener(OnClickMonitorPopupCloseButton);

        Button closePopupButton = m_ClosePopupObj.GetComponent<Button>();
        closePopupButton.onClick.AddListener(OnClickMonitorPopupCloseButton);

        // Each field gets two listeners. Typing hides the field's blink highlight, and ending the
        // edit validates, stores the value and moves focus to the next field in the chain.
        m_ConcentrationBlankInputField.onValueChange.AddListener(delegate
        {
            ValueChangeCheck(ConcentrationType.BLANK);
        });

        m_ConcentrationBlankInputField.onEndEdit.AddListener(delegate
        {
            ValueChangeEnd(ConcentrationType.BLANK);
        });

        m_Concentration5ppmInputField.onValueChange.AddListener(delegate
        {
            ValueChangeCheck(ConcentrationType.PPM5);
        });

        m_Concentration5ppmInputField.onEndEdit.AddListener(delegate
        {
            ValueChangeEnd(ConcentrationType.PPM5);
        });

        m_Concentration10ppmInputField.onValueChange.AddListener(delegate
        {
            ValueChangeCheck(ConcentrationType.PPM10);
        });

        m_Concentration10ppmInputField.onEndEdit.AddListener(delegate
        {
            ValueChangeEnd(ConcentrationType.PPM10);
        });

        m_Concentration15ppmInputField.onValueChange.AddListener(delegate
        {
            ValueChangeCheck(ConcentrationType.PPM15);
        });

        m_Concentration15ppmInputField.onEndEdit.AddListener(delegate
        {
            ValueChangeEnd(ConcentrationType.PPM15);
        });

        m_ConcentrationSampleInputField.onValueChange.AddListener(delegate
        {
            ValueChangeCheck(ConcentrationType.SAMPLE);
        });

        m_ConcentrationSampleInputField.onEndEdit.AddListener(delegate
        {
            ValueChangeEnd(ConcentrationType.SAMPLE);
        });

        m_ABSBlankInputField.onValueChange.AddListener(delegate
        {
            ABSValueChangeCheck(ConcentrationType.BLANK);
        });

        m_ABSBlankInputField.onEndEdit.AddListener(delegate
        {
            ABSValueChangeEnd(ConcentrationType.BLANK);
        });

        m_ABS5ppmInputField.onValueChange.AddListener(delegate
        {
            ABSValueChangeCheck(ConcentrationType.PPM5);
        });

        m_ABS5ppmInputField.onEndEdit.AddListener(delegate
        {
            ABSValueChangeEnd(ConcentrationType.PPM5);
        });

        m_ABS10ppmInputField.onValueChange.AddListener(delegate
        {
            ABSValueChangeCheck(ConcentrationType.PPM10);
        });

        m_ABS10ppmInputField.onEndEdit.AddListener(delegate
        {
            ABSValueChangeEnd(ConcentrationType.PPM10);
        });

        m_ABS15ppmInputField.onValueChange.AddListener(delegate
        {
            ABSValueChangeCheck(ConcentrationType.PPM15);
        });

        m_ABS15ppmInputField.onEndEdit.AddListener(delegate
        {
            ABSValueChangeEnd(ConcentrationType.PPM15);
        });

        m_ABSSampleInputField.onValueChange.AddListener(delegate
        {
            ABSValueChangeCheck(ConcentrationType.SAMPLE);
        });

        m_ABSSampleInputField.onEndEdit.AddListener(delegate
        {
            ABSValueChangeEnd(ConcentrationType.SAMPLE);
        });
    }

    /// <summary>
    /// Puts the shared scene back to the end-of-step layout. It sets the FINALIZE_SUBSTAGE state
    /// first, then stops all coroutines and tweens, hides the UV-VIS group and popups, and finally
    /// detaches every listener that PrepareSubstage attached.
    /// </summary>
    public void FinalizeSubstage()
    {
        SetStageStatus(ConcentrationCalculation.FINALIZE_SUBSTAGE);

        // HighlighterObject Setting
        m_CoverSate = false;
        m_MessageBoxClose = false;

        // Makes sure the camera carries HighlighterInteraction before
        // HighlighterInteraction.TriggerAllOff is called below.
        if (m_MainCameraObj.GetComponent<HighlighterInteraction>() == null)
        {
            m_MainCameraObj.AddComponent<HighlighterInteraction>();
        }

        // Stops any coroutine on this component and finishes all running tweens, so that no motion
        // goes on after the substage ends.
        StopAllCoroutines();
        Tween.FinishAll();
        HighlighterInteraction.TriggerAllOff();

        if (m_UVVISGroup.activeSelf == true)
        {
            m_UVVISGroup.SetActive(false);
        }

        if (m_WavelengthObj.activeSelf == false)
        {
            m_WavelengthObj.SetActive(true);
        }

        if (m_MeasurePopupObj.activeSelf == true)
        {
            m_MeasurePopupObj.SetActive(false);
        }

        if (m_STCManagerPopupObj.activeSelf == true)
        {
            m_STCManagerPopupObj.SetActive(false);
        }

        if (m_STCPopupObj.activeSelf == true)
        {
            m_STCPopupObj.SetActive(false);
        }

        if (m_STCResultPopupObj.activeSelf == true)
        {
            m_STCResultPopupObj.SetActive(false);
        }

        if (m_MonitorDisplayObj.activeSelf == true)
        {
            m_MonitorDisplayObj.SetActive(false);
        }

        if (m_UVVIS_Monitor_Canvas.activeSelf == true)
        {
            m_UVVIS_Monitor_Canvas.SetActive(false);
        }

        if (m_WaveLengthPanelObj.activeSelf == true)
        {
            m_WaveLengthPanelObj.SetActive(false);
        }

        if (m_AutoZeroPanelObj.activeSelf == true)
        {
            m_AutoZeroPanelObj.SetActive(false);
        }

        if (m_MeasurePanelObj.activeSelf == true)
        {
            m_MeasurePanelObj.SetActive(false);
        }

        if (m_NewSTCPanelObj.activeSelf == true)
        {
            m_NewSTCPanelObj.SetActive(false);
        }

        // The STC result panel is the only monitor panel left visible after this method.
        if (m_STCResultPanelObj.activeSelf == false)
        {
            m_STCResultPanelObj.SetActive(true);
        }

        Button messageClose = m_MessageButtonObj.GetComponent<Button>();
        // UnityEvent.RemoveAllListeners removes only listeners added from code, so listeners set
        // up in the Inspector stay attached.
        messageClose.onClick.RemoveAllListeners();

        Button monitorButton = m_MonitorButtonObj.GetComponent<Button>();
        monitorButton.onClick.RemoveAllListeners();

        Button stcManagerButton = m_STCManagerButtonObj.GetComponent<Button>();
        stcManagerButton.onClick.RemoveAllListeners();

        Button newSTCButton = m_NewSTCButtonObj.GetComponent<Button>();
        newSTCButton.onClick.RemoveAllListeners();

        Button stcButton = m_STCButtonObj.GetComponent<Button>();
        stcButton.onClick.RemoveAllListeners();

        Button closePopupButton = m_ClosePopupObj.GetComponent<Button>();
        closePopupButton.onClick.RemoveAllListeners();

        m_ConcentrationBlankInputField.onValueChange.RemoveAllListeners();
        m_ConcentrationBlankInputField.onEndEdit.RemoveAllListeners();

        m_Concentration5ppmInputField.onValueChange.RemoveAllListeners();
        m_Concentration5ppmInputField.onEndEdit.RemoveAllListeners();

        m_Concentration10ppmInputField.onValueChange.RemoveAllListeners();
        m_Concentration10ppmInputField.onEndEdit.RemoveAllListeners();

        m_Concentration15ppmInputField.onValueChange.RemoveAllListeners();
        m_Concentration15ppmInputField.onEndEdit.RemoveAllListeners();

        m_ConcentrationSampleInputField.onValueChange.RemoveAllListeners();
        m_ConcentrationSampleInputField.onEndEdit.RemoveAllListeners();

        m_ABSBlankInputField.onValueChange.RemoveAllListeners();
        m_ABSBlankInputField.onEndEdit.RemoveAllListeners();

        m_ABS5ppmInputField.onValueChange.RemoveAllListeners();
        m_ABS5ppmInputField.onEndEdit.RemoveAllListeners();

        m_ABS10ppmInputField.onValueChange.RemoveAllListeners();
        m_ABS10ppmInputField.onEndEdit.RemoveAllListeners();

        m_ABS15ppmInputField.onValueChange.RemoveAllListeners();
        m_ABS15ppmInputField.onEndEdit.RemoveAllListeners();

        m_ABSSampleInputField.onValueChange.RemoveAllListeners();
        m_ABSSampleInputField.onEndEdit.RemoveAllListeners();
    }

    /// <summary>
    /// First user-facing step. It highlights the monitor object, and OnClickMonitorPopupOpenButton
    /// turns that highlight off when the monitor is clicked.
    /// </summary>
    public void SelectSTCManager()
    {
        SetStageStatus(ConcentrationCalculation.START_STC_MANAGER);
        HighlightObj(m_MonitorObj, true, null);
    }

    /// <summary>
    /// Changes only the state. OnClickMonitorPopupCloseButton calls it just before reopening the
    /// popup, so the popup takes the SELECT_NEW_STC branch.
    /// </summary>
    public void SelectNewSTC()
    {
        SetStageStatus(ConcentrationCalculation.SELECT_NEW_STC);
    }

    public void StartSTC()
    {
        // The state must be START_STC before the popup opens, so that the open handler shows the
        // STC popup and focuses the blank concentration field.
        SetStageStatus(ConcentrationCalculation.START_STC);

        // Show ABS panel
        OnClickMonitorPopupOpenButton();
    }

    /// <summary>
    /// 이동작업이 완료되었을 때 호출될 callback method를 설정한다.
    /// </summary>
    /// <param name="doneAction"></param>
    public void SetCallback(UnityAction doneAction)
    {
        // Stored for one use only: CompleteAction invokes it once and then clears it, so each
        // later step needs its own SetCallback.
        m_DoneAction = doneAction;
    }

    private void MoveCamera(GameObject obj, float translateTime)
    {
        // The transition time, target transform and look-at mode are set on the camera director
        // singleton before the move is requested. CompleteCameraMove is passed as the completion
        // callback and has an empty body.
        SingleSceneObject<GCameraDirector>.G.m_TransitionTime = translateTime;
        SingleSceneObject<GCameraDirector>.G.ShootLocation = obj.transform;
        SingleSceneObject<GCameraDirector>.G.SetMoveMode(MoveControlMode.LOOK_AT);
        SingleSceneObject<GCameraDirector>.G.MoveToShootLocation(CompleteCameraMove);
    }

    public void OnClickWarningPopupCloseButton()
    {
        // Only hides the box. The state and the input fields stay as they are, so the user can
        // correct the entry and end the edit again.
        m_WarningMessageBoxObj.SetActive(false);
    }

    public void OnClickMonitorPopupOpenButton()
    {
        // Turns the monitor highlight off before branching on the state, so it goes off even in
        // states that have no branch.
        HighlightObj(m_MonitorObj, false, null);

        switch (m_State)
        {
            case ConcentrationCalculation.START_STC_MANAGER:
                // The measure-result popup shows the wavelength in two formats. With 540, the
                // first label reads "540" and the five row labels read "540.0" because of "N1",
                // which also uses the culture's separators.
                if (m_Wavelength > 0)
                {
                    GameObject waveLengthObj = m_MeasureResultPopupObj.transform.Find("Wavelength Text").gameObject;
                    waveLengthObj.GetComponent<Text>().text = m_Wavelength.ToString();

                    GameObject wavelengthObj1 = m_MeasureResultPopupObj.transform.Find("Wavelength1 Text").gameObject;
                    GameObject wavelengthObj2 = m_MeasureResultPopupObj.transform.Find("Wavelength2 Text").gameObject;
                    GameObject wavelengthObj3 = m_MeasureResultPopupObj.transform.Find("Wavelength3 Text").gameObject;
                    GameObject wavelengthObj4 = m_MeasureResultPopupObj.transform.Find("Wavelength4 Text").gameObject;
                    GameObject wavelengthObjB = m_MeasureResultPopupObj.transform.Find("WavelengthB Text").gameObject;

                    wavelengthObj1.GetComponent<Text>().text = m_Wavelength.ToString("N1");
                    wavelengthObj2.GetComponent<Text>().text = m_Wavelength.ToString("N1");
                    wavelengthObj3.GetComponent<Text>().text = m_Wavelength.ToString("N1");
                    wavelengthObj4.GetComponent<Text>().text = m_Wavelength.ToString("N1");
                    wavelengthObjB.GetComponent<Text>().text = m_Wavelength.ToString("N1");
                }
                else
                {
                    // Returns before any popup is changed, so with no wavelength the monitor stays
                    // on its current screen.
                    ShowWarningMessageBox("흡광도 측정을 수행하고, 분석시료 농도계산을 수행하세요.");
                    return;
                }

                m_WavelengthObj.SetActive(false);
                m_MeasurePopupObj.SetActive(false);
                m_MeasureResultPopupObj.SetActive(true);
                m_STCManagerPopupObj.SetActive(false);
                m_STCPopupObj.SetActive(false);
                m_MonitorDisplayObj.SetActive(true);

                // The highlight is reactivated if it was hidden, and its blink is restarted either
                // way.
                if (m_STCManagerButtonHighlightObj.activeSelf == false)
                    m_STCManagerButtonHighlightObj.SetActive(true);
                m_STCManagerButtonHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);

                break;
            case ConcentrationCalculation.SELECT_NEW_STC:
                // With no valid wavelength this branch still opens the popups and only leaves the
                // wavelength label as it is.
                if (m_Wavelength > 0)
                {
                    GameObject waveLengthObj = m_STCManagerPopupObj.transform.Find("Wavelength Text").gameObject;
                    waveLengthObj.GetComponent<Text>().text = m_Wavelength.ToString();
                }

                m_WavelengthObj.SetActive(false);
                m_MeasurePopupObj.SetActive(false);
                m_MeasureResultPopupObj.SetActive(true);
                m_STCManagerPopupObj.SetActive(true);
                m_STCPopupObj.SetActive(false);
                m_MonitorDisplayObj.SetActive(true);

                if (m_NewSTCButtonHighlightObj.activeSelf == false)
                    m_NewSTCButtonHighlightObj.SetActive(true);
                m_NewSTCButtonHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);

                break;
            case ConcentrationCalculation.START_STC:
                if (m_Wavelength > 0)
                {
                    GameObject waveLengthObj = m_STCPopupObj.transform.Find("Wavelength Text").gameObject;
                    waveLengthObj.GetComponent<Text>().text = m_Wavelength.ToString("N1");

                    GameObject waveLengthObjRight = m_STCPopupObj.transform.Find("Wavelength Text Right").gameObject;
                    waveLengthObjRight.GetComponent<Text>().text = m_Wavelength.ToString();
                }

                m_WavelengthObj.SetActive(false);
                m_MeasurePopupObj.SetActive(false);
                m_MeasureResultPopupObj.SetActive(true);
                m_STCManagerPopupObj.SetActive(false);
                m_STCPopupObj.SetActive(true);
                m_MonitorDisplayObj.SetActive(true);

                // Focuses and blinks the blank concentration field so that the entry chain in
                // ValueChangeEnd starts at its first field.
                if (m_ConcentrationBlankInputFieldHighlightObj.activeSelf == false)
                    m_ConcentrationBlankInputFieldHighlightObj.SetActive(true);
                m_ConcentrationBlankInputField.ActivateInputField();
                m_ConcentrationBlankInputFieldHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);

                break;
            // Shows the stored results again. Unentered concentrations appear as -1, and the blank
            // absorbance row takes m_Absorbance5.
            case ConcentrationCalculation.STC_RESULT:
                if (m_Wavelength > 0)
                {
                    // STC Result
                    GameObject waveLengthObj = m_STCResultPopupObj.transform.Find("Wavelength Text").gameObject;
                    waveLengthObj.GetComponent<Text>().text = m_Wavelength.ToString("N1");

                    GameObject concentrationObj1 = m_STCResultPopupObj.transform.Find("Concentration1 Text").gameObject;
                    GameObject concentrationObj2 = m_STCResultPopupObj.transform.Find("Concentration2 Text").gameObject;
                    GameObject concentrationObj3 = m_STCResultPopupObj.transform.Find("Concentration3 Text").gameObject;
                    GameObject concentrationObj4 = m_STCResultPopupObj.transform.Find("Concentration4 Text").gameObject;
                    GameObject concentrationObjB = m_STCResultPopupObj.transform.Find("ConcentrationB Text").gameObject;

                    GameObject absorbance1 = m_STCResultPopupObj.transform.Find("ABS1 Text").gameObject;
                    GameObject absorbance2 = m_STCResultPopupObj.transform.Find("ABS2 Text").gameObject;
                    GameObject absorbance3 = m_STCResultPopupObj.transform.Find("ABS3 Text").gameObject;
                    GameObject absorbance4 = m_STCResultPopupObj.transform.Find("ABS4 Text").gameObject;
                    GameObject absorbanceB = m_STCResultPopupObj.transform.Find("ABSB Text").gameObject;

                    concentrationObj1.GetComponent<Text>().text = m_Concentration1.ToString();
                    concentrationObj2.GetComponent<Text>().text = m_Concentration2.ToString();
                    concentrationObj3.GetComponent<Text>().text = m_Concentration3.ToString();
                    concentrationObj4.GetComponent<Text>().text = m_Concentration4.ToString();
                    concentrationObjB.GetComponent<Text>().text = m_ConcentrationB.ToString();

                    absorbance1.GetComponent<Text>().text = m_Absorbance1.ToString("N3");
                    absorbance2.GetComponent<Text>().text = m_Absorbance2.ToString("N3");
                    absorbance3.GetComponent<Text>().text = m_Absorbance3.ToString("N3");
                    absorbance4.GetComponent<Text>().text = m_Absorbance4.ToString("N3");
                    absorbanceB.GetComponent<Text>().text = m_Absorbance5.ToString("N3");
                }

                m_WavelengthObj.SetActive(false);
                m_MeasurePopupObj.SetActive(false);
                m_MeasureResultPopupObj.SetActive(true);
                m_STCManagerPopupObj.SetActive(false);
                m_STCPopupObj.SetActive(false);
                m_STCResultPopupObj.SetActive(true);
                m_MonitorDisplayObj.SetActive(true);
                break;
        }
    }

    // Substage 2
    private void ValueChangeCheck(ConcentrationType type)
    {
        // Only hides the matching blink highlight, and it runs on every keystroke through
        // onValueChange.
        switch (type)
        {
            case ConcentrationType.BLANK:
                m_ConcentrationBlankInputFieldHighlightObj.SetActive(false);
                break;
            case ConcentrationType.PPM5:
                m_Concentration5ppmInputFieldHighlightObj.SetActive(false);
                break;
            case ConcentrationType.PPM10:
                m_Concentration10ppmInputFieldHighlightObj.SetActive(false);
                break;
            case ConcentrationType.PPM15:
                m_Concentration15ppmInputFieldHighlightObj.SetActive(false);
                break;
            case ConcentrationType.SAMPLE:
                m_ConcentrationSampleInputFieldHighlightObj.SetActive(false);
                break;
        }
    }

    private void ValueChangeEnd(ConcentrationType type)
    {
        // Each case either warns and returns on empty text, which leaves the stored value at -1,
        // or parses the text, blinks the next field if it is still empty, and always focuses the
        // next field. The order is blank, 5, 10, 15, sample and then the absorbance blank field.
        switch (type)
        {
            case ConcentrationType.BLANK:
                if (m_ConcentrationBlankInputField.GetComponent<InputField>().text == string.Empty)
                {
                    ShowWarningMessageBox("표준물질 Blank의 농도 입력값을 입력하세요.");
                    return;
                }
                // int.Parse accepts only integer text, so input such as "5.5" throws
                // FormatException here, and the focus move below does not run.
                m_ConcentrationB = int.Parse(m_ConcentrationBlankInputField.GetComponent<InputField>().text);

                // The next field is blinked only while it is empty, so re-editing an earlier value
                // does not flag fields the user has already filled.
                if (m_Concentration5ppmInputField.GetComponent<InputField>().text == string.Empty)
                {
                    m_Concentration5ppmInputFieldHighlightObj.SetActive(true);
                    m_Concentration5ppmInputFieldHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
                }
                m_Concentration5ppmInputField.ActivateInputField();

                break;
            case ConcentrationType.PPM5:
                if (m_Concentration5ppmInputField.GetComponent<InputField>().text == string.Empty)
                {
                    ShowWarningMessageBox("표준물질 5mg/L의 농도 입력값을 입력하세요.");
                    return;
                }
                m_Concentration1 = int.Parse(m_Concentration5ppmInputField.GetComponent<InputField>().text);

                if (m_Concentration10ppmInputField.GetComponent<InputField>().text == string.Empty)
                {
                    m_Concentration10ppmInputFieldHighlightObj.SetActive(true);
                    m_Concentration10ppmInputFieldHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
                }
                m_Concentration10ppmInputField.ActivateInputField();

                break;
            case ConcentrationType.PPM10:
                if (m_Concentration10ppmInputField.GetComponent<InputField>().text == string.Empty)
                {
                    ShowWarningMessageBox("표준물질 10mg/L의 농도 입력값을 입력하세요.");
                    return;
                }
                m_Concentration2 = int.Parse(m_Concentration10ppmInputField.GetComponent<InputField>().text);

                if (m_Concentration15ppmInputField.GetComponent<InputField>().text == string.Empty)
                {
                    m_Concentration15ppmInputFieldHighlightObj.SetActive(true);
                    m_Concentration15ppmInputFieldHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
                }
                m_Concentration15ppmInputField.ActivateInputField();

                break;
            case ConcentrationType.PPM15:
                if (m_Concentration15ppmInputField.GetComponent<InputField>().text == string.Empty)
                {
                    ShowWarningMessageBox("표준물질 15mg/L의 농도 입력값을 입력하세요.");
                    return;
                }
                m_Concentration3 = int.Parse(m_Concentration15ppmInputField.GetComponent<InputField>().text);

                if (m_ConcentrationSampleInputField.GetComponent<InputField>().text == string.Empty)
                {
                    m_ConcentrationSampleInputFieldHighlightObj.SetActive(true);
                    m_ConcentrationSampleInputFieldHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
                }
                m_ConcentrationSampleInputField.ActivateInputField();

                break;
            case ConcentrationType.SAMPLE:
                if (m_ConcentrationSampleInputField.GetComponent<InputField>().text == string.Empty)
                {
                    ShowWarningMessageBox("분석시료의 농도 입력값을 입력하세요.");
                    return;
                }
                // The sample concentration is the last concentration field, so the chain continues
                // with the absorbance blank field.
                m_Concentration4 = int.Parse(m_ConcentrationSampleInputField.GetComponent<InputField>().text);

                if (m_ABSBlankInputField.GetComponent<InputField>().text == string.Empty)
                {
                    m_ABSBlankInputFieldHighlightObj.SetActive(true);
                    m_ABSBlankInputFieldHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
                }
                m_ABSBlankInputField.ActivateInputField();

                break;
        }
    }

    private void ABSValueChangeCheck(ConcentrationType type)
    {
        switch (type)
        {
            case ConcentrationType.BLANK:
                m_ABSBlankInputFieldHighlightObj.SetActive(false);
                break;
            case ConcentrationType.PPM5:
                m_ABS5ppmInputFieldHighlightObj.SetActive(false);
                break;
            case ConcentrationType.PPM10:
                m_ABS10ppmInputFieldHighlightObj.SetActive(false);
                break;
            case ConcentrationType.PPM15:
                m_ABS15ppmInputFieldHighlightObj.SetActive(false);
                break;
            case ConcentrationType.SAMPLE:
                m_ABSSampleInputFieldHighlightObj.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Same chain as ValueChangeEnd, but for absorbances, parsed as floats. The blank value goes to
    /// m_Absorbance5, and the sample entry ends the chain by blinking the STC button.
    /// </summary>
    private void ABSValueChangeEnd(ConcentrationType type)
    {
        switch (type)
        {
            case ConcentrationType.BLANK:
                if (m_ABSBlankInputField.GetComponent<InputField>().text == string.Empty)
                {
                    ShowWarningMessageBox("표준물질 Blank의 ABS 입력값을 입력하세요.");
                    return;
                }
                // float.Parse uses the current culture, so the decimal separator it expects
                // depends on system settings. For example, "0.122" and "0,122" are not read the
                // same way everywhere.
                m_Absorbance5 = float.Parse(m_ABSBlankInputField.GetComponent<InputField>().text);

                if (m_ABS5ppmInputField.GetComponent<InputField>().text == string.Empty)
                {
                    m_ABS5ppmInputFieldHighlightObj.SetActive(true);
                    m_ABS5ppmInputFieldHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
                }
                m_ABS5ppmInputField.ActivateInputField();

                break;
            case ConcentrationType.PPM5:
                if (m_ABS5ppmInputField.GetComponent<InputField>().text == string.Empty)
                {
                    ShowWarningMessageBox("표준물질 5mg/L의 ABS 입력값을 입력하세요.");
                    return;
                }
                m_Absorbance1 = float.Parse(m_ABS5ppmInputField.GetComponent<InputField>().text);

                if (m_ABS10ppmInputField.GetComponent<InputField>().text == string.Empty)
                {
                    m_ABS10ppmInputFieldHighlightObj.SetActive(true);
                    m_ABS10ppmInputFieldHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
                }
                m_ABS10ppmInputField.ActivateInputField();

                break;
            case ConcentrationType.PPM10:
                if (m_ABS10ppmInputField.GetComponent<InputField>().text == string.Empty)
                {
                    ShowWarningMessageBox("표준물질 10mg/L의 ABS 입력값을 입력하세요.");
                    return;
                }
                m_Absorbance2 = float.Parse(m_ABS10ppmInputField.GetComponent<InputField>().text);

                if (m_ABS15ppmInputField.GetComponent<InputField>().text == string.Empty)
                {
                    m_ABS15ppmInputFieldHighlightObj.SetActive(true);
                    m_ABS15ppmInputFieldHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
                }
                m_ABS15ppmInputField.ActivateInputField();

                break;
            case ConcentrationType.PPM15:
                if (m_ABS15ppmInputField.GetComponent<InputField>().text == string.Empty)
                {
                    ShowWarningMessageBox("표준물질 15mg/L의 ABS 입력값을 입력하세요.");
                    return;
                }
                m_Absorbance3 = float.Parse(m_ABS15ppmInputField.GetComponent<InputField>().text);

                if (m_ABSSampleInputField.GetComponent<InputField>().text == string.Empty)
                {
                    m_ABSSampleInputFieldHighlightObj.SetActive(true);
                    m_ABSSampleInputFieldHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
                }
                m_ABSSampleInputField.ActivateInputField();

                break;
            case ConcentrationType.SAMPLE:
                if (m_ABSSampleInputField.GetComponent<InputField>().text == string.Empty)
                {
                    ShowWarningMessageBox("분석시료의 ABS 입력값을 입력하세요.");
                    return;
                }
                // The sample absorbance has no next field, so the STC button blink invites the
                // click that OnClickMonitorPopupCloseButton handles in START_STC.
                m_Absorbance4 = float.Parse(m_ABSSampleInputField.GetComponent<InputField>().text);

                m_STCButtonHighlightObj.SetActive(true);
                m_STCButtonHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);

                break;
        }
    }

    /// <summary>
    /// With true, it closes the story message box and runs the pending done action. With false, it
    /// reopens the monitor popup for whatever state was set just before.
    /// </summary>
    public void PopupActiveCheck(bool flag)
    {
        if (flag)
        {
            m_MessageBoxClose = true;
            CompleteAction();
        }
        else
        {
            OnClickMonitorPopupOpenButton();
        }
    }

    /// <summary>
    /// Moves the flow forward from the current state. In START_STC_MANAGER it shows the New STC
    /// panel and reopens the popup in SELECT_NEW_STC. In SELECT_NEW_STC it shows the STC panel and
    /// hands off to the callback. In START_STC it validates the entries, draws the results and
    /// marks STC_RESULT.
    /// </summary>
    public void OnClickMonitorPopupCloseButton()
    {
        switch (m_State)
        {
            case ConcentrationCalculation.START_STC_MANAGER:
                if (m_Wavelength > 0)
                {
                    GameObject waveLengthObj = m_NewSTCPanelObj.transform.Find("Wavelength Text").gameObject;
                    waveLengthObj.GetComponent<Text>().text = m_Wavelength.ToString();
                }

                m_WaveLengthPanelObj.SetActive(false);
                m_AutoZeroPanelObj.SetActive(false);
                m_MeasurePanelObj.SetActive(false);
                m_NewSTCPanelObj.SetActive(true);
                m_STCPanelObj.SetActive(false);
                m_STCResultPanelObj.SetActive(false);

                // The state has to change before PopupActiveCheck(false). Otherwise the reopened
                // popup would take the START_STC_MANAGER branch again instead of showing the STC
                // manager popup with the New STC blink.
                SelectNewSTC();

                PopupActiveCheck(false);
                break;
            case ConcentrationCalculation.SELECT_NEW_STC:
                if (m_Wavelength > 0)
                {
                    GameObject waveLengthObj = m_STCPanelObj.transform.Find("Wavelength Text").gameObject;
                    waveLengthObj.GetComponent<Text>().text = m_Wavelength.ToString("N1");

                    GameObject waveLengthObjRight = m_STCPanelObj.transform.Find("Wavelength Text Right").gameObject;
                    waveLengthObjRight.GetComponent<Text>().text = m_Wavelength.ToString();
                }

                m_WaveLengthPanelObj.SetActive(false);
                m_AutoZeroPanelObj.SetActive(false);
                m_MeasurePanelObj.SetActive(false);
                m_NewSTCPanelObj.SetActive(false);
                m_STCPanelObj.SetActive(true);
                m_STCResultPanelObj.SetActive(false);

                // Hands control back to the callback. The state stays SELECT_NEW_STC until
                // StartSTC is called from outside.
                PopupActiveCheck(true);
                break;
            case ConcentrationCalculation.START_STC:
                // A value of -1 in the blank, 5, 10 or 15 concentration means that entry never
                // succeeded, and the branch stops with a warning. The sample concentration is not
                // part of this test.
                if (m_Concentration1 >= 0 && m_Concentration2 >= 0 && m_Concentration3 >= 0 && m_ConcentrationB >= 0)
                {
                    // STC Result
                    GameObject concentrationObj1 = m_STCResultPanelObj.transform.Find("Concentration1 Text").gameObject;
                    GameObject concentrationObj2 = m_STCResultPanelObj.transform.Find("Concentration2 Text").gameObject;
                    GameObject concentrationObj3 = m_STCResultPanelObj.transform.Find("Concentration3 Text").gameObject;
                    GameObject concentrationObj4 = m_STCResultPanelObj.transform.Find("Concentration4 Text").gameObject;
                    GameObject concentrationObjB = m_STCResultPanelObj.transform.Find("ConcentrationB Text").gameObject;

                    concentrationObj1.GetComponent<Text>().text = m_Concentration1.ToString();
                    concentrationObj2.GetComponent<Text>().text = m_Concentration2.ToString();
                    concentrationObj3.GetComponent<Text>().text = m_Concentration3.ToString();
                    concentrationObj4.GetComponent<Text>().text = m_Concentration4.ToString();
                    concentrationObjB.GetComponent<Text>().text = m_ConcentrationB.ToString();
                }
                else
                {
                    ShowWarningMessageBox("농도 입력값을 확인하세요.");
                    return;
                }

                // The concentration labels above are already written when this check runs, so a
                // failed absorbance check leaves them updated while the panel stays unchanged.
                if (m_Absorbance1 >= 0 && m_Absorbance2 >= 0 && m_Absorbance3 >= 0 && m_Absorbance5 >= 0)
                {
                    // STC Result
                    GameObject waveLengthObj = m_STCResultPanelObj.transform.Find("Wavelength Text").gameObject;
                    waveLengthObj.GetComponent<Text>().text = m_Wavelength.ToString("N1");

                    GameObject absorbance1 = m_STCResultPanelObj.transform.Find("ABS1 Text").gameObject;
                    GameObject absorbance2 = m_STCResultPanelObj.transform.Find("ABS2 Text").gameObject;
                    GameObject absorbance3 = m_STCResultPanelObj.transform.Find("ABS3 Text").gameObject;
                    GameObject absorbance4 = m_STCResultPanelObj.transform.Find("ABS4 Text").gameObject;
                    GameObject absorbanceB = m_STCResultPanelObj.transform.Find("ABSB Text").gameObject;

                    absorbance1.GetComponent<Text>().text = m_Absorbance1.ToString("N3");
                    absorbance2.GetComponent<Text>().text = m_Absorbance2.ToString("N3");
                    absorbance3.GetComponent<Text>().text = m_Absorbance3.ToString("N3");
                    absorbance4.GetComponent<Text>().text = m_Absorbance4.ToString("N3");
                    absorbanceB.GetComponent<Text>().text = m_Absorbance5.ToString("N3");
                }
                else
                {
                    ShowWarningMessageBox("ABS 입력값을 확인하세요.");
                    return;
                }

                // Moves the markers by the stored absorbances. Thanks to the ShowIndicate guard,
                // clicking again after a failed or repeated attempt does not move them a second
                // time.
                UpdateIndicatorPosition();

                m_WaveLengthPanelObj.SetActive(false);
                m_AutoZeroPanelObj.SetActive(false);
                m_MeasurePanelObj.SetActive(false);
                m_NewSTCPanelObj.SetActive(false);
                m_STCPanelObj.SetActive(false);
                m_STCResultPanelObj.SetActive(true);
                // The monitor display is hidden so that the result panel is what remains on
                // screen.
                m_MonitorDisplayObj.SetActive(false);

                // Set just before CompleteAction so that the call also closes the story message
                // box.
                m_MessageBoxClose = true;

                CompleteAction();

                // The done action runs while m_State is still START_STC, and the state becomes
                // STC_RESULT only after it returns.
                SetStageStatus(ConcentrationCalculation.STC_RESULT);
                break;
        }
    }

    /// <summary>
    /// Sets the collider on each group root, then turns both ObjectDragControl and MeshCollider on
    /// or off for the group's children.
    /// </summary>
    public void EnableExperimentalInstrument(bool enable)
    {
        // Ktemp Glassware Group
        List<GameObject> objList = new List<GameObject>() { m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_GlasswareGroup04, m_SampleGroup, m_DishPipetteGroup, m_PipetteGroup };
        foreach (var glassware in objList)
        {
            EnableObjectsMeshCollider(glassware, enable);
            // Only direct children are visited. A child is changed only if it has both components,
            // and a child with just one of them is left as it is.
            for (int i = 0; i < glassware.transform.childCount; i++)
            {
                GameObject obj = glassware.transform.GetChild(i).gameObject;
                ObjectDragControl drag = obj.GetComponent<ObjectDragControl>();
                MeshCollider mesh = obj.GetComponent<MeshCollider>();
                if (drag != null && mesh != null)
                {
                    drag.enabled = enable;
                    mesh.enabled = enable;
                }
            }
        }
    }

    /// <summary>
    /// When enabling, it adds a MeshCollider if the object has none (a new one is enabled by
    /// default). When disabling, it only switches off an existing collider and never adds one.
    /// </summary>
    public void EnableObjectsMeshCollider(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<MeshCollider>() == null)
            {
                obj.AddComponent<MeshCollider>();
            }
            else
            {
                obj.GetComponent<MeshCollider>().enabled = enable;
            }
        }
        else
        {
            if (obj.GetComponent<MeshCollider>() != null)
            {
                obj.GetComponent<MeshCollider>().enabled = enable;
            }
        }
    }

    public void SetStageStatus(ConcentrationCalculation m_Value)
    {
        // Plain setter with no checks: any value, including NONE, is accepted, and the monitor
        // handlers do nothing for states without a branch.
        m_State = m_Value;
    }

    public ConcentrationCalculation GetStageStatus()
    {
        return m_State;
    }

    public void SetWaveLength(int value)
    {
        // Overrides the wavelength read in PrepareSubstage. Any value of 0 or less is treated by
        // the handlers as no wavelength.
        m_Wavelength = value;
    } 

    /// <summary>
    /// Raises the four world markers and the four panel markers once, each by its absorbance times
    /// a factor of 0.45, or 0.47 above 0.3, times a scale of 1000 for the world markers or 5 for
    /// the panel ones. The blank absorbance is not drawn.
    /// </summary>
    private void UpdateIndicatorPosition()
    {
        if (ShowIndicate)
        {
            return;
        }

        // 흡광도가 0.3을 넘으면 다른 비례상수를 사용한다.
        float absorbancePos1;
        // The comparison is strict, so exactly 0.3 still uses 0.45. For example, 0.017 gives 0.45
        // × 0.017 × 1000 = 7.65, and 0.339 gives 0.47 × 0.339 × 1000 = 159.33.
        if (m_Absorbance1 > 0.3f)
        {
            absorbancePos1 = 0.47f * m_Absorbance1 * 1000f;
        }
        else
        {
            absorbancePos1 = 0.45f * m_Absorbance1 * 1000f;
        }

        float absorbancePos2;
        if (m_Absorbance2 > 0.3f)
        {
            absorbancePos2 = 0.47f * m_Absorbance2 * 1000f;
        }
        else
        {
            absorbancePos2 = 0.45f * m_Absorbance2 * 1000f;
        }

        float absorbancePos3;
        if (m_Absorbance3 > 0.3f)
        {
            absorbancePos3 = 0.47f * m_Absorbance3 * 1000f;
        }
        else
        {
            absorbancePos3 = 0.45f * m_Absorbance3 * 1000f;
        }

        float absorbancePos4;
        if (m_Absorbance4 > 0.3f)
        {
            absorbancePos4 = 0.47f * m_Absorbance4 * 1000f;
        }
        else
        {
            absorbancePos4 = 0.45f * m_Absorbance4 * 1000f;
        }

        // The offset is added to the marker's current world position, so its scene placement is
        // the zero line for the markers.
        Vector3 pos = m_Indicator5ppmObj.transform.position;
        pos.y += absorbancePos1;
        m_Indicator5ppmObj.transform.position = pos;

        pos = m_Indicator10ppmObj.transform.position;
        pos.y += absorbancePos2;
        m_Indicator10ppmObj.transform.position = pos;

        pos = m_Indicator15ppmObj.transform.position;
        pos.y += absorbancePos3;
        m_Indicator15ppmObj.transform.position = pos;

        pos = m_IndicatorSampleObj.transform.position;
        pos.y += absorbancePos4;
        m_IndicatorSampleObj.transform.position = pos;

        // Same factors at a scale of 5. For example, 0.017 raises its panel marker by 0.038 and
        // 0.339 by about 0.797.
        if (m_Absorbance1 > 0.3f)
        {
            absorbancePos1 = 0.47f * m_Absorbance1 * 5f;
        }
        else
        {
            absorbancePos1 = 0.45f * m_Absorbance1 * 5f;
        }

        if (m_Absorbance2 > 0.3f)
        {
            absorbancePos2 = 0.47f * m_Absorbance2 * 5f;
        }
        else
        {
            absorbancePos2 = 0.45f * m_Absorbance2 * 5f;
        }

        if (m_Absorbance3 > 0.3f)
        {
            absorbancePos3 = 0.47f * m_Absorbance3 * 5f;
        }
        else
        {
            absorbancePos3 = 0.45f * m_Absorbance3 * 5f;
        }

        if (m_Absorbance4 > 0.3f)
        {
            absorbancePos4 = 0.47f * m_Absorbance4 * 5f;
        }
        else
        {
            absorbancePos4 = 0.45f * m_Absorbance4 * 5f;
        }

        pos = m_PanelIndicator5ppmObj.transform.position;
        pos.y += absorbancePos1;
        m_PanelIndicator5ppmObj.transform.position = pos;

        pos = m_PanelIndicator10ppmObj.transform.position;
        pos.y += absorbancePos2;
        m_PanelIndicator10ppmObj.transform.position = pos;

        pos = m_PanelIndicator15ppmObj.transform.position;
        pos.y += absorbancePos3;
        m_PanelIndicator15ppmObj.transform.position = pos;

        pos = m_PanelIndicatorSampleObj.transform.position;
        pos.y += absorbancePos4;
        m_PanelIndicatorSampleObj.transform.position = pos;

        // Blocks any later call from adding the offsets a second time.
        ShowIndicate = true;
    }

    private void ShowWarningMessageBox(string msg)
    {
        // The box is activated before the text is set. Both happen in the same frame, so the old
        // message is not shown.
        m_WarningMessageBoxObj.SetActive(true);
        m_MessageText.text = msg;
    }

    // MoveCamera CallBack
    private void CompleteCameraMove()
    {
    }

    // Highlight the given object.
    private void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback)
    {
        // obj must carry a Highlighter component, because GetComponent is not null-checked.
        // enabled, tween and constant are all set to the same flag, and the callback parameter is
        // not read.
        Highlighter h = obj.GetComponent<Highlighter>();
        h.enabled = enable;
        h.tween = enable;
        h.constant = enable;
        if (!enable) return;
    }

    // Finish current action, and continue to the next action, if exists.
    private void CompleteAction()
    {
        // Close MessageBox
        if (m_MessageBoxClose)
        {
            // The flag is cleared before the close call, so a second CompleteAction closes nothing
            // unless the flag is set again.
            m_MessageBoxClose = false;
            MessageBoxController<GMessageBoxStory>.G.CloseMessage();
        }

        if (m_DoneAction != null)
        {
            // The field is cleared after the call returns, so a callback registered with
            // SetCallback from inside this done action is erased as well.
            m_DoneAction();
            m_DoneAction = null;
        }
    }
}
