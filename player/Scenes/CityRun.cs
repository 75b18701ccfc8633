// What the five city runs' scene files (PlayGround_Meteor, _Water, _Stone, _Fire, _Ice) share: the
// camera, the street (ParalaxBackground with its road plan, which carries what the obstacle
// controllers spawn, and the ground), the game data (GD with the five heroes' prefabs), the level
// (PlaygroundController and its 45-second timer), the UI (score, timer, jump button, the result
// panel with its stars and its button to the boss's refill game), the star counter "posMoveStars",
// the pools (PoolSetup) and the boss, walking behind the hero.
// Prefabs are template objects under the inactive "Prefabs";
// pooled copies carry their prefab's name (Trash1, Kran, Pers1_d3 ...), instantiated ones
// "(Clone)". The hero's shot is its child "Fire": a tap on an obstacle sends it there, and the
// physics would report its contact with what it reaches (the player's `hit Fire <object>`).
using System.Collections.Generic;
using Spine.Unity;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class CityRun
{
    /// <summary>
    /// The road plan, which moves left as the hero runs: the obstacle controllers' parent.
    /// </summary>
    public static Transform Road;

    /// <summary>
    /// The inactive holder of the prefabs.
    /// </summary>
    public static Transform Prefabs;

    static List<PoolManager.PoolPart> pools;

    /// <summary>
    /// Builds the shared parts with the boss of that script, named as the scene's boss object.
    /// </summary>
    public static T Build<T>(string bossName) where T : ABossPlayground
    {
        pools = new List<PoolManager.PoolPart>();
        Prefabs = new GameObject("Prefabs").transform;
        Prefabs.gameObject.SetActive(false);

        Camera view = Travel.Camera(10);

        new GameObject("MainPool") { tag = "MainPool" };
        new GameObject("posMoveStars").transform.position = new Vector3(-15, 8, 0);
        GameObject ground = new GameObject("Ground") { tag = "Ground" };
        ground.transform.position = new Vector3(0, -7.5f, 0);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(200, 1);

        ParalaxBackground street = new GameObject("Street").AddComponent<ParalaxBackground>();
        street.Cam = view;
        street.ActionCamT = view.transform;
        street.Paralaxers = new[] { Plan("Road", street.transform) };
        Road = street.Paralaxers[0].BackgroundGroup;
        Road.gameObject.tag = "GroundParent";

        GD data = new GameObject("GD").AddComponent<GD>();
        data.AllHeroes = new GD.Hero[5];
        for (int i = 0; i < 5; i++)
        {
            data.AllHeroes[i] = new GD.Hero { type = (GD.Powers)i, Object = Hero((Heroes)i) };
        }

        UIController ui = Ui();
        PlaygroundController level = new GameObject("PlaygroundController").AddComponent<PlaygroundController>();
        level.ParalaxBack = street;
        level.UIManager = ui;
        level.Timer = GameObject.Find("Canvas/Timer").GetComponent<Image>();

        Pool(Effect("StarResult"));
        Pool(Effect("SparksExplosionBigger"));
        Pool(Effect("BlackExplosion"));
        for (int i = 1; i <= 3; i++) Pool(Trash("Trash" + i));

        GameObject boss = new GameObject(bossName);
        boss.transform.position = new Vector3(-16, -5, 0);
        boss.layer = 18;
        BoxCollider2D body = boss.AddComponent<BoxCollider2D>();
        body.size = new Vector2(4, 6);
        body.offset = new Vector2(0, 3);
        body.isTrigger = true;
        T script = boss.AddComponent<T>();
        script.animator = boss.AddComponent<SkeletonAnimation>();
        // The skeleton's starting animation, as set in its inspector.
        script.animator.state.SetAnimation(0, "walk - Walk_top", true);
        script.pointer = new GameObject("BossPointer");
        script.waterStream = Child(boss, "Stream", 4, 3);
        script.waterStream.SetActive(false);
        script.bulletSpeed = 0.05f;
        return script;
    }

    /// <summary>
    /// Ends the build: the scene's PoolSetup with every pool listed.
    /// </summary>
    public static void Finish()
    {
        PoolSetup setup = new GameObject("PoolSetup").AddComponent<PoolSetup>();
        Travel.Set(setup, "pools", pools.ToArray());
    }

    /// <summary>
    /// Lists a prefab in the scene's pools, three copies of it.
    /// </summary>
    public static GameObject Pool(GameObject prefab)
    {
        PoolObject pooled = prefab.GetComponent<PoolObject>() ?? prefab.AddComponent<PoolObject>();
        pools.Add(new PoolManager.PoolPart { name = prefab.name, prefab = pooled, count = 3 });
        return prefab;
    }

    /// <summary>
    /// A prefab: a template object under the inactive holder.
    /// </summary>
    public static GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(Prefabs, false);
        return go;
    }

    public static Transform Point(string name, float x, float y)
    {
        Transform point = new GameObject(name).transform;
        point.position = new Vector3(x, y, 0);
        return point;
    }

    /// <summary>
    /// The crowd's spawn points: the back lane first, then the front lane, off the right edge.
    /// </summary>
    public static Transform[] CrowdPoints()
    {
        return new[] { Point("CrowdBack", 18, -4), Point("CrowdFront", 18, -6) };
    }

    /// <summary>
    /// A crowd member's prefab: its skeleton, a body that taps pick and projectiles reach, and the
    /// tag and layer the bosses look for.
    /// </summary>
    public static T Crowd<T>(string name) where T : APersMassovkaPlayground
    {
        GameObject go = Prefab(name);
        go.tag = "Massovka";
        go.layer = LayerMask.NameToLayer("Personage");
        BoxCollider2D body = go.AddComponent<BoxCollider2D>();
        body.size = new Vector2(2, 4);
        body.offset = new Vector2(0, 2);
        body.isTrigger = true;
        go.AddComponent<MeshRenderer>();
        T pers = go.AddComponent<T>();
        pers.animation = go.AddComponent<SkeletonAnimation>();
        Pool(go);
        return pers;
    }

    /// <summary>
    /// A boss's projectile: it flies by tween, and the physics would report what it reaches.
    /// </summary>
    public static GameObject Projectile(string name, string tag)
    {
        GameObject go = Prefab(name);
        go.tag = tag;
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        return Pool(go);
    }

    /// <summary>
    /// A falling meteor or stone: shot down by the hero's fire, crashing on the ground. Its body is
    /// kinematic until it is let fall.
    /// </summary>
    public static GameObject Meteor(string name)
    {
        GameObject go = Prefab(name);
        go.tag = "Meteor";
        go.layer = 14;
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        Metor meteor = go.AddComponent<Metor>();
        BoxCollider2D body = go.AddComponent<BoxCollider2D>();
        body.size = new Vector2(2, 2);
        meteor.Coll = body;
        meteor.MeteorSprite = go.AddComponent<SpriteRenderer>();
        go.AddComponent<Obsticle>().Type = Obsticle.type.Meteor;
        return go;
    }

    /// <summary>
    /// A crater: close hit when the hero is near it.
    /// </summary>
    public static GameObject Crater()
    {
        GameObject go = Prefab("Krater");
        go.tag = "Krater";
        go.layer = 14;
        go.AddComponent<SpriteRenderer>();
        BoxCollider2D zone = go.AddComponent<BoxCollider2D>();
        zone.size = new Vector2(3, 1);
        zone.isTrigger = true;
        go.AddComponent<Obsticle>().Type = Obsticle.type.Krater;
        Child(go, "krater_kick", 0, 0).SetActive(false);
        go.AddComponent<Krater>().handPrefab = Hand();
        return go;
    }

    public static GameObject Hand()
    {
        return Prefab("Hand");
    }

    /// <summary>
    /// A 3D obstacle on the road (trash, boxes, barrels): the hero jumps over it or falls on it.
    /// </summary>
    public static GameObject Trash(string name)
    {
        GameObject go = Prefab(name);
        go.tag = "3DObject";
        go.layer = 19;
        BoxCollider2D body = go.AddComponent<BoxCollider2D>();
        body.size = new Vector2(2, 2);
        body.offset = new Vector2(0, 1);
        return go;
    }

    public static GameObject Effect(string name)
    {
        GameObject go = Prefab(name);
        go.AddComponent<ParticleSystem>();
        return go;
    }

    public static GameObject Child(GameObject parent, string name, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// A box collider w by h standing on the object's point (its middle oy up).
    /// </summary>
    public static BoxCollider2D Box(GameObject go, float w, float h, float oy, bool trigger)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.offset = new Vector2(0, oy);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// A plan of the street: three tiles of the road, 36 units wide.
    /// </summary>
    static ParalaxPlan Plan(string name, Transform street)
    {
        ParalaxPlan plan = new GameObject(name + "Plan").AddComponent<ParalaxPlan>();
        plan.transform.SetParent(street, false);
        plan.BackgroundGroup = new GameObject(name).transform;
        plan.BackgroundGroup.SetParent(street, false);
        plan.secondPlanParalax = 1;
        plan.Sprites = new[] { new Sprite { name = name } };
        plan.BacksT = new Transform[3];
        plan.BacksSR = new SpriteRenderer[3];
        for (int i = 0; i < 3; i++)
        {
            plan.BacksSR[i] = Child(plan.BackgroundGroup.gameObject, name + "Tile" + (i + 1), 0, -7).AddComponent<SpriteRenderer>();
            plan.BacksSR[i].transform.localScale = new Vector3(36, 2, 1);
            plan.BacksT[i] = plan.BacksSR[i].transform;
        }
        return plan;
    }

    /// <summary>
    /// A hero's prefab: its skeleton, body (without gravity: he runs on the spot), weapon,
    /// close-hit sparks and the shot "Fire".
    /// </summary>
    static GameObject Hero(Heroes hero)
    {
        GameObject go = Prefab(hero.ToString());
        go.tag = "Personage";
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        BoxCollider2D body = go.AddComponent<BoxCollider2D>();
        body.size = new Vector2(3, 5);
        body.offset = new Vector2(0, 2.5f);
        GameObject fire = Child(go, "Fire", 2, 2);
        fire.tag = "Fire";
        fire.AddComponent<BoxCollider2D>();
        fire.SetActive(false);
        go.AddComponent<ShotInBossPlayground>().fire = fire;
        GameObject weapon = Child(go, "Weapon", 2, 2);
        ParticleWeapon particles = weapon.AddComponent<ParticleWeapon>();
        particles.Particles = weapon.AddComponent<ParticleSystem>();
        PersonageHero script = go.AddComponent<PersonageHero>();
        script.animatorSkeleton = go.AddComponent<SkeletonAnimation>();
        script.HeroParticleWeapons = particles;
        script.CloseShotParticles = Child(go, "CloseShot", 2, 2).AddComponent<ParticleSystem>();
        switch (hero)
        {
            case Heroes.SuperHippa: script.Type = PersonageHero.HeroType.super; break;
            case Heroes.HippaBetman: script.Type = PersonageHero.HeroType.bat; break;
            case Heroes.SpiderHippa: script.Type = PersonageHero.HeroType.spider; break;
            case Heroes.IronHippa: script.Type = PersonageHero.HeroType.iron; break;
            case Heroes.HippaHulk: script.Type = PersonageHero.HeroType.hulk; break;
        }
        return go;
    }

    /// <summary>
    /// The canvas (1920 by 1080 pixels over the camera's view): the timer, the score, the jump
    /// button (grown when the hero is ready), and the result panel above, shown at the end.
    /// </summary>
    static UIController Ui()
    {
        GameObject canvas = Travel.PixelCanvas(35.6f / 1920);
        UIController ui = canvas.AddComponent<UIController>();

        GameObject timer = MainMenuScene.Ui("Timer", canvas.transform, 0, 480, 600, 60);
        GameObject score = MainMenuScene.Ui("ScoreBox", canvas.transform, -800, 440, 200, 120);
        ui.ScoreTxt = MainMenuScene.Label("Score", score.transform, "0");
        score.AddComponent<ScoreEfect>();
        Host.AddClip(score.AddComponent<Animator>(), "Idle", 1, true);
        Host.AddClip(score.GetComponent<Animator>(), "Punch", 0.3f, false);
        ui.BtnJump = MainMenuScene.Ui("JumpButton", canvas.transform, 800, -400, 200, 200);
        ui.BtnJump.transform.localScale = Vector3.zero;
        ui.BtnJump.AddComponent<Button>().onClick.AddListener(ui.BtnJump.AddComponent<JumpButtonController>().Press);

        ResultPanel(ui, result => result.GoToNextSceneSity, timer, score, ui.BtnJump);
        return ui;
    }

    /// <summary>
    /// The result panel on the UI's canvas, reported to by the UI.
    /// </summary>
    public static ResultPanelController ResultPanel(UIController ui, System.Func<ResultPanelController, UnityEngine.Events.UnityAction> next, params GameObject[] uiToHide)
    {
        ResultPanelController result = ResultPanel(ui.gameObject, next, uiToHide);
        ui.resultPanel = result;
        return result;
    }

    /// <summary>
    /// The result panel on a canvas of 1920 by 1080 pixels: the fade, the panel with its three
    /// stars and its button to the next scene, off until the level ends, and the fireworks.
    /// </summary>
    public static ResultPanelController ResultPanel(GameObject canvas, System.Func<ResultPanelController, UnityEngine.Events.UnityAction> next, params GameObject[] uiToHide)
    {
        ResultPanelController result = canvas.AddComponent<ResultPanelController>();
        GameObject fade = MainMenuScene.Ui("Fade", canvas.transform, 0, 0, 1920, 1080);
        fade.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
        fade.SetActive(false);
        GameObject panel = MainMenuScene.Ui("ResultPanel", canvas.transform, 0, 569, 900, 600);
        GameObject stars = MainMenuScene.Ui("Stars", panel.transform, 0, 100, 800, 250);
        stars.GetComponent<Image>().raycastTarget = false;
        for (int i = 0; i < 3; i++)
        {
            GameObject star = MainMenuScene.Ui("Star" + (i + 1), stars.transform, -250 + 250 * i, 0, 200, 200);
            star.GetComponent<Image>().sprite = new Sprite { name = "Star" };
            star.transform.localScale = Vector3.zero;
        }
        MainMenuScene.Ui("Next", panel.transform, 0, -180, 300, 150).AddComponent<Button>().onClick.AddListener(next(result));
        panel.SetActive(false);
        Travel.Set(result, "resultPanel", panel);
        Travel.Set(result, "fadeObj", fade);
        Travel.Set(result, "starsContainer", stars.transform);
        Travel.Set(result, "uiToHide", uiToHide);
        result.fireworks = new ParticleSystem[3];
        result.fireworks2 = new ParticleSystem[2];
        for (int i = 0; i < 3; i++) result.fireworks[i] = new GameObject("Fireworks" + (i + 1)).AddComponent<ParticleSystem>();
        for (int i = 0; i < 2; i++) result.fireworks2[i] = new GameObject("BigFireworks" + (i + 1)).AddComponent<ParticleSystem>();
        return result;
    }
}
