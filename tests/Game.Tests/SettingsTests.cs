/*
 * Checks the settings and pause panels, the language list, the info panel and the settings
 * sliders. The constructor marks the title cartoon as played and waits out the start-up notice on
 * the menu before each test. An open panel must pause time scale and sound, and closing it with
 * the back key or its own button must restore both. With no panel open, the back key saves and
 * opens the settings.
 */
using System.Linq;
using OBTAVEL;
using StandIn;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    public SettingsTests()
    {
        Host.Boot();
        PlayerPrefs.SetInt("YinSi", 1);
        Program.RegisterAll();
        C_Game_Controller.Instance.myltPlay = true;
        Host.LoadScene("MainMenu");
        // The start-up notice covers the menu for its first 2.5 seconds.
        Host.RunSeconds(2.6f);
    }

    [Fact]
    public void SettingsPanelPausesTimeAndSoundUntilTheBackKeyClosesIt()
    {
        Host.Tap("Settings");
        // 0.3 s lets the panel finish opening before time scale is read as 0.
        Host.RunSeconds(0.3f);
        Assert.True(GameObject.Find("Canvas/SettingsPanel").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(AudioController.IsSoundPlaying("Menu_loop"));

        Host.Key(KeyCode.Escape);
        Host.RunSeconds(0.3f);
        Assert.Null(GameObject.Find("Canvas/SettingsPanel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(AudioController.IsSoundPlaying("Menu_loop"));
    }

    [Fact]
    public void TheSettingsButtonClosesTheOpenPanelAndTimeRunsAgain()
    {
        Host.Tap("Settings");
        Host.RunSeconds(0.3f);
        Host.Tap("Settings");
        Host.RunSeconds(0.3f);
        Assert.Null(GameObject.Find("Canvas/SettingsPanel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(AudioController.IsSoundPlaying("Menu_loop"));
    }

    [Fact]
    public void BackKeyWithNoPanelOpenSavesAndOpensTheSettings()
    {
        // The boss set before the key press must reach PlayerPrefs, which shows that the back key
        // saved.
        C_Game_Controller.Instance.currentBoss = Bosses.IceMonster;
        Host.Key(KeyCode.Escape);
        Host.RunSeconds(0.3f);
        Assert.True(GameObject.Find("Canvas/SettingsPanel").activeSelf);
        Assert.Equal((int)Bosses.IceMonster, PlayerPrefs.GetInt("currentBoss"));
    }

    /// <summary>
    /// In a city run the pause button pauses time and sound and the back key resumes them.
    /// </summary>
    [Fact]
    public void PauseButtonPausesTimeAndSoundUntilTheBackKey()
    {
        Host.LoadScene("PlayGround_Water");
        // One second lets the city scene start before the pause tap. The 0.6 s after the tap lets
        // the pause menu open.
        Host.RunSeconds(1);
        Host.Tap("PauseButton");
        Host.RunSeconds(0.6f);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(AudioController.IsSoundPlaying("wt_rain_loop"));

        Host.Key(KeyCode.Escape);
        Host.RunSeconds(0.6f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(AudioController.IsSoundPlaying("wt_rain_loop"));
    }

    [Fact]
    public void ALanguageIsChosenInTheListOnlyOnceItIsOpened()
    {
        // A tap on a language while the list is closed must leave English selected. Once the list
        // has opened, a tap on Russian selects it.
        Host.Tap("Chinese");
        Assert.Equal(Languages.Language.English, Languages.GetLanguage());
        Host.Tap("LanguageButton");
        Host.RunSeconds(0.6f);
        Host.Tap("Russian");
        Assert.Equal(Languages.Language.Russian, Languages.GetLanguage());
    }

    [Fact]
    public void TheInfoPanelClosesOnATapOnItsFadeOnly()
    {
        Host.Tap("Info");
        // A tap on the panel itself must leave the panel open.
        Host.Tap("InfoPanel");
        Assert.NotNull(GameObject.Find("Canvas/InfoPanel"));
        // The fade lies over the rest of the menu, the sound gear too.
        Host.Tap("SoundGear");
        Assert.Null(GameObject.Find("Canvas/InfoPanel"));
    }

    [Fact]
    public void SlidersToggleOnEachPressAndTheBackKeyOnlyClosesAnOpenOne()
    {
        SettingsSlider sound = Object.FindObjectOfType<SettingsSlider>();
        // OnEsc returns false while the slider is closed and true when it closes an open one. The
        // rotator turns to 180 degrees on opening and back to 0, checked to one decimal place.
        Assert.False(sound.OnEsc());
        Host.Tap("SoundGear");
        Host.RunSeconds(0.6f);
        Assert.Equal(180f, sound.Rotator.localRotation.eulerAngles.z, 1);
        Assert.True(sound.OnEsc());
        Host.RunSeconds(0.6f);
        Assert.Equal(0f, sound.Rotator.localRotation.eulerAngles.z, 1);
    }
}
