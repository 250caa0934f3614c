/*
 * Drives the prologue panel of the FTIR spectroscopy experiment. PrepareSubstage shows the FTIR
 * instrument and monitor, hides the UV-VIS objects, disables clicks on the lab equipment and wires
 * both buttons to closing the panel. FinalizeSubstage restores the equipment colliders, unlocks
 * the camera and hides the panel. Closing the panel calls the done callback supplied through
 * SetCallback.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;


public class SubstageFTIRSpectroscopyExperimentPrologue : MonoBehaviour {
	public GameObject m_CameraDirector;
	public GameObject m_GlasswareGroup01;
	public GameObject m_GlasswareGroup02;
	public GameObject m_GlasswareGroup03;
	public GameObject m_SampleGroup;
	public GameObject m_DishPipetteGroup;
	public GameObject m_MainCameraObj;
	public GameObject m_UVVIS;
	public GameObject m_UVVISMonitor;
	public GameObject m_FTIR;
	public GameObject m_FTIRMonitor;
	public GameObject m_UVVIS_Monitor_Canvas;
	public GameObject m_UVVISGroup;
	public GameObject m_PrologueObj;
	public GameObject m_SpectroscopyExperimentPrologue;
	public Text       m_Title;
	public Button     m_CloseButton;
	public Button 	  m_CancelButton;
	public Scrollbar  m_Scrollbar;
	
	public float m_DefaultTransitionTime = 1.0f;

	UnityAction m_DoneAction = null;

	public void PrepareSubstage()
	{
		//특정 실험 기구 셋팅
		if(m_FTIR.activeSelf == false)
		{
			m_FTIR.SetActive(true);
		}
		if(m_FTIRMonitor.activeSelf == false)
		{
			m_FTIRMonitor.SetActive(true);
		}
		if(m_UVVIS.activeSelf == true)
		{
			m_UVVIS.SetActive(false);
		}
		if(m_UVVISMonitor.activeSelf == true)
		{
			m_UVVISMonitor.SetActive(false);
		}
		if(m_UVVISGroup.activeSelf == true)
		{
			m_UVVISGroup.SetActive(false);
		}
		if(m_UVVIS_Monitor_Canvas.activeSelf == true)
		{
			m_UVVIS_Monitor_Canvas.SetActive(false);
		}
		//실험 기구 상호작용 FALSE
		EnableExperimentalInstrument(false);

		//초기화
		m_Title.text = "기기분석 개요";
		// Listeners are added on every prepare and removed only in FinalizeSubstage, so the two
		// calls must alternate to keep a single handler per button.
		m_CloseButton.onClick.AddListener(OnClickSpectroscopyExperimentPrologueCloseButton);
		m_CancelButton.onClick.AddListener(OnClickSpectroscopyExperimentPrologueCloseButton);
	}

	public void FinalizeSubstage()
	{
		//실험 기구 상호작용 TRUE
		EnableExperimentalInstrument(true);
	
		// This comes after EnableExperimentalInstrument, which locks the camera, so the camera
		// ends up unlocked.
		SingleSceneObject<GCameraDirector>.G.UnLock();

		//초기화
		m_CloseButton.onClick.RemoveAllListeners();
		m_CancelButton.onClick.RemoveAllListeners();
		// Resets the scrollbar to 1.0 for the next showing.
		m_Scrollbar.value = 1.0f;
		ShowPrologue(false);
	}

	public void ShowPrologue(bool enable)
	{
		m_PrologueObj.SetActive(enable);
		m_SpectroscopyExperimentPrologue.SetActive(enable);
	}

	public void OnClickSpectroscopyExperimentPrologueCloseButton()
	{
		ShowPrologue(false);
		// Hides the panel first, then hands control back to the story through the stored callback.
		CompleteAction();
	}
	
	public void SetCallback(UnityAction done)
	{
		m_DoneAction = done;
	}

	void EnableExperimentalInstrument(bool enable)
	{
		// Locks the camera on both enable and disable.
		SingleSceneObject<GCameraDirector>.G.Lock();
		
		var instruments = new List<GameObject>()
		{
			m_GlasswareGroup01,
			m_GlasswareGroup02,
			m_GlasswareGroup03,
			m_SampleGroup,
			m_DishPipetteGroup
		};
		
		foreach(var instrument in instruments)
			EnableObjectMeshCollider(instrument, enable);
	}
	
	void EnableObjectMeshCollider(GameObject parentObj, bool enable)
	{
		// Only direct children are visited; deeper descendants and the parent's own collider are
		// untouched, and children without a MeshCollider are skipped.
		for(int childIndex = 0; childIndex < parentObj.transform.childCount; childIndex++)
		{
			GameObject child = parentObj.transform.GetChild(childIndex).gameObject;

			MeshCollider collider = child.GetComponent<MeshCollider>();
			if(collider != null)
			{
				collider.enabled = enable;
			}
		}
	}

	void CompleteAction()
	{
		if(m_DoneAction != null)
			m_DoneAction();
	}
}
