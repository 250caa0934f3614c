/*
 * Connects story commands to the dilution substage found on the same GameObject. Each
 * CustomCommand string selects one parameterless method. The flasks and tools are first brought to
 * the table and opened, then a fill sequence repeats for each flask: color reagent measured in a
 * Messzylinder, poured into the flask, distilled water brought over and filled up. Flask4 also
 * receives the 100 ppm standard through its own Messzylinder. The done callback goes to the
 * substage before each dispatch, so the substage signals when the step ends.
 */
using StoryMaker;
using UnityEngine;
using UnityEngine.Events;

public class ReferenceMaterialsDilutionProps : StageProps
{
    private bool m_InteractionMode = true;
    /// <summary>
    /// Cached in Start; PropsPlayActor needs it set before any command arrives.
    /// </summary>
    private SubstageReferenceMaterialsDilution m_SubstageReferenceMaterialsDilutionScript;
    // Use this for initialization
    void Start()
    {
        m_SubstageReferenceMaterialsDilutionScript = this.gameObject.GetComponent<SubstageReferenceMaterialsDilution>();
    }

    /// <summary>
    /// Empty; nothing is restored by this props.
    /// </summary>
    public override void Resotre()
    {
    }
    /// <summary>
    /// Command strings must match exactly, including spaces and underscores, e.g. "Move
    /// Messzylinder_100ppmStandard To Table"; any other text falls to default and only the callback
    /// is stored.
    /// </summary>
    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {

        Debug.Log("Prologue Custom Props PlayActor");
        // Stored before the switch so whichever method runs can report completion; this overwrites
        // any callback left from a previous command.
        m_SubstageReferenceMaterialsDilutionScript.SetCallback(done);
        switch (playActor.CustomCommand)
        {

            // The four flasks each get their own table and cap methods rather than an index
            // parameter, so adding a flask means a new case and a new substage method.
            case "Move Flask1 To Table":
                m_SubstageReferenceMaterialsDilutionScript.MoveFlask1ToTable();
                break;
            case "Move Flask2 To Table":
                m_SubstageReferenceMaterialsDilutionScript.MoveFlask2ToTable();
                break;
            case "Move Flask3 To Table":
                m_SubstageReferenceMaterialsDilutionScript.MoveFlask3ToTable();
                break;
            case "Move Flask4 To Table":
                m_SubstageReferenceMaterialsDilutionScript.MoveFlask4ToTable();
                break;
            case "Open Flask1 Cap":
                m_SubstageReferenceMaterialsDilutionScript.OpenFlask1Cap();
                break;
            case "Open Flask2 Cap":
                m_SubstageReferenceMaterialsDilutionScript.OpenFlask2Cap();
                break;
            case "Open Flask3 Cap":
                m_SubstageReferenceMaterialsDilutionScript.OpenFlask3Cap();
                break;
            case "Open Flask4 Cap":
                m_SubstageReferenceMaterialsDilutionScript.OpenFlask4Cap();
                break;
            case "Move Messzylinder_100ppmStandard To Table":
                m_SubstageReferenceMaterialsDilutionScript.Move100ppmStandardMesszylinderToTable();
                break;
            case "Move Messzylinder_colorReagent To Table":
                m_SubstageReferenceMaterialsDilutionScript.MovecolorReagentMesszylinderToTable();
                break;
            case "Move DistilledWater To Table":
                m_SubstageReferenceMaterialsDilutionScript.MoveDistilledWaterToTable();
                break;
            case "Open Flask ReferenceMaterials Cap":
                m_SubstageReferenceMaterialsDilutionScript.OpenFlaskReferenceMaterialsCap();
                break;
            case "Open Flask ColorReagent Cap":
                m_SubstageReferenceMaterialsDilutionScript.OpenFlaskColorReagentCap();
                break;
            // This switch enforces no order between mounting a tip and moving the pipette to
            // StandardFlask100ml2nd; the story decides the sequence.
            case "Move Pipette To Pipette Tip Mount":
                m_SubstageReferenceMaterialsDilutionScript.MovePipetteToPipetteTips();
                break;
            case "Move Pipette To StandardFlask100ml2nd":
                m_SubstageReferenceMaterialsDilutionScript.MovePipetteToStandardFlask100ml2nd();
                break;
            // The 100 ppm standard path has two steps: the standard flask into its Messzylinder,
            // then that Messzylinder into Flask4.
            case "Move 15ml Flask_100ppmStandard To Messzylinder_100ppmStandard":
                m_SubstageReferenceMaterialsDilutionScript.Move15mlStandardFlaskToMesszylinder();
                break;
            case "Move Messzylinder_100ppmStandard To Flask4":
                m_SubstageReferenceMaterialsDilutionScript.Move15mlMesszylinderToFlask4();
                break;
            // The labels Blank, 5ppm, 10ppm and 15ppm pair in order with Flask1 through Flask4 in
            // the cases that follow; each flask runs the same four steps: measure 20 ml of color
            // reagent, pour it in, bring distilled water, fill.
            case "Move ColorReagent 20ml To Messzylinder_ColorReagent Blank":
                m_SubstageReferenceMaterialsDilutionScript.MoveColorReagent20mlToMesszylinderBlank();
                break;
            case "Move Messzylinder_ColorReagent 20ml To Flask1":
                m_SubstageReferenceMaterialsDilutionScript.Move20mlMesszylinderToFlask1();
                break;
            // Bringing the water and filling are separate commands, so the story must issue both
            // for each flask.
            case "Move DistilledWater To Flask1":
                m_SubstageReferenceMaterialsDilutionScript.MoveDistilledWaterToFlask1();
                break;
            case "Fill DistilledWater To Flask1":
                m_SubstageReferenceMaterialsDilutionScript.FillDistilledWaterToFlask1();
                break;
            case "Move ColorReagent 20ml To Messzylinder_ColorReagent 5ppm":
                m_SubstageReferenceMaterialsDilutionScript.MoveColorReagent20mlToMesszylinder5ppm();
                break;
            case "Move Messzylinder_ColorReagent 20ml To Flask2":
                m_SubstageReferenceMaterialsDilutionScript.Move20mlMesszylinderToFlask2();
                break;
            case "Move DistilledWater To Flask2":
                m_SubstageReferenceMaterialsDilutionScript.MoveDistilledWaterToFlask2();
                break;
            case "Fill DistilledWater To Flask2":
                m_SubstageReferenceMaterialsDilutionScript.FillDistilledWaterToFlask2();
                break;
            case "Move ColorReagent 20ml To Messzylinder_ColorReagent 10ppm":
                m_SubstageReferenceMaterialsDilutionScript.MoveColorReagent20mlToMesszylinder10ppm();
                break;
            case "Move Messzylinder_ColorReagent 20ml To Flask3":
                m_SubstageReferenceMaterialsDilutionScript.Move20mlMesszylinderToFlask3();
                break;
            case "Move DistilledWater To Flask3":
                m_SubstageReferenceMaterialsDilutionScript.MoveDistilledWaterToFlask3();
                break;
            case "Fill DistilledWater To Flask3":
                m_SubstageReferenceMaterialsDilutionScript.FillDistilledWaterToFlask3();
                break;
            case "Move ColorReagent 20ml To Messzylinder_ColorReagent 15ppm":
                m_SubstageReferenceMaterialsDilutionScript.MoveColorReagent20mlToMesszylinder15ppm();
                break;
            case "Move Messzylinder_ColorReagent 20ml To Flask4":
                m_SubstageReferenceMaterialsDilutionScript.Move20mlMesszylinderToFlask4();
                break;
            case "Move DistilledWater To Flask4":
                m_SubstageReferenceMaterialsDilutionScript.MoveDistilledWaterToFlask4();
                break;
            case "Fill DistilledWater To Flask4":
                m_SubstageReferenceMaterialsDilutionScript.FillDistilledWaterToFlask4();
                break;
            // Unlisted commands leave the scene unchanged.
            default:
                break;
        }
    }

}
