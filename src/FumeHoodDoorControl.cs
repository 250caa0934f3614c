/*
 * Lets the player drag a fume hood door: each drag frame not over UI hands this object to the fume
 * hood substage, which moves the door. Press and release only reset the click-timing state.
 */
using UnityEngine;

public class FumeHoodDoorControl : MonoBehaviour {

	SubStageFumeHood m_SubStageFumeHoodScript;
	float lastClickTime = 0.0f; // 단일 터치 간격을 측정할 시간
	float catchTime = 1.0f;     // 터치 간격 시간
	float fNumber;              // 터치 Count
	bool mouseDown = false;
	
	bool m_isMove = false;
	
	// Use this for initialization
	void Start () {
		// The substage script is looked up only in the EXERCISE and AAS_EXERCISE story types, so
		// dragging relies on a scene object named Substage FumeHood being present then.
		if(SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.EXERCISE || SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.AAS_EXERCISE)
		{
			GameObject FumeHoodSubstage =  GameObject.Find("Substage FumeHood") as GameObject;
			if(FumeHoodSubstage != null)
			{
				m_SubStageFumeHoodScript = FumeHoodSubstage.GetComponent<SubStageFumeHood>();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseOver() {

	}
	
	void OnMouseExit() {

	}
	
	void OnMouseDown() {

		if(GCameraDirector.IsOverUIObject())       return;

		lastClickTime = 0.0f;
		mouseDown = true;
		
		
		
	}
	
	void OnMouseUp() {

		if(GCameraDirector.IsOverUIObject())       return;

		if((Time.time - lastClickTime) > catchTime)
		{
		}
		
		mouseDown= false;
		lastClickTime = 0.0f;
		// 클릭한 시간을 초기화한다 

	}
	
	void OnMouseDrag() 
	{
		if(GCameraDirector.IsOverUIObject())       return;
		
		m_SubStageFumeHoodScript.OpenCloseFumeHoodDoor(gameObject);
	}

}
