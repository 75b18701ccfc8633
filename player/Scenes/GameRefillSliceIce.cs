// The GameRefillSliceIce scene (the Lava boss): ice blocks thrown across the screen (a pool of
// six, Ice1 to Ice6) to be cut by swiping, the pot between x -2 and 2 that catches the pieces cut
// over it, the slice trail that follows the finger, the picture of 18 pieces that the cuts reveal,
// and the result panel.
using UnityEngine;
using ValnoVik;

public static class GameRefillSliceIceScene
{
    public static void Build()
    {
        Build(false);
    }

    /// <summary>
    /// The scene with its own game, or with the rock-slice variant of it on the same manager.
    /// </summary>
    public static void Build(bool rocks)
    {
        Travel.Camera(5);
        ResultPanelController result = RefillParts.ResultPanel();

        SliceManager manager = new GameObject("SliceManager").AddComponent<SliceManager>();
        Transform left = new GameObject("PotLeft").transform;
        left.position = new Vector3(-2, -4, 0);
        Transform right = new GameObject("PotRight").transform;
        right.position = new Vector3(2, -4, 0);
        Travel.Set(manager, "m_LeftBorder", left);
        Travel.Set(manager, "m_RightBorder", right);
        Travel.Set(manager, "m_SliceTrail", new GameObject("SliceTrail").AddComponent<SliceTrigger>());
        Travel.Set(manager, "m_SpawnCooldown", 2f);
        Travel.Set(manager, "m_AllowedSkins", new[] { "Ice1", "Ice2", "Ice3" });
        Travel.Set(manager, "resultPanel", result);

        Transform picture = new GameObject("Picture").transform;
        SpriteRenderer[] pieces = new SpriteRenderer[18];
        for (int i = 0; i < pieces.Length; i++)
        {
            pieces[i] = new GameObject("Piece" + (i + 1)).AddComponent<SpriteRenderer>();
            pieces[i].transform.SetParent(picture, false);
            pieces[i].transform.localPosition = new Vector3(-4.5f + i % 6 * 1.8f, 3.5f - i / 6 * 1.2f, 1);
            pieces[i].sprite = RefillParts.Sprite("Piece" + (i + 1));
        }
        Travel.Set(manager, "m_SlicedObjecs", pieces);

        SliceObject[] blocks = new SliceObject[6];
        for (int i = 0; i < blocks.Length; i++)
        {
            GameObject block = new GameObject("Ice" + (i + 1));
            block.AddComponent<MeshRenderer>();
            block.AddComponent<Spine.Unity.SkeletonAnimation>();
            block.AddComponent<BoxCollider2D>();
            new GameObject("Splinters").AddComponent<ParticleSystem>().transform.SetParent(block.transform, false);
            blocks[i] = block.AddComponent<SliceObject>();
        }
        Travel.Set(manager, "m_SliceObjects", blocks);

        GameObject game = new GameObject("MiniGame") { tag = "MiniGame" };
        if (rocks) Travel.Set(game.AddComponent<MiniGameRefillRockSlice>(), "m_SliceManager", manager);
        else Travel.Set(game.AddComponent<MiniGameRefillSlice>(), "m_SliceManager", manager);
    }
}
