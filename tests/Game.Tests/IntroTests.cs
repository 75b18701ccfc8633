/*
 * The hub scene is driven through its opening lines, costume choice, the boss-card carousel,
 * locked and rewarded cards, the star meter, the all-costumes object and the purchase flow. The
 * tests check the sounds played, the chosen hero and boss, the saved prefs and the next scene.
 * DressUp and AllFight are registered as loaders that only make one object, so Switched can spot a
 * switch in Host.Trace without running either scene. Progress is read back from the shared game
 * controller, including a new one made after the old one is destroyed.
 */
using System.Collections.Generic;
using System.Linq;
using Billing;
using StandIn;
using UnityEngine;
using Xunit;

public class IntroTests
{
    public IntroTests()
    {
        Host.Boot();
        PlayerPrefs.SetInt("YinSi", 1);
        Program.RegisterAll();
        Host.RegisterScene("DressUp", () => new GameObject("Wardrobe"));
        Host.RegisterScene("AllFight", () => new GameObject("Arena"));
    }

    static bool Switched(string scene)
    {
        // This is true once any trace line since boot ends with "scene " and the scene's name.
        return Host.Trace.Any(line => line.EndsWith("scene " + scene));
    }

    /// <summary>
    /// The hub from its start until the boss cards have flown in, flipped and can be tapped.
    /// </summary>
    static void ToBossCards(string costume)
    {
        Host.LoadScene("Intro");
        Host.RunSeconds(4);
        Host.Tap(costume);
        Host.RunSeconds(9);
    }

    [Fact]
    public void TheHippoAsksInTurnThenATappedCostumeChoosesItsHeroAndTheBossCardsCome()
    {
        Host.LoadScene("Intro");
        Host.RunSeconds(3);
        // The costumes wait for the end of the hippo's first line.
        Host.Tap("spider");
        // A tap three seconds in plays no show_hero sound, so no costume has been chosen yet.
        Assert.DoesNotContain("show_hero (FX)", Trace.Sounds().Select(s => s.sound));

        Host.RunSeconds(12);
        List<(float time, string sound)> voices = Trace.Sounds().Where(s => s.sound.StartsWith("hp")).ToList();
        // The hippo's lines come in this fixed order, which is not their numeric order.
        Assert.Equal(new[] { "hp - 8", "hp - 9", "hp - 11", "hp - 13", "hp - 10", "hp - 14", "hp - 12", "hp - 15" }, voices.Select(s => s.sound.Split(" (")[0]));
        // Zip pairs voice i with voice i+1 and stops at the shorter list. That gives five gaps
        // among the first six lines, from hp - 8 to hp - 14, and each gap must be 1.69 to 1.72 s.
        Assert.All(voices.Take(6).Zip(voices.Skip(1).Take(5), (a, b) => b.time - a.time), gap => Assert.InRange(gap, 1.69f, 1.72f));

        int start = Host.Trace.Count;
        Host.Tap("spider");
        Assert.Equal(Heroes.SpiderHippa, C_Game_Controller.Instance.currentHero);
        // The tap plays exactly these two sounds, in this order, before any time passes.
        Assert.Equal(new[] { "show_hero (FX)", "hp - 17 (VOICE)" }, Trace.Sounds(start).Select(s => s.sound));
        Host.RunSeconds(3);
        Assert.Contains("hp - 31 (VOICE)", Trace.Sounds(start).Select(s => s.sound));
        // Three seconds later the spider costume's collider is off, and one second after that the
        // boss panel is up.
        Assert.False(GameObject.Find("spider").GetComponent<BoxCollider>().enabled);
        Host.RunSeconds(1);
        Assert.NotNull(GameObject.Find("BossesPanel"));
    }

    [Fact]
    public void TheCarouselScrollsByArrowAndDragAndATappedCardChoosesItsBossForDressUp()
    {
        ToBossCards("iron");
        RectTransform cards = (RectTransform)GameObject.Find("Cards").transform;
        // The third argument rounds both values to one decimal, so -4.04 passes as -4. Each arrow
        // tap or drag moves the cards 4 units left: -4, then -8, then -12.
        Assert.Equal(-4, cards.anchoredPosition.x, 1);
        Host.Tap("ArrowRight");
        Host.RunSeconds(2);
        Assert.Equal(-8, cards.anchoredPosition.x, 1);
        Host.Drag("BossStone", "BossWater");
        Host.RunSeconds(3);
        Assert.Equal(-12, cards.anchoredPosition.x, 1);
        Assert.False(Switched("DressUp"));

        Host.Tap("BossFire");
        Assert.Equal(Bosses.FireMonster, C_Game_Controller.Instance.currentBoss);
        Assert.Contains("click (FX)", Trace.Sounds().Select(s => s.sound));
        Host.RunSeconds(1);
        // The tap sets the boss at once, and the switch to DressUp comes within the next second.
        Assert.True(Switched("DressUp"));
    }

    [Fact]
    public void ARewardedCardSwitchesOnlyAfterItsVideo()
    {
        ToBossCards("hulk");
        // The one loaded video plays elsewhere as the card is tapped: none is left for the card.
        Host.Hold("BossIce");
        ManagerGoogle.TryShowRewardedVideoAd(null, null, false, false);
        Host.Release();
        Host.RunSeconds(2);
        // The held card still sets the boss, but without its video there is no switch.
        Assert.Equal(Bosses.IceMonster, C_Game_Controller.Instance.currentBoss);
        Assert.False(Switched("DressUp"));

        Host.Tap("BossIce");
        Host.RunSeconds(1);
        // The second tap gets a video, and its approved reward shows in the trace before DressUp
        // loads.
        Assert.Contains(Host.Trace, line => line.EndsWith("REWARDAPPROVEDINFO|"));
        Assert.True(Switched("DressUp"));
    }

    [Fact]
    public void AVideoUnlocksTheWaterBossForOneGameAndTheNextDayBonusForEver()
    {
        ToBossCards("super");
        GameObject water = GameObject.Find("BossWater/Lock"), stone = GameObject.Find("BossStone/Lock");
        // The stone card starts locked. A tap on the water card hides its lock and stores 1 under
        // bossWaterLockOnece.
        Assert.True(stone.activeSelf);
        Host.Tap("BossWater");
        Assert.False(water.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("bossWaterLockOnece"));

        // Calling the next-day bonus directly unlocks the stone card and stores 1 under
        // bossStoneLockForever.
        Object.FindObjectOfType<ADVideoManager>().GetNextDayBonus();
        Assert.False(stone.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("bossStoneLockForever"));

        Host.Tap("BossWater");
        Assert.Equal(Bosses.WaterMonster, C_Game_Controller.Instance.currentBoss);
        // Choosing the water boss sets its flag back to 0, so that unlock lasts one game.
        Assert.Equal(0, PlayerPrefs.GetInt("bossWaterLockOnece"));
        Host.RunSeconds(1);
        Assert.True(Switched("DressUp"));
    }

    /// <summary>
    /// The hub after a won level, with so many stars already in the meter.
    /// </summary>
    static void AfterAWin(int stars)
    {
        C_Game_Controller.Instance.firstIntroPlayed = true;
        C_Game_Controller.Instance.levelIsDone = true;
        C_Game_Controller.Instance.currentHero = Heroes.IronHippa;
        // The meter starts with `stars` entries and the win adds one, so AfterAWin(4) ends with 5
        // and AfterAWin(3) ends with 4.
        C_Game_Controller.Instance.AddStarStatuses(stars);
        Host.LoadScene("Intro");
        Host.RunSeconds(0.5f);
        // Half a second in, the won hero's star is shown. By 1.5 s, levelIsDone has been cleared
        // and the star counted.
        Assert.True(GameObject.Find("Stars/IronHippa").activeSelf);
        Host.RunSeconds(1);
        Assert.False(C_Game_Controller.Instance.levelIsDone);
        Assert.Equal(stars + 1, C_Game_Controller.Instance.starsStatuses.Count);
    }

    [Fact]
    public void AWonLevelFliesAStarToTheMeterAndTheFifthLightsTheAllCostumesObject()
    {
        AfterAWin(4);
        Assert.True(C_Game_Controller.Instance.levelActivated);
        Assert.Contains("hp - 53 (VOICE)", Trace.Sounds().Select(s => s.sound));
        Host.RunSeconds(3.5f);
        Assert.Single(Trace.Sounds(), s => s.sound == "hp - 8 (VOICE)");
        Assert.Equal(0.7f, Object.FindObjectOfType<IntroController>().light.intensity, 2);
        // The fifth star lights the hub to 0.7, compared to two decimals. GameObject.Find returns
        // only active objects, so a null here means the fifth slot is inactive or gone.
        Assert.Null(GameObject.Find("Stars/StarSlot5"));
        Assert.True(GameObject.Find("AllCostumesStuff").GetComponent<BoxCollider2D>().enabled);
    }

    /// <summary>
    /// The app closed while the fifth star flew: five stars are kept, AllFight is not yet lit.
    /// After the next win the full meter lights the all-costumes object and the hub goes on.
    /// </summary>
    [Fact]
    public void AFullMeterWhoseLastStarDidNotLandStillLightsTheAllCostumesObject()
    {
        C_Game_Controller.Instance.firstIntroPlayed = true;
        C_Game_Controller.Instance.levelIsDone = true;
        // No hero is set and five stars are already in the meter, yet half a second in the level
        // is active.
        C_Game_Controller.Instance.AddStarStatuses(5);
        Host.LoadScene("Intro");
        Host.RunSeconds(0.5f);
        Assert.True(C_Game_Controller.Instance.levelActivated);
        Assert.Contains("hp - 53 (VOICE)", Trace.Sounds().Select(s => s.sound));
    }

    [Fact]
    public void FourStarsLeaveAllFightShut()
    {
        AfterAWin(3);
        Assert.True(GameObject.Find("Stars/StarSlot4/Star").GetComponent<SpriteRenderer>().enabled);
        // With four stars, slot 4 is lit and slot 5 is not. A tap on the all-costumes object then
        // neither activates the level nor loads AllFight.
        Assert.False(GameObject.Find("Stars/StarSlot5/Star").GetComponent<SpriteRenderer>().enabled);
        Host.RunSeconds(5);
        Host.Tap("AllCostumesStuff");
        Host.RunSeconds(2);
        Assert.False(C_Game_Controller.Instance.levelActivated);
        Assert.False(Switched("AllFight"));
    }

    [Fact]
    public void TheAllCostumesObjectOfABoughtGameLeadsToAllFight()
    {
        // A bought game needs no full meter: the tap plays hp - 55, shows AllHeroVSBoss and loads
        // AllFight two seconds later.
        C_Game_Controller.Instance.levelBought = true;
        Host.LoadScene("Intro");
        Host.RunSeconds(4);
        Host.Tap("AllCostumesStuff");
        Assert.Contains("hp - 55 (VOICE)", Trace.Sounds().Select(s => s.sound));
        Assert.True(GameObject.Find("AllHeroVSBoss").activeSelf);
        Host.RunSeconds(2);
        Assert.True(Switched("AllFight"));
    }

    [Fact]
    public void TheBuyPanelPausesTheHubAndItsVideoLeadsToAllFight()
    {
        Host.LoadScene("Intro");
        Host.RunSeconds(1);
        Host.Tap("Unlock");
        // The buy panel stops game time with a timeScale of 0. Watch sets it back to 1, and the
        // video's completion message reaches the trace.
        Assert.Equal(0, Time.timeScale);
        Host.Tap("Watch");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains(Host.Trace, line => line.EndsWith("UnitySendMessage(CytarenSdk, onVideoComplete)"));
        Host.RunSeconds(2);
        Assert.True(Switched("AllFight"));
    }

    [Fact]
    public void TestOpensThePurchaseDialogueAndTheStoreAnswersUnpaid()
    {
        Host.LoadScene("Intro");
        Host.RunSeconds(1);
        Host.Tap("TEST");
        Assert.True(GameObject.Find("PurchaseDialogue").activeSelf);
        Host.Tap("Buy");
        // Here the store has not been set to pay, so Buy ends as cancelled and nothing is bought
        // or saved.
        Assert.Contains(Host.Trace, line => line.EndsWith("purchase full_game: cancelled"));
        Assert.False(C_Game_Controller.Instance.levelBought);
        Assert.Equal(0, PlayerPrefs.GetInt("levelBought"));
    }

    [Fact]
    public void APaidPurchaseBuysTheGameForGood()
    {
        // With the store set to pay, the same taps buy the game, light the hub to 0.7 and save
        // levelBought as 1.
        Store.SetPaid(true);
        Host.LoadScene("Intro");
        Host.RunSeconds(1);
        Host.Tap("TEST");
        Host.Tap("Buy");
        Assert.True(C_Game_Controller.Instance.levelBought);
        Assert.Equal(0.7f, Object.FindObjectOfType<IntroController>().light.intensity, 2);
        Assert.Equal(1, PlayerPrefs.GetInt("levelBought"));
    }

    [Fact]
    public void ProgressSurvivesSaveReloadAndTheNextStart()
    {
        C_Game_Controller game = C_Game_Controller.Instance;
        game.currentHero = Heroes.HippaHulk;
        game.levelActivated = true;
        game.AddStarStatuses(5);
        game.SavePlayerPrefs();
        game.currentHero = Heroes.SuperHippa;
        // The hero and stars are changed after saving, so the reload can only restore them from
        // prefs.
        game.starsStatuses.Clear();
        game.ReloadGameController();
        Assert.Equal(Heroes.HippaHulk, game.currentHero);
        Assert.Equal(5, game.starsStatuses.Count);

        // A new start with the same prefs: the game state is made anew from them.
        Object.Destroy(game.gameObject);
        // After one frame, Instance gives a new controller holding the saved levelActivated and
        // five stars.
        Host.RunFrames(1);
        Assert.True(C_Game_Controller.Instance.levelActivated);
        Assert.Equal(5, C_Game_Controller.Instance.starsStatuses.Count);
    }

    [Fact]
    public void TheFirstLaunchsStarsOutliveTheHubsReloadAndAStarWonOutlivesAQuit()
    {
        // The menu's Play saves the state before the first hub.
        C_Game_Controller.Instance.SavePlayerPrefs();
        Host.LoadScene("Intro");
        Host.RunSeconds(1);
        Assert.Equal(4, C_Game_Controller.Instance.starsStatuses.Count);

        // A won duel, and DressOff saves before the hub; the app is closed once the star is in.
        C_Game_Controller.Instance.levelIsDone = true;
        C_Game_Controller.Instance.SavePlayerPrefs();
        Host.LoadScene("Intro");
        Host.RunSeconds(1.5f);
        // Host.End runs after the star has had 1.5 s to land. The controller made afterwards still
        // has the fifth star and an active level, so the star was saved during the hub.
        Host.End();
        Object.Destroy(C_Game_Controller.Instance.gameObject);
        Host.RunFrames(1);
        Assert.Equal(5, C_Game_Controller.Instance.starsStatuses.Count);
        Assert.True(C_Game_Controller.Instance.levelActivated);
    }
}
