/*
 * Dress-up and dress-off scenes are driven by taps and drags, and their sprites are read back to
 * tell which pieces are worn. Each test's constructor boots the host and registers the game. It
 * then registers a loader for each of the three scenes a finished scene can lead to, and each
 * loader only records its scene's name in `loaded`. Load sets the hero on the shared game
 * controller, loads the scene and runs one frame, so each test starts with that hero chosen.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

public class DressTests
{
    readonly List<string> loaded = new List<string>();

    public DressTests()
    {
        Host.Boot();
        Program.RegisterAll();
        // Each foreach pass has its own scene variable, so every loader records its own name.
        foreach (string scene in new[] { "PlaygroundRoad", "PlaygroundSky", "Intro" }) Host.RegisterScene(scene, () => loaded.Add(scene));
    }

    static bool Shown(string path)
    {
        // GameObject.Find returns null when no active object matches, so a wrong path throws here
        // instead of reading as hidden.
        return GameObject.Find(path).GetComponent<SpriteRenderer>().enabled;
    }

    static void Load(string scene, Heroes hero)
    {
        C_Game_Controller.Instance.currentHero = hero;
        Host.LoadScene(scene);
        Host.RunFrames(1);
    }

    [Fact]
    public void TappedCostumeAndDraggedMaskDressTheHippoForTheSkyTrip()
    {
        Load("DressUp", Heroes.SpiderHippa);
        Host.Tap("spider");
        Host.RunSeconds(1.5f);
        Assert.True(Shown("Hippa/SpiderCostume"));
        Assert.False(Shown("Hippa/Body"));

        Host.Drag("Maskspider", "HeadSlot");
        Assert.True(Shown("Hippa/SpiderMask"));
        Assert.False(Shown("Hippa/Head"));
        Host.RunSeconds(1);
        Assert.Equal(new[] { "PlaygroundSky" }, loaded);
    }

    [Fact]
    public void OnlyTheChosenHerosPiecesAreWornAndBatGoesByRoad()
    {
        Load("DressUp", Heroes.HippaBetman);
        Host.Tap("super");
        Host.RunSeconds(1.5f);
        Assert.False(Shown("Hippa/SuperCostume"));
        Assert.True(Shown("Hippa/Body"));

        Host.Drag("bat", "BodySlot");
        Host.Drag("Maskbat", "HeadSlot");
        Assert.True(Shown("Hippa/BatCostume"));
        Host.RunSeconds(1);
        Assert.Equal(new[] { "PlaygroundRoad" }, loaded);
    }

    [Fact]
    public void CostumeDroppedOnTheHeadFliesBackToTheWardrobe()
    {
        Load("DressUp", Heroes.HippaHulk);
        Vector3 start = GameObject.Find("hulk").transform.position;
        Host.Drag("hulk", "HeadSlot");
        Host.RunSeconds(1.5f);
        // Vector3's == allows a tiny float error, so this asserts that the costume came back to
        // where it started.
        Assert.True(start == GameObject.Find("hulk").transform.position);
        Assert.False(Shown("Hippa/HulkCostume"));

        Host.Tap("hulk");
        Host.RunSeconds(1.5f);
        Assert.True(Shown("Hippa/HulkCostume"));
    }

    [Fact]
    public void TappedBodyAndDraggedMaskUndressTheHippoAndSaveForTheHub()
    {
        Load("DressOff", Heroes.IronHippa);
        Assert.True(Shown("Hippa/IronCostume"));
        Assert.True(Shown("Hippa/IronGloves"));
        Host.Tap("body");
        Host.RunSeconds(1.5f);
        Assert.False(Shown("Hippa/IronCostume"));
        Assert.False(Shown("Hippa/IronGloves"));
        Assert.True(Shown("Hippa/Body"));
        Assert.True(Shown("BodySlot"));

        Host.Drag("mask", "HeadSlot");
        Assert.False(Shown("Hippa/IronMask"));
        Host.RunSeconds(1);
        Assert.Equal(new[] { "Intro" }, loaded);
        Assert.Equal((int)Heroes.IronHippa, PlayerPrefs.GetInt("currentHero"));
    }

    [Fact]
    public void PieceDroppedOutsideASlotFliesBackAndIsWornAgain()
    {
        Load("DressOff", Heroes.HippaHulk);
        // The drop target is a world point rather than a slot.
        Host.Drag("mask", "0,-4");
        Assert.False(Shown("Hippa/HulkMask"));
        Assert.True(Shown("Hippa/Head"));
        Host.RunSeconds(1);
        // One second after the drop the mask is back at (3, 2, 0) and worn again, and no scene has
        // loaded.
        Assert.Equal(new Vector3(3, 2, 0), GameObject.Find("mask").transform.position);
        Assert.True(Shown("Hippa/HulkMask"));
        Assert.False(Shown("Hippa/Head"));
        Assert.Empty(loaded);
    }
}
