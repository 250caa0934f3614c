/*
 * Resets a UV-VIS spectroscopy practice substage and drives the monitor popups and input fields
 * that the learner uses during it. FinalizeSubstage puts the scene back to its starting layout,
 * stops running motion and detaches the UI listeners. OnClickMonitorPopupOpenButton picks which
 * monitor panels to show from m_ProgramState. ValueChangeEnd and ABSValueChangeEnd parse each
 * entered value, compare it with an expected list, set flags on the GEvaluationUVVIS scene object,
 * copy the text into the STC panel and move the highlight to the next field. When every flag in a
 * group is true, UpdateStatus is called with the matching CheckType.
 */
using System;
using System.Collections.Generic;
using HighlightingSystem;
using I2.Loc;
using Pixelplacement;
using UEPhysics;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class SubstagePracticeSpectroscopyExperiment : MonoBehaviour
{
	public void FinalizeSubstage()
	{
		// The stage status is set before any reset work, so it already reads FINALIZE_SUBSTAGE
		// while objects are being restored.
		SetStageStatus(SampleMounting.FINALIZE_SUBSTAGE);
		m_CoverSate = false;
		m_MessageBoxClose = false;
		// All five cap-open flags are cleared, so the next run treats every flask cap as closed.
		ErlenmeyerFlaskBlankCapOpenState = false;
		ErlenmeyerFlask5ppmCapOpenState = false;
		ErlenmeyerFlask10ppmCapOpenState = false;
		ErlenmeyerFlask15ppmCapOpenState = false;
		ErlenmeyerFlaskSampleCapOpenState = false;
		ShowIndicate = false;
		// The cast to bool uses Unity's object test, so this branch is skipped when the reference
		// is null or the object has been destroyed.
		if ((bool)(UnityEngine.Object)m_MonitorDisplayObj)
		{
			m_MonitorDisplayObj.SetActive(false);
		}
		// Each saved entry restores world position and rotation first. Assigning transform.parent
		// afterwards keeps that world pose, because Unity's parent setter preserves world space.
		foreach (ObjectOriginTransform m_OriginTransform in m_OriginTransformList)
		{
			m_OriginTransform.Object.transform.position = m_OriginTransform.Position;
			m_OriginTransform.Object.transform.eulerAngles = m_OriginTransform.EulerAngle;
			if (m_OriginTransform.ParentObject != null)
			{
				m_OriginTransform.Object.transform.parent = m_OriginTransform.ParentObject.transform;
			}
			// A zero LocalScale marks an entry whose scale was not recorded, so its current scale
			// is left as it is.
			if (m_OriginTransform.LocalScale != Vector3.zero)
			{
				m_OriginTransform.Object.transform.localScale = m_OriginTransform.LocalScale;
			}
		}
		// Called after the saved transforms are applied, so the location control works on objects
		// that are already back in place.
		SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();
		// This stops only coroutines started on this component, such as the RotateObj coroutine
		// started when the cuvette usage popup closes.
		StopAllCoroutines();
		// Every running tween is stopped where it is, including the cuvette spline started when
		// the usage popup closes.
		Tween.StopAll();
		// A move stopped above never reaches its completion, which is what clears the selection.
		m_FirstSelectObject = null;
		HighlighterInteraction.TriggerAllOff();
		EnableCapObjectClickController(m_ErlenmeyerFlaskBlank_Cap, false);
		EnableCapObjectClickController(m_ErlenmeyerFlask5ppm_Cap, false);
		EnableCapObjectClickController(m_ErlenmeyerFlask10ppm_Cap, false);
		EnableCapObjectClickController(m_ErlenmeyerFlask15ppm_Cap, false);
		EnableCapObjectClickController(m_ErlenmeyerFlaskSample_Cap, false);
		// Only direct children of m_UVVISContainer have their click controllers disabled. Deeper
		// descendants are not visited by this loop.
		List<GameObject> list = new List<GameObject> { m_UVVISContainer };
		foreach (GameObject item in list)
		{
			for (int i = 0; i < item.transform.childCount; i++)
			{
				GameObject gameObject = item.transform.GetChild(i).gameObject;
				EnableObjectsClickController(gameObject, false);
			}
		}
		EnableObjectsClickController(m_UVVIS_Cover, false);
		EnableObjectsClickController(m_CommunicationButton, false);
		// Each flask is refilled to the same level with its own colour. The cuvettes below get the
		// same colour pairing at level 0, so a cuvette matches its flask once filled again.
		m_ErlenmeyerFlaskBlankLiquidVolume.level = FILL_FLASK250_TARGET100_LEVEL;
		m_ErlenmeyerFlaskBlankLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
		m_ErlenmeyerFlask5ppmLiquidVolume.level = FILL_FLASK250_TARGET100_LEVEL;
		m_ErlenmeyerFlask5ppmLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA30;
		m_ErlenmeyerFlask10ppmLiquidVolume.level = FILL_FLASK250_TARGET100_LEVEL;
		m_ErlenmeyerFlask10ppmLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA40;
		m_ErlenmeyerFlask15ppmLiquidVolume.level = FILL_FLASK250_TARGET100_LEVEL;
		m_ErlenmeyerFlask15ppmLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA50;
		m_ErlenmeyerFlaskSampleLiquidVolume.level = FILL_FLASK250_TARGET100_LEVEL;
		m_ErlenmeyerFlaskSampleLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA20;
		// A level of 0 leaves every cuvette empty for the next run.
		m_CuvetteBlankLiquidVolume.level = 0f;
		m_CuvetteBlankLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
		m_Cuvette5ppmLiquidVolume.level = 0f;
		m_Cuvette5ppmLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA30;
		m_Cuvette10ppmLiquidVolume.level = 0f;
		m_Cuvette10ppmLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA40;
		m_Cuvette15ppmLiquidVolume.level = 0f;
		m_Cuvette15ppmLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA50;
		m_CuvetteSampleLiquidVolume.level = 0f;
		m_CuvetteSampleLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA20;
		m_CuvetteBlank.SetActive(false);
		m_CuvetteWarningMessageBoxObj.SetActive(false);
		m_Cuvette5ppm.SetActive(false);
		m_Cuvette10ppm.SetActive(false);
		m_Cuvette15ppm.SetActive(false);
		m_CuvetteSample.SetActive(false);
		m_GloveHandCuvetteBlank.SetActive(false);
		m_GloveHandCuvette5ppm.SetActive(false);
		m_GloveHandCuvette10ppm.SetActive(false);
		m_GloveHandCuvette15ppm.SetActive(false);
		m_GloveHandCuvetteSample.SetActive(false);
		m_UVVISGroup.SetActive(false);
		m_UVVIS_Monitor_Canvas.SetActive(false);
		// RemoveListener only detaches a listener added in code with the same method. If that
		// listener was never added, the call does nothing. OnClickMonitorPopupClose is removed
		// from five separate buttons.
		Button component = m_MessageButtonObj.GetComponent<Button>();
		component.onClick.RemoveListener(OnClickWarningPopupCloseButton);
		Button component2 = m_MonitorButtonObj.GetComponent<Button>();
		component2.onClick.RemoveListener(OnClickMonitorPopupOpenButton);
		Button component3 = m_AutoZeroButtonObj.GetComponent<Button>();
		component3.onClick.RemoveListener(OnClickMonitorPopupClose);
		Button component4 = m_MeasureButtonObj.GetComponent<Button>();
		component4.onClick.RemoveListener(OnClickMonitorPopupClose);
		Button component5 = m_STCManagerButtonObj.GetComponent<Button>();
		component5.onClick.RemoveListener(OnClickMonitorPopupClose);
		Button component6 = m_NewSTCButtonObj.GetComponent<Button>();
		component6.onClick.RemoveListener(OnClickMonitorPopupClose);
		Button component7 = m_STCButtonObj.GetComponent<Button>();
		component7.onClick.RemoveListener(OnClickMonitorPopupClose);
		Button component8 = m_ClosePopupObj.GetComponent<Button>();
		component8.onClick.RemoveListener(OnClickMonitorPopupCloseButton);
		// Detaches the end-edit handlers from the wavelength field, the five concentration fields
		// and the five absorbance fields.
		m_WavelengthInputField.onEndEdit.RemoveListener(ValueChangeEnd0);
		m_ConcentrationInputField1.onEndEdit.RemoveListener(ValueChangeEnd1);
		m_ConcentrationInputField2.onEndEdit.RemoveListener(ValueChangeEnd2);
		m_ConcentrationInputField3.onEndEdit.RemoveListener(ValueChangeEnd3);
		m_ConcentrationInputField4.onEndEdit.RemoveListener(ValueChangeEnd4);
		m_ConcentrationInputField5.onEndEdit.RemoveListener(ValueChangeEnd5);
		m_AbsorbanceorbanceInputField1.onEndEdit.RemoveListener(ABSValueChangeEnd1);
		m_AbsorbanceorbanceInputField2.onEndEdit.RemoveListener(ABSValueChangeEnd2);
		m_AbsorbanceorbanceInputField3.onEndEdit.RemoveListener(ABSValueChangeEnd3);
		m_AbsorbanceorbanceInputField4.onEndEdit.RemoveListener(ABSValueChangeEnd4);
		m_AbsorbanceorbanceInputField5.onEndEdit.RemoveListener(ABSValueChangeEnd5);
		// Detaches the change handlers from the nine toggles: B, 1 to 7 and All.
		m_ToggleB.onValueChanged.RemoveListener(OnValueChangedToggleB);
		m_Toggle1.onValueChanged.RemoveListener(OnValueChangedToggle1);
		m_Toggle2.onValueChanged.RemoveListener(OnValueChangedToggle2);
		m_Toggle3.onValueChanged.RemoveListener(OnValueChangedToggle3);
		m_Toggle4.onValueChanged.RemoveListener(OnValueChangedToggle4);
		m_Toggle5.onValueChanged.RemoveListener(OnValueChangedToggle5);
		m_Toggle6.onValueChanged.RemoveListener(OnValueChangedToggle6);
		m_Toggle7.onValueChanged.RemoveListener(OnValueChangedToggle7);
		m_ToggleAll.onValueChanged.RemoveListener(OnValueChangedToggleAll);
	}

	/// <summary>
	/// Enabling gives a steady yellow highlight with tweening off. Disabling turns the component
	/// off, sets its tween flag and clears the constant flag. The object must carry a Highlighter,
	/// because the result of GetComponent is used without a null check.
	/// </summary>
	private void HighlightObj(GameObject obj, bool enable)
	{
		Highlighter component = obj.GetComponent<Highlighter>();
		component.enabled = enable;
		component.tween = !enable;
		component.constant = enable;
		component.constantColor = Color.yellow;
	}

	/// <summary>
	/// Stores the action in m_DoneAction. A later call replaces the earlier action.
	/// </summary>
	public void SetCallback(UnityAction doneAction)
	{
		m_DoneAction = doneAction;
	}

	/// <summary>
	/// The transition time and target are set on the camera director before the look-at mode is
	/// chosen and the move begins. CompleteCameraMove is passed as the completion callback.
	/// </summary>
	private void MoveCamera(GameObject obj, float translateTime)
	{
		SingleSceneObject<GCameraDirector>.G.m_TransitionTime = translateTime;
		SingleSceneObject<GCameraDirector>.G.ShootLocation = obj.transform;
		SingleSceneObject<GCameraDirector>.G.SetMoveMode(MoveControlMode.LOOK_AT);
		SingleSceneObject<GCameraDirector>.G.MoveToShootLocation(CompleteCameraMove);
	}

	public void OnClickWarningPopupCloseButton()
	{
		m_WarningMessageBoxObj.SetActive(false);
	}

	/// <summary>
	/// Closing the usage box starts three motions together. The blank cuvette follows its spline
	/// from 0 to 1 over DEFAULT_MOVE_TIME with ease-in-out and no loop, and CompletedCuvetteAction
	/// runs when the spline ends. A coroutine rotates the cuvette toward (-90, -90, -90). The
	/// camera zooms in over the same duration, so all three finish together.
	/// </summary>
	public void OnClickCuvetteUsageCloseButton()
	{
		m_CuvetteWarningMessageBoxObj.SetActive(false);
		Tween.Spline(m_CuvetteBlankSpline, m_CuvetteBlank.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCuvetteAction, true);
		StartCoroutine(RotateObj(m_CuvetteBlank, new Vector3(-90f, -90f, -90f), false, true, null));
		MoveCamera(m_MoveCameraUVVISZoomObj, DEFAULT_MOVE_TIME);
	}

	/// <summary>
	/// Each program state shows its own set of monitor panels and hides the others. A state not
	/// listed here changes nothing. m_STCResultPopupObj is only set in the START_STC and STC_RESULT
	/// cases, so in other states it keeps whatever visibility it had.
	/// </summary>
	public void OnClickMonitorPopupOpenButton()
	{
		switch (m_ProgramState)
		{
		case Program_State.EXECUTE_ANALYSIS_PROGRAM:
			m_WavelengthObj.SetActive(true);
			m_MeasurePopupObj.SetActive(false);
			m_MeasureResultPopupObj.SetActive(false);
			m_STCManagerPopupObj.SetActive(false);
			m_STCPopupObj.SetActive(false);
			m_MonitorDisplayObj.SetActive(true);
			// The wavelength labels are filled only after a wavelength above 0 has been entered.
			// Otherwise they keep their current text.
			if (m_Wavelength > 0)
			{
				foreach (Text wavelengthText in wavelengthlist)
				{
					wavelengthText.text = m_Wavelength.ToString();
				}
			}
			break;
		case Program_State.AUTO_ZERO:
			if (m_Wavelength > 0)
			{
				foreach (Text wavelengthlist2 in this.wavelengthlist)
				{
					wavelengthlist2.text = m_Wavelength.ToString();
				}
			}
			m_WavelengthObj.SetActive(false);
			m_MeasurePopupObj.SetActive(true);
			m_MeasureResultPopupObj.SetActive(false);
			m_STCManagerPopupObj.SetActive(false);
			m_STCPopupObj.SetActive(false);
			m_MonitorDisplayObj.SetActive(true);
			break;
		case Program_State.START_MEASURE:
			// The result popup is refreshed before it is made visible.
			UpdatePopupResult();
			m_WavelengthObj.SetActive(false);
			m_MeasurePopupObj.SetActive(false);
			m_MeasureResultPopupObj.SetActive(true);
			m_STCManagerPopupObj.SetActive(false);
			m_STCPopupObj.SetActive(false);
			m_MonitorDisplayObj.SetActive(true);
			break;
		case Program_State.START_STC_MANAGER:
			if (m_Wavelength > 0)
			{
				foreach (Text wavelengthlist3 in this.wavelengthlist)
				{
					wavelengthlist3.text = m_Wavelength.ToString();
				}
				// Only the first m_SelectCount labels get the wavelength with one decimal place,
				// for example 500 becomes "500.0". The list must hold at least that many entries.
				for (int i = 0; i < m_SelectCount; i++)
				{
					measurePopupWavelengthlist[i].text = m_Wavelength.ToString("N1");
				}
			}
			else
			{
				// Without an entered wavelength, a warning is shown and the method returns before
				// any panel changes, so the monitor stays as it was.
				ShowWarningMessageBox("흡광도 측정을 수행하고, 분석시료 농도계산을 수행하세요.");
				return;
			}
			m_WavelengthObj.SetActive(false);
			m_MeasurePopupObj.SetActive(false);
			m_MeasureResultPopupObj.SetActive(true);
			m_STCManagerPopupObj.SetActive(true);
			m_STCPopupObj.SetActive(false);
			m_MonitorDisplayObj.SetActive(true);
			break;
		case Program_State.SELECT_NEW_STC:
			if (m_Wavelength > 0)
			{
				// This state uses the one-decimal label list rather than the plain integer list
				// used by the other states.
				foreach (Text item in wavelengthdecimalpointlist)
				{
					item.text = m_Wavelength.ToString("N1");
				}
			}
			m_WavelengthObj.SetActive(false);
			m_MeasurePopupObj.SetActive(false);
			m_MeasureResultPopupObj.SetActive(true);
			m_STCManagerPopupObj.SetActive(false);
			m_STCPopupObj.SetActive(true);
			m_MonitorDisplayObj.SetActive(true);
			break;
		case Program_State.START_STC:
			// The results and the indicator position are updated first. The STC panel is then
			// swapped for the result panel, and UpdateMonitorScreen runs last, after all panels
			// are active.
			UpdatePopupResult();
			UpdateIndicatorPosition();
			m_WavelengthObj.SetActive(false);
			m_MeasurePopupObj.SetActive(false);
			m_MeasureResultPopupObj.SetActive(true);
			m_STCManagerPopupObj.SetActive(false);
			m_STCPopupObj.SetActive(false);
			m_STCResultPopupObj.SetActive(true);
			m_MonitorDisplayObj.SetActive(true);
			m_STCPanelObj.SetActive(false);
			m_STCResultPanelObj.SetActive(true);
			UpdateMonitorScreen();
			break;
		case Program_State.STC_RESULT:
			UpdatePopupResult();
			m_WavelengthObj.SetActive(false);
			m_MeasurePopupObj.SetActive(false);
			m_MeasureResultPopupObj.SetActive(false);
			m_STCManagerPopupObj.SetActive(false);
			m_STCPopupObj.SetActive(false);
			m_STCResultPopupObj.SetActive(true);
			m_MonitorDisplayObj.SetActive(true);
			break;
		}
	}

	private void ValueChangeCheck(int index)
	{
	}

	/// <summary>
	/// Indexes 1 to 5 handle the concentration fields in order, and any other index handles the
	/// wavelength field. Field n is compared with m_ConcentrationList[n - 1]. For example, field 1
	/// writes m_Concentration5 and is checked against element 0.
	/// </summary>
	private void ValueChangeEnd(int index)
	{
		switch (index)
		{
		case 1:
			// An empty field skips parsing and leaves its flag unchanged, but the highlight still
			// moves on. float.Parse throws on text that is not a number.
			if (m_ConcentrationInputText1.text != string.Empty)
			{
				m_Concentration5 = float.Parse(m_ConcentrationInputText1.text);
				// The comparison is exact, so "5" and "5.0" both match 5, while "4.99" clears the
				// flag.
				if (m_Concentration5 == m_ConcentrationList[0])
				{
					SingleSceneObject<GEvaluationUVVIS>.G.CELL_BLANK_INDEX = true;
				}
				else
				{
					SingleSceneObject<GEvaluationUVVIS>.G.CELL_BLANK_INDEX = false;
				}
				stcPanelConcentrationlist[0].text = m_ConcentrationInputText1.text;
			}
			UpdateHighlight(m_ConcentrationInputText2);
			break;
		case 2:
			if (m_ConcentrationInputText2.text != string.Empty)
			{
				m_Concentration1 = float.Parse(m_ConcentrationInputText2.text);
				if (m_Concentration1 == m_ConcentrationList[1])
				{
					SingleSceneObject<GEvaluationUVVIS>.G.CELL_5PPM_INDEX = true;
				}
				else
				{
					SingleSceneObject<GEvaluationUVVIS>.G.CELL_5PPM_INDEX = false;
				}
				stcPanelConcentrationlist[1].text = m_ConcentrationInputText2.text;
			}
			UpdateHighlight(m_ConcentrationInputText3);
			break;
		case 3:
			if (m_ConcentrationInputText3.text != string.Empty)
			{
				m_Concentration2 = float.Parse(m_ConcentrationInputText3.text);
				if (m_Concentration2 == m_ConcentrationList[2])
				{
					SingleSceneObject<GEvaluationUVVIS>.G.CELL_10PPM_INDEX = true;
				}
				else
				{
					SingleSceneObject<GEvaluationUVVIS>.G.CELL_10PPM_INDEX = false;
				}
				stcPanelConcentrationlist[2].text = m_ConcentrationInputText3.text;
			}
			UpdateHighlight(m_ConcentrationInputText4);
			break;
		case 4:
			if (m_ConcentrationInputText4.text != string.Empty)
			{
				m_Concentration3 = float.Parse(m_ConcentrationInputText4.text);
				if (m_Concentration3 == m_ConcentrationList[3])
				{
					SingleSceneObject<GEvaluationUVVIS>.G.CELL_15PPM_INDEX = true;
				}
				else
				{
					SingleSceneObject<GEvaluationUVVIS>.G.CELL_15PPM_INDEX = false;
				}
				stcPanelConcentrationlist[3].text = m_ConcentrationInputText4.text;
			}
			UpdateHighlight(m_ConcentrationInputText5);
			break;
		case 5:
			if (m_ConcentrationInputText5.text != string.Empty)
			{
				m_Concentration4 = float.Parse(m_ConcentrationInputText5.text);
				if (m_Concentration4 == m_ConcentrationList[4])
				{
					SingleSceneObject<GEvaluationUVVIS>.G.CELL_SAMPLE_INDEX = true;
				}
				else
				{
					SingleSceneObject<GEvaluationUVVIS>.G.CELL_SAMPLE_INDEX = false;
				}
				// This all-five check runs only when field 5 is ended with text. Correcting an
				// earlier field afterwards does not trigger it again. CELL_INDEX is only ever set
				// true here.
				if (SingleSceneObject<GEvaluationUVVIS>.G.CELL_BLANK_INDEX && SingleSceneObject<GEvaluationUVVIS>.G.CELL_5PPM_INDEX && SingleSceneObject<GEvaluationUVVIS>.G.CELL_10PPM_INDEX && SingleSceneObject<GEvaluationUVVIS>.G.CELL_15PPM_INDEX && SingleSceneObject<GEvaluationUVVIS>.G.CELL_SAMPLE_INDEX)
				{
					SingleSceneObject<GEvaluationUVVIS>.G.CELL_INDEX = true;
					UpdateStatus(CheckType.SEQUENCE);
				}
				stcPanelConcentrationlist[4].text = m_ConcentrationInputText5.text;
			}
			// After the last concentration field, the highlight jumps to the first absorbance
			// field.
			UpdateHighlight(m_AbsorbanceorbanceInputText1);
			break;
		default:
			if (m_WavelengthInputText.text != string.Empty)
			{
				// The wavelength must be an integer, because int.Parse throws on text such as
				// "520.5". The value goes to FindManager before it is stored and checked. No
				// highlight move follows this field.
				SingleSceneObject<FindManager>.G.SetWaveLength(int.Parse(m_WavelengthInputText.text));
				m_Wavelength = int.Parse(m_WavelengthInputText.text);
				// Only an exact match with WAVE_LENGTH reports the WAVELENGTH status. Any other
				// value clears the flag.
				if (m_Wavelength == WAVE_LENGTH)
				{
					SingleSceneObject<GEvaluationUVVIS>.G.WAVE_LENGTH = true;
					UpdateStatus(CheckType.WAVELENGTH);
				}
				else
				{
					SingleSceneObject<GEvaluationUVVIS>.G.WAVE_LENGTH = false;
				}
			}
			break;
		}
	}

	private void ABSValueChangeCheck(int index)
	{
	}

	/// <summary>
	/// Field n is compared with m_AbsorbanceList[n - 1]. CellValueCheck runs on every match, so
	/// whichever field completes the set of five triggers the check, whatever order the fields are
	/// filled in. An index outside 1 to 5 does nothing.
	/// </summary>
	private void ABSValueChangeEnd(int index)
	{
		switch (index)
		{
		case 1:
			if (m_AbsorbanceorbanceInputText1.text != string.Empty)
			{
				m_Absorbance5 = float.Parse(m_AbsorbanceorbanceInputText1.text);
				if (m_Absorbance5 == m_AbsorbanceList[0])
				{
					SingleSceneObject<GEvaluationUVVIS>.G.CELL_BLANK = true;
					CellValueCheck();
				}
				else
				{
					SingleSceneObject<GEvaluationUVVIS>.G.CELL_BLANK = false;
				}
				stcPanelAbsorbancelist[0].text = m_AbsorbanceorbanceInputText1.text;
			}
			UpdateHighlight(m_AbsorbanceorbanceInputText2);
			break;
		case 2:
			if (m_AbsorbanceorbanceInputText2.text != string.Empty)
			{
				m_Absorbance1 = float.Parse(m_AbsorbanceorbanceInputText2.text);
				if (m_Absorbance1 == m_AbsorbanceList[1])
				{
					SingleSceneObject<GEvaluationUVVIS>.G.CELL_5PPM = true;
					CellValueCheck();
				}
				else
				{
					SingleSceneObject<GEvaluationUVVIS>.G.CELL_5PPM = false;
				}
				stcPanelAbsorbancelist[1].text = m_AbsorbanceorbanceInputText2.text;
			}
			UpdateHighlight(m_AbsorbanceorbanceInputText3);
			break;
		case 3:
			if (m_AbsorbanceorbanceInputText3.text != string.Empty)
			{
				m_Absorbance2 = float.Parse(m_AbsorbanceorbanceInputText3.text);
				if (m_Absorbance2 == m_AbsorbanceList[2])
				{
					SingleSceneObject<GEvaluationUVVIS>.G.CELL_10PPM = true;
					CellValueCheck();
				}
				else
				{
					SingleSceneObject<GEvaluationUVVIS>.G.CELL_10PPM = false;
				}
				stcPanelAbsorbancelist[2].text = m_AbsorbanceorbanceInputText3.text;
			}
			UpdateHighlight(m_AbsorbanceorbanceInputText4);
			break;
		case 4:
			if (m_AbsorbanceorbanceInputText4.text != string.Empty)
			{
				m_Absorbance3 = float.Parse(m_AbsorbanceorbanceInputText4.text);
				if (m_Absorbance3 == m_AbsorbanceList[3])
				{
					SingleSceneObject<GEvaluationUVVIS>.G.CELL_15PPM = true;
					CellValueCheck();
				}
				else
				{
					SingleSceneObject<GEvaluationUVVIS>.G.CELL_15PPM = false;
				}
				stcPanelAbsorbancelist[3].text = m_AbsorbanceorbanceInputText4.text;
			}
			UpdateHighlight(m_AbsorbanceorbanceInputText5);
			break;
		case 5:
			if (m_AbsorbanceorbanceInputText5.text != string.Empty)
			{
				m_Absorbance4 = float.Parse(m_AbsorbanceorbanceInputText5.text);
				if (m_Absorbance4 == m_AbsorbanceList[4])
				{
					SingleSceneObject<GEvaluationUVVIS>.G.CELL_SAMPLE = true;
					CellValueCheck();
				}
				else
				{
					SingleSceneObject<GEvaluationUVVIS>.G.CELL_SAMPLE = false;
				}
				stcPanelAbsorbancelist[4].text = m_AbsorbanceorbanceInputText5.text;
			}
			// The last absorbance field moves no highlight.
			break;
		}
	}

	/// <summary>
	/// UpdateStatus(CheckType.VALUE) is called each time a matching value is entered while all five
	/// flags are true. Entering a matching value again therefore reports the status again.
	/// </summary>
	private void CellValueCheck()
	{
		if (SingleSceneObject<GEvaluationUVVIS>.G.CELL_BLANK && SingleSceneObject<GEvaluationUVVIS>.G.CELL_5PPM && SingleSceneObject<GEvaluationUVVIS>.G.CELL_10PPM && SingleSceneObject<GEvaluationUVVIS>.G.CELL_15PPM && SingleSceneObject<GEvaluationUVVIS>.G.CELL_SAMPLE)
		{
			SingleSceneObject<GEvaluationUVVIS>.G.CELL_VALUE = true;
			UpdateStatus(CheckType.VALUE);
		}
	}

	/// <summary>
	/// Only true reopens the monitor for the current state. False leaves the panels as they are and
	/// does not hide them.
	/// </summary>
	public void PopupActiveCheck(bool flag)
	{
		if (flag)
		{
			OnClickMonitorPopupOpenButton();
		}
	}
}
