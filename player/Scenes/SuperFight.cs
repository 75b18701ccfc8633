// What the five super fights (FightSuper_Meteor, _Water, _Stone, _Fire, _Ice) make alike, as their
// scene files would: the camera, SuperFightController with its 45-second timer gauge, the
// UIController with the score and the result panel (its stars and the button on to the boss's
// duel), the point the stars fly to, the scene's pools with the stars, smoke and blasts, and the
// pooled or placed pieces each fight puts in them: bystanders, houses, fires, the hero.
using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class SuperFight
{
    /// <summary>
    /// The part every super fight has, with the scene's own pooled prefabs besides the stars,
    /// smoke and blasts. Gives the UIController that the fight's controller reports to.
    /// </summary>
    public static UIController Build(params GameObject[] prefabs)
    {
        Travel.Camera();
        // The canvas counts in pixels of a 1920 x 1080 screen, as the result panel's moves do.
        GameObject root = Travel.PixelCanvas(Travel.HalfHeight * 2 / 1080);
        Transform canvas = root.transform;

        SuperFightController fight = new GameObject("SuperFightController").AddComponent<SuperFightController>();
        fight.Timer = MainMenuScene.Ui("Timer", canvas, -600, 500, 500, 40).GetComponent<Image>();
        fight.Timer.raycastTarget = false;
        UIController ui = new GameObject("UIController").AddComponent<UIController>();
        ui.ScoreTxt = MainMenuScene.Label("Score", canvas, "");
        ui.ScoreTxt.transform.localPosition = new Vector3(600, 500, 0);
        CityRun.Point("posMoveStars", 8, 5.5f);

        ui.resultPanel = CityRun.ResultPanel(root, result => result.GoToNextSceneSuperFight, fight.Timer.gameObject, ui.ScoreTxt.gameObject);

        GameObject[] common = Array.ConvertAll(new[] { "StarResult", "SmokeWhite", "SmokeColumnWhite", "Smoke", "meteor_blast_big", "meteor_blast_small", "SnowSplash", "BrakeIce" }, Effect);
        GameObject[] all = new GameObject[common.Length + prefabs.Length];
        common.CopyTo(all, 0);
        prefabs.CopyTo(all, common.Length);
        Travel.Pools(all);
        return ui;
    }

    /// <summary>
    /// A pooled or spawned effect: its particles and their renderer; nothing to touch.
    /// </summary>
    public static GameObject Effect(string name)
    {
        return Travel.Asset("SuperFight/" + name, () =>
        {
            GameObject go = new GameObject(name);
            go.AddComponent<ParticleSystem>();
            go.AddComponent<MeshRenderer>();
            go.AddComponent<PoolObject>();
            return go;
        });
    }

    /// <summary>
    /// A prefab with its tag, a box collider (a trigger or a solid one), a picture and the script.
    /// </summary>
    public static GameObject Prefab<T>(string name, string tag, float size, bool trigger, Action<T> wire) where T : MonoBehaviour
    {
        return Travel.Asset("SuperFight/" + name, () =>
        {
            GameObject go = Body(name, tag, null, 0, 0, size, trigger);
            go.AddComponent<PoolObject>();
            wire(go.GetComponent<T>() ?? go.AddComponent<T>());
            return go;
        });
    }

    /// <summary>
    /// An object of the scene with its tag, a picture and a box collider.
    /// </summary>
    public static GameObject Body(string name, string tag, Transform parent, float x, float y, float size, bool trigger)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.AddComponent<SpriteRenderer>();
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(size, size);
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// Particles on a child object, stopped.
    /// </summary>
    public static ParticleSystem Particles(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go.AddComponent<ParticleSystem>();
    }

    /// <summary>
    /// A child object that is off until the game shows it.
    /// </summary>
    public static GameObject Off(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.AddComponent<SpriteRenderer>();
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// A bystander's Spine skeleton on its own object, idle.
    /// </summary>
    public static SkeletonAnimation Person(GameObject go)
    {
        go.AddComponent<MeshRenderer>();
        SkeletonAnimation skeleton = go.AddComponent<SkeletonAnimation>();
        skeleton.state.SetAnimation(0, "Idle", true);
        return skeleton;
    }

    /// <summary>
    /// The hint hand a cloud or a stone shows.
    /// </summary>
    public static GameObject Hand()
    {
        return Travel.Asset("SuperFight/Hand", () => new GameObject("Hand"));
    }

    /// <summary>
    /// The hero of a super fight, the prefab "&lt;hero&gt;_d1": its skeleton, its weapon, and the
    /// target it fires at, a "Fire" trigger (what the fire touches thaws).
    /// </summary>
    public static GameObject Hero(Heroes hero)
    {
        return Travel.Asset("SuperFight/" + hero + "_d1", () =>
        {
            GameObject go = new GameObject(hero + "_d1");
            PersonageHeroSuperFight fighter = go.AddComponent<PersonageHeroSuperFight>();
            PersonageHeroSuperFight.HeroType[] types = { PersonageHeroSuperFight.HeroType.super, PersonageHeroSuperFight.HeroType.bat, PersonageHeroSuperFight.HeroType.spider, PersonageHeroSuperFight.HeroType.iron, PersonageHeroSuperFight.HeroType.hulk };
            fighter.Type = types[(int)hero];
            fighter.animatorSkeleton = Travel.Skeleton("Skeleton", go.transform, "Idle");
            GameObject weapon = new GameObject("Weapon");
            weapon.transform.SetParent(go.transform, false);
            fighter.HeroParticleWeapons = weapon.AddComponent<ParticleWeapon>();
            fighter.HeroParticleWeapons.Particles = weapon.AddComponent<ParticleSystem>();
            GameObject target = Body("Target", "Fire", go.transform, 3, 0, 1, true);
            target.GetComponent<SpriteRenderer>().enabled = false;
            fighter.Target = target.transform;
            return go;
        });
    }
}
