/*
 * Plays each boss's super fight (meteor, water, stone, fire and ice) through taps, holds and timed
 * hits between named objects. Tests check the score text, the controller's counters, the stars the
 * result panel gives and the duel scene that Next leads to. A fight runs to 45 seconds unless
 * enough damage ends it early. Tests run out the clock with RunSeconds(45 - Time.time).
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SuperFightTests
{
    public SuperFightTests()
    {
        Host.Boot();
        PlayerPrefs.SetInt("YinSi", 1);
        Program.RegisterAll();
    }

    static void Play(string scene, Bosses boss)
    {
        C_Game_Controller.Instance.currentHero = Heroes.SpiderHippa;
        C_Game_Controller.Instance.currentBoss = boss;
        Host.LoadScene(scene);
    }

    static string Score
    {
        get { return GameObject.Find("Score").GetComponent<Text>().text; }
    }

    /// <summary>
    /// The stars the result panel has popped up, once it is shown.
    /// </summary>
    static int Stars()
    {
        Host.RunSeconds(3);
        Assert.True(GameObject.Find("ResultPanel").activeSelf);
        // Stars pop up by scale, so a star counts once its x scale passes 0.5.
        return GameObject.Find("Stars").transform.Cast<Transform>().Count(star => star.localScale.x > 0.5f);
    }

    /// <summary>
    /// The result panel's button leads to the boss's duel.
    /// </summary>
    static void GoesOnTo(string duel)
    {
        Host.Tap("Next");
        Host.RunSeconds(1);
        Assert.Contains(Host.Trace, line => line.EndsWith("scene " + duel));
    }

    static void WaitFor(string name)
    {
        while (GameObject.Find(name) == null) Host.RunFrames(1);
    }

    [Fact]
    public void MeteorFightEndsEarlyWhenTheHoseFreezesFifteenLavaPartsWithStarsByBurningHouses()
    {
        Play("FightSuper_Meteor", Bosses.LavaMonster);
        WaitFor("MeteorBig");
        Host.Tap("MeteorBig");
        Assert.Equal("1", Score);
        // Waits in quarter-second steps for each of the next two meteors, big or small, and drops
        // both onto House2. Only one fired object is counted afterwards.
        for (int i = 0; i < 2; i++)
        {
            while (GameObject.Find("MeteorBig") == null && GameObject.Find("MeteorSmall") == null) Host.RunSeconds(0.25f);
            Host.Hit(GameObject.Find("MeteorBig") != null ? "MeteorBig" : "MeteorSmall", "House2");
        }
        Assert.Equal(1, FightSuper_Meteor_Controller.Instance.countFiredObjects);

        for (int i = 1; i <= 15; i++)
        {
            // Each of the fifteen lava parts is held under the hose for 2.1 s. Freezing them all
            // ends the fight before 45 s with three stars.
            Host.Hold("Lava" + i);
            Host.Hit("Hose", "Lava" + i, 2.1f);
        }
        Host.Release();
        Assert.True(Time.time < 45);
        Assert.Equal(3, Stars());
        GoesOnTo("Fight_Meteor");
    }

    [Fact]
    public void WaterFightGivesThreeStarsLessTheWashedAwayHouses()
    {
        Play("FightSuper_Water", Bosses.WaterMonster);
        Host.RunSeconds(6);
        for (int i = 0; i < 3; i++) Host.Tap("CloudSmall");
        Assert.Equal("1", Score);
        // Ten seconds afloat wash a house away.
        Host.Hit("House1", "Water", 10.5f);
        Host.RunSeconds(45 - Time.time);
        Assert.Equal(1, FightSuper_Water_Controller.Instance.countLiffedHouses);
        // One house washed away leaves 3 - 1 = 2 stars.
        Assert.Equal(2, Stars());
        GoesOnTo("Fight_Water");
    }

    /// <summary>
    /// Six small clouds up, the boss idles and throws again at half the rate: its idle is not
    /// started anew each frame.
    /// </summary>
    [Fact]
    public void WaterBossIdlesWhileSixSmallCloudsAreUp()
    {
        Play("FightSuper_Water", Bosses.WaterMonster);
        Host.RunSeconds(3.5f);
        Assert.Equal(6, FightSuper_Water_Controller.Instance.countSmallClouds);
        // After 3.5 s six small clouds are up, and the boss's track 0 must be in "idel" with more
        // than 0.3 s played.
        Spine.TrackEntry idle = FightSuper_Water_Controller.Instance.animatorBoss.state.GetCurrent(0);
        Assert.Equal("idel", idle.Animation.Name);
        Assert.True(idle.TrackTime > 0.3f);
    }

    [Fact]
    public void WaterFightEndsEarlyWhenThreeHousesAreWashedAway()
    {
        Play("FightSuper_Water", Bosses.WaterMonster);
        // Three houses washed away end the fight within 6.5 s more, leaving one star.
        for (int i = 1; i <= 3; i++) Host.Hit("House" + i, "Water", 10.5f);
        Host.RunSeconds(6.5f);
        Assert.True(Time.time < 45);
        Assert.Equal(1, Stars());
    }

    /// <summary>
    /// Strikes the boat with the stones the boss throws, five times.
    /// </summary>
    static void Sink(string boat)
    {
        for (int i = 0; i < 5; i++)
        {
            while (GameObject.Find("Stone") == null && GameObject.Find("StoneSmall") == null) Host.RunSeconds(0.25f);
            Host.Hit(GameObject.Find("Stone") != null ? "Stone" : "StoneSmall", boat);
        }
    }

    [Fact]
    public void StoneFightSinksABoatHitFiveTimesAndGivesFourStarsLessTheSunkBoats()
    {
        Play("FightSuper_Stone", Bosses.StoneMonster);
        WaitFor("Stone");
        // Trace length before the tap, so only sounds from the tap onward are searched for its
        // blast.
        int from = Host.Trace.Count;
        Host.Tap("Stone");
        Assert.Equal("1", Score);
        // One blast for the tapped stone.
        Assert.Single(Trace.Sounds(from), s => s.sound == "mt_boom_small (FX)");
        Sink("Boat1");
        // Seven seconds after the fifth hit, the boat is gone from the scene.
        Host.RunSeconds(7);
        Assert.Null(GameObject.Find("Boat1"));
        Assert.Equal(1, FightSuper_Stone_Controller.Instance.countLiffedBoats);
        Host.RunSeconds(45 - Time.time);
        // Four stars less one sunk boat gives 3.
        Assert.Equal(3, Stars());
        GoesOnTo("Fight_Stone");
    }

    [Fact]
    public void StoneFightEndsEarlyWhenFourBoatsSink()
    {
        Play("FightSuper_Stone", Bosses.StoneMonster);
        for (int i = 1; i <= 4; i++) Sink("Boat" + i);
        Host.RunSeconds(7);
        Assert.True(Time.time < 45);
        Assert.Equal(1, Stars());
    }

    [Fact]
    public void FireFightHosePutsOutAHouseAndStarsComeFromTheBurningCount()
    {
        Play("FightSuper_Fire", Bosses.FireMonster);
        Host.RunSeconds(2);
        HouseController_Fire house = FightSuper_Fire_Controller.Instance.housesControllers.First(h => h.houseFiery);
        // Two seconds in, three objects are burning. Hosing each window and the roof of the first
        // burning house for 1.3 s puts it out, scores 1 and brings the count to 0.
        Assert.Equal(3, FightSuper_Fire_Controller.Instance.countFiredObjects);
        foreach (Window_fire_fight_controller window in house.allWindowsAndRoof)
        {
            Host.Hold(window.name);
            Host.Hit("Water", window.name, 1.3f);
        }
        Host.Release();
        Assert.False(house.houseFiery);
        Assert.Equal("1", Score);
        Assert.Equal(0, FightSuper_Fire_Controller.Instance.countFiredObjects);

        Host.RunSeconds(45 - Time.time);
        int burning = FightSuper_Fire_Controller.Instance.countFiredObjects;
        // Stars come from the burning count at the end: 12 or more gives 1, 6 to 11 gives 2, and
        // fewer gives 3. For example, 7 burning objects give 2 stars.
        Assert.Equal(burning >= 12 ? 1 : burning >= 6 ? 2 : 3, Stars());
        GoesOnTo("Fight_Fire");
    }

    /// <summary>
    /// A house put out on the boss's far side as the time runs out: the boss sets off towards it,
    /// but the end of the fight stops him before he sets it on fire again.
    /// </summary>
    [Fact]
    public void FireBossSetsNoHouseOnFireAfterTheTimeEnds()
    {
        Play("FightSuper_Fire", Bosses.FireMonster);
        Host.RunSeconds(40.4f);
        float boss = GameObject.Find("FireMonster").transform.position.x;
        // Picks a burning house on the other side of x = 0 from the boss, where the product of the
        // two x positions is negative.
        HouseController_Fire house = FightSuper_Fire_Controller.Instance.housesControllers.First(h => h.houseFiery && h.transform.position.x * boss < 0);
        foreach (Window_fire_fight_controller window in house.allWindowsAndRoof)
        {
            Host.Hold(window.name);
            Host.Hit("Water", window.name, 1.3f);
        }
        Host.Release();
        Assert.False(house.houseFiery);
        Host.RunSeconds(47 - Time.time);
        // At 47 s the boss is expected within 2 units of the centre, and the house must still be
        // out.
        Assert.True(Mathf.Abs(GameObject.Find("FireMonster").transform.localPosition.x) < 2);
        Assert.False(house.houseFiery);
    }

    [Fact]
    public void IceFightHeroFireThawsWhatTheIciclesFroze()
    {
        Play("FightSuper_Ice", Bosses.IceMonster);
        Host.RunSeconds(0.5f);
        Host.Hit("IceMonster", "House");
        Host.Hit("Sosulka_stream", "House");
        Assert.True(GameObject.Find("House").GetComponent<HouseController_Ice>().frozen);
        // The tap at (0, 3) fires the hero's shot, heard as sp_2. Keeping the target on the house
        // for 2 s thaws it and scores 1.
        Host.Tap("0,3");
        Assert.Contains(Trace.Sounds(), s => s.sound == "sp_2 (FX)");
        Host.Hit("Target", "House", 2);
        Assert.Equal("1", Score);

        WaitFor("Car1_d1");
        Host.Hit("IceMonster", "Car1_d1");
        Host.Hit("Sosulka_stream_image", "Car1_d1");
        CarController_Ice car = GameObject.Find("Car1_d1").GetComponent<CarController_Ice>();
        Assert.True(car.frozen);
        // A car frozen the same way thaws after only 0.1 s on target.
        Host.Hit("Target", "Car1_d1", 0.1f);
        Assert.False(car.frozen);
        Assert.Equal("2", Score);

        Host.RunSeconds(45 - Time.time);
        // Two thawed objects by the end still give only one star.
        Assert.Equal(1, Stars());
        GoesOnTo("Fight_Ice");
    }
}
