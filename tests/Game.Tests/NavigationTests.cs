/*
 * Checks the ways the game moves between scenes: the pause menu's Home and Restart, the back key,
 * the fight and city buttons, the hub preloaded at start-up and a simulated transition, plus the
 * screen sleep setting per scene. The constructor registers Intro as a scene that only creates a
 * GameObject named Hub, so tests detect arrival by finding it. It also marks the title cartoon as
 * played and waits out the start-up notice on the menu. Tests then look for Hub or search the
 * trace's scene lines.
 */
using System.Collections.Generic;
using System.Linq;
using OBTAVEL;
using OBTAVEL.SceneManagement;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NavigationTests
{
    public NavigationTests()
    {
        Host.Boot();
        PlayerPrefs.SetInt("YinSi", 1);
        Program.RegisterAll();
        Host.RegisterScene("Intro", () => new GameObject("Hub"));
        // Set so the menu skips its title cartoon and shows at once, as on the return visit in the
        // menu tests.
        C_Game_Controller.Instance.myltPlay = true;
        Host.LoadScene("MainMenu");
        // The start-up notice covers the menu for its first 2.5 seconds.
        Host.RunSeconds(2.6f);
    }

    /// <summary>
    /// A city run paused: the pause menu's Home saves, sets time and sound going again and leaves
    /// for the hub behind the transition screen.
    /// </summary>
    [Fact]
    public void HomeSavesAndSwitchesToIntroBehindTheTransitionScreen()
    {
        Pause("PlayGround_Water");
        // With lastIndexLogo at 1, the transition screen is expected to show a logo other than
        // Logo2.
        C_Game_Controller.Instance.lastIndexLogo = 1;
        C_Game_Controller.Instance.currentHero = Heroes.IronHippa;
        Host.Tap("Home");

        GameObject screen = GameObject.Find("SceneLoader/TransitionScreen(Clone)");
        Assert.NotEqual("Logo2", screen.GetComponent<FadeScreenController>().logo.sprite.name);
        Assert.Equal((int)Heroes.IronHippa, PlayerPrefs.GetInt("currentHero"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(AudioController.IsSoundPlaying("wt_rain_loop"));

        // One second later the hub is loaded and the screen hidden, with its percent text and
        // indicator fill left at full.
        Host.RunSeconds(1);
        Assert.NotNull(GameObject.Find("Hub"));
        Assert.False(screen.activeSelf);
        Assert.StartsWith("100", screen.transform.Find("Percent").GetComponent<Text>().text);
        Assert.Equal(1f, screen.transform.Find("Indicator").GetComponent<Image>().fillAmount);
    }

    /// <summary>
    /// Loads the scene and opens its pause menu.
    /// </summary>
    static void Pause(string scene)
    {
        Host.LoadScene(scene);
        Host.RunSeconds(1);
        Host.Tap("PauseButton");
        Host.RunSeconds(0.6f);
    }

    [Fact]
    public void RestartReloadsTheSceneAndClearsTheWonLevel()
    {
        Pause("Fight_Water");
        C_Game_Controller.Instance.levelIsDone = true;
        // Trace length before Restart, so only load lines written after the tap are searched for
        // the reloaded scene.
        int loads = Host.Trace.Count;

        Host.Tap("Restart");
        Host.RunSeconds(1);
        Assert.False(C_Game_Controller.Instance.levelIsDone);
        Assert.Contains(Host.Trace.Skip(loads), line => line.EndsWith("scene Fight_Water"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void BackKeySwitchesOnlyOnEscape()
    {
        Host.LoadScene("Game");
        SwitchBackToScene back = new GameObject("Back").AddComponent<SwitchBackToScene>();
        back.target_scene = Scenes.Intro;
        // A key other than Escape must not switch, so Hub is still absent after a second. The real
        // Escape press then reaches Intro.
        back.ProcessKey(KeyCode.None);
        Host.RunSeconds(1);
        Assert.Null(GameObject.Find("Hub"));

        Host.Key(KeyCode.Escape);
        Host.RunSeconds(1);
        Assert.NotNull(GameObject.Find("Hub"));
    }

    [Fact]
    public void SleeplessOffersKeepTheScreenAwakeOnlyInCartoons()
    {
        // Instant transitions plus three frames let each switch finish before sleepTimeout is
        // read: NeverSleep in RoadMylt, the system setting again in Intro.
        SceneLoader.SwitchToScene(Scenes.RoadMylt, TransitionMethod.Instant);
        Host.RunFrames(3);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        SceneLoader.SwitchToScene(Scenes.Intro, TransitionMethod.Instant);
        Host.RunFrames(3);
        Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
    }

    [Fact]
    public void FightAndCityButtonsLeadToTheLavaBossScenes()
    {
        List<string> loaded = new List<string>();
        // These two scenes only record their names, so the list gives the order of loads: the
        // fight scene first, then the city scene.
        Host.RegisterScene("Fight_Meteor", () => loaded.Add("Fight_Meteor"));
        Host.RegisterScene("PlayGround_Meteor", () => loaded.Add("PlayGround_Meteor"));
        C_Game_Controller.Instance.currentBoss = Bosses.LavaMonster;
        C_Game_Controller.Instance.isRoadLevel = true;

        new GameObject("Fight").AddComponent<GoFightButton>().Action();
        Host.RunSeconds(1);
        new GameObject("City").AddComponent<GoSityButton>().Action();
        Host.RunSeconds(1);
        Assert.Equal(new[] { "Fight_Meteor", "PlayGround_Meteor" }, loaded);
        Assert.False(C_Game_Controller.Instance.isRoadLevel);
    }

    [Fact]
    public void TheHubPreloadedAtTheStartWaitsForPlay()
    {
        // The menu starts loading the hub in the background at start-up. Hub must still not exist
        // until Play is tapped, and must appear at once after the tap, with no frames run.
        Assert.Contains(Host.Trace, line => line.Contains("ASYNC LOAD STARTED"));
        Assert.Null(GameObject.Find("Hub"));
        Host.Tap("Play");
        Assert.NotNull(GameObject.Find("Hub"));
    }

    [Fact]
    public void SimulatedTransitionCallsBackOnceTheScreenCovers()
    {
        // A button made on the menu canvas carries the simulation component. Its log line must be
        // absent straight after the tap and present 0.6 s later, by which time the loader's first
        // child is inactive again.
        GameObject button = MainMenuScene.Ui("Simulate", GameObject.Find("Canvas").transform, 0, 3, 1, 1);
        button.AddComponent<TestTransitionSimulation>();
        Host.Tap("Simulate");
        Assert.DoesNotContain(Host.Trace, line => line.Contains("Simulating transition"));
        Host.RunSeconds(0.6f);
        Assert.Contains(Host.Trace, line => line.Contains("Simulating transition"));
        Assert.False(GameObject.Find("SceneLoader").transform.GetChild(0).gameObject.activeSelf);
    }
}
