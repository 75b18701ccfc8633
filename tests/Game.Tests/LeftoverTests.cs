/*
 * Smaller parts of the game are exercised in the CatScene1 cutscene, which each constructor loads
 * after booting the host. Those parts are the timeline's sounds, the camera's image-effect chain,
 * sprite orders from layer elements, vertical swipes, and the scale and colour coroutine helpers.
 * Several tests add their own objects and run frames so that those objects update before the
 * asserts.
 */
using System.Collections;
using System.Linq;
using OBTAVEL.Audio;
using Solrevan;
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
        // At 0.4 s no sound line is in the trace. By 2.4 s WHOOSH has played and then show_hero,
        // which is still playing.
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
        // Host.Show describes an object: the camera's four effects appear in the order they draw,
        // each with its material's set values.
        Assert.Contains("image Hidden/Color Correction Effect (_RampTex GrayscaleRamp) > Hidden/Grayscale Effect (_RampOffset -0.1, _RampTex GrayscaleRamp) > Hidden/Sepiatone Effect > Hidden/Twirt Effect (_Angle 0.52, _CenterRadius (0.5, 0.5, 0.3, 0.3))", Host.Show("Main Camera"));
        Assert.Contains("material 2DxFX/Standard/WaterAndBackgroundDeluxe (_Alpha 0.2, _Distortion 1,", Host.Show("Water"));
    }

    [Fact]
    public void AnEffectWithoutItsShaderTurnsItselfOff()
    {
        Camera.main.GetComponent<GrayscaleEffect>().shader = null;
        Host.RunFrames(1);
        // After one frame without a shader, the grayscale step is gone from the chain and the
        // component has disabled itself.
        Assert.DoesNotContain("Grayscale Effect", Host.Show("Main Camera"));
        Assert.False(Camera.main.GetComponent<GrayscaleEffect>().enabled);
    }

    [Fact]
    public void AChildElementLowerOnScreenKeepsTheOrderItsParentGaveIt()
    {
        new GameObject("Layers").AddComponent<LayerController>();
        LayerElement house = new GameObject("House").AddComponent<LayerElement>();
        house.transform.position = new Vector3(0, 1, 0);
        GameObject door = new GameObject("Door");
        door.transform.SetParent(house.transform);
        door.transform.position = new Vector3(0, -1, 0);
        door.AddComponent<LayerElement>();
        SpriteRenderer doorSprite = door.AddComponent<SpriteRenderer>();
        // Two frames let the controller and both elements run. The door sits 2 units below its
        // parent, yet its order is 100.
        Host.RunFrames(2);
        Assert.Equal(100, doorSprite.sortingOrder);
    }

    [Fact]
    public void ARendererFoundLaterTakesItsPlaceAmongTheResortedOnes()
    {
        new GameObject("Layers").AddComponent<LayerController>();
        LayerElement house = new GameObject("House").AddComponent<LayerElement>();
        house.isNeedZeroResort = true;
        SpriteRenderer[] parts = new SpriteRenderer[3];
        for (int i = 0; i < 2; i++)
        {
            GameObject part = new GameObject("Part" + i);
            part.transform.SetParent(house.transform);
            parts[i] = part.AddComponent<SpriteRenderer>();
            parts[i].sortingOrder = 10 + 10 * i;
        }
        Host.RunFrames(2);
        GameObject window = new GameObject("Window");
        window.transform.SetParent(house.transform);
        parts[2] = window.AddComponent<SpriteRenderer>();
        parts[2].sortingOrder = 15;
        LayerController.instance.RefreshAllLists_AddNewItems();
        // The window is added after the first resort with order 15. It is ranked among the others
        // by the orders 10, 15 and 20, which gives Part0 0, Window 1 and Part1 2.
        Assert.Equal(new[] { 0, 2, 1 }, parts.Select(part => part.sortingOrder));
    }

    [Fact]
    public void AStraightUpOrDownSwipeIsReported()
    {
        new GameObject("Swipe").AddComponent<Swipe>();
        string swipes = "";
        // The events are static, so the handlers are kept in variables: only those same delegate
        // instances can be removed at the end.
        Swipe.DoSwipe up = () => swipes += "up ", down = () => swipes += "down ";
        Swipe.OnSwipeUp += up;
        Swipe.OnSwipeDown += down;
        Host.RunFrames(1);
        // The drag goes three units straight up, then straight back down.
        Host.Drag("0,0", "0,3");
        Host.Drag("0,3", "0,0");
        Swipe.OnSwipeUp -= up;
        Swipe.OnSwipeDown -= down;
        Assert.Equal("up down ", swipes);
    }

    [Fact]
    public void TheScaleAndColourHelpersEndOnceAllOfItHasArrived()
    {
        GameObject balloon = new GameObject("Balloon");
        SpriteRenderer sprite = balloon.AddComponent<SpriteRenderer>();
        Transform big = new GameObject("Big").transform;
        big.localScale = new Vector3(1, 2, 1);
        Transform cloud = new GameObject("Cloud").transform;
        string done = "";
        IEnumerator Grow()
        {
            // Each helper is yielded from its coroutine, so done changes only after the helpers
            // end. Grow scales the balloon to Big's scale first, then the cloud to z 3.
            yield return StaticParams.Scale(balloon.transform, big, 5);
            yield return StaticParams.Scale(cloud, new Vector3(1, 1, 3), 5);
            done += "scaled ";
        }
        IEnumerator Redden() { yield return StaticParams.LerpColor(balloon, Color.red, 5); done += "red "; }
        StaticParams helpers = balloon.AddComponent<StaticParams>();
        helpers.StartCoroutine(Grow());
        helpers.StartCoroutine(Redden());
        Host.RunFrames(3);
        // Three frames are too few for either coroutine to end. Five seconds later both have
        // ended, scaled first and then red.
        Assert.Equal("", done);
        Host.RunSeconds(5);
        Assert.Equal("scaled red ", done);
        Assert.Equal(2, balloon.transform.localScale.y, 1);
        Assert.Equal(3, cloud.localScale.z, 1);
        Assert.True(sprite.color == Color.red);
    }
}
