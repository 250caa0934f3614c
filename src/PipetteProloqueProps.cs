/*
 * Routes story custom commands to the SubStagePipettePrologue on the same object. The player's
 * done callback is handed over first for every command, then "Show Prologue" opens the prologue
 * and any other command does nothing more.
 */
using UnityEngine;
using UnityEngine.Events;
using StoryMaker;

public class PipetteProloqueProps : StageProps
{
  SubStagePipettePrologue m_PrologueControlScript;

  // Start is called before the first frame update
  void Start()
  {
    m_PrologueControlScript = gameObject.GetComponent<SubStagePipettePrologue>();
  }

  public override void Resotre()
  {
  }

  public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
  {
    Debug.Log("Prologue Custom Props PlayActor");

    m_PrologueControlScript.SetCallback(done);

    switch (playActor.CustomCommand)
    {
      case "Show Prologue":
        m_PrologueControlScript.ShowPrologue(true);
        break;
    }
  }
}
