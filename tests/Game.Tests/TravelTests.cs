/*
 * Plays the game's travel stages (road, sky, road cartoon and space shuttle) on a simulated host
 * and checks what each stage does. Each test sets hero, boss and progress flags on the shared game
 * controller, loads a scene, then feeds held or tapped input and contacts while advancing
 * simulated time. It asserts on controller flags, UI gauge fill, object positions, Spine animation
 * names and the host's trace of scene switches and sounds. Drive is the shared helper that plays a
 * road or sky trip to its end, and Switched reads the trace for a scene change.
 */
using System.Linq;
using OBTAVEL;
using OBTAVEL.Audio;
using OBTAVEL.SceneManagement;
using Spine.Unity;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TravelTests
{
    /// <summary>
    /// Controller singleton taken once per test; tests write its hero, boss and flags before a
    /// scene is loaded or switched to.
    /// </summary>
    readonly C_Game_Controller game;

    /// <summary>
    /// xUnit builds a new instance for each test, so every test boots the host and registers
    /// components afresh before taking the controller instance.
    /// </summary>
    public TravelTests()
    {
        Host.Boot();
        PlayerPrefs.SetInt("YinSi", 1);
        Program.RegisterAll();
        game = C_Game_Controller.Instance;
    }

    /// <summary>
    /// Found by name on each read; GameObject.Find returns null when the gauge is absent, so the
    /// GetComponent call then throws.
    /// </summary>
    static Image Fuel
    {
        get { return GameObject.Find("FuelGauge").GetComponent<Image>(); }
    }

    static Vector2 Velocity(string hero)
    {
        return GameObject.Find(hero).GetComponent<Rigidbody2D>().velocity;
    }

    /// <summary>
    /// Scans the whole trace since boot, so a switch logged earlier in the same test also counts;
    /// Switched("RoadMylt") matches any line ending in "scene RoadMylt".
    /// </summary>
    static bool Switched(string scene)
    {
        return Host.Trace.Any(line => line.EndsWith("scene " + scene));
    }

    /// <summary>
    /// Drives the trip: hits the obstacle when it comes, then takes each pickup that comes until the
    /// trip ends; the fuel falls by the hit and rises by each pickup.
    /// </summary>
    void Drive(string hero, string obstacle, string pickup)
    {
        // Waits in quarter-second steps for the obstacle to appear and never gives up, so a scene
        // that never spawns it hangs the test.
        Image fuel = Fuel;
        while (GameObject.Find(obstacle) == null) Host.RunSeconds(0.25f);
        float before = fuel.fillAmount;
        Host.Hit(hero, obstacle);
        // One hit must take more than 0.09 off the gauge.
        Assert.True(fuel.fillAmount < before - 0.09f);
        // Stops on whichever ending flag is set first, the timer or the fuel.
        while (!game.timelEnd && !game.fuelEnd)
        {
            Host.RunSeconds(0.25f);
            before = fuel.fillAmount;
            // Skips a step when there is no pickup, the gauge is already full, or the hero's
            // collider is off, since a hit then could not raise the fuel.
            if (GameObject.Find(pickup) == null || before == 1 || !GameObject.Find(hero).GetComponent<Collider2D>().enabled) continue;
            Host.Hit(hero, pickup);
            // Needed rise is capped near full: from 0.5 the gauge must pass 0.69, while from 0.9
            // it must only pass 0.99.
            Assert.True(fuel.fillAmount > Mathf.Min(before + 0.19f, 0.99f));
        }
    }

    [Fact]
    public void RoadTripSteersHitsRefuelsAndGoesOnToTheBossCityWhenTimeIsOut()
    {
        game.currentHero = Heroes.HippaBetman;
        game.currentBoss = Bosses.WaterMonster;
        Host.LoadScene("PlaygroundRoad");
        // A hold at a point for one second should bring the hero to that height within 0.1.
        Host.Hold("0,-3");
        Host.RunSeconds(1);
        Assert.InRange(GameObject.Find("HippaBetman").transform.position.y, -3.1f, -2.9f);
        Host.Release();

        Drive("HippaBetman", "Car", "Fuel");
        Assert.True(game.timelEnd);
        Assert.True(game.trainRoadDone);
        // Waits five seconds for the result screen before tapping continue; the water boss leads
        // to PlayGround_Water.
        Host.RunSeconds(5);
        Host.Tap("continue_button");
        Host.RunSeconds(1);
        Assert.True(Switched("PlayGround_Water"));
    }

    [Fact]
    public void SkyTripEndsByTimeAndGoesOnToTheRoadCartoon()
    {
        game.currentHero = Heroes.SuperHippa;
        SceneLoader.SwitchToScene(Scenes.PlaygroundSky, TransitionMethod.Instant);
        // A tenth of a second lets the switched scene start before input is given.
        Host.RunSeconds(0.1f);
        Host.Hold("0,3");
        Host.RunSeconds(1);
        Assert.InRange(GameObject.Find("SuperHippa").transform.position.y, 2.9f, 3.1f);
        Host.Release();

        Drive("SuperHippa", "Plane", "Crystal");
        Assert.True(game.timelEnd);
        Assert.False(game.isSkyLevel);
        Host.RunSeconds(2);
        Host.Tap("continue_button");
        Host.RunSeconds(1);
        Assert.True(Switched("RoadMylt"));
    }

    [Fact]
    public void ACrowTheHeroMissesGoesBackToItsPoolOncePastTheScreen()
    {
        game.currentHero = Heroes.SpiderHippa;
        // With the sky training flag set, the trip starts without it.
        game.trainSkyDone = true;
        Host.LoadScene("PlaygroundSky");
        while (GameObject.Find("Crow") == null) Host.RunSeconds(0.25f);
        GameObject crow = GameObject.Find("Crow");
        // Steps one frame at a time for at most 200 frames, stopping as soon as the crow is
        // switched off.
        for (int i = 0; i < 200 && crow.activeSelf; i++) Host.RunFrames(1);
        Assert.False(crow.activeSelf);
        Assert.True(crow.transform.position.x < GetScreen.left);
    }

    [Fact]
    public void WaterOnTheRoadStaysWhileInViewAndGoesBackToItsPoolOnceItHasLeftIt()
    {
        game.currentHero = Heroes.HippaHulk;
        game.currentBoss = Bosses.StoneMonster;
        game.trainRoadDone = true;
        Host.LoadScene("PlaygroundRoad");
        while (GameObject.Find("Water") == null) Host.RunSeconds(0.25f);
        GameObject water = GameObject.Find("Water");
        while (water.transform.position.x > GetScreen.left) Host.RunFrames(1);
        // Its right half is still in the view.
        Assert.True(water.activeSelf);
        Host.RunSeconds(0.2f);
        Assert.False(water.activeSelf);
    }

    [Fact]
    public void AnArrowSpeedsTheRoadUpForItsWholeSecond()
    {
        game.currentHero = Heroes.HippaHulk;
        game.trainRoadDone = true;
        Host.LoadScene("PlaygroundRoad");
        while (GameObject.Find("Arow") == null) Host.RunSeconds(0.25f);
        Host.Hit("HippaHulk", "Arow");
        // Right after the arrow the speed is 21; one second later it is back to 10.
        Assert.Equal(21f, ParalaxBackground.Instance.Movespeed);
        Host.RunSeconds(1);
        Assert.Equal(10f, ParalaxBackground.Instance.Movespeed);
    }

    /// <summary>
    /// The trip, started by a swipe at 1.5 s, ends by time as the boss walks by; the boss is shown
    /// at the end and says its line after its idle.
    /// </summary>
    [Theory]
    [InlineData(Bosses.LavaMonster, "talk")]
    [InlineData(Bosses.StoneMonster, "idle_talk")]
    [InlineData(Bosses.FireMonster, "talk")]
    public void AtTheRoadsEndTheBossStaysInViewAndTalksAfterItsIdle(Bosses boss, string talk)
    {
        game.currentHero = Heroes.HippaBetman;
        game.currentBoss = boss;
        Host.LoadScene("PlaygroundRoad");
        // The swipe comes at 1.5 s as a hold of a single frame at "0,1".
        Host.RunSeconds(1.5f);
        Host.Hold("0,1");
        Host.RunFrames(1);
        Host.Release();
        Drive("HippaBetman", "Car", "Fuel");
        Assert.True(game.timelEnd);
        Host.RunSeconds(3.5f);
        // The path uses the enum's name, such as BossParent/LavaMonster.
        GameObject shown = GameObject.Find("BossParent/" + boss);
        Assert.True(shown.activeInHierarchy);
        Assert.Equal(talk, shown.GetComponent<ABossRoadController>().animator.state.GetCurrent(0).Animation.Name);
    }

    [Fact]
    public void RoadCartoonJumpsShowsTheBossAttacksAndGoesOnToTheBossCity()
    {
        game.currentHero = Heroes.SpiderHippa;
        game.currentBoss = Bosses.StoneMonster;
        // Fuel is marked spent before the cartoon scene starts.
        game.fuelEnd = true;
        SceneLoader.SwitchToScene(Scenes.RoadMylt, TransitionMethod.Instant);
        Host.RunSeconds(2.5f);
        Assert.True(GameObject.Find("SpiderHippa/Hero").activeSelf);
        Assert.Null(GameObject.Find("StoneMonster"));
        Host.RunSeconds(5);
        Assert.NotNull(GameObject.Find("BossParent/StoneMonster"));
        // Trace length is kept so only sounds from the next four seconds are searched.
        int from = Host.Trace.Count;
        Host.RunSeconds(4);
        Assert.Contains(Trace.Sounds(from), sound => sound.sound == "hp - 48 (FX)");
        Host.Tap("continue_button");
        Host.RunSeconds(1);
        Assert.False(game.isRoadMylt);
        Assert.True(Switched("PlayGround_Stone"));
    }

    [Fact]
    public void ShuttleFiresAtTapsAndGetsThreeStarsForTheWholeFlight()
    {
        Host.LoadScene("PlayGroundSpace");
        Host.RunSeconds(2.1f);
        // At 2.1 s a meteor is already left of x = 10.
        Assert.True(GameObject.Find("Meteor(Clone)").transform.position.x < 10);
        Host.Tap("5,2");
        Assert.NotNull(GameObject.Find("Projectile(Clone)"));
        Host.Hit("Projectile(Clone)", "Meteor(Clone)");
        Assert.Null(GameObject.Find("Meteor(Clone)"));

        Host.RunSeconds(60);
        Assert.True(game.timelEnd);
        // A star counts as earned when its local scale is exactly one.
        Assert.Equal(3, GameObject.Find("ResultPanel/Stars").transform.Cast<Transform>().Count(star => star.localScale == Vector3.one));
        Host.Tap("Next");
        Host.RunSeconds(1);
        Assert.True(Switched("RoadMylt"));
    }

    [Fact]
    public void ShuttleHealedOnceThenLostAfterHalfTheFlightEndsTheGameWithTwoStars()
    {
        Host.LoadScene("PlayGroundSpace");
        // At 31 s the flight is past its half, which the name ties to two stars.
        Host.RunSeconds(31);
        Host.Hit("Meteor(Clone)", "SuperHippa");
        // One meteor hit removes the third heart, and tapping the heal pickup brings it back.
        Assert.Null(GameObject.Find("Heart3"));
        Host.Tap("Heal(Clone)");
        Assert.NotNull(GameObject.Find("Heart3"));
        Host.Hit("Meteor(Clone)", "SuperHippa");
        Host.Hit("Meteor(Clone)", "SuperHippa");
        Host.Hit("Meteor(Clone)", "SuperHippa");
        // Three more hits end the shuttle game and set the fuel-end flag.
        Assert.True(ShuttleGameManager.Instance.IsGameEnded);
        Assert.True(game.fuelEnd);
        Host.RunSeconds(3);
        Assert.Equal(2, GameObject.Find("ResultPanel/Stars").transform.Cast<Transform>().Count(star => star.localScale == Vector3.one));
        Host.Tap("5,2");
        // After the end, a tap no longer fires.
        Assert.Null(GameObject.Find("Projectile(Clone)"));
    }

    [Fact]
    public void TheIronShuttleHoversOnInItsLoopAfterAShot()
    {
        game.currentHero = Heroes.IronHippa;
        Host.LoadScene("PlayGroundSpace");
        Host.RunSeconds(2.1f);
        Host.Tap("5,2");
        Host.RunSeconds(1);
        Spine.AnimationState jet = GameObject.Find("IronHippa/Skeleton").GetComponent<SkeletonAnimation>().state;
        int loops = 0;
        // Counts completed plays of the current track, so two or more means the idle loop ran
        // again.
        jet.Complete += entry => loops++;
        Host.RunSeconds(3);
        Assert.Equal("iron_plane_idle", jet.GetCurrent(0).Animation.Name);
        Assert.True(loops >= 2);
    }

    [Fact]
    public void TheHerosPictureTravelsToTheBosssAsTheTimerEmpties()
    {
        game.currentHero = Heroes.HippaHulk;
        game.trainRoadDone = true;
        Host.LoadScene("PlaygroundRoad");
        Transform hero = GameObject.Find("HeroImage").transform, boss = GameObject.Find("BossImage").transform;
        float start = hero.position.x;
        Host.RunSeconds(20);
        float timer = GameObject.Find("TimerGauge").GetComponent<Image>().fillAmount;
        Assert.InRange(timer, 0.4f, 0.9f);
        // The hero's picture sits at the share of the way given by the emptied timer: from x 0
        // toward a boss at x 10 with the timer at 0.6, the hero is at 4; it is compared to two
        // decimal places.
        Assert.Equal(start + (boss.position.x - start) * (1 - timer), hero.position.x, 2);
    }

    [Fact]
    public void FuelRunsDownInStagesWithTheAlarmAndEndsTheRoadTrip()
    {
        game.currentHero = Heroes.HippaHulk;
        game.trainRoadDone = true;
        Host.LoadScene("PlaygroundRoad");
        Host.RunSeconds(14.5f);
        // The gauge sprite turns to FuelMiddle by 14.5 s and to FuelLow by 20.5 s.
        Assert.Equal("FuelMiddle", Fuel.sprite.name);
        Host.RunSeconds(6);
        Assert.Equal("FuelLow", Fuel.sprite.name);
        Assert.True(AudioControllerBase.IsSoundPlaying("alarm"));
        Assert.NotNull(GameObject.Find("Meat"));
        int from = Host.Trace.Count;
        // Six more seconds run the fuel out before the timer, ending the trip with the alarm
        // stopped and an end sound traced.
        Host.RunSeconds(6);
        Assert.True(game.fuelEnd);
        Assert.False(game.timelEnd);
        Assert.False(AudioControllerBase.IsSoundPlaying("alarm"));
        Assert.Contains(Trace.Sounds(from), sound => sound.sound == "hp - 47 (FX)");
    }

    [Fact]
    public void SteeringIsOffInTheRoadCartoon()
    {
        game.currentHero = Heroes.IronHippa;
        // Trip time is marked as over before the cartoon scene loads.
        game.timelEnd = true;
        SceneLoader.SwitchToScene(Scenes.RoadMylt, TransitionMethod.Instant);
        Host.RunSeconds(0.1f);
        Host.Hold("0,3");
        // Checked right after the hold with no time run, so the velocity must already be zero.
        Assert.Equal(Vector2.zero, Velocity("IronHippa"));
        Host.Release();
    }
}
