/*
 * Looks up the SubStagePipette on the scene object "Substage Pipette" at start. A mouse press then
 * branches on this object's name across five ejection button names, but no branch and no release
 * handler calls anything.
 */
using UnityEngine;
using StoryMaker;
using StoryMaker.Data;
using UnityEngine.Events;

public class PipetteCapEjectionlControl : MonoBehaviour
{
  SubStagePipette stageScript;

  void Start()
  {
    stageScript = GameObject.Find("Substage Pipette").gameObject.GetComponent<SubStagePipette>();
  }

  void OnMouseDown()
  {
    switch (gameObject.name)
    {
      case "Ejection Button1":
        break;
      case "Ejection Button2":
        break;
      case "Ejection Button3":
        break;
      case "Ejection Button4":
        break;
      case "Ejection Button5":
        break;
    }
  }

  void OnMouseUp()
  {
  }
}
