using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The settings layer of the auxiliary bar (volumes and mutes, automatic graphics quality,
// resolution fitting, the quality level), kept in PlayerPrefs; and the clipboard.
public class SettingsTests : LabSession
{
    static SoundSettings Volume(string name) => Host.FindAny(name).GetComponent<SoundSettings>();

    [Fact]
    public void TheSettingsSetTheVolumesAndTheNextSceneReadsThemBack()
    {
        StartCourse("UV-VIS Exercise", "CourseSummary", 0, "ExcerciseScene");
        Click("Settings");
        var master = Volume("MasterVolume");
        Assert.Equal(100f, master.m_Slider.value);
        Assert.Equal("전체 음량", master.m_TitleText.text);

        master.m_Slider.value = 40f;
        Click("NarrationVolume/Mute");
        Click("AutoQuality/Toggle");
        Assert.Equal(0.4f, AudioListener.volume, 4);
        Assert.Equal("40", master.m_ValueText.text);
        Assert.True(GMessageBoxStory.G.m_AudioSource.mute);
        Assert.Equal(1, PlayerPrefs.GetInt("Quality.Auto"));

        OpenExercise(0);
        Assert.Equal(0.4f, AudioListener.volume, 4);
        Assert.True(GMessageBoxStory.G.m_AudioSource.mute);
        Click("Settings");
        Assert.Equal(40f, Volume("MasterVolume").m_Slider.value);
        Assert.True(Volume("NarrationVolume").m_MuteToggle.isOn);
        Assert.True(Host.FindAny("AutoQuality/Toggle").GetComponent<Toggle>().isOn);
    }

    // A volume (0 to 100) scales its sources at once; muting keeps the volume, locks its slider and
    // mutes the sources, the master mute pauses all sound.
    [Fact]
    public void AVolumeScalesItsSourcesAndAMuteKeepsIt()
    {
        OpenExercise(0);
        Click("Settings");
        var effect = Volume("EffectVolume");
        effect.m_Slider.value = 25f;
        Assert.Equal(0.25f, GMessageBoxTitle.G.m_EffectSource.volume, 4);
        Assert.Equal(1f, GMessageBoxTitle.G.m_AudioSource.volume, 4);

        Click("EffectVolume/Mute");
        Assert.False(effect.m_Slider.interactable);
        Assert.True(GMessageBoxStep.G.m_EffectSource.mute);
        Assert.Equal(0.25f, GMessageBoxStep.G.m_EffectSource.volume, 4);
        Click("EffectVolume/Mute");
        Assert.True(effect.m_Slider.interactable);
        Assert.False(GMessageBoxStep.G.m_EffectSource.mute);

        Assert.False(AudioListener.pause);
        Click("MasterVolume/Mute");
        Assert.True(AudioListener.pause);
    }

    // The quality list is the engine's levels in order, showing the present one each time it opens;
    // a pick sets that level.
    [Fact]
    public void TheQualityListPicksTheLevelOfTheSameIndex()
    {
        OpenExercise(0);
        Click("Settings");
        var quality = Host.FindAny("GraphicQuality").GetComponent<Dropdown>();
        Assert.Equal(QualitySettings.names, quality.options.ConvertAll(o => o.text).ToArray());
        Assert.Equal(QualitySettings.names.Length - 1, quality.value);

        quality.value = 1;
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        QualitySettings.DecreaseLevel();
        Click("Catalog");
        Click("Settings");
        Assert.Equal(0, quality.value);
    }

    // The laboratory check's overview copies the law's links to the clipboard.
    [Fact]
    public void TheOverviewCopiesTheLawLinksToTheClipboard()
    {
        OpenExercise(0);
        Click("Asterisk2Button");
        Assert.StartsWith("http://www.law.go.kr/", ClipboardHelper.ClipBoard);
        Assert.Contains("bylNo=0002", ClipboardHelper.ClipBoard);
        Click("Asterisk4Button");
        Assert.Contains("bylNo=0004", GUIUtility.systemCopyBuffer);
    }
}
