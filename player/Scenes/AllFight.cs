// AllFight, as its scene file would make it: the camera (with a Physics2DRaycaster, so the event
// system drags the heroes' tokens, world sprites with colliders in layer 17), the main boss at the
// right walking between the three lanes' ends, the minions' prefabs (Lava, Water, Slime, Cloud,
// Flower, each tagged as the hero that beats it looks for it), the five intro heroes that shrink
// away at 19 s, the five tokens in the upper row (Bat, Spider, Hulk, Super, Iron: a ColourController
// and a DragablePersAllFight, tagged as the minion they beat, the hero fighter as their first child),
// the three lane slots (Slot1..Slot3 at the left), the box behind them, the banner's collider, the
// tutorial hand (clear), the canvas with the health bar (half full at the start) and the result panel, whose Next goes to
// Intro. A token dragged onto a slot stands in its lane and fires at the minions it matches: its
// particles reach them as the engine reports (StandIn.ParticleCollisions); a minion that reaches a
// hero is a contact the physics would report (the player's `hit Lava(Clone) BatFighter`).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class AllFightScene
{
    /// <summary>
    /// The lanes' heights, top to bottom; the slots stand at the left, the minions come from the
    /// right.
    /// </summary>
    static readonly float[] lanes = { 3, -1.5f, -6 };

    const float slotX = -11, spawnX = 10;

    const int tokenLayer = 17;

    public static void Build()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(-4, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 10;
        camera.AddComponent<Physics2DRaycaster>().eventMask = 1 << tokenLayer;

        // A box that keeps to the banner's size and place; the banner shows from 14 s.
        GameObject banner = new GameObject("BannerCollider");
        banner.AddComponent<BoxCollider2D>();
        banner.AddComponent<OBTAVEL.ADS.BannerPannelCollider>();

        Travel.Pools(Effect("SparksExplosionBigger"), Effect("meteor_blast_big"), Effect("Smoke"), Effect("SlimeCloud"), Effect("Hit_Electric"));

        AllFightController fight = new GameObject("AllFightController").AddComponent<AllFightController>();
        fight.UI = Ui(out fight.Health);
        fight.BOSS = Boss();
        fight.poses = new List<Transform>();
        fight.heroPoses = new List<Transform>();
        for (int i = 0; i < lanes.Length; i++)
        {
            fight.poses.Add(CityRun.Point("Spawn" + (i + 1), spawnX, lanes[i]));
            GameObject slot = new GameObject("Slot" + (i + 1)) { layer = tokenLayer };
            slot.transform.position = new Vector3(slotX, lanes[i], 0);
            slot.AddComponent<BoxCollider2D>().size = new Vector2(2.5f, 3);
            slot.AddComponent<DropPesonResiverAllFight>().IDPos = i;
            fight.heroPoses.Add(slot.transform);
        }
        GameObject box = new GameObject("Box") { tag = "Box" };
        box.transform.position = new Vector3(-20, 0, 0);
        box.AddComponent<BoxCollider2D>().size = new Vector2(1, 20);

        GameObject hand = new GameObject("Hand");
        // On in the scene, as Hand.Show finds its sprite before it turns it on: clear until shown.
        CityRun.Child(hand, "HandSprite", 0, 0).AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        fight.Hand = hand.AddComponent<Hand>();

        string[] minions = { "Lava", "Water", "Slime", "Cloud", "Flower" };
        string[] tokens = { "Bat", "Spider", "Hulk", "Super", "Iron" };
        fight.bosses = new GameObject[5];
        fight.colours = new GameObject[5];
        fight.heroes = new List<GameObject>();
        Transform row = new GameObject("Heroes").transform;
        GameObject peppa = Travel.Asset("AllFight/Peppa", () =>
        {
            GameObject go = new GameObject("Peppa");
            go.AddComponent<SpriteRenderer>();
            return go;
        });
        for (int i = 0; i < 5; i++)
        {
            fight.bosses[i] = Minion(minions[i], i);
            fight.colours[i] = Token(tokens[i], minions[i], row, -19 + 2.5f * i, peppa);
            GameObject intro = new GameObject("Intro" + tokens[i]);
            intro.transform.position = new Vector3(-8 + 3 * i, -1.5f, 0);
            intro.AddComponent<SpriteRenderer>();
            fight.heroes.Add(intro);
        }
        PauseMenu.Build(OBTAVEL.Scenes.AllFight, "RestartAllFight");
    }

    static GameObject Effect(string name)
    {
        return Travel.Asset("AllFight/" + name, () =>
        {
            GameObject go = new GameObject(name);
            go.AddComponent<ParticleSystem>();
            go.AddComponent<PoolObject>();
            return go;
        });
    }

    /// <summary>
    /// The main boss, idling at the right; it stands at the end of the lane it attacks.
    /// </summary>
    static C_MainBoss Boss()
    {
        GameObject go = new GameObject("MainBoss");
        go.transform.position = new Vector3(spawnX + 2, lanes[0], 0);
        C_MainBoss boss = go.AddComponent<C_MainBoss>();
        boss.anim = Travel.Skeleton("Skeleton", go.transform, "Idle");
        boss.positions = new Transform[lanes.Length];
        for (int i = 0; i < lanes.Length; i++) boss.positions[i] = CityRun.Point("BossPos" + (i + 1), spawnX + 2, lanes[i]);
        return boss;
    }

    /// <summary>
    /// A minion's prefab: its body and its health bar, with the index of the token that beats it.
    /// </summary>
    static GameObject Minion(string name, int index)
    {
        return Travel.Asset("AllFight/" + name, () =>
        {
            GameObject go = new GameObject(name) { tag = name };
            go.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
            AAllFightBossController minion;
            switch (name)
            {
                case "Lava": minion = go.AddComponent<LavaController>(); break;
                case "Water": minion = go.AddComponent<WaterControllerAllFight>(); break;
                case "Slime": minion = go.AddComponent<SlimeController>(); break;
                case "Cloud": minion = go.AddComponent<CloudController>(); break;
                default: minion = go.AddComponent<FlowerController>(); break;
            }
            minion.Health = MainMenuScene.Ui("Health", go.transform, 0, 1.5f, 2, 0.3f).GetComponent<Image>();
            minion.index = index;
            return go;
        });
    }

    /// <summary>
    /// A hero's token in the upper row, its collider off until the intro heroes are gone, with the
    /// hero fighter as its first child: tagged Personage, its body, skeleton, weapon (particles
    /// that reach the minions ahead) and the pieces its script moves.
    /// </summary>
    static GameObject Token(string name, string beats, Transform row, float x, GameObject peppa)
    {
        GameObject token = new GameObject(name) { tag = beats, layer = tokenLayer };
        token.transform.SetParent(row, false);
        token.transform.position = new Vector3(x, 8, 0);
        token.AddComponent<SpriteRenderer>().sortingOrder = 1;
        token.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
        token.GetComponent<BoxCollider2D>().enabled = false;
        token.AddComponent<ColourController>().Peppa = peppa;
        token.AddComponent<DragablePersAllFight>();

        GameObject go = CityRun.Child(token, name + "Fighter", 0, 0);
        go.tag = "Personage";
        go.AddComponent<BoxCollider2D>().size = new Vector2(2, 3);
        go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        AHeroFight hero;
        switch (name)
        {
            case "Bat": hero = go.AddComponent<BatmanHiroFight>(); break;
            case "Spider": hero = go.AddComponent<SpiderHiroFight>(); break;
            case "Hulk": hero = go.AddComponent<HulkHiroFight>(); break;
            case "Super": hero = go.AddComponent<SuperManHiroFight>(); break;
            default: hero = go.AddComponent<IronManHiroFight>(); break;
        }
        hero.animatorSkeleton = Travel.Skeleton("Skeleton", go.transform, "Idle");
        GameObject weapon = CityRun.Child(go, "Weapon", 0.5f, 0.5f);
        hero.HeroParticleWeapons = weapon.AddComponent<ParticleWeapon>();
        hero.HeroParticleWeapons.Particles = weapon.AddComponent<ParticleSystem>();
        weapon.AddComponent<AllParticleScrypt>();
        switch (hero)
        {
            case BatmanHiroFight bat: bat.mouses = Shot(go, "Mouses"); break;
            case SpiderHiroFight spider: spider.web = Shot(go, "Web"); spider.weapoon = Weapoon(go); break;
            case HulkHiroFight hulk: hulk.scream = Shot(go, "Scream"); break;
            case SuperManHiroFight super: super.laser = Shot(go, "Laser"); break;
            case IronManHiroFight iron: iron.fire = Shot(go, "Fire"); iron.weapoon = Weapoon(go); iron.footFires = new GameObject[0]; break;
        }
        return token;
    }

    static GameObject Shot(GameObject hero, string name)
    {
        GameObject shot = CityRun.Child(hero, name, 0.5f, 0.5f);
        shot.SetActive(false);
        return shot;
    }

    /// <summary>
    /// The all-fight weapon of the spider and the iron hero: particles sent straight to the right.
    /// </summary>
    static ParticleWeapoonAllFight Weapoon(GameObject hero)
    {
        GameObject go = CityRun.Child(hero, "Weapoon", 0.5f, 0.5f);
        go.transform.rotation = Quaternion.Euler(0, 90, 0);
        ParticleWeapoonAllFight weapoon = go.AddComponent<ParticleWeapoonAllFight>();
        weapoon.Particles = go.AddComponent<ParticleSystem>();
        go.AddComponent<AllParticleScrypt>();
        return weapoon;
    }

    /// <summary>
    /// The canvas (1920 by 1080 pixels over the camera's view): the health bar, shown at 14 s, and
    /// the result panel above, shown at the end with its stars and its button to Intro.
    /// </summary>
    static UIController Ui(out Image health)
    {
        GameObject canvas = Travel.PixelCanvas(35.6f / 1920);
        canvas.transform.position = new Vector3(-4, 0, 0);
        UIController ui = canvas.AddComponent<UIController>();

        GameObject bar = MainMenuScene.Ui("HealthBar", canvas.transform, 300, 480, 800, 60);
        bar.GetComponent<Image>().raycastTarget = false;
        bar.transform.localScale = Vector3.zero;
        health = MainMenuScene.Ui("Health", bar.transform, 0, 0, 800, 60).GetComponent<Image>();
        health.raycastTarget = false;
        health.fillAmount = 0.5f;

        CityRun.ResultPanel(ui, result => result.GoToNextSceneAllFight, bar);
        return ui;
    }
}
