using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DuelTests
{
    public DuelTests()
    {
        Host.Boot();
        PlayerPrefs.SetInt("YinSi", 1);
        Program.RegisterAll();
        // The game's statics outlive the host's boots, unlike a phone's process.
        Fight_Controller.isStreamActive = Fight_Controller.isAuraActive = false;
    }

    static float Health
    {
        get { return GameObject.Find("Canvas/Health").GetComponent<Image>().fillAmount; }
    }

    static bool Ready(string button)
    {
        return GameObject.Find("Canvas/" + button).GetComponent<Button>().interactable;
    }

    /// <summary>
    /// Comes to the duel as the super fight's panel does: the game state reloaded (which clears
    /// the last duel's winner), the hero chosen.
    /// </summary>
    static void Start(string scene, Heroes hero)
    {
        C_Game_Controller.Instance.ReloadGameController();
        C_Game_Controller.Instance.currentHero = hero;
        Host.LoadScene(scene);
        Host.RunSeconds(1);
    }

    /// <summary>
    /// Plays the duel as a child would until the hero wins: the aura held through each stream,
    /// else the second super attack, else the first, else a shot at the boss; the physics reports
    /// what reaches the boss (the hero itself, the spider's core, the iron hero's fireballs, the
    /// shot).
    /// </summary>
    static void Win(string hero, string shot, string boss)
    {
        for (int i = 0; i < 400 && !C_Game_Controller.Instance.hero_is_win; i++)
        {
            if (Fight_Controller.isStreamActive)
            {
                Host.Hold("AuraButton");
                while (Fight_Controller.isStreamActive) Host.RunSeconds(0.5f);
                Host.Release();
            }
            else if (Ready("SuperAttack2Button"))
            {
                Host.Tap("SuperAttack2Button");
                Host.RunSeconds(1.5f);
                if (shot == "Web") Host.Hit("BlueCore", boss);
                for (int ball = 0; shot == "Fire" && ball < 4; ball++) Host.Hit("FireBall", boss);
                Host.RunSeconds(0.5f);
            }
            else if (Ready("SuperAttackButton"))
            {
                Host.Tap("SuperAttackButton");
                Host.Hit(hero, boss);
            }
            else
            {
                Host.Tap("5,0");
                if (GameObject.Find(shot) != null) Host.Hit(shot, boss);
            }
        }
    }

    /// <summary>
    /// A won duel: the boss's last words, then the balloons, a voice, three stars, a counted win;
    /// the panel's button leads to DressOff.
    /// </summary>
    static void Won()
    {
        Assert.Equal(1f, Health);
        Host.RunSeconds(10);
        Assert.Equal(1, C_Game_Controller.Instance.countWin);
        Assert.True(C_Game_Controller.Instance.levelIsDone);
        string[] sounds = Trace.Sounds().Select(s => s.sound).ToArray();
        Assert.Contains("b-1 (FX)", sounds);
        Assert.Contains("b-3 (FX)", sounds);
        Assert.Contains(sounds, s => s.StartsWith("hp - 2"));
        Assert.Contains(GameObject.Find("Balloons").transform.Cast<Transform>(), b => b.gameObject.activeSelf && b.name == "Balloon(Clone)");
        Transform stars = GameObject.Find("Canvas/ResultPanel/Stars").transform;
        Assert.All(stars.Cast<Transform>(), star => Assert.Equal(Vector3.one, star.localScale));
        int from = Host.Trace.Count;
        Host.Tap("Next");
        Host.RunSeconds(2);
        Assert.Contains(Host.Trace.Skip(from), line => line.EndsWith("scene DressOff"));
    }

    /// <summary>
    /// Bullets that hit the hero take 0.05 each until the boss wins: its words, one star.
    /// </summary>
    static void Lost(string hero)
    {
        int wins = C_Game_Controller.Instance.countWin;
        for (int i = 0; i < 200 && !C_Game_Controller.Instance.boss_is_win; i++)
        {
            Host.RunSeconds(0.5f);
            ABullet_fight bullet = Object.FindObjectOfType<ABullet_fight>();
            if (bullet != null) Host.Hit(bullet.name, hero);
        }
        Assert.Equal(0f, Health);
        Host.RunSeconds(5);
        Assert.Contains(Trace.Sounds(), s => s.sound == "b-4 (FX)");
        Assert.Equal(wins, C_Game_Controller.Instance.countWin);
        Transform stars = GameObject.Find("Canvas/ResultPanel/Stars").transform;
        Assert.Equal(Vector3.one, stars.GetChild(2).localScale);
        Assert.Equal(Vector3.zero, stars.GetChild(0).localScale);
    }

    [Fact]
    public void MeteorDuelIsWonByTheBatsAndLostToMeteors()
    {
        Start("Fight_Meteor", Heroes.HippaBetman);
        Win("HippaBetman", "Mouses", "LavaMonster");
        Won();
        Start("Fight_Meteor", Heroes.HippaBetman);
        Lost("HippaBetman");
    }

    [Fact]
    public void WaterDuelIsWonByTheWebAndItsCoreAndLostToSlime()
    {
        Start("Fight_Water", Heroes.SpiderHippa);
        Win("SpiderHippa", "Web", "WaterMonster");
        Won();
        Start("Fight_Water", Heroes.SpiderHippa);
        Lost("SpiderHippa");
    }

    [Fact]
    public void StoneDuelIsWonByTheScreamAndLostToRocks()
    {
        Start("Fight_Stone", Heroes.HippaHulk);
        Win("HippaHulk", "Scream", "StoneMonster");
        Won();
        Start("Fight_Stone", Heroes.HippaHulk);
        Lost("HippaHulk");
    }

    [Fact]
    public void FireDuelIsWonByFireballsAndLostToMeteors()
    {
        Start("Fight_Fire", Heroes.IronHippa);
        Win("IronHippa", "Fire", "FireMonster");
        Won();
        Start("Fight_Fire", Heroes.IronHippa);
        Lost("IronHippa");
    }

    [Fact]
    public void IceDuelIsWonByTheLaserAndLostToIcicles()
    {
        Start("Fight_Ice", Heroes.SuperHippa);
        Win("SuperHippa", "Liser", "IceMonster");
        Won();
        Start("Fight_Ice", Heroes.SuperHippa);
        Lost("SuperHippa");
    }

    /// <summary>
    /// After a won duel 40 balloons rise from below into the view; a tap where one is shown pops
    /// the balloons under the finger (one popped lets the next one under it be hit), each with a
    /// poof, counts them and sends up new ones in their place.
    /// </summary>
    [Fact]
    public void VictoryBalloonsRiseIntoViewPopUnderTheFingerAndAreCounted()
    {
        Start("Fight_Meteor", Heroes.HippaBetman);
        Win("HippaBetman", "Mouses", "LavaMonster");
        Host.RunSeconds(9);
        Transform balloons = GameObject.Find("Balloons").transform;
        Assert.Equal(40, balloons.Cast<Transform>().Count(b => b.gameObject.activeSelf && b.name == "Balloon(Clone)"));
        Text count = GameObject.Find("Canvas/PoppedCount").GetComponent<Text>();
        int from = Host.Trace.Count;
        Vector3 shown = balloons.Cast<Transform>().First(b => b.gameObject.activeSelf && Mathf.Abs(b.position.y) < 9).position;
        Host.Tap(System.FormattableString.Invariant($"{shown.x},{shown.y}"));
        int popped = int.Parse(count.text);
        Assert.True(popped > 0);
        Assert.Equal(popped, Trace.Sounds(from).Count(s => s.sound.StartsWith("BalloonPop")));
        Assert.Equal(40, balloons.Cast<Transform>().Count(b => b.gameObject.activeSelf && b.name == "Balloon(Clone)"));
    }

    /// <summary>
    /// Only objects in play touch: no web flies before a tap, so none reaches the boss.
    /// </summary>
    [Fact]
    public void AShotNotInPlayReachesNothing()
    {
        Start("Fight_Water", Heroes.SpiderHippa);
        Assert.Throws<System.ArgumentException>(() => Host.Hit("Web", "WaterMonster"));
        Assert.Equal(0.5f, Health);
    }

    /// <summary>
    /// A stream drains the bar unless the aura is held: held, the bar stays; let go, it drains.
    /// </summary>
    [Fact]
    public void TheAuraHeldStopsTheStreamDrainingTheBar()
    {
        Start("Fight_Water", Heroes.SpiderHippa);
        while (!Fight_Controller.isStreamActive) Host.RunSeconds(0.5f);
        Host.Hold("AuraButton");
        float held = Health;
        Host.RunSeconds(2);
        Assert.Equal(held, Health);
        Host.Release();
        Host.RunSeconds(1);
        Assert.True(Health < held);
    }

    /// <summary>
    /// Every 30 s the boss streams less and throws less: 20 and 80 in a hundred, then 15 and 70,
    /// then 10 and 60.
    /// </summary>
    [Fact]
    public void TheBossWeakensEveryThirtySeconds()
    {
        Start("Fight_Stone", Heroes.HippaHulk);
        ABossFight boss = Object.FindObjectOfType<ABossFight>();
        Assert.Equal((20, 80), (boss.indexStream, boss.indexBullet));
        Host.Hold("AuraButton");
        Host.RunSeconds(30);
        Assert.Equal((15, 70), (boss.indexStream, boss.indexBullet));
        Host.RunSeconds(30);
        Assert.Equal((10, 60), (boss.indexStream, boss.indexBullet));
        Host.Release();
    }

    /// <summary>
    /// The bar stays within 0 and 1: a full bar takes the boss out of play (no more hits) and the
    /// win counts once; an empty one ends the duel at 0.
    /// </summary>
    [Fact]
    public void TheBarStaysWithinEmptyAndFullAndEachEndCountsOnce()
    {
        Start("Fight_Ice", Heroes.SuperHippa);
        Win("SuperHippa", "Liser", "IceMonster");
        Assert.Throws<System.ArgumentException>(() => Host.Hit("SuperHippa", "IceMonster"));
        Assert.Equal(1f, Health);
        Host.RunSeconds(9);
        Assert.Equal(1, C_Game_Controller.Instance.countWin);
        Start("Fight_Ice", Heroes.SuperHippa);
        Lost("SuperHippa");
    }

    /// <summary>
    /// A bullet tapped bursts once.
    /// </summary>
    [Fact]
    public void ATappedBulletBurstsOnce()
    {
        Start("Fight_Water", Heroes.SpiderHippa);
        ABullet_fight bullet;
        while ((bullet = Object.FindObjectOfType<ABullet_fight>()) == null) Host.RunSeconds(0.1f);
        int from = Host.Trace.Count;
        Host.Tap(bullet.name);
        Assert.False(bullet.gameObject.activeSelf);
        Assert.Single(Trace.Sounds(from), s => s.sound == "slime (FX)");
    }

    /// <summary>
    /// Knocked down during its first super attack and once more after it is up, the hero sends
    /// no shot while it is down.
    /// </summary>
    [Fact]
    public void AHeroKnockedDownInItsSuperAttackTakesNoTapWhileDownAgain()
    {
        Start("Fight_Meteor", Heroes.HippaBetman);
        while (!Ready("SuperAttackButton") || Fight_Controller.isStreamActive) Host.RunSeconds(0.5f);
        Host.Tap("SuperAttackButton");
        for (int fall = 0; fall < 2; fall++)
        {
            ABullet_fight bullet;
            while ((bullet = Object.FindObjectOfType<ABullet_fight>()) == null || Fight_Controller.isStreamActive) Host.RunSeconds(0.1f);
            Host.Hit(bullet.name, "HippaBetman");
            Host.RunSeconds(1.1f * (1 - fall));
        }
        Host.Hold("5,0");
        Assert.Null(GameObject.Find("Mouses"));
        Host.Release();
    }

    /// <summary>
    /// The fight tutorial's objects (no scene loads it), here in the water duel.
    /// </summary>
    static FlowerSceneTraining Training()
    {
        Start("Fight_Water", Heroes.SpiderHippa);
        GameObject spike = CityRun.Prefab("Spike");
        spike.AddComponent<C_Spike_fight>();
        CityRun.Box(spike, 1, 1, 0, false);
        spike.AddComponent<PoolObject>();
        GameObject pools = new GameObject("TrainingPools");
        pools.SetActive(false);
        Travel.Set(pools.AddComponent<PoolSetup>(), "pools", new[] { spike.transform, CityRun.Prefabs.Find("SlimeCloud"), CityRun.Prefabs.Find("SpikyExplosion"), CityRun.Prefabs.Find("SlimeBall") }
            .Select(t => new PoolManager.PoolPart { name = t.name, prefab = t.GetComponent<PoolObject>(), count = 1 }).ToArray());
        pools.SetActive(true);
        GameObject strip = CityRun.Prefab("Strip");
        strip.transform.position = new Vector3(15, -3, 0);
        strip.AddComponent<C_StripMove>().endPos = CityRun.Point("StripEnd", -30, 0);
        CityRun.Box(strip, 2, 1, 0, true);
        FlowerSceneTraining training = new GameObject("Training").AddComponent<FlowerSceneTraining>();
        training.BossAnim = new GameObject("Flower").AddComponent<Animator>();
        training.start_pos = CityRun.Point("SpikeStart", 0, 3);
        training.PrefabBulletName1 = spike;
        training.strip = strip;
        training.auraButton = GameObject.Find("Canvas/AuraButton");
        training.auraButton.SetActive(false);
        return training;
    }

    /// <summary>
    /// The fight tutorial (no scene loads it; here in the water duel): two phrases, then a spike a
    /// second; a tapped spike brings the strip, the strip on the hero the hint to break free, a
    /// tap on the hero the aura hint and button, the aura the next strip, and that strip on the
    /// aura the last phrase, which marks the training done.
    /// </summary>
    [Fact]
    public void TheTrainingHintsLeadFromSpikesThroughTheStripToTheAura()
    {
        FlowerSceneTraining training = Training();
        int from = Host.Trace.Count;

        Host.RunSeconds(3);
        Host.Tap("Spike");
        Assert.Single(Trace.Sounds(from), s => s.sound == "kolyska (FX)");
        Host.Hit("Strip(Clone)", "SpiderHippa");
        Host.Tap("SpiderHippa");
        Assert.True(training.auraButton.activeSelf);
        Host.Hold("AuraButton");
        Host.Hit("Strip(Clone)", "Aura");
        Host.Release();
        string[] sounds = Trace.Sounds(from).Select(s => s.sound).Where(s => s.StartsWith("hp - ") || s.StartsWith("sliz 3") || s.StartsWith("polzet")).Distinct().ToArray();
        Assert.Equal(new[] { "hp - 31 (FX)", "hp - 32 (FX)", "sliz 3 (FX)", "polzet (FX)", "hp - 49 (FX)", "hp - 50 (FX)", "hp - 34 (FX)" }, sounds);
        Assert.True(C_Game_Controller.Instance.trainPlaygroundDone);
    }

    /// <summary>
    /// Caught by the strip a third time, the hero hears the last phrase alone, with no hint to
    /// break free over it.
    /// </summary>
    [Fact]
    public void TheThirdCatchByTheStripEndsTheTrainingWithTheLastPhraseAlone()
    {
        Training();
        Host.RunSeconds(3);
        Host.Tap("Spike");
        for (int caught = 1; caught < 3; caught++)
        {
            Host.Hit("Strip(Clone)", "SpiderHippa");
            Host.Tap("SpiderHippa");
            Host.Hold("AuraButton");
            Host.Release();
        }
        int from = Host.Trace.Count;
        Host.Hit("Strip(Clone)", "SpiderHippa");
        Assert.Equal(new[] { "hp - 34 (FX)" }, Trace.Sounds(from).Select(s => s.sound).Where(s => s.StartsWith("hp - ")));
    }
}
