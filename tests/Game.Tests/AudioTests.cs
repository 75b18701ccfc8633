/*
 * Checks the sound system through the StandIn host on a fresh boot per test. Sounds are started by
 * name, either with the Play builder (group, volume, loop, duplicates) or with PlaySound. The
 * tests then advance game time and read the result three ways: IsSoundPlaying, the trace of
 * started sounds, or the AudioSource left under AudioController/FX.
 */
using System.Linq;
using OBTAVEL;
using OBTAVEL.Audio;
using StandIn;
using UnityEngine;
using Xunit;

public class AudioTests
{
    public AudioTests()
    {
        Host.Boot();
    }

    [Fact]
    public void SoundThatAllowsNoDuplicateIsNotStartedTwiceWhilePlaying()
    {
        // With duplicates off, a second start of a name that is still playing returns the same
        // PlayingSound and logs no new sound.
        PlayingSound rain = AudioController.Play("wt_rain_loop").AllowDuplicate(false).Loop().Start();
        Host.RunSeconds(2);
        Assert.Same(rain, AudioController.Play("wt_rain_loop").AllowDuplicate(false).Loop().Start());
        Assert.Single(Trace.Sounds());

        AudioControllerBase.StopSound("wt_rain_loop");
        Assert.NotSame(rain, AudioController.Play("wt_rain_loop").AllowDuplicate(false).Loop().Start());
        Assert.Equal(2, Trace.Sounds().Count);
    }

    [Fact]
    public void StoppingByNameStopsEveryLoopOfThatNameOnly()
    {
        AudioController.Play("samolet").Loop().Start();
        AudioController.Play("samolet").Loop().Start();
        AudioController.Play("alarm").Loop().Start();

        AudioControllerBase.StopSound("samolet");
        Host.RunSeconds(5);

        Assert.False(AudioControllerBase.IsSoundPlaying("samolet"));
        Assert.True(AudioControllerBase.IsSoundPlaying("alarm"));
    }

    [Fact]
    public void OneShotPlaysForItsClipAndIsThenLetGo()
    {
        AudioController.PlaySound("THUNDER", StreamGroup.FX);
        // THUNDER still plays at 0.9 s and has ended by 1.1 s. Its AudioSource on the FX object is
        // then removed.
        Host.RunSeconds(0.9f);
        Assert.True(AudioControllerBase.IsSoundPlaying("THUNDER"));

        Host.RunSeconds(0.2f);
        Assert.False(AudioControllerBase.IsSoundPlaying("THUNDER"));
        Assert.Null(GameObject.Find("AudioController/FX").GetComponent<AudioSource>());
    }

    [Fact]
    public void MusicPlaysOneTrackAtATime()
    {
        AudioController.Play("Loop 1 song").SetGroup(StreamGroup.MUSIC).Loop().Start();
        AudioController.Play("wt_rain_loop").Loop().Start();
        AudioController.Play("Menu_loop").SetGroup(StreamGroup.MUSIC).SetLoop().Start();

        // Starting Menu_loop in the MUSIC group stops the earlier music track, but not the rain,
        // which was started without a group.
        Assert.False(AudioControllerBase.IsSoundPlaying("Loop 1 song"));
        Assert.True(AudioControllerBase.IsSoundPlaying("Menu_loop"));
        Assert.True(AudioControllerBase.IsSoundPlaying("wt_rain_loop"));
        Assert.Equal("Menu_loop (MUSIC)", Trace.Sounds().Last().sound);
    }

    [Fact]
    public void StopWithFadeTimeLowersTheVolumeThenStops()
    {
        PlayingSound rain = AudioController.Play("wt_rain_loop").Volume(0.8f).Loop().Start();
        AudioSource source = GameObject.Find("AudioController/FX").GetComponent<AudioSource>();

        rain.Stop(10);
        Host.RunSeconds(5);
        Assert.True(AudioControllerBase.IsSoundPlaying("wt_rain_loop"));
        // Halfway through a 10-second fade, the volume of 0.8 is down to about 0.4, checked to one
        // decimal place.
        Assert.Equal(0.4f, source.volume, 1);

        Host.RunSeconds(5.1f);
        Assert.False(AudioControllerBase.IsSoundPlaying("wt_rain_loop"));
        // Stopping the Empty sound with a fade must not throw.
        PlayingSound.Empty.Stop(10);
    }
}
