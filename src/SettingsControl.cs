/*
 * Settings widgets that keep their values in PlayerPrefs. A toggle saves an int and broadcasts
 * SETTING.CHANGED through GEvents, a dropdown sets the quality level, and two audio components
 * subscribe to that event and reread their keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BoolSettings : MonoBehaviour
{
	public Toggle m_Toggle;
	public Text m_TitleText;
	public Text m_GuideText;
	public string m_Title;
	public string m_Guide;
	public string m_PrefsKey;
	public int m_DefaultValue = 1;

	void Start()
	{
		// An empty key skips all setup, including the title and guide text.
		if (m_PrefsKey == string.Empty)
			return;
		// Any stored value other than 0 turns the toggle on. With no saved value, m_DefaultValue
		// of 1 applies, so the toggle starts on.
		m_Toggle.isOn = !(PlayerPrefs.GetInt(m_PrefsKey, m_DefaultValue) == 0);
		m_TitleText.text = m_Title;
		m_GuideText.text = m_Guide;
	}
	
	public void OnChangeToggle(bool v)
	{
		if (m_PrefsKey == string.Empty)
			return;
		
		PlayerPrefs.SetInt(m_PrefsKey,v ? 1 : 0);
		if (GEvents.Exist)
			GEvents.G.SendEvent("SETTING.CHANGED", string.Empty);
	}
	
		
	[ContextMenu("값 적용")]
	void ApplyText()
	{
		m_TitleText.text = m_Title;
		m_GuideText.text = m_Guide;
	}
	
	/// <summary>
	/// Runs in the editor when inspector values change, keeping the labels in step with m_Title and
	/// m_Guide.
	/// </summary>
	void OnValidate()
	{
		ApplyText();
	}
}

public class GraphicQualitySettings : MonoBehaviour
{
	public Dropdown m_Dropdown;

	void OnEnable()
	{
		string[] qualityNames = QualitySettings.names;
		List<string> Options = new List<string>();
		foreach (string name in qualityNames)
		{
			Options.Add(name);
		}
		m_Dropdown.ClearOptions();
		m_Dropdown.AddOptions(Options);
		// The options follow QualitySettings.names in order, so a dropdown index is a quality
		// level.
		m_Dropdown.value = QualitySettings.GetQualityLevel();
	}

	public void OnChangeDropdown(int v)
	{
		QualitySettings.SetQualityLevel(v);
	}

}

public class SoundMasterVolume : MonoBehaviour
{

	void Start()
	{
		if (GEvents.Exist)
			GEvents.G.Subscribe("SETTING.CHANGED", OnSettingChange, "PUBLIC", false);

		OnSettingChange();
	}
	
	void OnSettingChange()
	{
		// Volume is stored as a percentage: the default 100 gives 1, and 50 gives 0.5.
		AudioListener.volume = PlayerPrefs.GetFloat("Master.Volume.F", 100f) / 100;
		AudioListener.pause = !(PlayerPrefs.GetInt("Master.Volume.I", 0) == 0);
	}
}

public class SoundSettingApply : MonoBehaviour
{
	public string m_PrefsKey;
	public AudioSource m_RefAudio;
	[Range(0f, 1f)]
	public float m_RefMax = 1f;

	void Start()
	{
		if (m_PrefsKey == string.Empty)
			return;
		
		if (GEvents.Exist)
			GEvents.G.Subscribe("SETTING.CHANGED", OnSettingChange, "PUBLIC", false);

		OnSettingChange();
	}
	
	void OnSettingChange()
	{
		if (!m_RefAudio)
			return;
		
		// Example: a stored 50 with m_RefMax 0.8 gives a volume of 0.4; a nonzero ".I" value mutes
		// the source.
		m_RefAudio.volume = PlayerPrefs.GetFloat(m_PrefsKey + ".F", 100f) / 100f * m_RefMax;
		m_RefAudio.mute = !(PlayerPrefs.GetInt(m_PrefsKey + ".I", 0) == 0);
	}
	
}
