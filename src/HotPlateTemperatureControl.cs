/*
 * Lets the mouse scroll wheel nudge a hotplate temperature setting shown in a UI Text, one degree
 * per step, while the cursor is over this object's collider. OnMouseOver locks the camera, then
 * branches on the story outline name to find which substage's text to edit: some through
 * GameObjects injected via the write-only properties, others by casting the active stage. The text
 * itself holds the setting; each step parses it, adds or subtracts one, clamps it to 0..380 and
 * writes it back. Some outlines push the setting to the hotplate on every hovered frame, two only
 * in OnMouseExit, which also releases the camera lock.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// HotPlateTemperatureControl controls the temperature setting of the hotplate.
/// It detects the mouse scroll wheel to adjust the hotplate temperature setting
/// </summary>
public class HotPlateTemperatureControl : MonoBehaviour
{
    // Substage instance

    GameObject m_SubStageHotPlateObj;
    GameObject m_SubStageColorReagentObj;

    const float HOTPLATE_MIN_LEVEL = 0.0f;
    /// <summary>
    /// Upper clamp for every scroll-up branch; the scroll-down branches clamp at the literal 0.0f
    /// instead.
    /// </summary>
    const float HOTPLATE_MAX_LEVEL = 380.0f;
    const float DISTILLEDWATER_BOILING_POINT = 99.98f;

    // Initial value of the temperature setting
    float m_TemperatureNumber = 0.0f;

    static System.Collections.Generic.Dictionary<string, int> bop = new System.Collections.Generic.Dictionary<string, int>() {
        { "RabbitCubation", 3 }
    };

    /// <summary>
    /// Write-only injection of the substage object read by the "HotPlate" outline in both mouse
    /// handlers; if it is unset when that outline is hovered or exited, the GetComponent calls
    /// dereference null.
    /// </summary>
    public GameObject HotPlateObj
    {
        set
        {
            m_SubStageHotPlateObj = value;
        }
    }

    /// <summary>
    /// Injects the substage object read only by the "ColorReagent" outline; unset, that branch
    /// dereferences null.
    /// </summary>
    public GameObject ColorReagentObj
    {
        set
        {
            m_SubStageColorReagentObj = value;
        }
    }

    /// <summary>
    /// Injects the substage object read only by the "SampleDissolution" outline; unset, that branch
    /// dereferences null.
    /// </summary>
    public GameObject SampleDissolution
    {
        set
        {
            m_SubStageAASSampleDissolutionObj = value;
        }
    }

    /// <summary>
    /// Backing field for SampleDissolution.
    /// </summary>
    GameObject m_SubStageAASSampleDissolutionObj;


    /// <summary>
    /// Unity calls this on every frame the cursor stays over the collider, so any frame with a
    /// nonzero wheel value changes the setting by exactly one, whatever the wheel's magnitude.
    /// </summary>
    void OnMouseOver()
    {
        // Returning before the lock means that hovering through a UI element neither locks the
        // camera nor changes the setting.
        if (GCameraDirector.IsOverUIObject())
        {
            return;
        }

        // Reapplied on every hovered frame; OnMouseExit releases it.
        GCameraDirector.G.Lock();

        // Outline names are compared exactly and case-sensitively; unmatched names fall to default
        // and change nothing.
        switch (GStoryteller.G.m_StoryOutlineName)
        {
            case "HotPlate":
                {
                    // The two sign tests are independent: a zero axis value runs neither branch,
                    // and at most one can be true in a frame.
                    if (Input.GetAxis("Mouse ScrollWheel") < 0)
                    {
                        // float.Parse uses the current culture and throws FormatException if the
                        // text is not a number, so the Text must hold a number before the first
                        // scroll. Example: "0" parses to 0, minus 1 gives -1, which is clamped
                        // back to 0 and written as "0".
                        m_TemperatureNumber = float.Parse(m_SubStageHotPlateObj.GetComponent<SubStageHotPlate>().m_SettingTemperatureText.GetComponent<Text>().text);
                        m_TemperatureNumber -= 1;
                        if (m_TemperatureNumber < 0.0f)
                        {
                            m_TemperatureNumber = 0.0f;
                        }

                        // N0 rounds to a whole number, so a text of "12.6" scrolled up becomes
                        // 13.6 and is written back as "14".
                        m_SubStageHotPlateObj.GetComponent<SubStageHotPlate>().m_SettingTemperatureText.GetComponent<Text>().text = m_TemperatureNumber.ToString("N0");
                    }

                    if (Input.GetAxis("Mouse ScrollWheel") > 0)
                    {
                        m_TemperatureNumber = float.Parse(m_SubStageHotPlateObj.GetComponent<SubStageHotPlate>().m_SettingTemperatureText.GetComponent<Text>().text);
                        m_TemperatureNumber += 1;
                        // Example: "380" parses to 380, plus 1 gives 381, which is clamped to 380,
                        // so the text stays "380".
                        if (m_TemperatureNumber > HOTPLATE_MAX_LEVEL)
                        {
                            m_TemperatureNumber = HOTPLATE_MAX_LEVEL;
                        }

                        m_SubStageHotPlateObj.GetComponent<SubStageHotPlate>().m_SettingTemperatureText.GetComponent<Text>().text = m_TemperatureNumber.ToString("N0");
                    }

                    // There is no heat-up call here; for this outline the setting reaches the
                    // hotplate only in OnMouseExit.
                    break;
                }
            // These outlines still lock the camera while hovered but ignore the wheel.
            case "Weight":
                {
                    break;
                }
            case "ReferenceMaterial1000mg":
                {
                    break;
                }
            case "ReferenceMaterial100mg":
                {
                    break;
                }
            case "ColorReagent":
                {
                    if (Input.GetAxis("Mouse ScrollWheel") < 0)
                    {
                        // Same step-and-clamp as the HotPlate case, applied to the color-reagent
                        // substage's setting text.
                        m_TemperatureNumber = float.Parse(m_SubStageColorReagentObj.GetComponent<SubstageColorReagent>().m_SettingTemperatureText.GetComponent<Text>().text);
                        m_TemperatureNumber -= 1;
                        if (m_TemperatureNumber < 0.0f)
                        {
                            m_TemperatureNumber = 0.0f;
                        }

                        m_SubStageColorReagentObj.GetComponent<SubstageColorReagent>().m_SettingTemperatureText.GetComponent<Text>().text = m_TemperatureNumber.ToString("N0");
                    }

                    if (Input.GetAxis("Mouse ScrollWheel") > 0)
                    {
                        m_TemperatureNumber = float.Parse(m_SubStageColorReagentObj.GetComponent<SubstageColorReagent>().m_SettingTemperatureText.GetComponent<Text>().text);
                        m_TemperatureNumber += 1;
                        if (m_TemperatureNumber > HOTPLATE_MAX_LEVEL)
                        {
                            m_TemperatureNumber = HOTPLATE_MAX_LEVEL;
                        }

                        m_SubStageColorReagentObj.GetComponent<SubstageColorReagent>().m_SettingTemperatureText.GetComponent<Text>().text = m_TemperatureNumber.ToString("N0");
                    }

                    // Runs on every hovered frame, with or without scrolling, so the substage's
                    // heat-up logic runs continuously while the cursor is over the plate, not only
                    // after a change.
                    m_SubStageColorReagentObj.GetComponent<SubstageColorReagent>().HeatupHotPlateTemperature();


                    break;
                }
            case "ReferenceMaterialDilution":
                {
                    break;
                }
            case "SampleDissolution":
                {
                    if (Input.GetAxis("Mouse ScrollWheel") < 0)
                    {
                        // This substage exposes its Text directly, so no GetComponent<Text> hop is
                        // needed.
                        m_TemperatureNumber = float.Parse(m_SubStageAASSampleDissolutionObj.GetComponent<SubStageAASSampleDissolution>().m_HotPlateSettingTemperatureText.text);
                        m_TemperatureNumber -= 1;
                        if (m_TemperatureNumber < 0.0f)
                        {
                            m_TemperatureNumber = 0.0f;
                        }

                        m_SubStageAASSampleDissolutionObj.GetComponent<SubStageAASSampleDissolution>().m_HotPlateSettingTemperatureText.text = m_TemperatureNumber.ToString("N0");
                    }

                    if (Input.GetAxis("Mouse ScrollWheel") > 0)
                    {
                        m_TemperatureNumber = float.Parse(m_SubStageAASSampleDissolutionObj.GetComponent<SubStageAASSampleDissolution>().m_HotPlateSettingTemperatureText.text);
                        m_TemperatureNumber += 1;
                        if (m_TemperatureNumber > HOTPLATE_MAX_LEVEL)
                        {
                            m_TemperatureNumber = HOTPLATE_MAX_LEVEL;
                        }

                        m_SubStageAASSampleDissolutionObj.GetComponent<SubStageAASSampleDissolution>().m_HotPlateSettingTemperatureText.text = m_TemperatureNumber.ToString("N0");
                    }
                    // As in ColorReagent, the heat-up call runs on every hovered frame.
                    m_SubStageAASSampleDissolutionObj.GetComponent<SubStageAASSampleDissolution>().HeatupHotPlateTemperature();
                    break;
                }
            case "PreparationOfReferenceMaterials":
                {
                    // The explicit cast throws InvalidCastException if the active stage is of
                    // another type, so this outline name must only be active alongside that stage.
                    StagePracticePreparationOfReferenceMaterials StageObj = (StagePracticePreparationOfReferenceMaterials)GStageDirector.G.ActiveStage;
                    SubstagePracticePreparationOfReferenceMaterials SubPractOfRefMat = StageObj.m_SubStageObj.GetComponent<SubstagePracticePreparationOfReferenceMaterials>();

                    // While the hotplate power flag is off, the wheel is ignored and no heat-up
                    // call is made.
                    if (SubPractOfRefMat.HotplatePowerState)
                    {
                        if (Input.GetAxis("Mouse ScrollWheel") < 0)
                        {
                            m_TemperatureNumber = float.Parse(SubPractOfRefMat.m_SettingTemperatureText.text);
                            m_TemperatureNumber -= 1;
                            if (m_TemperatureNumber < 0.0f)
                            {
                                m_TemperatureNumber = 0.0f;
                            }

                            SubPractOfRefMat.m_SettingTemperatureText.text = m_TemperatureNumber.ToString("N0");
                        }

                        if (Input.GetAxis("Mouse ScrollWheel") > 0)
                        {
                            m_TemperatureNumber = float.Parse(SubPractOfRefMat.m_SettingTemperatureText.text);
                            m_TemperatureNumber += 1;
                            if (m_TemperatureNumber > HOTPLATE_MAX_LEVEL)
                            {
                                m_TemperatureNumber = HOTPLATE_MAX_LEVEL;
                            }
                            SubPractOfRefMat.m_SettingTemperatureText.text = m_TemperatureNumber.ToString("N0");
                        }
                        SubPractOfRefMat.HeatupHotPlateTemperature();
                    }
                    break;
                }
            case "PreparationOfAnalysisSamples":
                {
                    // Same pattern as the reference-materials case: cast, fetch the substage, and
                    // act only while its hotplate power flag is on.
                    StagePracticePreparationOfAnalysisSample StageObj = (StagePracticePreparationOfAnalysisSample)GStageDirector.G.ActiveStage;
                    SubstagePracticePreparationOfAnalysisSample SubPractOfAnaSample = StageObj.m_SubStageObj.GetComponent<SubstagePracticePreparationOfAnalysisSample>();
                    if (SubPractOfAnaSample.HotplatePowerState)
                    {
                        if (Input.GetAxis("Mouse ScrollWheel") < 0)
                        {
                            m_TemperatureNumber = float.Parse(SubPractOfAnaSample.m_SettingTemperatureText.text);
                            m_TemperatureNumber -= 1;
                            if (m_TemperatureNumber < 0.0f)
                            {
                                m_TemperatureNumber = 0.0f;
                            }

                            SubPractOfAnaSample.m_SettingTemperatureText.text = m_TemperatureNumber.ToString("N0");
                        }

                        if (Input.GetAxis("Mouse ScrollWheel") > 0)
                        {
                            m_TemperatureNumber = float.Parse(SubPractOfAnaSample.m_SettingTemperatureText.text);
                            m_TemperatureNumber += 1;
                            if (m_TemperatureNumber > HOTPLATE_MAX_LEVEL)
                            {
                                m_TemperatureNumber = HOTPLATE_MAX_LEVEL;
                            }
                            SubPractOfAnaSample.m_SettingTemperatureText.text = m_TemperatureNumber.ToString("N0");
                        }
                        SubPractOfAnaSample.HeatupHotPlateTemperature();
                    }
                    break;
                }
            case "AASExamAnalysisSamples":
                {
                    // Unlike the two practice outlines, there is no power check, so the wheel
                    // always edits the setting here.
                    StageAASPracticeAnalysisSamples StageObj = (StageAASPracticeAnalysisSamples)GStageDirector.G.ActiveStage;
                    SubstageAASExamAnalysisSamples SubPractOfAnaSample = StageObj.m_SubStageAASExamAnalysisSamplesObj.GetComponent<SubstageAASExamAnalysisSamples>();

                    if (Input.GetAxis("Mouse ScrollWheel") < 0)
                    {
                        m_TemperatureNumber = float.Parse(SubPractOfAnaSample.m_HotPlateSettingTemperatureText.text);
                        m_TemperatureNumber -= 1;
                        if (m_TemperatureNumber < 0.0f)
                        {
                            m_TemperatureNumber = 0.0f;
                        }

                        SubPractOfAnaSample.m_HotPlateSettingTemperatureText.text = m_TemperatureNumber.ToString("N0");
                    }

                    if (Input.GetAxis("Mouse ScrollWheel") > 0)
                    {
                        m_TemperatureNumber = float.Parse(SubPractOfAnaSample.m_HotPlateSettingTemperatureText.text);
                        m_TemperatureNumber += 1;
                        if (m_TemperatureNumber > HOTPLATE_MAX_LEVEL)
                        {
                            m_TemperatureNumber = HOTPLATE_MAX_LEVEL;
                        }
                        SubPractOfAnaSample.m_HotPlateSettingTemperatureText.text = m_TemperatureNumber.ToString("N0");
                    }

                    if (SubPractOfAnaSample)
                    {
                        SubPractOfAnaSample.HeatupHotPlateTemperature();
                    }
                    break;
                }
            case "Guide05UseHotPlate":
                {
                    // Tutorial outline: it edits the setting but, like "HotPlate", leaves the
                    // heat-up call to OnMouseExit.
                    StageTutorial StageObj = (StageTutorial)GStageDirector.G.ActiveStage;
                    SubstageUseHotPlate HotPlateSubscript = StageObj.m_UseHotPlateScript.GetComponent<SubstageUseHotPlate>();

                    if (Input.GetAxis("Mouse ScrollWheel") < 0)
                    {
                        m_TemperatureNumber = float.Parse(HotPlateSubscript.m_HotPlateSettingTemperatureText.text);
                        m_TemperatureNumber -= 1;
                        if (m_TemperatureNumber < 0.0f)
                        {
                            m_TemperatureNumber = 0.0f;
                        }

                        HotPlateSubscript.m_HotPlateSettingTemperatureText.text = m_TemperatureNumber.ToString("N0");
                    }

                    if (Input.GetAxis("Mouse ScrollWheel") > 0)
                    {
                        m_TemperatureNumber = float.Parse(HotPlateSubscript.m_HotPlateSettingTemperatureText.text);
                        m_TemperatureNumber += 1;
                        if (m_TemperatureNumber > HOTPLATE_MAX_LEVEL)
                        {
                            m_TemperatureNumber = HOTPLATE_MAX_LEVEL;
                        }
                        HotPlateSubscript.m_HotPlateSettingTemperatureText.text = m_TemperatureNumber.ToString("N0");
                    }

                    break;
                }
            default:
                break;
        }


    }

    void OnMouseExit()
    {
        // Unlocked before the UI check, so a cursor leaving onto UI releases the lock taken in
        // OnMouseOver too.
        GCameraDirector.G.UnLock();
        if (GCameraDirector.IsOverUIObject())
        {
            return;
        }

        // Only the two outlines that skip the heat-up call while hovering apply it here; every
        // other outline does nothing on exit. If the cursor leaves onto a UI element, the return
        // above skips this call.
        switch (GStoryteller.G.m_StoryOutlineName)
        {
            case "HotPlate":
                {
                    m_SubStageHotPlateObj.GetComponent<SubStageHotPlate>().HeatupHotPlateTemperature();
                    break;
                }
            case "Guide05UseHotPlate":
                {
                    StageTutorial StageObj = (StageTutorial)GStageDirector.G.ActiveStage;
                    SubstageUseHotPlate HotPlateSubscript = StageObj.m_UseHotPlateScript.GetComponent<SubstageUseHotPlate>();
                    if (HotPlateSubscript)
                    {
                        HotPlateSubscript.HeatupHotPlateTemperature();
                    }

                    break;
                }
        }
    }
}
