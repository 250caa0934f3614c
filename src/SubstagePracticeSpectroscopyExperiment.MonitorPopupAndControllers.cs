/*
 * Drives a multi-panel monitor popup and a set of cell check toggles, and attaches or removes
 * interaction components on scene objects. OnClickMonitorPopupClose first requires a fixed cell
 * selection. It then uses the current m_ProgramState to validate inputs, copy the stored
 * wavelength into label lists and show one combination of panels, and it ends with
 * UpdateProgramState followed by PopupActiveCheck(true). OnValueChangedToggle keeps the eight
 * per-cell flags, CheckAll, the toggle widgets and m_SelectCount in step, then reports through
 * UpdateSelectCount. The Enable helpers add components when enabling and destroy them when
 * disabling, except the MeshCollider, which is only switched off.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class SubstagePracticeSpectroscopyExperiment : MonoBehaviour
{
    public void OnClickMonitorPopupClose()
    {
        //임시 Cell 체크 하지 않으면 못넘어감
        if (CheckB == false || Check1 == false || Check2 == false || Check3 == false || Check4 == false || Check5 == true || Check6 == true ||
            Check7 == true)
        {
            // Reached unless B and cells 1 to 4 are all checked and cells 5 to 7 are all
            // unchecked; for example, also checking cell 5 blocks closing even with B and 1 to 4
            // selected. Returning here leaves m_ProgramState and every panel untouched.
            ShowWarningMessageBox("UV-VIS 분석기기에 장착된 Cell 번호를 체크해 주세요.");
            return;
        }

        // Only the five listed states do anything; any other state passes through the switch with
        // no panel change and no state update.
        switch (m_ProgramState)
        {
            case Program_State.EXECUTE_ANALYSIS_PROGRAM:
                //분석용 프로그램 실행에서 넘어왔을 때의 경우
                if (m_WavelengthInputText.text == String.Empty)
                {
                    ShowWarningMessageBox("파장을 입력하세요.");
                    return;
                }

                // Only empty text is screened above, so the field must otherwise hold a whole
                // number within int range for int.Parse to succeed; the later states reuse the
                // value stored here.
                m_Wavelength = int.Parse(m_WavelengthInputText.text);


                // Every label in wavelengthlist gets the plain integer form, so 540 becomes "540".
                foreach (Text item in wavelengthlist)
                {
                    item.text = m_Wavelength.ToString();
                }

                m_WaveLengthPanelObj.SetActive(false);
                m_AutoZeroPanelObj.SetActive(true);
                m_MeasurePanelObj.SetActive(false);
                m_NewSTCPanelObj.SetActive(false);
                m_STCPanelObj.SetActive(false);
                m_STCResultPanelObj.SetActive(false);

                // Each validation failure returns before this pair, so the state only advances
                // once the inputs are accepted.
                UpdateProgramState();
                PopupActiveCheck(true);
                break;
            case Program_State.AUTO_ZERO:
                //오토제로 누르고 넘어왔을 경우
                if (m_WavelengthInputText.text == String.Empty)
                {
                    ShowWarningMessageBox("파장을 입력하세요.");
                    return;
                }

                // This branch checks that the input field is non-empty but does not parse it, so
                // m_Wavelength keeps the value stored when the analysis program step was closed.
                UpdateMonitorScreen();
                m_WaveLengthPanelObj.SetActive(false);
                m_AutoZeroPanelObj.SetActive(false);
                m_MeasurePanelObj.SetActive(true);
                m_NewSTCPanelObj.SetActive(false);
                m_STCPanelObj.SetActive(false);
                m_STCResultPanelObj.SetActive(false);
                UpdateProgramState();
                PopupActiveCheck(true);
                break;
            case Program_State.START_MEASURE:
                // Labels are rewritten only for a positive stored wavelength; at zero or below
                // they keep whatever text they already show.
                if (m_Wavelength > 0)
                {
                    foreach (Text item in wavelengthlist)
                    {
                        item.text = m_Wavelength.ToString();
                    }
                }

                //측정을 누르고 넘어왔을 경우
                m_WaveLengthPanelObj.SetActive(false);
                m_AutoZeroPanelObj.SetActive(false);
                m_MeasurePanelObj.SetActive(true);
                // Unlike the auto zero step, the measure and new standard curve panels are shown
                // together here.
                m_NewSTCPanelObj.SetActive(true);
                m_STCPanelObj.SetActive(false);
                m_STCResultPanelObj.SetActive(false);
                UpdateMonitorScreen();
                UpdateProgramState();
                PopupActiveCheck(true);
                break;
            case Program_State.START_STC_MANAGER:
                //표준곡선 관리기로 넘어갔을 때 (표준곡선 보기)
                if (m_Wavelength > 0)
                {
                    foreach (Text item in wavelengthlist)
                    {
                        item.text = m_Wavelength.ToString();
                    }

                    // N1 gives one decimal place with culture group separators, so 540 becomes
                    // "540.0" and 1200 becomes "1,200.0" under an English culture.
                    foreach (Text item in wavelengthdecimalpointlist)
                    {
                        item.text = m_Wavelength.ToString("N1");
                    }
                }

                m_WaveLengthPanelObj.SetActive(false);
                m_AutoZeroPanelObj.SetActive(false);
                m_MeasurePanelObj.SetActive(true);
                m_NewSTCPanelObj.SetActive(false);
                // The measure and standard curve panels are visible together while the new-curve
                // panel stays hidden.
                m_STCPanelObj.SetActive(true);
                m_STCResultPanelObj.SetActive(false);
                UpdateMonitorScreen();
                UpdateProgramState();
                PopupActiveCheck(true);
                break;
            case Program_State.SELECT_NEW_STC:
                //표준곡선 측정으로 넘어갔을 때
                if (m_ConcentrationInputField1.text == String.Empty || m_ConcentrationInputField2.text == String.Empty ||
                    m_ConcentrationInputField3.text == String.Empty || m_ConcentrationInputField4.text == String.Empty ||
                    m_ConcentrationInputField5.text == String.Empty
                   )
                {
                    // All five concentration fields must be non-empty; only emptiness is checked,
                    // not whether the text is numeric.
                    ShowWarningMessageBox("표준곡선 작성을 위해 농도값을 입력해 주세요.");
                    return;
                }

                if (m_AbsorbanceorbanceInputField1.text == String.Empty || m_AbsorbanceorbanceInputField2.text == String.Empty ||
                    m_AbsorbanceorbanceInputField3.text == String.Empty || m_AbsorbanceorbanceInputField4.text == String.Empty ||
                    m_AbsorbanceorbanceInputField5.text == String.Empty
                   )
                {
                    // Absorbance fields are checked only after every concentration field passes,
                    // so the user sees one warning at a time.
                    ShowWarningMessageBox("표준곡선 작성을 위해 흡광도값을 입력해 주세요.");
                    return;
                }

                if (m_Wavelength > 0)
                {
                    foreach (Text item in wavelengthlist)
                    {
                        item.text = m_Wavelength.ToString();
                    }

                    foreach (Text item in wavelengthdecimalpointlist)
                    {
                        item.text = m_Wavelength.ToString("N1");
                    }
                }

                // Same panel set and label refresh as START_STC_MANAGER; only the input validation
                // before it differs.
                m_WaveLengthPanelObj.SetActive(false);
                m_AutoZeroPanelObj.SetActive(false);
                m_MeasurePanelObj.SetActive(true);
                m_NewSTCPanelObj.SetActive(false);
                m_STCPanelObj.SetActive(true);
                m_STCResultPanelObj.SetActive(false);
                UpdateMonitorScreen();
                UpdateProgramState();
                PopupActiveCheck(true);
                break;
        }
    }

    public void OnClickMonitorPopupCloseButton()
    {
        // Hides the display without the cell and input checks above and without changing
        // m_ProgramState.
        if (m_MonitorDisplayObj.activeSelf)
        {
            m_MonitorDisplayObj.SetActive(false);
        }
    }

    private void OnValueChangedToggle(GameObject obj)
    {
        // Dispatch uses the GameObject's name; a toggle whose name matches no case changes no flag
        // but still reaches UpdateSelectCount.
        switch (obj.name)
        {
            case "ToggleB":
                // The flag is flipped rather than read from the widget, so it matches the widget
                // only if this handler runs once per actual change. Unchecking also clears
                // CheckAll, the widget at the cell's own index and the widget at index 8, which is
                // cleared together with CheckAll, and lowers the count by one.
                CheckB = !CheckB;
                if (CheckB == false)
                {
                    CheckAll = false;
                    togglelist[0].isOn = false;
                    togglelist[8].isOn = false;
                    m_SelectCount--;
                }
                else
                {
                    m_SelectCount++;
                }

                break;
            // Toggle1 to Toggle7 repeat the ToggleB pattern with togglelist indices 1 to 7.
            case "Toggle1":
                Check1 = !Check1;
                if (Check1 == false)
                {
                    CheckAll = false;
                    togglelist[1].isOn = false;
                    togglelist[8].isOn = false;
                    m_SelectCount--;
                }
                else
                {
                    m_SelectCount++;
                }

                break;
            case "Toggle2":
                Check2 = !Check2;
                if (Check2 == false)
                {
                    CheckAll = false;
                    togglelist[2].isOn = false;
                    togglelist[8].isOn = false;
                    m_SelectCount--;
                }
                else
                {
                    m_SelectCount++;
                }

                break;
            case "Toggle3":
                Check3 = !Check3;
                if (Check3 == false)
                {
                    CheckAll = false;
                    togglelist[3].isOn = false;
                    togglelist[8].isOn = false;
                    m_SelectCount--;
                }
                else
                {
                    m_SelectCount++;
                }

                break;
            case "Toggle4":
                Check4 = !Check4;
                if (Check4 == false)
                {
                    CheckAll = false;
                    togglelist[4].isOn = false;
                    togglelist[8].isOn = false;
                    m_SelectCount--;
                }
                else
                {
                    m_SelectCount++;
                }

                break;
            case "Toggle5":
                Check5 = !Check5;
                if (Check5 == false)
                {
                    CheckAll = false;
                    togglelist[5].isOn = false;
                    togglelist[8].isOn = false;
                    m_SelectCount--;
                }
                else
                {
                    m_SelectCount++;
                }

                break;
            case "Toggle6":
                Check6 = !Check6;
                if (Check6 == false)
                {
                    CheckAll = false;
                    togglelist[6].isOn = false;
                    togglelist[8].isOn = false;
                    m_SelectCount--;
                }
                else
                {
                    m_SelectCount++;
                }

                break;
            case "Toggle7":
                Check7 = !Check7;
                if (Check7 == false)
                {
                    CheckAll = false;
                    togglelist[7].isOn = false;
                    togglelist[8].isOn = false;
                    m_SelectCount--;
                }
                else
                {
                    m_SelectCount++;
                }

                break;
            // Select-all sets every flag to one value instead of flipping each, so a mixed
            // selection becomes uniform.
            case "ToggleAll":
                CheckAll = !CheckAll;
                if (CheckAll == true)
                {
                    // Eight matches the per-cell flags, B plus 1 to 7.
                    m_SelectCount = 8;
                }
                else
                {
                    m_SelectCount = 0;
                }

                // Every widget, including index 8, is set to the new CheckAll value.
                foreach (Toggle item in togglelist)
                {
                    item.isOn = CheckAll;
                }

                CheckB = CheckAll;
                Check1 = CheckAll;
                Check2 = CheckAll;
                Check3 = CheckAll;
                Check4 = CheckAll;
                Check5 = CheckAll;
                Check6 = CheckAll;
                Check7 = CheckAll;
                break;
        }

        // Runs after every branch, including select-all, with the toggle that fired.
        UpdateSelectCount(obj);
    }

    /// <summary>
    /// 시료를 클릭할 수 있게 활성화 시키기
    /// </summary>
    /// <param name="obj"></param>
    public void EnableObjectsMeshCollider(GameObject obj, bool enable)
    {
        if (enable)
        {
            // A newly added MeshCollider starts enabled, so only an existing one needs its enabled
            // flag set.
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
            // Disabling never removes the collider; it stays attached but inactive, and an object
            // without one is left as it is.
            if (obj.GetComponent<MeshCollider>() != null)
            {
                obj.GetComponent<MeshCollider>().enabled = enable;
            }
        }
    }

    /// <summary>
    /// 시료를 이동하게 설정
    /// </summary>
    /// <param name="obj"></param>
    public void EnableCapObjectClickController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<PracticeCapObjectClickControl>() == null)
            {
                obj.AddComponent<PracticeCapObjectClickControl>();
            }
        }
        else
        {
            if (obj.GetComponent<PracticeCapObjectClickControl>() != null)
            {
                // DestroyImmediate removes the component at once, so a GetComponent call later in
                // the same frame no longer finds it.
                DestroyImmediate(obj.GetComponent<PracticeCapObjectClickControl>());
            }
        }

        // Mouse-over handling and the collider follow the same flag, so enabling gives the object
        // all three pieces, and disabling removes the two controls and turns the collider off.
        EnableObjectMouseOverController(obj, enable);
        EnableObjectsMeshCollider(obj, enable);
    }

    /// <summary>
    /// 아래에 놓였을 때 보라색으로 하이라이트
    /// </summary>
    /// <param name="obj"></param>
    public void EnableObjectMouseOverController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<ObjectMouseOverManager>() == null)
            {
                obj.AddComponent<ObjectMouseOverManager>();
            }
        }
        else
        {
            if (obj.GetComponent<ObjectMouseOverManager>() != null)
            {
                DestroyImmediate(obj.GetComponent<ObjectMouseOverManager>());
            }
        }
    }

    /// <summary>
    /// 시료를 클릭할 수 있게 활성화 시키기
    /// </summary>
    /// <param name="obj"></param>
    public void EnableObjectsClickController(GameObject obj, bool enable)
    {
        // Any drag control is removed on both enable and disable, so after this call that
        // component no longer acts on the object.
        if (obj.GetComponent<ObjectDragControl>() != null)
        {
            DestroyImmediate(obj.GetComponent<ObjectDragControl>());
        }

        if (enable)
        {
            if (obj.GetComponent<ToolObjectClickControl>() == null)
            {
                obj.AddComponent<ToolObjectClickControl>();
            }
        }
        else
        {
            if (obj.GetComponent<ToolObjectClickControl>() != null)
            {
                DestroyImmediate(obj.GetComponent<ToolObjectClickControl>());
            }
        }

        EnableObjectMouseOverController(obj, enable);
        EnableObjectsMeshCollider(obj, enable);
    }

    /// <summary>
    /// Plain accessors for the mounting state and the selected object; nothing is validated or
    /// notified when a value is set.
    /// </summary>
    public void SetStageStatus(SampleMounting m_Value)
    {
        m_State = m_Value;
    }

    public SampleMounting GetStageStatus()
    {
        return m_State;
    }

    public void SelectObject(GameObject obj)
    {
        m_CurrentObj = obj;
    }

    public GameObject GetSelectObject()
    {
        return m_CurrentObj;
    }
}
