/*
 * Binds a slider, value label and mute toggle to two PlayerPrefs entries built from m_PrefsKey:
 * key+".F" holds the volume (default 100) and key+".I" holds the mute flag. Each change is saved
 * at once and broadcast as "SETTING.CHANGED" when a GEvents object exists in the scene. Muting
 * disables the slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundSettings : MonoBehaviour 
{
    public Slider m_Slider;
    public Text m_ValueText;
    public Toggle m_MuteToggle;
    public Text m_TitleText;

    public string m_Title;
    public string m_PrefsKey;        // .F .I 으로 갈려진다
    
    private float m_PrefsFloat;
    private bool m_PrefsBool;

    void Start () 
    {
        // An empty key leaves the controls unset and makes the handlers do nothing.
        if (m_PrefsKey == string.Empty)
            return;

        m_TitleText.text = m_Title;
        m_PrefsFloat = PlayerPrefs.GetFloat(m_PrefsKey+".F", 100.0f);
        m_PrefsBool = PlayerPrefs.GetInt(m_PrefsKey + ".I", 0) == 0 ? false : true;

        m_Slider.value = m_PrefsFloat;
        m_MuteToggle.isOn = m_PrefsBool;

        m_ValueText.text = string.Empty + m_PrefsFloat;
        UpdateMute();

    }

    public void OnChangeSlider(float slider )
    {
        if (m_PrefsKey == string.Empty)
            return;

        m_PrefsFloat = slider;
        PlayerPrefs.SetFloat(m_PrefsKey + ".F", m_PrefsFloat);
        m_ValueText.text = string.Empty + m_PrefsFloat;

        // Exist is checked first so that G does not log a warning when no GEvents object exists.
        if(SingleSceneObject<GEvents>.Exist )
        {
            SingleSceneObject<GEvents>.G.SendEvent("SETTING.CHANGED", string.Empty );
        }
    }


   public void OnChangeToggle(bool toggle)
    {
        if (m_PrefsKey == string.Empty)
            return;

        m_PrefsBool = toggle;
        PlayerPrefs.SetInt(m_PrefsKey + ".I", m_PrefsBool ? 1 : 0);

        UpdateMute();

        if (SingleSceneObject<GEvents>.Exist)
        {
            SingleSceneObject<GEvents>.G.SendEvent("SETTING.CHANGED", string.Empty);
        }
    }

    void UpdateMute()
    {
        m_Slider.interactable = !m_PrefsBool;
    }

    /// <summary>
    /// Keeps the title label in sync while the field is edited in the inspector.
    /// </summary>
    private void OnValidate()
    {
        m_TitleText.text = m_Title;
    }
}
