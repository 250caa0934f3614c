using UnityEngine;

public class ModeToggles : MonoBehaviour {

	public GameObject m_LookAt;
	public GameObject m_FreeMove;

	public UnityEngine.UI.Text m_Location;
	/// <summary>
	/// Exactly one of the two indicators is shown, matching the camera's current mode.
	/// </summary>
	public void OnEnable(){
		m_FreeMove.SetActive(SingleSceneObject<GCameraDirector>.G.MoveMode != MoveControlMode.LOOK_AT); 
		m_LookAt.SetActive(SingleSceneObject<GCameraDirector>.G.MoveMode == MoveControlMode.LOOK_AT); 
	}
	/// <summary>
	/// Only LOOK_AT changes the camera mode here; any other mode just sets the indicators to
	/// LOOK_AT.
	/// </summary>
	public void OnToggle(){
		if (SingleSceneObject<GCameraDirector>.G.MoveMode == MoveControlMode.LOOK_AT) {
			SingleSceneObject<GCameraDirector>.G.MoveMode = MoveControlMode.FREE_MOVE;
			m_FreeMove.SetActive (true);
			m_LookAt.SetActive (false);
		} else {
			m_FreeMove.SetActive (false);
			m_LookAt.SetActive (true);
		}
	}
}
