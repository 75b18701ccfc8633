using System.Linq;
using OBTAVEL.Audio;
using StandIn;
using UnityEngine;
using Xunit;

public class LeftoverTests
{
    public LeftoverTests()
    {
        Host.Boot();
        PlayerPrefs.SetInt("YinSi", 1);
        Program.RegisterAll();
        Host.LoadScene("CatScene1");
    }

    [Fact]
    public void TheCutscenesTimelinePlaysItsSoundsByNameWhenItReachesThem()
    {
        Host.RunSeconds(0.4f);
        Assert.DoesNotContain(Host.Trace, line => line.Contains(" sound "));
        Host.RunSeconds(2);
        string[] sounds = Host.Trace.Where(line => line.Contains(" sound ")).ToArray();
        Assert.EndsWith("sound WHOOSH (FX)", sounds[0]);
        Assert.EndsWith("sound show_hero (FX)", sounds[1]);
        Assert.True(AudioControllerBase.IsSoundPlaying("show_hero"));
    }

    [Fact]
    public void TheCamerasImageEffectsDrawTheFrameThroughTheirMaterialsInTurn()
    {
        Host.RunFrames(1);
        Assert.Contains("image Hidden/Color Correction Effect (_RampTex GrayscaleRamp) > Hidden/Grayscale Effect (_RampOffset -0.1, _RampTex GrayscaleRamp) > Hidden/Sepiatone Effect > Hidden/Twirt Effect (_Angle 0.52, _CenterRadius (0.5, 0.5, 0.3, 0.3))", Host.Show("Main Camera"));
        Assert.Contains("material 2DxFX/Standard/WaterAndBackgroundDeluxe (_Alpha 0.2, _Distortion 1,", Host.Show("Water"));
    }

    [Fact]
    public void AnEffectWithoutItsShaderTurnsItselfOff()
    {
        Camera.main.GetComponent<GrayscaleEffect>().shader = null;
        Host.RunFrames(1);
        Assert.DoesNotContain("Grayscale Effect", Host.Show("Main Camera"));
        Assert.False(Camera.main.GetComponent<GrayscaleEffect>().enabled);
    }
}
