/*
 * Lets the user set a digital pipette's volume by holding L and turning the mouse wheel over its
 * dial. The volume range comes from the GameObject's name. Start finds the dial child, the lock
 * child and the volume text among the children, and a MouseOverChecker on the dial reports hover
 * through VolumeControlButtonMouseOverState. Pressing L while hovering the pipette or the dial
 * locks the camera and notifies the tutorial. While L is held over the dial, wheel ticks change
 * m_CurrentVolume, rotate the dial and rewrite the text. Releasing L unlocks the camera and
 * reports the final volume to the current outline's substage.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PracticePipetVolumeControl : MonoBehaviour
{
	GameObject m_VolumeControlButtonObj;
	GameObject m_LockButtonObj;
	Text m_VolumeText;
	/// <summary>
	/// Stays -1 until FindVolumeText parses the starting value. Until then wheel input is ignored,
	/// because m_VolumeText is still null.
	/// </summary>
	int m_CurrentVolume = -1;
	MouseOverChecker m_VolumeControlButtonMouseOverChecker;

	bool m_CameraLock = false;
	bool m_LockKeyPress = false;
	bool m_MouseOver = false;
	bool m_VolumeControlButtonMouseOver = false;

	int m_MinPipetteVolume;
	int m_MaxPipetteVolume;

	void OnEnable() 
	{
		string pipetteName = this.gameObject.name;
		// The name with "Pipette" removed must be an integer, or int.Parse throws. "Pipette200"
		// gives a maximum of 200 and, after the truncating cast, a minimum of 20.
		m_MaxPipetteVolume = int.Parse(pipetteName.Replace("Pipette", string.Empty));
		m_MinPipetteVolume = (int)(m_MaxPipetteVolume * 0.1);
		// OnEnable runs before Start, so on the first enable the dial is not found yet and Start
		// attaches the checker. This branch re-attaches one after OnDisable has destroyed it.
		if (m_VolumeControlButtonObj != null && m_VolumeControlButtonMouseOverChecker == null)
		{
			m_VolumeControlButtonMouseOverChecker = m_VolumeControlButtonObj.AddComponent<MouseOverChecker>();
			m_VolumeControlButtonMouseOverChecker.SetCallback(VolumeControlButtonMouseOverState);
		}
	}
	void Start()
	{
		FindVolumeControlObject();
		FindVolumeText();
	}
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.L))
		{
			if (m_MouseOver || m_VolumeControlButtonMouseOver)
			{
				m_LockKeyPress = true;
				if (!m_CameraLock)
				{
					m_CameraLock = true;
					GCameraDirector.G.Lock();
				}

				PushLKeyEvent();
			}
		}

		// Only an L release that follows a lock made above unlocks the camera and reports the
		// volume, so releasing L elsewhere sends nothing.
		if (m_CameraLock && Input.GetKeyUp(KeyCode.L))
		{
			m_CameraLock = false;
			m_LockKeyPress = false;
			GCameraDirector.G.UnLock();
			SendEvent();
		}

		if (m_LockKeyPress && m_VolumeControlButtonMouseOver)
		{
			UpdateVolumeText(Input.GetAxis("Mouse ScrollWheel"));		
		}
	}
	
	void OnMouseEnter()
  	{
		if (GCameraDirector.IsOverUIObject())
			return;

		m_MouseOver = true;
	}
	void OnMouseOver()
  	{
		if (GCameraDirector.IsOverUIObject())
			return;

		m_MouseOver = true;
	}
    void OnMouseExit()
    {
        m_MouseOver = false;
    }
	void OnDisable()
	{
		// The camera is unlocked only when a dial checker existed, so a pipette without a dial
		// child leaves any lock as it is.
		if (m_VolumeControlButtonMouseOverChecker)
		{
			Destroy(m_VolumeControlButtonMouseOverChecker);
			m_VolumeControlButtonMouseOverChecker = null;
			if(GCameraDirector.G != null)
			{
				GCameraDirector.G.UnLock();
			}
		}
	}
	
	
	void FindVolumeControlObject()
	{
		Transform[] AllChilds = this.gameObject.GetComponentsInChildren<Transform>();
		
		foreach (Transform Child in AllChilds)
		{
			if(Child.name.Contains("Digital_Pipet_Button"))
			{
				m_VolumeControlButtonObj = Child.gameObject;
				m_VolumeControlButtonMouseOverChecker = Child.GetOrAddComponent<MouseOverChecker>();
				m_VolumeControlButtonMouseOverChecker.SetCallback(VolumeControlButtonMouseOverState);
			}
			if (Child.name.Contains("Volume lock"))
			{
				m_LockButtonObj = Child.gameObject;
			}
			
		}
	}
	void FindVolumeText()
	{
		Text[] AllChilds = this.gameObject.GetComponentsInChildren<Text>();
		
		foreach (Text Child in AllChilds)
		{
			if(Child.name.Contains("Volume Text"))
			{
				m_VolumeText = Child;
				string[] strVolumeTemp = SplitString(Child.text);
				// Keeps the integer part before the first '.', so "100.00" gives 100; int.Parse
				// throws if that part is not a number.
				m_CurrentVolume = int.Parse(strVolumeTemp[0]);
				break;
			}
		}
	}
	string[] SplitString(string str)
	{
		string[] strSplit =  str.Split('.');
		return strSplit;
	}
	void UpdateVolumeText(float wheelValue)
	{
		// A zero wheel delta, the value on frames without scrolling, changes nothing.
		if (m_VolumeText == null || wheelValue == 0)
			return;
		
		int number = CalcMouseWheelValue(wheelValue);
		int step = Math.Abs(number - m_CurrentVolume);
		// Raising is allowed only while below the maximum, and the dial turns by as many degrees
		// as the volume changed, negative z for up. Example: 150 on a 200 pipette with a delta of
		// 0.4 gives 250, clamped to 200, so the step is 50 and the dial turns by -50 degrees.
		if (wheelValue > 0 && m_CurrentVolume >= m_MinPipetteVolume && m_CurrentVolume < m_MaxPipetteVolume)
		{
			m_CurrentVolume = number;
			Vector3 Angle = m_VolumeControlButtonObj.transform.localEulerAngles;
			Angle.z -= step;
			m_VolumeControlButtonObj.transform.localEulerAngles  = Angle;
		}
		
		if (wheelValue < 0 && m_CurrentVolume > m_MinPipetteVolume)
		{
			m_CurrentVolume = number;
			Vector3 Angle = m_VolumeControlButtonObj.transform.localEulerAngles;
			Angle.z += step;
			m_VolumeControlButtonObj.transform.localEulerAngles  = Angle;
		}

		// Pipettes under 1000 show two decimals and larger ones show one, e.g. 150.00 versus
		// 1000.0.
		if (m_MaxPipetteVolume < 1000)
		{
			m_VolumeText.text = string.Format("{0}.00", m_CurrentVolume);
		}
		else
		{
			m_VolumeText.text = string.Format("{0}.0", m_CurrentVolume);
		}
	}

	void SendEvent()
	{
		switch (GStoryteller.G.m_StoryOutlineName)
		{
			case "AASExamReferenceMaterials":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StageAASPracticeReferenceMaterials Stage = (StageAASPracticeReferenceMaterials)(StageArg);
				var Substage = Stage.m_SubStageAASExamReferenceMaterialsObj.GetComponent<SubstageAASExamReferenceMaterials>();
				if (Substage)
				{
					Substage.CompletedPipetVolumeEvent((int)m_CurrentVolume);
				}
			}
			break;

			case "PreparationOfReferenceMaterials":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StagePracticePreparationOfReferenceMaterials Stage = (StagePracticePreparationOfReferenceMaterials)(StageArg);
				var Substage = Stage.m_SubStageObj.GetComponent<SubstagePracticePreparationOfReferenceMaterials>();
				if (Substage)
				{
					Substage.CompletedPipetVolumeEvent((int)m_CurrentVolume);
				}
			}
			break;
			
			case "Guide02UsePipet" :
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StageTutorial Stage = (StageTutorial)(StageArg);
				
				var Substage = Stage.m_UsePipetScript.GetComponent<SubstageUsePipet>();
				if (Substage)
				{
					Substage.CompletedPipetVolumeEvent((int)m_CurrentVolume);
				}
			}
			break;
			
		}
	}

	void PushLKeyEvent()
	{
		switch (GStoryteller.G.m_StoryOutlineName)
		{
			case "Guide02UsePipet" :
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StageTutorial Stage = (StageTutorial)(StageArg);
				
				var Substage = Stage.m_UsePipetScript.GetComponent<SubstageUsePipet>();
				if (Substage)
				{
					Substage.PushLKeyEvent(this.gameObject);
				}
			}
			break;
		}
	}

	int CalcMouseWheelValue(float wheelValue)
	{
		int returnValue = 0;
		// Scales the wheel delta by ten and truncates. A delta of 0.1 moves the volume 1 unit, 0.2
		// or 0.3 move it 10, and 0.4 moves it 100, negated for downward scrolling. Any other
		// value, including 0.5 and above, leaves the volume unchanged before the clamp into the
		// minimum-to-maximum range.
		switch((int)(wheelValue * 10f))
		{
			case 1:
				returnValue = m_CurrentVolume + 1;
				break;
			case 2:
				returnValue = m_CurrentVolume + 10;
				break;
			case 3:
				returnValue = m_CurrentVolume + 10;
				break;
			case 4:
				returnValue = m_CurrentVolume + 100;
				break;
			case -1:
				returnValue = m_CurrentVolume - 1;
				break;
			case -2:
				returnValue = m_CurrentVolume - 10;
				break;
			case -3:
				returnValue = m_CurrentVolume - 10;
				break;
			case -4:
				returnValue = m_CurrentVolume - 100;
				break;
			default:
				returnValue = m_CurrentVolume;
				break;
		}

		if(returnValue >= m_MaxPipetteVolume)
		{
			returnValue = m_MaxPipetteVolume;
		}
		if(returnValue <= m_MinPipetteVolume)
		{
			returnValue = m_MinPipetteVolume;
		}
		return returnValue;
	}

	public void VolumeControlButtonMouseOverState(bool over)
	{
		m_VolumeControlButtonMouseOver = over;
	}

	/// <summary>
	/// Returns the integer volume widened to float, which is -1 before the text has been read.
	/// </summary>
	public float GetCurrentVolume()
	{
		return m_CurrentVolume;
	}
}
