/*
 * Routes custom commands from the story player to the SubStagePipette on the same object. Every
 * command first hands over the player's done callback. Most then resolve their target by passing
 * the command string itself to GetSelectedObj and start one pipette step: the tip-box move, tip
 * mount, volume unlock and setting, beaker move, first and second stop, and their release
 * positions. The waste-basket move and tip ejection take no target, and unknown commands only
 * store the callback.
 */
using UnityEngine;
using UnityEngine.Events;
using StoryMaker;
using StoryMaker.Data;

public class PipetteProps : StageProps
{
  SubStagePipette m_PipetteScript;

  bool m_InteractionMode = true;

  // Start is called before the first frame update
  void Start()
  {
    m_PipetteScript = gameObject.GetComponent<SubStagePipette>();
  }

  public override void Resotre()
  {
  }

  public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
  {
    Debug.Log("Prologue Custom Props PlayActor");

    // Stored before the switch, so the component already holds this command's callback when the
    // step starts.
    m_PipetteScript.SetCallback(done);
    
    switch (playActor.CustomCommand)
    {
      case "Select Pipette20":
        m_PipetteScript.StartMoveToTipsBox(m_PipetteScript.GetSelectedObj(playActor.CustomCommand));
        break;
      case "Mount Pipette20":
        m_PipetteScript.StartMountPipetteTips(m_PipetteScript.GetSelectedObj(playActor.CustomCommand));
        break;
      case "Volume UnLock Pipette20":
        m_PipetteScript.StartSetVolumeLockUnlockSelectedPipette(m_PipetteScript.GetSelectedObj(playActor.CustomCommand));
        break;
      case "Volume Setting Pipette20":
        m_PipetteScript.StartSettingVolumeSelectedPipette(m_PipetteScript.GetSelectedObj(playActor.CustomCommand));
        break;
      // Both beaker commands start the same move; GetSelectedObj still receives the exact string,
      // so any difference between them rests with it.
      case "Pipette1_Move To Beaker1000ml_3":
      case "Pipette1_Move To Beaker1000ml_4":
        m_PipetteScript.StartMoveToBeaker(m_PipetteScript.GetSelectedObj(playActor.CustomCommand));
        break;
      case "First Stop Pipette20":
        m_PipetteScript.StartSetFirstStopSelectedPipette(m_PipetteScript.GetSelectedObj(playActor.CustomCommand));
        break;
      case "Second Stop Pipette20":
        m_PipetteScript.StartSetSecondStopSelectedPipette(m_PipetteScript.GetSelectedObj(playActor.CustomCommand));
        break;
      case "First ReleasePosition Pipette20":
        m_PipetteScript.StartSetFirstReleasePositionSetPipette(m_PipetteScript.GetSelectedObj(playActor.CustomCommand));
        break;
      case "Second ReleasePosition Pipette20":
        m_PipetteScript.StartSetSecondReleasePositionSetPipette(m_PipetteScript.GetSelectedObj(playActor.CustomCommand));
        break;
      case "Move Pipet To WasteBasket":
        m_PipetteScript.MovePipetToWasteBasket();
        break;
      case "Eject Pipet Tip":
        m_PipetteScript.EjectPipetTip();
        break;

    }
  }
}
