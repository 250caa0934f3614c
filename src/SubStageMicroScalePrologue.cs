/*
 * Runs the balance-usage prologue screen. PrepareSubstage turns off the mesh colliders under five
 * instrument groups and wires the close and cancel buttons to one handler, which hides the screen
 * and invokes the callback set through SetCallback. FinalizeSubstage turns the colliders back on,
 * releases the camera lock, drops the button listeners, resets the scrollbar and hides the screen.
 * PrepareSubstage does not show the screen itself; ShowPrologue(true) does.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using StoryMaker;
using StoryMaker.Data;

//*************************************//
//
// 전자 저울 사용법 개요
//
public class SubStageMicroScalePrologue : MonoBehaviour
{
  public GameObject m_CameraDirector;
  public GameObject m_GlasswareGroup01;
  public GameObject m_GlasswareGroup02;
  public GameObject m_GlasswareGroup03;
  public GameObject m_SampleGroup;
  public GameObject m_DishPipetteGroup;

  public GameObject m_MainCameraObj;

  public GameObject m_PrologueObj;        // 프롤로그 화면

  public GameObject m_MicroScaleUsagePrologue;
  public Text m_Title;
  public Button m_CloseButton;
  public Button m_CancelButton;

  public Scrollbar m_Scrollbar;

  /// <summary>
  /// Null until SetCallback; CompleteAction skips the call while it is null.
  /// </summary>
  UnityAction m_DoneAction = null;

  public float m_DefaultTransitionTime = 1.0f;

  // Start is called before the first frame update
  void Start()
  {
    
  }

  // Update is called once per frame
  void Update()
  {
    
  }

  public void PrepareSubstage()
  {
    EnableExperimentalInstrument(false);

    m_Title.text = "저울 사용법 개요";
    // AddListener appends, so a second PrepareSubstage without FinalizeSubstage in between
    // registers the handler twice, and one click then runs the callback twice.
    m_CloseButton.onClick.AddListener(OnClickMicroScaleUsagePrologueCloseButton);
    m_CancelButton.onClick.AddListener(OnClickMicroScaleUsagePrologueCloseButton);
  }

  public void FinalizeSubstage()
  {
    EnableExperimentalInstrument(true);
    SingleSceneObject<GCameraDirector>.G.UnLock();
    m_CloseButton.onClick.RemoveAllListeners();
    m_CancelButton.onClick.RemoveAllListeners();
    // Puts the scrollbar back at 1, so the text starts from the same position the next time it is
    // shown.
    m_Scrollbar.value = 1.0f;

    ShowPrologue(false);
  }
  
  public void ShowPrologue(bool enable)
  {
    m_PrologueObj.SetActive(enable);
    m_MicroScaleUsagePrologue.SetActive(enable);
  }

  public void OnClickMicroScaleUsagePrologueCloseButton()
  {
    ShowPrologue(false);
    CompleteAction();
  }

  public void SetCallback(UnityAction done)
  {
    m_DoneAction = done;
  }

  private void EnableExperimentalInstrument(bool enable)
  {
    // Locks the camera whether enabling or disabling; FinalizeSubstage unlocks right after, so the
    // lock is held only from PrepareSubstage until then.
    SingleSceneObject<GCameraDirector>.G.Lock();

    List<GameObject> m_ObjectList = new List<GameObject>() { m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_SampleGroup, m_DishPipetteGroup };

    foreach (GameObject group in m_ObjectList)
    {
      EnableObjectMeshCollider(group, enable);
    }
  }

  /// <summary>
  /// Checks direct children only; deeper descendants and the group object itself keep their
  /// colliders as they are.
  /// </summary>
  private void EnableObjectMeshCollider(GameObject parentObj, bool enable)
  {
    for (int i = 0; i < parentObj.transform.childCount; i++)
    {
      GameObject obj = parentObj.transform.GetChild(i).gameObject;

      MeshCollider col = obj.GetComponent<MeshCollider>();
      if (col != null)
      {
        col.enabled = enable;
      }
    }
  }

  private void CompleteAction()
  {
    if (m_DoneAction != null)
      m_DoneAction();
  }
}
