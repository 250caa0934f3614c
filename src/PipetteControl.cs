/*
 * On a mouse press that is not over UI, asks the SubStagePipette found on "Substage Pipette" at
 * start to move this object to the tips box.
 */
using UnityEngine;

public class PipetteControl : MonoBehaviour
{
  SubStagePipette m_SubStagePipetteScript;

  // Start is called before the first frame update
  void Start()
  {
    m_SubStagePipetteScript = GameObject.Find("Substage Pipette").gameObject.GetComponent<SubStagePipette>();
  }

  public void OnMouseDown()
  {
    if (GCameraDirector.IsOverUIObject())
      return;

    m_SubStagePipetteScript.MoveToTipsBox(this.gameObject);
  }
}
