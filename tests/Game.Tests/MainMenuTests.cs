/*
 * Drives the main menu scene and checks what the player sees and hears: the title cartoon's sounds
 * and the menu's end state on a first visit, the shorter return visit, the thunder's light and
 * bolts, the consent dialog and the start-up notice. The constructor boots the engine, stores
 * consent and registers every scene. Each test then loads the menu, advances time by seconds or
 * frames and asserts on scene objects and on the sound lines in the trace.
 */
using System.Linq;
using OBTAVEL;
using StandIn;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
    public MainMenuTests()
    {
        Host.Boot();
        // Consent is stored before any scene loads, so the dialog does not show. The consent test
        // sets it back to 0 before loading.
        PlayerPrefs.SetInt("YinSi", 1);
        Program.RegisterAll();
    }

    [Fact]
    public void TitleCartoonPlaysOnFirstVisitAndTheMenuShowsAtOnceOnReturn()
    {
        Host.LoadScene("MainMenu");
        Host.RunSeconds(5);

        MainMenuController menu = Object.FindObjectOfType<MainMenuController>();
        var sounds = Trace.Sounds();
        Assert.Equal(new[] { "Tiser melody (MUSIC)", "wt_rain_loop (FX)", "THUNDER (FX)", "flash (FX)", "super_whooh (FX)", "mt_boom_big (FX)", "WHOOSH (FX)", "Menu_loop (MUSIC)" },
            sounds.Select(s => s.sound));
        // The menu loop must start one second after the last whoosh, checked to one decimal place.
        // sounds[6] and sounds[7] are those two entries in the list above.
        Assert.Equal(1f, sounds[7].time - sounds[6].time, 1);
        Assert.True(menu.UIElements.activeSelf);
        Assert.False(menu.anim.enabled);
        Assert.True(C_Game_Controller.Instance.myltPlay);
        Assert.Equal(0f, GameObject.Find("Camera Rig").transform.position.y);

        // Trace length before the reload. The second visit's sounds are read from this index on,
        // which skips the eight sounds of the first visit.
        int second_visit = Host.Trace.Count;
        Host.LoadScene("MainMenu");
        Host.RunFrames(1);

        menu = Object.FindObjectOfType<MainMenuController>();
        Assert.Equal(new[] { "Tiser melody (MUSIC)", "Menu_loop (MUSIC)" }, Trace.Sounds(second_visit).Select(s => s.sound));
        Assert.True(menu.canvas.activeSelf);
        Assert.All(menu.allObjectPartTwo, sprite => Assert.True(sprite.enabled));
        Assert.Equal(new Vector3(0, -16.1f, -10), menu.camera.transform.localPosition);
        Assert.False(menu.anim.enabled);
        Assert.True(AudioController.IsSoundPlaying("Menu_loop"));
    }

    [Fact]
    public void ThunderDimsTheLightAndRestoresItWithABoltOnScreen()
    {
        Host.LoadScene("MainMenu");
        Host.RunFrames(1);
        ThunderController thunder = Object.FindObjectOfType<ThunderController>();
        // Bolts are stopped first, so the isPlaying checks below see only what SpawnThunder
        // starts.
        foreach (ParticleSystem bolt in thunder.Thunderbolts) bolt.Stop();

        // With 0 as the second argument the spawn leaves the light at 1 and plays no bolt. With 1
        // it dims the light to 0.5 and plays one bolt at least 2 units inside both screen edges,
        // and the light is back at 1 within half a second.
        thunder.ActivateThunder(true, 0);
        Host.SendAnimationEvent(thunder.gameObject, "SpawnThunder");
        Host.RunSeconds(0.1f);
        Assert.Equal(1f, thunder.GeneralLight.intensity);
        Assert.DoesNotContain(thunder.Thunderbolts, bolt => bolt.isPlaying);

        thunder.ActivateThunder(true, 1);
        Host.SendAnimationEvent(thunder.gameObject, "SpawnThunder");
        Host.RunSeconds(0.1f);
        Assert.Equal(0.5f, thunder.GeneralLight.intensity, 2);
        ParticleSystem played = thunder.Thunderbolts.First(bolt => bolt.isPlaying);
        Assert.InRange(played.transform.localPosition.x, GetScreen.left + 2, GetScreen.right - 2);
        Host.RunSeconds(0.4f);
        Assert.Equal(1f, thunder.GeneralLight.intensity);
    }

    /// <summary>
    /// The privacy dialog takes a tap while the camera still comes down: the canvas lies over the
    /// screen, not the world.
    /// </summary>
    [Fact]
    public void ConsentIsAcceptedWhileTheCameraComesDown()
    {
        PlayerPrefs.SetInt("YinSi", 0);
        Host.LoadScene("MainMenu");
        Host.RunSeconds(0.5f);
        Host.Tap("Accept");
        Assert.Equal(1, PlayerPrefs.GetInt("YinSi"));
    }

    [Fact]
    public void StartupNoticeFitsTheScreenAndHidesAfterTwoAndAHalfSeconds()
    {
        // The flag is set before loading so the notice can be seen clearing it. The landscape
        // panel is expected, not the portrait one.
        ADData.isGameBackMap = true;
        Host.LoadScene("MainMenu");
        Host.RunFrames(1);
        Warning warning = Object.FindObjectOfType<Warning>();
        Assert.True(warning.warningLand.activeSelf);
        Assert.False(warning.warningPort.activeSelf);
        Assert.False(ADData.isGameBackMap);
        Assert.Contains("Tiser melody (MUSIC)", Trace.Sounds().Select(s => s.sound));

        // After the first frame, 2.4 s and then 0.2 s more fall either side of the 2.5 s hide
        // time: the notice is still shown at the first check and gone at the second.
        Host.RunSeconds(2.4f);
        Assert.True(warning.gameObject.activeSelf);
        Host.RunSeconds(0.2f);
        Assert.False(warning.gameObject.activeSelf);
    }
}
