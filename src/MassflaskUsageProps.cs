/*
 * Routes story commands for the usage substage to SubstageMassflaskUsage. Start caches the script
 * found on the same GameObject. Each PropsPlayActor call first hands over the done callback, then
 * maps the CustomCommand string to one step of the flask procedure.
 */
using StoryMaker;

using UnityEngine;

using UnityEngine.Events;





using UnityEngine.UI;



public class MassflaskUsageProps : StageProps {



	private SubstageMassflaskUsage m_MassflaskUsageScript;



	public MassflaskUsageProps() {

	}



	private void Start() {

		// PropsPlayActor depends on this reference, so it must run on an object that also carries
		// SubstageMassflaskUsage.
		m_MassflaskUsageScript = gameObject.GetComponent<SubstageMassflaskUsage>();

	}



	public override void Resotre() {

	}



	public override void PropsPlayActor(StoryMaker.StoryPlayActor playActor, UnityAction done) {

		Debug.Log("Beaker & Massflask Usage Substage Custom Props PlayActor");

		// The substage script keeps this callback for whichever step the switch starts next.
		m_MassflaskUsageScript.SetCallback(done);

		// Matching is exact and case-sensitive. Any other string falls to default and starts no
		// step.
		switch(playActor.CustomCommand) {
		case "Layout ExperimentTools":
			m_MassflaskUsageScript.LayoutExperimentTools ();
			break;
		case "Focus FlaskLine":
			m_MassflaskUsageScript.ZoomInFlaskLine ();
			break;
		case "Describe CalibrationMark":
			m_MassflaskUsageScript.DescribeCalibrationMark ();
			break;
		case "Move DistilledWater":
			m_MassflaskUsageScript.MoveFlaskToDistilledWater ();
			break;
		case "Open DistilledWater":
			m_MassflaskUsageScript.OpenDistilledWater ();
			break;
		case "Move SpoidToBeaker":
			m_MassflaskUsageScript.MoveSpoidToBeaker ();
			break;
		case "Raise WaterToSpoid":
			m_MassflaskUsageScript.RaiseWaterToSpoid ();
			break;
		case "Lower WaterToFlask":
			m_MassflaskUsageScript.LowerWaterToSpoid ();
			break;
		case "Quit BeakerFlaskUsage":
			m_MassflaskUsageScript.QuitBeakerFlaskUsage ();
			break;
		default:
			break;
		}
	}



}
