/*
 * Checks the privacy consent dialog on the main menu. Accepting stores YinSi as 1, and the dialog
 * stays gone even after the scene reloads. Refusing shows an Android toast, keeps YinSi at 0 and
 * quits one second later.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class ConsentTests
{
    public ConsentTests()
    {
        Host.Boot();
        Program.RegisterAll();
        Host.LoadScene("MainMenu");
        // The camera comes down to the menu in its first 3 seconds.
        Host.RunSeconds(3);
    }

    [Fact]
    public void AcceptingSavesTheConsentAndItIsNotAskedAgain()
    {
        Assert.NotNull(GameObject.Find("Protocol/Dialog"));
        Host.Tap("Accept");

        Assert.Equal(1, PlayerPrefs.GetInt("YinSi"));
        Assert.Null(GameObject.Find("Protocol/Dialog"));
        Assert.Null(GameObject.Find("Protocol/ProtocolBg"));
        // The reload shows the saved consent is read back, since the dialog does not return.
        Host.LoadScene("MainMenu");
        Assert.Null(GameObject.Find("Protocol/Dialog"));
    }

    [Fact]
    public void RefusingQuitsOneSecondLater()
    {
        Host.Away();
        Host.Tap("Refuse");
        Assert.Null(GameObject.Find("Protocol/Dialog"));
        Assert.Contains(Host.Trace, line => line.Contains("android") && line.Contains("showToast"));
        Assert.False(Host.Quit);

        Host.RunSeconds(1);
        Assert.True(Host.Quit);
        Assert.Equal(new[] { "onPause", "onResume", "onKillProcess" }, Host.Trace.Where(line => line.Contains(" umeng ")).Select(line => line.Substring(line.LastIndexOf(' ') + 1)));
        Assert.Equal(0, PlayerPrefs.GetInt("YinSi"));
    }

    [Fact]
    public void TheRunEndsAtTheQuit()
    {
        Host.Tap("Refuse");
        Host.RunSeconds(25);
        // After 25 requested seconds the clock stands below 5, so game time stops advancing once
        // the quit that follows Refuse by one second has happened.
        Assert.True(Time.unscaledTime < 5);
        Assert.DoesNotContain(Trace.Sounds(), s => s.sound == "Menu_loop (MUSIC)");
    }
}
