/*
 * Routes custom story commands to the laboratory-arrangements substage component on the same
 * GameObject. PropsPlayActor first hands its completion callback to that substage and then
 * dispatches the command string to one of the substage's move methods, so the substage holds the
 * callback while the chosen move runs.
 */
using StoryMaker;
using UnityEngine;
using UnityEngine.Events;

public class LaboratoryArrangementsProps : StageProps
{
	// ------------------------------------------------------------------------
	// Unity Method
	// ------------------------------------------------------------------------
	private SubstageLaboratoryArrangements m_SubstageScript;
    private bool m_InteractionMode = true;

	void Start()
	{
        // The component is cached once here, and PropsPlayActor depends on it, so commands
        // arriving before Start has run would find it unset.
        m_SubstageScript = gameObject.GetComponent<SubstageLaboratoryArrangements>();
	}

	// ------------------------------------------------------------------------
	// Main Method
	// ------------------------------------------------------------------------
	public override void Resotre()
	{

	}
	public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
	{
		Debug.Log ("Prologue Custom Props PlayActor");
        // The callback is stored before the switch runs. If a command matches no case, nothing
        // starts and done is not invoked here.
        m_SubstageScript.SetCallback(done);

        // Command strings must match exactly, including spacing and letter case.
        switch (playActor.CustomCommand)
        {
            case "Move Potassium To OriginPosition":
                m_SubstageScript.MovePotassiumToOriginPosition();
                break;
            case "Move Dish To OriginPosition":
                m_SubstageScript.MoveDishToOriginPosition();
                break;
            case "Move Spoon To OriginPosition":
                m_SubstageScript.MoveSpoonToOriginPosition();
                break;
            case "Move Spoid To Wastebasket":
                m_SubstageScript.MoveSpoidToWastebasket();
                break;
            case "Move ErlenmeyerFlask To WasteBottle":
                m_SubstageScript.MoveErlenmeyerFlaskToWasteBottle();
                break;
        }
	}
}
