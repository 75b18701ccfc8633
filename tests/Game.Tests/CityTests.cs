/*
 * Drives each city run through the host: a boss is set on the game controller and its playground
 * scene loaded, then simulated seconds, frames, finger taps or holds and reported physics hits
 * push it forward. Next polls until a spawned object of a given script exists, and At turns that
 * object's collider centre into an "x,y" point for the finger. Most tests score a point by getting
 * a person, window, hatch or meteor into its scorable state and tapping it. Several tests then run
 * the level to its end to check the stars, the win sound and the refill scene it leads to.
 */
using System.Globalization;
using System.Linq;
using OBTAVEL;
using StandIn;
using UnityEngine;
using Xunit;

public class CityTests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so each test starts from a fresh boot with the
    /// same preference set and the same registrations.
    /// </summary>
    public CityTests()
    {
        Host.Boot();
        PlayerPrefs.SetInt("YinSi", 1);
        Program.RegisterAll();
    }

    /// <summary>
    /// Comes to the city run with its boss chosen.
    /// </summary>
    static void Play(string scene, Bosses boss)
    {
        // The boss is set on the game controller before the scene loads, so the run starts with
        // that boss already chosen.
        C_Game_Controller.Instance.currentBoss = boss;
        Host.LoadScene(scene);
    }

    /// <summary>
    /// Runs the scene until an active object with that script is there.
    /// </summary>
    static T Next<T>() where T : Component
    {
        T found = null;
        // The polling checks every 0.1 s for at most 200 tries, which is 20 simulated seconds; if
        // nothing appears, null comes back and the caller's first use of it fails.
        for (int i = 0; i < 200 && found == null; i++)
        {
            Host.RunSeconds(0.1f);
            found = Object.FindObjectOfType<T>();
        }
        return found;
    }

    /// <summary>
    /// The middle of an object's 2D collider, as a place for the host's finger.
    /// </summary>
    static string At(Component c)
    {
        // The offset is in the object's local units, so it is scaled by lossyScale before it is
        // added to the world position; rotation is not applied. For example, offset (0, 0.5) on an
        // object at (3, 4) with scale 2 gives "3,5".
        Vector2 offset = c.GetComponent<Collider2D>().offset;
        Vector3 scale = c.transform.lossyScale;
        Vector3 p = c.transform.position + new Vector3(offset.x * scale.x, offset.y * scale.y, 0);
        // Invariant culture keeps the decimal separator a point, so the host parses the same
        // string on any machine locale.
        return p.x.ToString(CultureInfo.InvariantCulture) + "," + p.y.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The timer ends the level: the result panel shows three stars, and its button saves and
    /// switches to the boss's refill game.
    /// </summary>
    static void EndsInResultAndGoesTo(string refill)
    {
        // 48 simulated seconds carry the run past its timer before the panel is read.
        Host.RunSeconds(48);
        Transform stars = GameObject.Find("Canvas/ResultPanel/Stars").transform;
        Assert.All(stars.Cast<Transform>(), star => Assert.Equal(Vector3.one, star.localScale));
        Assert.Contains(Trace.Sounds(), s => s.sound == "win (FX)");
        // The trace length is noted before the tap, so only lines logged after Next are searched
        // for the scene load.
        int loads = Host.Trace.Count;
        Host.Tap("Next");
        Host.RunSeconds(2);
        Assert.Contains(Host.Trace.Skip(loads), line => line.EndsWith("scene " + refill));
        // One finished playground has been counted by the time the refill scene is reached.
        Assert.Equal(1, C_Game_Controller.Instance.CountPlaygroundScenes);
    }

    [Fact]
    public void MeteorShotDownScoresThenTheRunEndsInTheSliceIceRefill()
    {
        Play("PlayGround_Meteor", Bosses.LavaMonster);
        Metor meteor = Next<Metor>();
        float spawned = meteor.transform.position.y;
        Host.RunSeconds(0.5f);
        // After half a second the meteor must have fallen more than one unit from where it
        // spawned.
        Assert.True(meteor.transform.position.y < spawned - 1);
        // The hero's shot flies while the finger is down.
        Host.Hold(At(meteor));
        // The hit is reported while the finger is still down, since the shot only flies then; it
        // must give exactly one point.
        Host.Hit("Fire", meteor.name);
        Host.Release();
        Assert.Equal(1, UIController.Instance.Score);
        Assert.Contains(Trace.Sounds(), s => s.sound == "mt_fight (FX)");
        EndsInResultAndGoesTo("GameRefillSliceIce");
    }

    /// <summary>
    /// A tapped meteor is the shot's target: the hero's weapon follows it as it falls.
    /// </summary>
    [Fact]
    public void TheShotAtATappedMeteorFollowsItDown()
    {
        Play("PlayGround_Meteor", Bosses.LavaMonster);
        Metor meteor = Next<Metor>();
        Host.Tap(At(meteor));
        Transform weapon = Object.FindObjectOfType<PersonageHero>().HeroParticleWeapons.transform;
        Vector3 aim = weapon.rotation * Vector3.forward;
        // Both vectors have unit length, so a distance under 0.1 means the weapon points almost
        // straight at the meteor.
        Assert.True(Vector3.Distance(aim, Vector3.Normalize(meteor.transform.position - weapon.position)) < 0.1f);
    }

    [Fact]
    public void ABigMeteorThatLandsLeavesACraterThatIsHitUpClose()
    {
        Play("PlayGround_Meteor", Bosses.LavaMonster);
        Metor big = null;
        while (big == null)
        {
            Host.RunSeconds(0.5f);
            // Only a meteor scaled above 1 and still right of x = -8 on the road counts as a big
            // one that can still land in view.
            big = CityRun.Road.Cast<Transform>().Select(t => t.GetComponent<Metor>()).FirstOrDefault(m => m != null && m.transform.localScale.x > 1 && m.transform.position.x > -8);
        }
        // Renaming it lets Host.Hit find this meteor by name among the others.
        big.name = "BigMeteor";
        Host.Hit("BigMeteor", "Ground");
        Krater crater = Object.FindObjectOfType<Krater>();
        // The crater sits at the meteor's x, at the ground height of -7.
        Assert.Equal(new Vector2(big.transform.position.x, -7), (Vector2)crater.transform.position);
        Assert.Contains(Trace.Sounds(), s => s.sound == "mt_boom_big (FX)");

        // The hero has to touch the crater first; the tap after that is the close-range hit that
        // scores.
        Host.Hit(Object.FindObjectOfType<PersonageHero>().name, "Krater(Clone)");
        Host.Tap(At(crater));
        Assert.Equal(1, UIController.Instance.Score);
        Assert.Contains(Trace.Sounds(), s => s.sound == "mt_kill (FX)");
    }

    [Fact]
    public void ManholeHitUpCloseScoresThenTheRunEndsInThePipesRefill()
    {
        Play("PlayGround_Water", Bosses.WaterMonster);
        LukScript luk = Next<LukScript>();
        Host.Hit(Object.FindObjectOfType<PersonageHero>().name, luk.name);
        Host.Tap(At(luk));
        Assert.Equal(1, UIController.Instance.Score);
        Assert.Contains(Trace.Sounds(), s => s.sound == "wt_hatch_close (FX)");
        EndsInResultAndGoesTo("GameRefillPipes");
    }

    /// <summary>
    /// A hatch that the boss opened and that scrolls away is parked in the pool with its water
    /// sound stopped.
    /// </summary>
    [Fact]
    public void AnOpenHatchThatScrollsAwayStopsItsWater()
    {
        Play("PlayGround_Water", Bosses.WaterMonster);
        LukScript luk = Next<LukScript>();
        // The boss reaching the hatch opens it, and 2.5 s later its water loop is playing.
        Host.Hit("Water Monster", luk.name);
        Host.RunSeconds(2.5f);
        Assert.True(AudioController.IsSoundPlaying("wt_water_loop"));
        while (luk.gameObject.activeSelf) Host.RunFrames(1);
        Assert.False(AudioController.IsSoundPlaying("wt_water_loop"));
    }

    /// <summary>
    /// The boss throws at the first passer-by ahead of it on its own; its water washes it off.
    /// </summary>
    [Fact]
    public void TheWaterBossWashesAPasserByOffOnItsOwn()
    {
        Play("PlayGround_Water", Bosses.WaterMonster);
        Pers_water_controller pers = Next<Pers_water_controller>();
        Host.Hit("Sosulka_stream", pers.name);
        // The boss's stream alone freezes the passer-by, with no tap from the player.
        Assert.True(pers.frozen);
        Assert.Contains(Trace.Sounds(), s => s.sound == "FireShoot-remade (FX)");
    }

    [Fact]
    public void EncasedPersonFreedScoresThenTheRunEndsInTheMirrorsRefill()
    {
        Play("PlayGround_Stone", Bosses.StoneMonster);
        Pers_stone_controller pers = Next<Pers_stone_controller>();
        Host.Hit("Stone_playground", pers.name);
        Host.Tap(At(pers));
        Assert.Equal(1, UIController.Instance.Score);
        Assert.Contains(Trace.Sounds(), s => s.sound == "Led 5 (FX)");
        EndsInResultAndGoesTo("GameRefillMirrors");
    }

    [Fact]
    public void BurningWindowPutOutScoresThenTheRunEndsInThePipesRefill()
    {
        Play("PlayGround_Fire", Bosses.FireMonster);
        // The boss aims at the window in the middle of the view and its stream reaches it.
        while (GameObject.Find("Sosulka_stream3D") == null) Host.RunFrames(1);
        Assert.Contains(Trace.Sounds(), s => s.sound == "FireShoot-remade (FX)");
        Host.Hit("Sosulka_stream3D", "Window2");
        Assert.True(GameObject.Find("Window2").GetComponent<Window_fire_controller>().fire.isPlaying);
        Host.Tap("Window2");
        Assert.Equal(1, UIController.Instance.Score);
        Assert.False(GameObject.Find("Window2").GetComponent<Window_fire_controller>().fire.isPlaying);
        EndsInResultAndGoesTo("GameRefillPipes");
    }

    [Fact]
    public void FrozenPersonFreedScoresThenTheRunEndsInTheWiresRefill()
    {
        Play("PlayGround_Ice", Bosses.IceMonster);
        Pers_ice_controller pers = Next<Pers_ice_controller>();
        Host.Hit("Sosulka_stream", pers.name);
        Host.Tap(At(pers));
        Assert.Equal(1, UIController.Instance.Score);
        EndsInResultAndGoesTo("GameRefillWires");
    }

    [Fact]
    public void AFreedPersonScoresOnceAndOnlyWhenFrozen()
    {
        Play("PlayGround_Ice", Bosses.IceMonster);
        Pers_ice_controller pers = Next<Pers_ice_controller>();
        Host.Tap(At(pers));
        // A tap before the person is frozen scores nothing.
        Assert.Equal(0, UIController.Instance.Score);
        Host.Hit("Sosulka_stream", pers.name);
        string at = At(pers);
        Host.Tap(at);
        // Two taps at the same point after the freeze still give one point and one sound.
        Host.Tap(at);
        Assert.Equal(1, UIController.Instance.Score);
        Assert.Single(Trace.Sounds(), s => s.sound == "Led 5 (FX)");
    }

    [Fact]
    public void AJumpLiftsTheHeroOverTrashAndHittingTrashFellsHim()
    {
        Play("PlayGround_Ice", Bosses.IceMonster);
        // The run plays for 3.5 s before the hero is looked up and made to jump.
        Host.RunSeconds(3.5f);
        PersonageHero hero = Object.FindObjectOfType<PersonageHero>();
        float ground = hero.transform.position.y;
        Host.Tap("JumpButton");
        Assert.Equal(PersonageHero.state.Jumping, hero.State);
        // The trash is 2 units tall; the hero runs faster over it.
        Assert.True(hero.transform.position.y - ground > 2);
        // While the hero is jumping, the background scrolls at 11.
        Assert.Equal(11f, ParalaxBackground.Instance.Movespeed);
        Host.RunSeconds(1);
        while (GameObject.Find("Trash1") == null) Host.RunSeconds(0.25f);

        Host.Hit(hero.name, "Trash1");
        Assert.Equal(PersonageHero.state.Falling, hero.State);
        // The fall puts the hero back at the height it jumped from and stops the background
        // scrolling.
        Assert.Equal(ground, hero.transform.position.y);
        Assert.Equal(0f, ParalaxBackground.Instance.Movespeed);
        Assert.Contains(Trace.Sounds(), s => s.sound == "padaet 1 (FX)");
    }
}
