/*
 * Switches between catalog tab panels and picks the first tab from the active scene's name each
 * time the object is enabled. FT-IR scenes open tab 1, AAS scenes open tab 2 and every other scene
 * opens tab 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[System.Serializable]
public class TabObject
{
	public string m_Name;
	public Image m_TargetImage;
	public GameObject m_Panel;
}

public class CatalogTabControl : MonoBehaviour {
	public TabObject[] m_TabObjects;

	public Sprite m_Normal;
	public Sprite m_Selected;


	void OnEnable()
	{
		// Without PelraRixManager the tabs keep their current state.
		if(!PelraRixManager.Exist)
			return;

		string sceneName = SceneManager.GetActiveScene().name;
		switch(sceneName)
		{
		case "FT-IR Menu Scene":
		case "FTIRCourseSummary":
		case "FTIRTheoryScene":
		case "FTIRExcerciseScene":
		case "FTIRPracticeScene":
			OnSelectTab(1);
			break;

		case "AAS Menu Scene":
		case "AASCourseSummary":
		case "AASTheoryScene":
		case "AASExcerciseScene":
		case "AASPracticeScene":
			OnSelectTab(2);
			break;

		default:
			OnSelectTab(0);
			break;
		}
	}

	public void OnSelectTab(int index)
	{
		int i = 0;
		
		// Only the tab at index shows its panel and the selected sprite; an index outside the
		// array deselects all tabs.
		foreach(TabObject t in m_TabObjects)
		{
			t.m_Panel.SetActive(i == index);
			t.m_TargetImage.sprite = i == index ? m_Selected : m_Normal;

			i++;
		}
	}

	static Dictionary<string, int> asf;
}
