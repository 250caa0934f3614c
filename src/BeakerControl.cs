using UnityEngine;
using StoryMaker;
using StoryMaker.Data;
using UnityEngine.Events;

public class BeakerControl : MonoBehaviour
{
  SubStagePipette m_SubStagePipetteScript;

  // Start is called before the first frame update
  void Start()
  {
    m_SubStagePipetteScript = GameObject.Find("Substage Pipette").gameObject.GetComponent<SubStagePipette>();
  }

  /// <summary>
  /// Clicks that land on a UI element over the beaker are ignored.
  /// </summary>
  void OnMouseDown()
  {
    if (GCameraDirector.IsOverUIObject())
      return;

    // 비커 마우스 클릭
    m_SubStagePipetteScript.MoveToBeaker(this.gameObject);
  }
}
