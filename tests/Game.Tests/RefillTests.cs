/*
 * Plays the four refill mini-games (pipes, wires, mirrors and ice slicing) by tapping and dragging
 * at the positions of scene objects. Each test checks that finishing the game shows the result
 * panel, whose Next button loads the boss's super fight. Helpers find grid cells, panel buttons
 * and mirrors by the sprite name on their first child's Image. Other helpers read the trace for
 * slice sounds and for the last loaded scene. The last test opens a mini-game through
 * MiniGameManager over a Main scene and closes it again.
 */
using System.Globalization;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using ValnoVik;
using Xunit;

public class RefillTests
{
    public RefillTests()
    {
        Host.Boot();
        Program.RegisterAll();
        Host.RegisterScene("RockSlice", () => GameRefillSliceIceScene.Build(true));
    }

    static void Play(string scene, Bosses boss)
    {
        C_Game_Controller.Instance.currentBoss = boss;
        Host.LoadScene(scene);
        Host.RunFrames(2);
    }

    static void TapAt(Vector3 point)
    {
        // The invariant culture keeps a dot as the decimal mark whatever the machine's locale, so
        // x = 1.5 is sent as "1.5,…" and not "1,5,…", which would split wrongly at the comma.
        Host.Tap(point.x.ToString(CultureInfo.InvariantCulture) + "," + point.y.ToString(CultureInfo.InvariantCulture));
    }

    static string LastScene()
    {
        // Takes the last trace line containing " scene " and returns its last space-separated
        // word: a line ending "scene Fight_Water" yields Fight_Water.
        return Host.Trace.Last(line => line.Contains(" scene ")).Split(' ').Last();
    }

    static int Slices()
    {
        // Each cut starts a sound whose name begins "Led ", so counting these sounds counts cuts.
        return Trace.Sounds().Count(s => s.sound.StartsWith("Led "));
    }

    static string Picture(Component c)
    {
        return c.transform.GetChild(0).GetComponent<Image>().sprite.name;
    }

    static PipeBase[] Cells()
    {
        return GameObject.Find("Canvas/Grid/Map").GetComponentsInChildren<PipeBase>();
    }

    static PipeBase Highlighted()
    {
        // The cell with an active outline is the one awaiting a shape. First throws if no cell is
        // highlighted.
        return Cells().First(p => p.outline.gameObject.activeSelf);
    }

    static PipePanelButton[] Buttons()
    {
        return GameObject.Find("Canvas/PipesPanel").GetComponentsInChildren<PipePanelButton>();
    }

    /// <summary>
    /// Taps the panel's button whose picture is that shape's.
    /// </summary>
    static void TapShape(string shape)
    {
        TapAt(Buttons().First(b => Picture(b) == shape).transform.position);
    }

    /// <summary>
    /// Fills the highlighted cell with its shape, one after another, until every cell is done.
    /// </summary>
    static void FillPipes()
    {
        while (Cells().Any(p => !p.isFinished))
        {
            // The highlighted cell's required type, as text, is the picture name of the matching
            // panel button. The loop repeats until no cell is left unfinished.
            TapShape(Highlighted().currentPipe.type.ToString());
        }
    }

    static void TapNext(string superFight)
    {
        Assert.True(GameObject.Find("ResultCanvas/ResultPanel").activeSelf);
        Host.Tap("Next");
        Host.RunSeconds(0.5f);
        Assert.Equal(superFight, LastScene());
    }

    [Theory]
    [InlineData(Bosses.WaterMonster, "FightSuper_Water")]
    [InlineData(Bosses.FireMonster, "FightSuper_Fire")]
    public void PipesLaidSendTheFireEngineOffAndLeadToTheBossSuperFight(Bosses boss, string superFight)
    {
        Play("GameRefillPipes", boss);
        FillPipes();
        Assert.Contains(Trace.Sounds(), s => s.sound == "trevoga (FX)");
        // Thirteen seconds let the fire engine drive off to about x = 40 before Next is tapped.
        Host.RunSeconds(13);
        Assert.Equal(40f, GameObject.Find("FireEngine").transform.position.x, 1);
        TapNext(superFight);
    }

    [Fact]
    public void TheFireEnginesAlarmStopsWhenThePipesGameIsLeftThoughTheLastPipeIsTappedAgain()
    {
        Play("GameRefillPipes", Bosses.WaterMonster);
        FillPipes();
        foreach (PipePanelButton button in Buttons()) TapAt(button.transform.position);
        Host.RunSeconds(13);
        TapNext("FightSuper_Water");
        Assert.False(OBTAVEL.Audio.AudioControllerBase.IsSoundPlaying("trevoga"));
    }

    [Fact]
    public void WrongPipeShapeIsRefused()
    {
        Play("GameRefillPipes", Bosses.WaterMonster);
        PipeBase cell = Highlighted();
        // Picks the first panel picture that differs from the cell's required type, so the tap is
        // always a wrong shape.
        TapShape(Buttons().Select(Picture).First(s => s != cell.currentPipe.type.ToString()));
        Assert.False(cell.isFinished);
        Assert.Same(cell, Highlighted());
        Assert.DoesNotContain(Trace.Sounds(), s => s.sound == "trubi (FX)");
    }

    [Fact]
    public void WiresLaidLeadToTheIceSuperFight()
    {
        Play("GameRefillWires", Bosses.IceMonster);
        FillPipes();
        Host.RunSeconds(3);
        TapNext("FightSuper_Ice");
    }

    static MirrorBase Mirror(string picture)
    {
        return GameObject.Find("Canvas/Grid/Mirrors").GetComponentsInChildren<MirrorBase>().First(m => Picture(m) == picture);
    }

    static MirrorBase[] TurningMirrors()
    {
        return GameObject.Find("Canvas/Grid/Mirrors").GetComponentsInChildren<MirrorBase>().Where(m => Picture(m) == "Mirror").ToArray();
    }

    static Vector2[] Beam()
    {
        return GameObject.Find("Beam").GetComponent<UILineRenderer>().Points;
    }

    [Fact]
    public void MirrorsTurnedToLeadTheLightToTheEndLeadToTheStoneSuperFight()
    {
        Play("GameRefillMirrors", Bosses.StoneMonster);
        foreach (MirrorBase mirror in TurningMirrors())
        {
            // Each tap turns the mirror one step, with 0.3 s allowed for the turn, until its
            // position equals its solving position.
            while (mirror.rotationPosition != mirror.resultPosition)
            {
                TapAt(mirror.transform.position);
                Host.RunSeconds(0.3f);
            }
        }
        Assert.Equal(Mirror("LightEnd").rectTransform.anchoredPosition, Beam().Last());
        Host.RunSeconds(3);
        TapNext("FightSuper_Stone");
    }

    [Fact]
    public void TurningAMirrorChangesTheBeamsPath()
    {
        Play("GameRefillMirrors", Bosses.StoneMonster);
        Vector2[] before = Beam();
        TapAt(TurningMirrors()[0].transform.position);
        Host.RunSeconds(0.3f);
        Assert.Contains(Trace.Sounds(), s => s.sound == "Povorot linz (FX)");
        Assert.NotEqual(before, Beam());
    }

    /// <summary>
    /// Swipes from each block in flight that is not cut yet down to the bottom of the screen.
    /// </summary>
    static void SwipeBlocks()
    {
        // Blocks are named Ice1 to Ice6. A block that is missing, or whose collider is off because
        // it is already cut, is skipped.
        for (int i = 1; i <= 6; i++)
        {
            GameObject block = GameObject.Find("Ice" + i);
            if (block != null && block.GetComponent<BoxCollider2D>().enabled) Host.Drag(block.name, "0,-5");
        }
    }

    [Fact]
    public void ThirtySixIceBlocksCutLeadToTheMeteorSuperFight()
    {
        Play("GameRefillSliceIce", Bosses.LavaMonster);
        // Swipes in half-second rounds until 36 cuts are heard. The cap of 200 rounds makes a
        // stuck game fail on the count below instead of looping forever.
        for (int i = 0; i < 200 && Slices() < 36; i++)
        {
            SwipeBlocks();
            Host.RunSeconds(0.5f);
        }
        Assert.Equal(36, Slices());
        Host.RunSeconds(4);
        // Four seconds after the last cut, Piece18 is expected to be fully opaque.
        Assert.Equal(1f, GameObject.Find("Piece18").GetComponent<SpriteRenderer>().color.a);
        TapNext("FightSuper_Meteor");
    }

    [Fact]
    public void ABlockIsCutOnceInTheRockSliceVariantToo()
    {
        Play("RockSlice", Bosses.LavaMonster);
        Host.Drag("Ice1", "0,-5");
        // A second drag on the same block must add no further cut sound.
        Host.Drag("Ice1", "0,-5");
        Assert.Equal(1, Slices());
    }

    [Fact]
    public void TheManagerOpensItsMiniGameOverTheMainSceneAndTheMiniGameClosesIt()
    {
        Host.LoadScene("Main");
        GameObject city = new GameObject("City");
        MiniGameManager manager = new GameObject("Manager").AddComponent<MiniGameManager>();
        // Travel.Set puts the City object into the manager's m_SceneObjects. The test expects City
        // to be hidden while the mini-game is open and shown again once it closes.
        Travel.Set(manager, "m_SceneObjects", new[] { city });
        manager.Init(OBTAVEL.Scenes.GameRefillMirrors);
        Host.RunFrames(3);
        Assert.Null(GameObject.Find("Canvas/Grid/Mirrors"));

        // After Init and three frames the mini-game is still not in the scene. OpenScene must show
        // it at once, with no frames run.
        manager.OpenScene();
        Assert.NotNull(GameObject.Find("Canvas/Grid/Mirrors"));
        Assert.False(city.activeSelf);
        MiniGameRefillMirrors.instance.CloseMiniGame();
        Assert.False(manager.isOpened);
        Assert.Null(GameObject.Find("Canvas/Grid/Mirrors"));
        Assert.True(city.activeSelf);
        Assert.True(manager.gameObject.activeSelf);
    }
}
