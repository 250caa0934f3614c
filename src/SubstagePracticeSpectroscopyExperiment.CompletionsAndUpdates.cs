/*
 * Finishes animation callbacks and refreshes the measurement displays for a spectrometer exercise.
 * Rotation and tween callbacks close the story message box when flagged and run the one-shot
 * m_DoneAction, while the spoid return path re-anchors a spline and tweens the spoid back to its
 * resting place. Two step counters move forward one state per call: m_SpoidState loops through
 * four states and m_ProgramState through eight, and the last program step clears ShowIndicate. The
 * popup and monitor refreshes read the shared m_Wavelength, m_SelectCount and per-cell
 * concentration and absorbance values and write them into parallel lists of Text rows. The
 * one-line handlers at the end adapt UI event signatures to shared methods by index or toggle
 * object.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Pixelplacement;

public partial class SubstagePracticeSpectroscopyExperiment : MonoBehaviour
{
	/// <summary>
	/// Callback for a cover rotation. Only the open-cover and close-cover states react: each marks
	/// the message box for closing and finishes the pending action. Any other m_State is ignored.
	/// </summary>
	private void CompleteRotation(UnityEngine.GameObject obj, bool rotating)
	{
		switch (m_State) 
		{
		case SampleMounting.OPEN_SPECTROMETER_COVER:

			m_MessageBoxClose = true;
			CompleteAction();
			break;
		case SampleMounting.CLOSE_SPECTROMETER_COVER:

			m_MessageBoxClose = true;
			CompleteAction ();
			break;	
		}
	}
	/// <summary>
	/// Runs after a spoid finishes dispensing. It acts only when the spoid's name contains "Spoid"
	/// and the last selected object's name contains "Cuvette " with a trailing space.
	/// m_LastSelectObject must not be null, or the name check throws.
	/// </summary>
	private void CompleteAnimateLiquidVolume(UnityEngine.GameObject spoidObj)
	{
		if ((spoidObj.name.Contains ("Spoid")) && (m_LastSelectObject.name.Contains ("Cuvette ")))
		{
			// The shared spline is reshaped for each trip. Its start anchor moves to where the
			// spoid is now, and its end anchor moves to the stored resting position for that
			// spoid. An unrecognised spoid name leaves the end anchor where the previous trip put
			// it.
			SplineAnchor[] sa = m_SpoidSpline.GetComponentsInChildren <SplineAnchor> ();
			foreach (var a in sa)
			{
				if(a.name == "SpoidAnchor") {
					a.gameObject.transform.position = spoidObj.transform.position;
				}
				
				if(a.name == "TargetAnchor") {
					switch (spoidObj.name)
					{
					case "Spoid":
						a.gameObject.transform.position = m_OriginSpoidPosition; 
						break;
					case "Spoid 5ppm":
						a.gameObject.transform.position = m_Origin5ppmSpoidPosition;
						break;
					case "Spoid 10ppm":
						a.gameObject.transform.position = m_Origin10ppmSpoidPosition;
						break;
					case "Spoid 15ppm":
						a.gameObject.transform.position = m_Origin15ppmSpoidPosition;
						break;
					case "Spoid Sample":
						a.gameObject.transform.position = m_OriginSampleSpoidPosition;
						break;
					}
				}
			}

			// Moves the spoid along the whole spline, from fraction 0 to 1, with no delay or loop,
			// and calls CompletedSpoidAction when it arrives. RotateSpoidObj is called right after
			// the tween starts, so the rotation back runs while the spoid is travelling, not after
			// it.
			Tween.Spline (m_SpoidSpline, spoidObj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidAction);
			RotateSpoidObj (spoidObj, false);
		}
	}
	
	/// <summary>
	/// Runs after a spoid draws liquid. It makes the spoid the first selection, shows the
	/// move-to-target focus keyed "UVVIS-Spoid" and highlights the spoid. Unity's bool conversion
	/// skips null and destroyed objects.
	/// </summary>
	private void CompleteSpoidLiquidVolume(UnityEngine.GameObject spoidObj)
	{
		if (spoidObj)
		{
			m_FirstSelectObject = spoidObj;
			
			TableTargetLocationControl.G.ShowMoveToTargetFocus ("UVVIS-Spoid");

			HighlightObj (spoidObj, true);
		}
	}
	
	private void CompleteCameraMove()
	{
	}
	
	/// <summary>
	/// Shared end of an action step. The message box is closed only when a caller set
	/// m_MessageBoxClose, and the flag is reset first so the box is closed once.
	/// </summary>
	private void CompleteAction()
	{
		if (m_MessageBoxClose)
		{
			m_MessageBoxClose = false;
			MessageBoxController<GMessageBoxStory>.G.CloseMessage ();
		}
		
		// m_DoneAction is a one-shot continuation. It is cleared after it runs, so a second call
		// does nothing. An action that stores a new m_DoneAction from inside the callback loses it
		// to the following null assignment.
		if (m_DoneAction != null)
		{
			m_DoneAction ();
			m_DoneAction = null;
		}
	}
	
	/// <summary>
	/// Maps a flask object's name to its cap-open property. Any name not listed, such as a spoid or
	/// cuvette, returns false, the same as a closed cap.
	/// </summary>
	private bool GetCapState(UnityEngine.GameObject obj)
	{
		bool capState = false;
		
		switch (obj.name)
		{
		case "Erlenmeyer Flask Blank":
			capState = ErlenmeyerFlaskBlankCapOpenState;
			break;
		case "Erlenmeyer Flask 5ppm":
			capState = ErlenmeyerFlask5ppmCapOpenState;
			break;
		case "Erlenmeyer Flask 10ppm":
			capState = ErlenmeyerFlask10ppmCapOpenState;
			break;
		case "Erlenmeyer Flask 15ppm":
			capState = ErlenmeyerFlask15ppmCapOpenState;
			break;
		case "Erlenmeyer Flask Sample":
			capState = ErlenmeyerFlaskSampleCapOpenState;
			break;
		}
		
		return capState;
	}
	
	/// <summary>
	/// Shows the warning panel and sets its text. Nothing here hides it again.
	/// </summary>
	private void ShowWarningMessageBox(string msg)
	{
		m_WarningMessageBoxObj.SetActive (true);
		m_MessageText.text = msg;
	}
	
	/// <summary>
	/// Moves the spoid press sequence forward one step: None, First_Press, First_Release,
	/// Second_Press, then back to None. A value outside these four is left unchanged.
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
	/// Sets the all-cells toggle on once every individual check (B and 1 to 7) is true. It never
	/// sets that toggle off. It then clamps m_SelectCount to the range 0 to 8; for example, 9
	/// becomes 8 and -1 becomes 0. The check runs before the clamp and does not depend on the
	/// count.
	/// </summary>
	private void UpdateSelectCount(UnityEngine.GameObject obj)
	{
		if ((CheckB) && (Check1) && (Check2) && (Check3) && (Check4) && (Check5) && (Check6) && (Check7))
		{
			m_ToggleAll.isOn = true;
		}
		
		if (m_SelectCount > 8)
		{
			m_SelectCount = 8;
		}
		else if (m_SelectCount < 0)
		{
			m_SelectCount = 0;
		}
	}
	
	/// <summary>
	/// Moves the analysis program forward one step per call, through eight states from NONE to
	/// STC_RESULT. Leaving STC_RESULT returns to NONE and clears ShowIndicate, which lets
	/// UpdateIndicatorPosition move the indicators again on the next round.
	/// </summary>
	private void UpdateProgramState()
	{
		switch (m_ProgramState)
		{
		case Program_State.NONE:
			m_ProgramState = Program_State.EXECUTE_ANALYSIS_PROGRAM;
			break;
		case Program_State.EXECUTE_ANALYSIS_PROGRAM:
			m_ProgramState = Program_State.AUTO_ZERO;
			break;
		case Program_State.AUTO_ZERO:
			m_ProgramState = Program_State.START_MEASURE;
			break;
		case Program_State.START_MEASURE:
			m_ProgramState = Program_State.START_STC_MANAGER; 
			break;
		case Program_State.START_STC_MANAGER:
			m_ProgramState = Program_State.SELECT_NEW_STC;
			break;
		case Program_State.SELECT_NEW_STC:
			m_ProgramState = Program_State.START_STC;
			break;
		case Program_State.START_STC:
			m_ProgramState = Program_State.STC_RESULT;
			break;
		case Program_State.STC_RESULT:
			m_ProgramState = Program_State.NONE;
			ShowIndicate = false;
			break;
		}
	}
	
	/// <summary>
	/// Refreshes the popup tables, and does nothing until a positive wavelength has been set. The
	/// header texts get the plain value, and the decimal-point texts use "N1"; for example, 540
	/// gives "540" and "540.0". "N1" also adds the culture's group separator to values of 1000 and
	/// above.
	/// </summary>
	private void UpdatePopupResult()
	{
		if(m_Wavelength > 0){
			foreach (var wavelengthTex in wavelengthlist) {
				wavelengthTex.text = m_Wavelength.ToString ();
			}
			foreach (var wavelengthTex in wavelengthdecimalpointlist) {
				wavelengthTex.text = m_Wavelength.ToString ("N1");
			}
			
			// The measure rows are blanked before refilling, so rows beyond the current
			// m_SelectCount do not keep values from an earlier, larger selection.
			foreach (var tex in measurePopupCellIndexlist) {
				tex.text = String.Empty;
			}
			
			foreach (var tex in measurePopupWavelengthlist) {
				tex.text = String.Empty;
			}
			
			foreach (var tex in measurePopupConcentrationlist) {
				tex.text = String.Empty;
			}
			
			foreach (var tex in measurePopupAbsorbancelist) {
				tex.text = String.Empty;
			}
			
			foreach (var tex in measurePopupTransmittancelist) {
				tex.text = String.Empty;
			}

			// Labels the cells and fills the calibration result rows from the per-cell fields.
			// Numbered cells come first and "B" goes on the last used row; for example, a count of
			// 3 gives "1", "2", "B". Counts of 0 and 6 to 8 match no case and leave these rows
			// unchanged.
			switch (m_SelectCount)
			{
			case 1:
				measurePopupCellIndexlist[0].text = "B";
				stcResultPopupConcentrationlist[0].text = m_Concentration1.ToString();
				// "N3" rounds to three decimals; for example, an absorbance of 0.12345 is shown as
				// "0.123".
				stcResultPopupAbsorbancelist[0].text = m_Absorbance1.ToString("N3");
				break;
			case 2:
				measurePopupCellIndexlist[0].text = "1";
				measurePopupCellIndexlist[1].text = "B";
				stcResultPopupConcentrationlist[0].text = m_Concentration1.ToString();
				stcResultPopupConcentrationlist[1].text = m_Concentration2.ToString();
				stcResultPopupAbsorbancelist[0].text = m_Absorbance1.ToString("N3");
				stcResultPopupAbsorbancelist[1].text = m_Absorbance2.ToString("N3");
				break;
			case 3:
				measurePopupCellIndexlist[0].text = "1";
				measurePopupCellIndexlist[1].text = "2";
				measurePopupCellIndexlist[2].text = "B";
				stcResultPopupConcentrationlist[0].text = m_Concentration1.ToString();
				stcResultPopupConcentrationlist[1].text = m_Concentration2.ToString();
				stcResultPopupConcentrationlist[2].text = m_Concentration3.ToString();
				stcResultPopupAbsorbancelist[0].text = m_Absorbance1.ToString("N3");
				stcResultPopupAbsorbancelist[1].text = m_Absorbance2.ToString("N3");
				stcResultPopupAbsorbancelist[2].text = m_Absorbance3.ToString("N3");
				break;
			case 4:
				measurePopupCellIndexlist[0].text = "1";
				measurePopupCellIndexlist[1].text = "2";
				measurePopupCellIndexlist[2].text = "3";
				measurePopupCellIndexlist[3].text = "B";
				stcResultPopupConcentrationlist[0].text = m_Concentration1.ToString();
				stcResultPopupConcentrationlist[1].text = m_Concentration2.ToString();
				stcResultPopupConcentrationlist[2].text = m_Concentration3.ToString();
				stcResultPopupConcentrationlist[3].text = m_Concentration4.ToString();
				stcResultPopupAbsorbancelist[0].text = m_Absorbance1.ToString("N3");
				stcResultPopupAbsorbancelist[1].text = m_Absorbance2.ToString("N3");
				stcResultPopupAbsorbancelist[2].text = m_Absorbance3.ToString("N3");
				stcResultPopupAbsorbancelist[3].text = m_Absorbance4.ToString("N3");
				break;
			case 5:
				measurePopupCellIndexlist[0].text = "1";
				measurePopupCellIndexlist[1].text = "2";
				measurePopupCellIndexlist[2].text = "3";
				measurePopupCellIndexlist[3].text = "4";
				measurePopupCellIndexlist[4].text = "B";
				stcResultPopupConcentrationlist[0].text = m_Concentration1.ToString();
				stcResultPopupConcentrationlist[1].text = m_Concentration2.ToString();
				stcResultPopupConcentrationlist[2].text = m_Concentration3.ToString();
				stcResultPopupConcentrationlist[3].text = m_Concentration4.ToString();
				stcResultPopupConcentrationlist[4].text = m_Concentration5.ToString();
				stcResultPopupAbsorbancelist[0].text = m_Absorbance1.ToString("N3");
				stcResultPopupAbsorbancelist[1].text = m_Absorbance2.ToString("N3");
				stcResultPopupAbsorbancelist[2].text = m_Absorbance3.ToString("N3");
				stcResultPopupAbsorbancelist[3].text = m_Absorbance4.ToString("N3");
				stcResultPopupAbsorbancelist[4].text = m_Absorbance5.ToString("N3");
				break;
			}
			// Fills one row per selected cell from m_ConcentrationList and m_AbsorbanceList. Every
			// list indexed here must have at least m_SelectCount entries, or the loop throws an
			// index error.
			for (int i=0; i< m_SelectCount; i++) {
				measurePopupWavelengthlist[i].text = m_Wavelength.ToString("N1");
				measurePopupConcentrationlist[i].text = m_ConcentrationList[i].ToString();
				measurePopupAbsorbancelist[i].text = m_AbsorbanceList[i].ToString("N3");

				// The program state picks which set of checkboxes is revealed: the
				// calibration-result ones during START_STC, the plain calibration ones otherwise.
				// The auto-zero and measure checkboxes are revealed in both cases.
				if (m_ProgramState == Program_State.START_STC)
				{
					stcResultPopupCheckboxlist[i].SetActive (true);
					stcResultPanelCheckboxlist[i].SetActive (true);
				}
				else
				{
					stcCheckboxlist[i].SetActive (true);
					stcPanelCheckboxlist[i].SetActive (true);
				}
				
				autoZeroPanelCheckboxlist[i].SetActive (true);
				
				measurePanelCheckboxlist[i].SetActive (true);
			}
		}
	}
	
	/// <summary>
	/// Monitor version of the popup refresh. It uses the same positive-wavelength guard, clearing
	/// and case table, but writes to the panel lists, leaves the decimal-point wavelength texts
	/// alone, and also fills transmittance.
	/// </summary>
	private void UpdateMonitorScreen()
	{
		if(m_Wavelength > 0){
			foreach (var wavelengthTex in wavelengthlist) {
				wavelengthTex.text = m_Wavelength.ToString ();
			}
			
			foreach (var tex in measurePanelCellIndexlist) {
				tex.text = String.Empty;
			}
			
			foreach (var tex in measurePanelWavelengthlist) {
				tex.text = String.Empty;
			}
			
			foreach (var tex in measurePanelConcentrationlist) {
				tex.text = String.Empty;
			}
			
			foreach (var tex in measurePanelAbsorbancelist) {
				tex.text = String.Empty;
			}
			
			foreach (var tex in measurePanelTransmittancelist) {
				tex.text = String.Empty;
			}
			
			switch (m_SelectCount)
			{
			case 1:
				measurePanelCellIndexlist[0].text = "B";
				stcResultPanelConcentrationlist[0].text = m_Concentration1.ToString();
				stcResultPanelAbsorbancelist[0].text = m_Absorbance1.ToString("N3");
				break;
			case 2:
				measurePanelCellIndexlist[0].text = "1";
				measurePanelCellIndexlist[1].text = "B";
				stcResultPanelConcentrationlist[0].text = m_Concentration1.ToString();
				stcResultPanelConcentrationlist[1].text = m_Concentration2.ToString();
				stcResultPanelAbsorbancelist[0].text = m_Absorbance1.ToString("N3");
				stcResultPanelAbsorbancelist[1].text = m_Absorbance2.ToString("N3");
				break;
			case 3:
				measurePanelCellIndexlist[0].text = "1";
				measurePanelCellIndexlist[1].text = "2";
				measurePanelCellIndexlist[2].text = "B";
				stcResultPanelConcentrationlist[0].text = m_Concentration1.ToString();
				stcResultPanelConcentrationlist[1].text = m_Concentration2.ToString();
				stcResultPanelConcentrationlist[2].text = m_Concentration3.ToString();
				stcResultPanelAbsorbancelist[0].text = m_Absorbance1.ToString("N3");
				stcResultPanelAbsorbancelist[1].text = m_Absorbance2.ToString("N3");
				stcResultPanelAbsorbancelist[2].text = m_Absorbance3.ToString("N3");
				break;
			case 4:
				measurePanelCellIndexlist[0].text = "1";
				measurePanelCellIndexlist[1].text = "2";
				measurePanelCellIndexlist[2].text = "3";
				measurePanelCellIndexlist[3].text = "B";
				stcResultPanelConcentrationlist[0].text = m_Concentration1.ToString();
				stcResultPanelConcentrationlist[1].text = m_Concentration2.ToString();
				stcResultPanelConcentrationlist[2].text = m_Concentration3.ToString();
				stcResultPanelConcentrationlist[3].text = m_Concentration4.ToString();
				stcResultPanelAbsorbancelist[0].text = m_Absorbance1.ToString("N3");
				stcResultPanelAbsorbancelist[1].text = m_Absorbance2.ToString("N3");
				stcResultPanelAbsorbancelist[2].text = m_Absorbance3.ToString("N3");
				stcResultPanelAbsorbancelist[3].text = m_Absorbance4.ToString("N3");
				break;
			case 5:
				measurePanelCellIndexlist[0].text = "1";
				measurePanelCellIndexlist[1].text = "2";
				measurePanelCellIndexlist[2].text = "3";
				measurePanelCellIndexlist[3].text = "4";
				measurePanelCellIndexlist[4].text = "B";
				stcResultPanelConcentrationlist[0].text = m_Concentration1.ToString();
				stcResultPanelConcentrationlist[1].text = m_Concentration2.ToString();
				stcResultPanelConcentrationlist[2].text = m_Concentration3.ToString();
				stcResultPanelConcentrationlist[3].text = m_Concentration4.ToString();
				stcResultPanelConcentrationlist[4].text = m_Concentration5.ToString();
				stcResultPanelAbsorbancelist[0].text = m_Absorbance1.ToString("N3");
				stcResultPanelAbsorbancelist[1].text = m_Absorbance2.ToString("N3");
				stcResultPanelAbsorbancelist[2].text = m_Absorbance3.ToString("N3");
				stcResultPanelAbsorbancelist[3].text = m_Absorbance4.ToString("N3");
				stcResultPanelAbsorbancelist[4].text = m_Absorbance5.ToString("N3");
				break;
			}
			for (int i=0; i< m_SelectCount; i++) {
				measurePanelWavelengthlist[i].text = m_Wavelength.ToString("N1");
				measurePanelConcentrationlist[i].text = m_ConcentrationList[i].ToString();
				measurePanelAbsorbancelist[i].text = m_AbsorbanceList[i].ToString("N3");
				// Transmittance is computed from absorbance as 10 to the power of minus A. For
				// example, A = 0.301 gives about 0.50003, shown as "0.500", and A = 0 gives
				// "1.000".
				measurePanelTransmittancelist[i].text = Math.Pow(10.0, -(double)m_AbsorbanceList[i]).ToString("N3");
			}
		}
	}

	/// <summary>
	/// When the given text is empty, focuses the InputField on its parent so the user can type into
	/// the blank cell. The parent must have an InputField, or the null component makes the call
	/// throw.
	/// </summary>
	private void UpdateHighlight(Text currentText)
	{
		if (currentText.text == String.Empty) {
			InputField input = currentText.transform.parent.gameObject.GetComponent<InputField> ();
			input.ActivateInputField();
		}
	}

	/// <summary>
	/// Raises each indicator by an amount taken from its cell's absorbance. The offsets are added
	/// to the current positions, so ShowIndicate guards the method to run once per program cycle;
	/// without the guard, repeated calls would keep pushing the indicators upward.
	/// </summary>
	private void UpdateIndicatorPosition()
	{
		if (ShowIndicate) 
		{
			return;
		}


		float OffSet5ppm = 0f;
		float OffSet10ppm = 0f;
		float OffSet15ppm = 0f;
		float OffSetSample = 0f;
		// Above MAX_LIQUIDVOLUME_TURBULENCE the factor is 0.47; otherwise it is
		// FILL_FLASK250_ZERO_LEVEL. For example, an absorbance of 0.2 above the threshold gives
		// 0.47 × 0.2 × 1000 = 94 world units for the scene indicator.
		if (m_Absorbance1 > MAX_LIQUIDVOLUME_TURBULENCE) {
			OffSet5ppm = 0.47f * m_Absorbance1 * 1000f;
		} else {
			OffSet5ppm = FILL_FLASK250_ZERO_LEVEL * m_Absorbance1 * 1000f;
		}
		if (m_Absorbance2 > MAX_LIQUIDVOLUME_TURBULENCE) {
			OffSet10ppm = 0.47f * m_Absorbance2 * 1000f;
		} else {
			OffSet10ppm = FILL_FLASK250_ZERO_LEVEL * m_Absorbance2 * 1000f;
		}
		if (m_Absorbance3 > MAX_LIQUIDVOLUME_TURBULENCE) {
			OffSet15ppm = 0.47f * m_Absorbance3 * 1000f;
		} else {
			OffSet15ppm = FILL_FLASK250_ZERO_LEVEL * m_Absorbance3 * 1000f;
		}
		if (m_Absorbance4 > MAX_LIQUIDVOLUME_TURBULENCE) {
			OffSetSample = 0.47f * m_Absorbance4 * 1000f;
		} else {
			OffSetSample = FILL_FLASK250_ZERO_LEVEL * m_Absorbance4 * 1000f;
		}
		

		// Cells 1 to 4 drive the 5ppm, 10ppm, 15ppm and Sample indicators in that order. Only the
		// y coordinate changes.
		Vector3 tempPosition = m_Indicator5ppmObj.transform.position;
		tempPosition.y +=  OffSet5ppm;
		m_Indicator5ppmObj.transform.position = tempPosition;
		
		Vector3 tempPosition1 = m_Indicator10ppmObj.transform.position;
		tempPosition1.y +=  OffSet10ppm;
		m_Indicator10ppmObj.transform.position = tempPosition1;
		
		Vector3 tempPosition2 = m_Indicator15ppmObj.transform.position;
		tempPosition2.y +=  OffSet15ppm;
		m_Indicator15ppmObj.transform.position = tempPosition2;
		
		Vector3 tempPosition3 = m_IndicatorSampleObj.transform.position;
		tempPosition3.y +=  OffSetSample;
		m_IndicatorSampleObj.transform.position = tempPosition3;



		// Same factors for the panel indicators but scaled by 5 instead of 1000, so the panel
		// moves 1/200 as far; for example, the 0.2 case moves 0.47 units.
		if (m_Absorbance1 > MAX_LIQUIDVOLUME_TURBULENCE) {
			OffSet5ppm = 0.47f * m_Absorbance1 * 5f;
		} else {
			OffSet5ppm = FILL_FLASK250_ZERO_LEVEL * m_Absorbance1 * 5f;
		}
		if (m_Absorbance2 > MAX_LIQUIDVOLUME_TURBULENCE) {
			OffSet10ppm = 0.47f * m_Absorbance2 * 5f;
		} else {
			OffSet10ppm = FILL_FLASK250_ZERO_LEVEL * m_Absorbance2 * 5f;
		}
		if (m_Absorbance3 > MAX_LIQUIDVOLUME_TURBULENCE) {
			OffSet15ppm = 0.47f * m_Absorbance3 * 5f;
		} else {
			OffSet15ppm = FILL_FLASK250_ZERO_LEVEL * m_Absorbance3 * 5f;
		}
		if (m_Absorbance4 > MAX_LIQUIDVOLUME_TURBULENCE) {
			OffSetSample = 0.47f * m_Absorbance4 * 5f;
		} else {
			OffSetSample = FILL_FLASK250_ZERO_LEVEL * m_Absorbance4 * 5f;
		}
		
		
		Vector3 tempPosition4 = m_PanelIndicator5ppmObj.transform.position;
		tempPosition4.y +=  OffSet5ppm;
		m_PanelIndicator5ppmObj.transform.position = tempPosition4;
		
		Vector3 tempPosition5 = m_PanelIndicator10ppmObj.transform.position;
		tempPosition5.y +=  OffSet10ppm;
		m_PanelIndicator10ppmObj.transform.position = tempPosition5;
		
		Vector3 tempPosition6 = m_PanelIndicator15ppmObj.transform.position;
		tempPosition6.y +=  OffSet15ppm;
		m_PanelIndicator15ppmObj.transform.position = tempPosition6;
		
		Vector3 tempPosition7 = m_PanelIndicatorSampleObj.transform.position;
		tempPosition7.y +=  OffSetSample;
		m_PanelIndicatorSampleObj.transform.position = tempPosition7;


		// Set after both sets have moved. UpdateProgramState clears it when it leaves STC_RESULT.
		ShowIndicate = true;
	}

	/// <summary>
	/// Reports one evaluation check to the proctor component, which is fetched from
	/// m_ProctorProctorBaseObj on each call. When the GEvaluationUVVIS flag for the check is set,
	/// it sends false with 5 (10 for VALUE); otherwise it sends true with 0. Other check types are
	/// ignored.
	/// </summary>
	private void UpdateStatus(CheckType type)
	{
		GEvaluationUVVIS checkStatus = GEvaluationUVVIS.G;
		switch (type) {
		case CheckType.WAVELENGTH:
			if(checkStatus.WAVE_LENGTH){
				m_ProctorProctorBaseObj.GetComponent<ProctorSpectroscopyExperiment>().UpdateStatus("UVVIS.WAVELENGTH",false,5,0);
			}else{
				m_ProctorProctorBaseObj.GetComponent<ProctorSpectroscopyExperiment>().UpdateStatus("UVVIS.WAVELENGTH",true,0,0);
			}
			break;
		case CheckType.SEQUENCE:
			if(checkStatus.CELL_INDEX){
				m_ProctorProctorBaseObj.GetComponent<ProctorSpectroscopyExperiment>().UpdateStatus("UVVIS.SEQUENCE",false,5,0);
			}else{
				m_ProctorProctorBaseObj.GetComponent<ProctorSpectroscopyExperiment>().UpdateStatus("UVVIS.SEQUENCE",true,0,0);
			}
			break;
		case CheckType.VALUE:
			if(checkStatus.CELL_VALUE){
				m_ProctorProctorBaseObj.GetComponent<ProctorSpectroscopyExperiment>().UpdateStatus("UVVIS.VALUE",false,10,0);
			}else{
				m_ProctorProctorBaseObj.GetComponent<ProctorSpectroscopyExperiment>().UpdateStatus("UVVIS.VALUE",true,0,0);
			}
			break;
		default:
			break;
		}
	}

	///显示移除擦拭器控件
	private void ShowHideWiperControl(GameObject obj, bool show){
		// Each known spoid name has its own wiper object. The wiper is moved onto the spoid's
		// "Wiper_Position" child even when it is being hidden. The child must exist, because Find
		// returns null and reading .gameObject would throw. An unmatched name does nothing.
		GameObject wiper_Pos = null;
		switch (obj.name) {
		case "Spoid":
			wiper_Pos = obj.transform.Find ("Wiper_Position").gameObject;
			m_Spoid_0ppm_WiperObj.transform.position = wiper_Pos.transform.position;
			m_Spoid_0ppm_WiperObj.SetActive (show);
			break;
		case "Spoid 5ppm":
			wiper_Pos = obj.transform.Find ("Wiper_Position").gameObject;
			m_Spoid_5ppm_WiperObj.transform.position = wiper_Pos.transform.position;
			m_Spoid_5ppm_WiperObj.SetActive (show);
			break;
		case "Spoid 10ppm":
			wiper_Pos = obj.transform.Find ("Wiper_Position").gameObject;
			m_Spoid_10ppm_WiperObj.transform.position = wiper_Pos.transform.position;
			m_Spoid_10ppm_WiperObj.SetActive (show);
			break;
		case "Spoid 15ppm":
			wiper_Pos = obj.transform.Find ("Wiper_Position").gameObject;
			m_Spoid_15ppm_WiperObj.transform.position = wiper_Pos.transform.position;
			m_Spoid_15ppm_WiperObj.SetActive (show);
			break;
		case "Spoid Sample":
			wiper_Pos = obj.transform.Find ("Wiper_Position").gameObject;
			m_Spoid_Sample_WiperObj.transform.position = wiper_Pos.transform.position;
			m_Spoid_Sample_WiperObj.SetActive (show);
			break;
		}
	}

	/// <summary>
	/// Input-field end-edit adapters. Each ignores the typed string and passes its fixed cell
	/// index, 0 to 5, to ValueChangeEnd.
	/// </summary>
	void ValueChangeEnd0 (string a)
	{
		this.ValueChangeEnd(0);
	}
	void ValueChangeEnd1 (string a)
	{
		this.ValueChangeEnd(1);
	}
	void ValueChangeEnd2 (string a)
	{
		this.ValueChangeEnd(2);
	}
	void ValueChangeEnd3 (string a)
	{
		this.ValueChangeEnd(3);
	}
	void ValueChangeEnd4 (string a)
	{
		this.ValueChangeEnd(4);
	}
	void ValueChangeEnd5 (string a)
	{
		this.ValueChangeEnd(5);
	}
	/// <summary>
	/// Absorbance end-edit adapters for cells 1 to 5. There is no cell-0 version.
	/// </summary>
	void ABSValueChangeEnd1 (string a)
	{
		this.ABSValueChangeEnd(1);
	}
	void ABSValueChangeEnd2 (string a)
	{
		this.ABSValueChangeEnd(2);
	}
	void ABSValueChangeEnd3 (string a)
	{
		this.ABSValueChangeEnd(3);
	}
	void ABSValueChangeEnd4 (string a)
	{
		this.ABSValueChangeEnd(4);
	}
	void ABSValueChangeEnd5 (string a)
	{
		this.ABSValueChangeEnd(5);
	}
	/// <summary>
	/// Toggle adapters. Each ignores the new bool and passes its own toggle's GameObject, so
	/// OnValueChangedToggle can tell the toggles apart, including the all-cells toggle.
	/// </summary>
	void OnValueChangedToggleB (bool a)
	{
		this.OnValueChangedToggle (m_ToggleB.gameObject);
	}
	void OnValueChangedToggle1 (bool a)
	{
		this.OnValueChangedToggle (m_Toggle1.gameObject);
	}
	void OnValueChangedToggle2 (bool a)
	{
		this.OnValueChangedToggle (m_Toggle2.gameObject);
	}
	void OnValueChangedToggle3 (bool a)
	{
		this.OnValueChangedToggle (m_Toggle3.gameObject);
	}
	void OnValueChangedToggle4 (bool a)
	{
		this.OnValueChangedToggle (m_Toggle4.gameObject);
	}
	void OnValueChangedToggle5 (bool a)
	{
		this.OnValueChangedToggle (m_Toggle5.gameObject);
	}
	void OnValueChangedToggle6 (bool a)
	{
		this.OnValueChangedToggle (m_Toggle6.gameObject);
	}
	void OnValueChangedToggle7 (bool a)
	{
		this.OnValueChangedToggle (m_Toggle7.gameObject);
	}
	void OnValueChangedToggleAll (bool a)
	{
		this.OnValueChangedToggle (m_ToggleAll.gameObject);
	}
	/// <summary>
	/// This second set of adapters makes the same calls with the same arguments as the set above.
	/// </summary>
	void ValueChangeEnd0Removed (string a)
	{
		ValueChangeEnd(0);
	}
	
	void ValueChangeEnd1Removed (string a)
	{
		ValueChangeEnd(1);
	}
	void ValueChangeEnd2Removed (string a)
	{
		ValueChangeEnd(2);
	}
	void ValueChangeEnd3Removed (string a)
	{
		ValueChangeEnd(3);
	}
	void ValueChangeEnd4Removed (string a)
	{
		ValueChangeEnd(4);
	}
	void ValueChangeEnd5Removed (string a)
	{
		ValueChangeEnd(5);
	}
	void ABSValueChangeEnd1Removed (string a)
	{
		ABSValueChangeEnd(1);
	}
	void ABSValueChangeEnd2Removed (string a)
	{
		ABSValueChangeEnd(2);
	}
	void ABSValueChangeEnd3Removed (string a)
	{
		ABSValueChangeEnd(3);
	}
	void ABSValueChangeEnd4Removed (string a)
	{
		ABSValueChangeEnd(4);
	}
	void ABSValueChangeEnd5Removed (string a)
	{
		ABSValueChangeEnd(5);
	}
	void OnValueChangedToggleBRemoved (bool a)
	{
		OnValueChangedToggle (m_ToggleB.gameObject);
	}
	
	void OnValueChangedToggle1Removed (bool a)
	{
		OnValueChangedToggle (m_Toggle1.gameObject);
	}
	void OnValueChangedToggle2Removed (bool a)
	{
		OnValueChangedToggle (m_Toggle2.gameObject);
	}
	void OnValueChangedToggle3Removed (bool a)
	{
		OnValueChangedToggle (m_Toggle3.gameObject);
	}
	void OnValueChangedToggle4Removed (bool a)
	{
		OnValueChangedToggle (m_Toggle4.gameObject);
	}
	void OnValueChangedToggle5Removed (bool a)
	{
		OnValueChangedToggle (m_Toggle5.gameObject);
	}
	void OnValueChangedToggle6Removed (bool a)
	{
		OnValueChangedToggle (m_Toggle6.gameObject);
	}
	void OnValueChangedToggle7Removed (bool a)
	{
		OnValueChangedToggle (m_Toggle7.gameObject);
	}
	void OnValueChangedToggleAllRemoved (bool a)
	{
		OnValueChangedToggle (m_ToggleAll.gameObject);
	}

}
