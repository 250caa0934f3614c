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
	/// LOOK_AT switches the camera to FREE_MOVE; any other mode switches the camera and the
	/// indicators to LOOK_AT.
	/// </summary>
	public void OnToggle(){
		if (SingleSceneObject<GCameraDirector>.G.MoveMode == MoveControlMode.LOOK_AT) {
			SingleSceneObject<GCameraDirector>.G.MoveMode = MoveControlMode.FREE_MOVE;
			m_FreeMove.SetActive (true);
			m_LookAt.SetActive (false);
		} else {
			SingleSceneObject<GCameraDirector>.G.MoveMode = MoveControlMode.LOOK_AT;
			m_FreeMove.SetActive (false);
			m_LookAt.SetActive (true);
		}
	}
}
