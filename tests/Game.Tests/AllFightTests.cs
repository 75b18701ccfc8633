using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class AllFightTests
{
    /// <summary>
    /// The tokens in the order of the minions they beat (the minions' index).
    /// </summary>
    static readonly string[] tokens = { "Bat", "Spider", "Hulk", "Super", "Iron" };

    readonly AllFightController fight;

    /// <summary>
    /// Plays AllFight past its intro: the tokens can be dragged and the first minions come.
    /// </summary>
    public AllFightTests()
    {
        Host.Boot();
        PlayerPrefs.SetInt("YinSi", 1);
        Program.RegisterAll();
        Host.LoadScene("AllFight");
        Host.RunSeconds(21);
        fight = Object.FindObjectOfType<AllFightController>();
    }

    /// <summary>
    /// The slot of the lane a minion walks in (the lanes are 3, -1.5 and -6 high).
    /// </summary>
    static string Slot(Component minion)
    {
        float y = minion.transform.position.y;
        return y > 0 ? "Slot1" : y > -4 ? "Slot2" : "Slot3";
    }

    /// <summary>
    /// The result panel's stars shown, then Next switches to Intro.
    /// </summary>
    static void EndsWithStarsThenIntro(params string[] shown)
    {
        Transform stars = GameObject.Find("Canvas/ResultPanel/Stars").transform;
        Assert.Equal(shown, stars.Cast<Transform>().Where(s => s.localScale == Vector3.one).Select(s => s.name));
        int loads = Host.Trace.Count;
        Host.Tap("Next");
        Host.RunSeconds(2);
        Assert.Contains(Host.Trace.Skip(loads), line => line.EndsWith("scene Intro"));
    }

    [Fact]
    public void TheHeroThatBeatsEachComingMinionStandsInItsLaneAndTheHeroesWin()
    {
        for (int i = 0; i < 400 && !GameObject.Find("Canvas/ResultPanel"); i++)
        {
            AAllFightBossController minion = Object.FindObjectOfType<AAllFightBossController>();
            if (minion != null && !GameObject.Find(Slot(minion) + "/" + tokens[minion.index])) Host.Drag(tokens[minion.index], Slot(minion));
            Host.RunSeconds(0.5f);
        }
        Host.RunSeconds(3);
        Assert.True(C_Game_Controller.Instance.allFightWin);
        Assert.Equal(1, fight.Health.fillAmount);
        Assert.Single(Trace.Sounds(), s => s.sound == "hp - 57 (FX)");
        Assert.Contains(Trace.Sounds(), s => s.sound == "hp - 59 (FX)");
        EndsWithStarsThenIntro("Star1", "Star2", "Star3");
    }

    [Fact]
    public void TwoHeroesKnockedDownByMinionsLoseWithOneStarAndTheOthersStandInTheirPlaces()
    {
        for (int knocked = 0; knocked < 2; knocked++)
        {
            AAllFightBossController minion = null;
            for (int i = 0; i < 100 && minion == null; i++)
            {
                Host.RunSeconds(0.1f);
                minion = Object.FindObjectOfType<AAllFightBossController>();
            }
            string wrong = tokens[(minion.index + 1) % 5];
            Host.Drag(wrong, Slot(minion));
            Host.Hit(minion.name, wrong + "Fighter");
            Host.RunSeconds(2);
        }
        Host.RunSeconds(3);
        Assert.False(C_Game_Controller.Instance.allFightWin);
        Assert.Equal(0, fight.Health.fillAmount);
        Assert.Contains(Trace.Sounds(), s => s.sound == "hp - 60 (FX)");
        // The three never placed are back in their own places in the row.
        Transform[] row = GameObject.Find("Heroes").transform.Cast<Transform>().Where(t => t.GetComponent<ColourController>()).ToArray();
        Assert.Equal(3, row.Length);
        Assert.All(row, hero => Assert.Equal(new Vector3(-19 + 2.5f * System.Array.IndexOf(tokens, hero.name), 8, 0), hero.position));
        EndsWithStarsThenIntro("Star3");
    }

    /// <summary>
    /// The first hero placed is the tutorial's answer: a wrong one plays the hint and does not
    /// fire; the right one swapped into its slot kills the minion, which adds 0.02 to the bar.
    /// </summary>
    [Fact]
    public void TheBannerColliderTakesTheBannersSizeWhileItShows()
    {
        // 320 by 50 pixels of a 1080-pixel screen 20 units high, grown by a fifth of its height.
        BoxCollider2D banner = GameObject.Find("BannerCollider").GetComponent<BoxCollider2D>();
        Assert.Equal(6.11f, banner.size.x, 2);
        Assert.Equal(1.11f, banner.size.y, 2);
        ManagerGoogle.HideSmallBanner(true);
        Assert.Equal(Vector2.zero, banner.size);
    }

    [Fact]
    public void AWrongHeroPlaysTheHintAndTheRightOneSwappedInKills()
    {
        AAllFightBossController minion = Object.FindObjectOfType<AAllFightBossController>();
        string right = tokens[minion.index], wrong = tokens[(minion.index + 1) % 5];
        string other = Slot(minion) == "Slot1" ? "Slot2" : "Slot1";
        Host.Drag(wrong, Slot(minion));
        Host.RunSeconds(1);
        Assert.Contains(Trace.Sounds(), s => s.sound == "hp - 58 (FX)");
        Assert.True(C_Game_Controller.Instance.trainAllFightDone);
        Assert.Equal(1, minion.Health.fillAmount);

        Host.Drag(right, other);
        Host.Drag(right, Slot(minion));
        Assert.NotNull(GameObject.Find(other + "/" + wrong));
        Host.RunSeconds(0.5f);
        Assert.True(minion == null);
        Assert.True(fight.Health.fillAmount > 0.51f);
    }

    /// <summary>
    /// A hero goes back to the row only a while after the last minion it beats: Super, which
    /// first looked long at other minions, then hit a cloud, stays a while in front of the others.
    /// </summary>
    [Fact]
    public void AHeroThatHitsReturnsToTheRowOnlyAWhileLater()
    {
        AAllFightBossController cloud = null, other = null;
        while (cloud == null || other == null)
        {
            Host.RunSeconds(0.1f);
            // The first minion ahead in each lane, the one the hero there sees.
            AAllFightBossController[] first = Object.FindObjectsOfType<AAllFightBossController>().Where(m => m.transform.position.x > -7)
                .OrderBy(m => m.transform.position.x).GroupBy(Slot).Select(lane => lane.First()).ToArray();
            cloud = first.FirstOrDefault(m => m is CloudController);
            other = first.FirstOrDefault(m => !(m is CloudController) && m.transform.position.x > 0);
        }
        string own = Slot(cloud), lane = Slot(other);
        Host.Drag("Super", lane);
        Host.RunSeconds(2);
        Host.Drag("Super", own);
        Host.RunSeconds(0.5f);
        Host.Drag("Super", lane);
        Host.RunSeconds(0.2f);
        Assert.NotNull(GameObject.Find(lane + "/Super"));
        Host.RunSeconds(2);
        Assert.Null(GameObject.Find(lane + "/Super"));
    }

    /// <summary>
    /// Played again from the pause menu before the tutorial was answered, the new round's first
    /// hero answers the hint once.
    /// </summary>
    [Fact]
    public void AfterARestartTheFirstHeroPlacedAnswersTheHintOnce()
    {
        Host.Tap("PauseButton");
        Host.RunSeconds(1);
        Host.Tap("Restart");
        Host.RunSeconds(22);
        int from = Host.Trace.Count;
        AAllFightBossController minion = Object.FindObjectOfType<AAllFightBossController>();
        Host.Drag(tokens[(minion.index + 1) % 5], Slot(minion));
        Assert.Single(Trace.Sounds(from), s => s.sound == "hp - 58 (FX)");
    }
}
