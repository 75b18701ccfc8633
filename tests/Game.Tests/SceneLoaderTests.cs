/*
 * Checks SceneLoader against two registered scenes that each create only one named GameObject:
 * Title for MainMenu and Hub for Intro. A switch must remove the old scene's objects, while the
 * game controller's flag and a looping music stream carry over. A natural switch keeps the old
 * scene through its transition and reports progress from 0 to 1. An instant switch lands within
 * three frames.
 */
using System.Collections.Generic;
using OBTAVEL;
using OBTAVEL.Audio;
using OBTAVEL.SceneManagement;
using StandIn;
using UnityEngine;
using Xunit;

public class SceneLoaderTests
{
    public SceneLoaderTests()
    {
        Host.Boot();
        Host.RegisterScene("MainMenu", () => new GameObject("Title"));
        Host.RegisterScene("Intro", () => new GameObject("Hub"));
        Host.LoadScene("MainMenu");
    }

    [Fact]
    public void SwitchDestroysTheOldSceneAndKeepsWhatIsKeptAcrossScenes()
    {
        C_Game_Controller.Instance.myltPlay = true;
        AudioController.Play("Menu_loop").SetGroup(StreamGroup.MUSIC).Loop().Start();

        SceneLoader.SwitchToScene(Scenes.Intro);
        Host.RunSeconds(1);

        Assert.Null(GameObject.Find("Title"));
        Assert.NotNull(GameObject.Find("Hub"));
        Assert.Equal(Scenes.Intro, SceneLoader.GetTargetScene());
        Assert.True(C_Game_Controller.Instance.myltPlay);
        Assert.True(AudioControllerBase.IsSoundPlaying("Menu_loop"));
    }

    [Fact]
    public void NaturalSwitchWaitsForTheTransitionAndReportsProgressWhileInstantLoadsAtOnce()
    {
        List<float> progress = new List<float>();
        SceneLoaderBase.OnLoadProgressChange += progress.Add;
        try
        {
            SceneLoader.SwitchToScene(Scenes.Intro);
            // 0.45 s falls inside the natural transition, so Title is still present. By 0.55 s,
            // Hub has replaced it.
            Host.RunSeconds(0.45f);
            Assert.NotNull(GameObject.Find("Title"));
            Host.RunSeconds(0.1f);
            Assert.NotNull(GameObject.Find("Hub"));
            Assert.Equal(0f, progress[0]);
            Assert.Equal(1f, progress[progress.Count - 1]);

            SceneLoader.SwitchToScene(Scenes.MainMenu, TransitionMethod.Instant);
            Host.RunFrames(3);
            Assert.NotNull(GameObject.Find("Title"));
        }
        finally
        {
            // The handler is removed in finally so that a failed assertion does not leave a
            // listener on the static event for later tests.
            SceneLoaderBase.OnLoadProgressChange -= progress.Add;
        }
    }
}
