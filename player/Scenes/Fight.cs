// What the five boss duels' scene files (Fight_Meteor, _Water, _Stone, _Fire, _Ice) share: the
// camera, the five heroes (named as their Heroes members, off until Fight_Controller picks the
// current one), each with its shot (the child Web, Mouses, Scream, Fire or Liser that flies to the
// tap), its weapon's particles and its aura; the boss on the right, with its skeleton and the spot
// its projectiles start from; the UI (the health bar, the two super attack buttons and the aura
// button, held down while the finger is on it); the result panel, whose button leads to DressOff;
// the balloons sent up after a win, with their count; and the pools (bullets, streams, the
// heroes' super attack effects and the splashes). No collisions: what the hero's shot, the hero in
// its first super attack, the spider's blue core or the iron hero's fireballs reach, and what a
// boss's bullet hits, the physics would report (the player's `hit <object> <object>`).
using System.Collections.Generic;
using Spine.Unity;
using Spine.Unity.Modules;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Fight
{
    /// <summary>
    /// The prefabs that the scene's pools copy, listed by the builders.
    /// </summary>
    static List<GameObject> pooled;

    /// <summary>
    /// Builds the shared parts with the boss of that script, named as its Bosses member; the
    /// builder gives it its bullets.
    /// </summary>
    public static T Build<T>(Bosses against) where T : ABossFight
    {
        pooled = new List<GameObject>();
        CityRun.Prefabs = new GameObject("Prefabs").transform;
        CityRun.Prefabs.gameObject.SetActive(false);
        Camera view = Travel.Camera();
        view.orthographicSize = 10;

        GameObject bosses = new GameObject("BossesParent");
        GameObject boss = new GameObject(against.ToString());
        boss.SetActive(false);
        boss.transform.SetParent(bosses.transform, false);
        boss.transform.position = new Vector3(10, -4, 0);
        CityRun.Box(boss, 6, 8, 0, false);
        T script = boss.AddComponent<T>();
        script.animator = Travel.Skeleton("Skeleton", boss.transform, "idel");
        script.start_pos = CityRun.Child(boss, "BulletStart", -3, 2).transform;

        GameObject heroes = new GameObject("HeroesParrent");
        List<GameObject> all = new List<GameObject>();
        for (int i = 0; i < 5; i++) all.Add(Hero((Heroes)i, heroes.transform));

        Fight_Controller fight = new GameObject("Fight_Controller").AddComponent<Fight_Controller>();
        fight.Camera1 = view.gameObject;
        fight.BossesParent = bosses;
        fight.Boss = boss;
        fight.HeroesParrent = heroes;
        fight.Heroes = all.ToArray();
        fight.HeroesImages = Travel.Sprites("SuperHippa", "HippaBetman", "SpiderHippa", "IronHippa", "HippaHulk");
        Ui(fight);
        Balloons();

        foreach (string effect in new[] { "SparksExplosionBigger", "HitFireBallBig", "HitFireBallSmall", "BlueExplosion", "SpikyExplosion",
            "BlueInfluence", "TornadoBat", "AuraHitBat", "AuraHit2", "Rings", "HitWave",
            "SlimeCloud", "SlugCloud", "Smoke", "Smoke_dark", "Hit_Electric", "FireStream", "WaterStream" })
        {
            Pool(CityRun.Effect(effect));
        }
        Pool(Flying<C_BlueCore_fight>("BlueCore", "BlueCore"));
        Pool(Flying<C_Fireball_fight>("FireBall", "FireBall"));
        return script;
    }

    /// <summary>
    /// Ends the build: the scene's pools with every prefab listed.
    /// </summary>
    public static void Finish()
    {
        Travel.Pools(pooled.ToArray());
    }

    /// <summary>
    /// A boss's bullet: it flies by its body's force, a tap on it breaks it, and the physics would
    /// report what it hits.
    /// </summary>
    public static GameObject Bullet<T>(string name) where T : ABullet_fight
    {
        GameObject go = CityRun.Prefab(name);
        go.AddComponent<Rigidbody2D>();
        CityRun.Box(go, 1, 1, 0, false);
        go.AddComponent<T>();
        return Pool(go);
    }

    static GameObject Pool(GameObject prefab)
    {
        if (prefab.GetComponent<PoolObject>() == null) prefab.AddComponent<PoolObject>();
        pooled.Add(prefab);
        return prefab;
    }

    /// <summary>
    /// A hero's super attack projectile: it flies right to the boss.
    /// </summary>
    static GameObject Flying<T>(string name, string tag) where T : MonoBehaviour
    {
        GameObject go = CityRun.Prefab(name);
        go.tag = tag;
        CityRun.Box(go, 1, 1, 0, false);
        go.AddComponent<T>();
        return go;
    }

    /// <summary>
    /// A hero: its body, its skeleton (at the scale the super attacks come back to), the ghost of
    /// its super attack, the weapon's particles, the aura (off) and the hero's own parts.
    /// </summary>
    static GameObject Hero(Heroes which, Transform parent)
    {
        GameObject go = new GameObject(which.ToString()) { tag = "Personage" };
        go.SetActive(false);
        go.transform.SetParent(parent, false);
        go.transform.position = new Vector3(-10, -5, 0);
        go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        CityRun.Box(go, 3, 5, 2.5f, false);
        SkeletonAnimation skeleton = Travel.Skeleton("Skeleton", go.transform, null);
        skeleton.transform.localScale = Vector3.one * 2.5f;
        GameObject weapon = CityRun.Child(go, "Weapon", 2, 2);
        ParticleWeapon particles = weapon.AddComponent<ParticleWeapon>();
        particles.Particles = weapon.AddComponent<ParticleSystem>();
        GameObject aura = CityRun.Child(go, "Aura", 0, 2);
        aura.tag = "Aura";
        CityRun.Box(aura, 5, 7, 0, true);
        aura.SetActive(false);

        AHeroFight hero;
        switch (which)
        {
            case Heroes.SuperHippa:
                SuperManHiroFight super = go.AddComponent<SuperManHiroFight>();
                super.eyes = CityRun.Child(go, "Eyes", 0.5f, 4).AddComponent<SpriteRenderer>();
                super.laser = Shot(go, "Liser");
                hero = super;
                break;
            case Heroes.HippaBetman:
                BatmanHiroFight bat = go.AddComponent<BatmanHiroFight>();
                bat.mouses = Shot(go, "Mouses");
                hero = bat;
                break;
            case Heroes.SpiderHippa:
                SpiderHiroFight spider = go.AddComponent<SpiderHiroFight>();
                spider.web = Shot(go, "Web");
                spider.weapoon = Weapoon(go);
                hero = spider;
                break;
            case Heroes.IronHippa:
                IronManHiroFight iron = go.AddComponent<IronManHiroFight>();
                iron.fire = Shot(go, "Fire");
                iron.weapoon = Weapoon(go);
                iron.footFires = new[] { CityRun.Child(go, "FootFireLeft", -0.5f, 0), CityRun.Child(go, "FootFireRight", 0.5f, 0) };
                foreach (GameObject foot in iron.footFires) foot.AddComponent<ParticleSystem>();
                iron.leftHandPos = CityRun.Child(go, "LeftHand", 1, 2.5f).transform;
                iron.rightHandPos = CityRun.Child(go, "RightHand", 1.5f, 2).transform;
                hero = iron;
                break;
            default:
                HulkHiroFight hulk = go.AddComponent<HulkHiroFight>();
                hulk.scream = Shot(go, "Scream");
                hero = hulk;
                break;
        }
        hero.animatorSkeleton = skeleton;
        hero.ghost = skeleton.gameObject.AddComponent<SkeletonGhost>();
        hero.ghost.ghostingEnabled = false;
        hero.HeroParticleWeapons = particles;
        hero.aura = aura;
        return go;
    }

    /// <summary>
    /// The hero's shot, tagged and named as the boss tells it: off until a tap sends it.
    /// </summary>
    static GameObject Shot(GameObject hero, string tag)
    {
        GameObject shot = CityRun.Child(hero, tag, 2, 2);
        shot.tag = tag;
        CityRun.Box(shot, 1, 1, 0, false);
        shot.SetActive(false);
        return shot;
    }

    static ParticleWeapoonAllFight Weapoon(GameObject hero)
    {
        ParticleWeapoonAllFight weapoon = CityRun.Child(hero, "WeapoonAllFight", 2, 2).AddComponent<ParticleWeapoonAllFight>();
        weapoon.Particles = weapoon.gameObject.AddComponent<ParticleSystem>();
        weapoon.gameObject.SetActive(false);
        return weapoon;
    }

    /// <summary>
    /// The canvas (1920 by 1080 pixels over the camera's view): the health bar at the top, the
    /// aura button bottom left, the two super attack buttons bottom right, the balloons' count,
    /// and the result panel.
    /// </summary>
    static void Ui(Fight_Controller fight)
    {
        GameObject canvas = Travel.PixelCanvas(35.6f / 1920);
        fight.UIManager = canvas.AddComponent<UIController>();

        GameObject health = MainMenuScene.Ui("Health", canvas.transform, 0, 460, 800, 60);
        health.GetComponent<Image>().raycastTarget = false;
        fight.Health = health.GetComponent<Image>();
        GameObject aura = MainMenuScene.Ui("AuraButton", canvas.transform, -800, -400, 200, 200);
        AuraButton aura_button = aura.AddComponent<AuraButton>();
        Travel.Trigger(aura, EventTriggerType.PointerDown, aura_button.AuraOnO);
        Travel.Trigger(aura, EventTriggerType.PointerUp, aura_button.AuraOffO);
        GameObject super1 = MainMenuScene.Ui("SuperAttackButton", canvas.transform, 550, -400, 200, 200);
        fight.SuperAtackBtn = super1.AddComponent<Button>();
        fight.SuperAtackBtn.onClick.AddListener(super1.AddComponent<SuperAttackButton>().SuperOn);
        fight.SuperAttackButtonIndicator = super1.GetComponent<Image>();
        GameObject super2 = MainMenuScene.Ui("SuperAttack2Button", canvas.transform, 800, -400, 200, 200);
        fight.SuperAtackBtn2 = super2.AddComponent<Button>();
        fight.SuperAtackBtn2.onClick.AddListener(super2.AddComponent<SuperAttack2Button>().SuperOn);
        fight.SuperAttackButton2Indicator = super2.GetComponent<Image>();
        MainMenuScene.Label("PoppedCount", canvas.transform, "").transform.localPosition = new Vector3(-800, 460, 0);

        CityRun.ResultPanel(fight.UIManager, result => result.GoToDressOff, health, aura, super1, super2);
    }

    /// <summary>
    /// The balloons' controller with its balloon prefab (a body that rises, against its drag, a
    /// collider that taps pop) and three poofs.
    /// </summary>
    static void Balloons()
    {
        BalloonController balloons = new GameObject("Balloons").AddComponent<BalloonController>();
        balloons.Balloons = new Transform[0];
        GameObject balloon = CityRun.Prefab("Balloon");
        BalloonCenter center = balloon.AddComponent<BalloonCenter>();
        center._rigidbody = balloon.AddComponent<Rigidbody2D>();
        center._rigidbody.gravityScale = -1;
        center.Center = CityRun.Child(balloon, "Center", 0, 0.5f).transform;
        CityRun.Box(balloon, 1.2f, 1.5f, 0, false);
        balloon.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Balloon" };
        balloons.BalloonPrefabs = new[] { balloon };
        balloons.PoofParticles = new ParticleSystem[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject poof = CityRun.Child(balloons.gameObject, "Poof" + (i + 1), 0, -20);
            poof.AddComponent<MeshRenderer>();
            balloons.PoofParticles[i] = poof.AddComponent<ParticleSystem>();
        }
        balloons.poppedCountLabel = GameObject.Find("Canvas/PoppedCount").GetComponent<Text>();
    }
}
