// The PlayGroundSpace scene (the shuttle shooter) as its scene file would make it: ShuttleGameManager
// with the three shuttles (each with its gun, its sparks and flames, the heal pickup it drops), the
// meteors and satellites that MeteorSpawner sends from the right, the pool of hit flashes,
// AudioManagerLight's phrases, and on the canvas the progress slider with the hero's picture, the
// three hearts and the result panel with its stars and the button on to the boss.
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class PlayGroundSpaceScene
{
    public static void Build()
    {
        Camera camera = Travel.Camera();
        float right = Travel.HalfHeight * 16 / 9f;
        Travel.Pools(Travel.Obstacle<PoolObject>("HitFireBallSmall", "Untagged"));
        // The canvas counts in pixels of a 1920 x 1080 screen, as the result panel's moves do.
        GameObject root = Travel.PixelCanvas(Travel.HalfHeight * 2 / 1080);
        Transform canvas = root.transform;

        ShuttleGameManager manager = new GameObject("ShuttleGameManager").AddComponent<ShuttleGameManager>();
        Travel.Set(manager, "gameTime", 60f);
        Slider progress = MainMenuScene.Ui("Progress", canvas, 0, 480, 1000, 40).AddComponent<Slider>();
        Travel.Set(manager, "slider", progress);
        Travel.Set(manager, "sliderImg", MainMenuScene.Ui("HeroIcon", progress.transform, -500, 0, 80, 80).GetComponent<Image>());
        Travel.Set(manager, "heroesImage", Travel.Sprites("SuperHippa", "SpiderHippa", "IronHippa"));
        Travel.Set(manager, "first", new ParticleSystem[0]);
        Travel.Set(manager, "second", new ParticleSystem[0]);
        Travel.Set(manager, "third", new ParticleSystem[0]);

        AudioManagerLight voice = new GameObject("AudioManagerLight").AddComponent<AudioManagerLight>();
        Travel.Set(voice, "startPhrases", Clips("hp - 60"));
        Travel.Set(voice, "winPhrases", Clips("hp - 62"));
        Travel.Set(voice, "losePhrase", Clips("hp - 63"));
        Travel.Set(voice, "randomPhrases", Clips("hp - 64", "hp - 65"));
        Travel.Set(manager, "audioManager", voice);

        GameObject[] hearts = new GameObject[3];
        for (int i = 0; i < hearts.Length; i++) hearts[i] = MainMenuScene.Ui("Heart" + (i + 1), canvas, -850 + 90 * i, 480, 70, 70);
        Transform death = new GameObject("DeathPoint").transform;
        death.position = new Vector3(-right - 5, 8, 0);
        GameObject pointer = new GameObject("Pointer");
        GameObject heal = Travel.Asset("PlayGroundSpace/Heal", () =>
        {
            GameObject go = new GameObject("Heal");
            go.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
            go.AddComponent<Heal>();
            return go;
        });
        manager.Heroes = new[]
        {
            Shuttle<SuperManShuttleController>("SuperHippa", "fly", hearts, death, heal, pointer),
            Shuttle<SpiderManShuttleController>("SpiderHippa", "spider_hover_idle", hearts, death, heal, pointer),
            Shuttle<IronManShuttleController>("IronHippa", "iron_plane_idle", hearts, death, heal, pointer)
        };

        MeteorSpawner spawner = new GameObject("MeteorSpawner").AddComponent<MeteorSpawner>();
        Travel.Set(spawner, "topPoint", CityRun.Point("TopPoint", right + 1, 5));
        Travel.Set(spawner, "bottomPoint", CityRun.Point("BottomPoint", right + 1, -5));
        Travel.Set(spawner, "spawnSpeed", 2f);
        Transform end = CityRun.Point("DestroyPoint", -right - 2, 0);
        Travel.Set(spawner, "meteorController", new[] { Meteor("Meteor", "Untagged", end), Meteor("Sputnik", "Sputnik", end) });
        Travel.Set(manager, "meteorSpawner", spawner);

        Travel.Set(manager, "resultPanel", CityRun.ResultPanel(canvas.gameObject, result => result.GoToBoss, progress.gameObject));
    }

    static AudioClip[] Clips(params string[] names)
    {
        return System.Array.ConvertAll(names, name => Resources.Load<AudioClip>(name));
    }

    /// <summary>
    /// A shuttle, named as its Heroes member and off until the game picks it: its skeleton, a body
    /// the meteors hit, three lives shown by the hearts, and the gun that fires at taps.
    /// </summary>
    static GameObject Shuttle<T>(string name, string idle, GameObject[] hearts, Transform death, GameObject heal, GameObject pointer) where T : ShuttleController
    {
        GameObject go = new GameObject(name) { tag = "Shuttle" };
        go.SetActive(false);
        go.transform.position = new Vector3(-8, 0, 0);
        go.AddComponent<BoxCollider2D>().size = new Vector2(3, 2);
        T shuttle = go.AddComponent<T>();
        shuttle.animator = Travel.Skeleton("Skeleton", go.transform, idle);
        Travel.Set(shuttle, "healthPoints", 3);
        Travel.Set(shuttle, "healthDisplayed", hearts);
        Travel.Set(shuttle, "sparks", new[] { Particles("Sparks", go.transform, false) });
        Travel.Set(shuttle, "flameParticles", new[] { Particles("Flame", go.transform, true) });
        Travel.Set(shuttle, "deathPoint", death);
        Travel.Set(shuttle, "heal", heal.GetComponent<Heal>());

        GameObject gun = new GameObject("Gun");
        gun.transform.SetParent(go.transform, false);
        gun.transform.localPosition = new Vector3(1, 0, 0);
        GunController shooter = gun.AddComponent<GunController>();
        Travel.Set(shooter, "pointer", pointer);
        Travel.Set(shooter, "projectile", Travel.Asset("PlayGroundSpace/Projectile", () =>
        {
            GameObject shot = new GameObject("Projectile");
            shot.AddComponent<Rigidbody2D>().gravityScale = 0;
            shot.AddComponent<BoxCollider2D>().isTrigger = true;
            Projectile projectile = shot.AddComponent<Projectile>();
            Travel.Set(projectile, "speed", 0.05f);
            Travel.Set(projectile, "multiplier", 1f);
            return shot;
        }).GetComponent<Projectile>());
        return go;
    }

    static ParticleSystem Particles(string name, Transform parent, bool on)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(on);
        ParticleSystem particles = go.AddComponent<ParticleSystem>();
        if (on) particles.Play();
        return particles;
    }

    /// <summary>
    /// A meteor or a satellite: it drifts left until the end point, and a shot or the shuttle
    /// breaks it; a satellite plays its explosion first.
    /// </summary>
    static MeteorController Meteor(string name, string tag, Transform end)
    {
        MeteorController meteor = Travel.Asset("PlayGroundSpace/" + name, () =>
        {
            GameObject go = new GameObject(name) { tag = tag };
            go.AddComponent<Rigidbody2D>().gravityScale = 0;
            go.AddComponent<BoxCollider2D>();
            Host.AddClip(go.AddComponent<Animator>(), "Fly", 1, true);
            Host.AddClip(go.GetComponent<Animator>(), "Explosion", 1, false);
            MeteorController kind = go.AddComponent<MeteorController>();
            Travel.Set(kind, "meteorSpeed", 2f);
            Travel.Set(kind, "explosion", Travel.Asset("PlayGroundSpace/Explosion", () =>
            {
                GameObject boom = new GameObject("Explosion");
                return boom.AddComponent<ParticleSystem>().gameObject;
            }).GetComponent<ParticleSystem>());
            return go;
        }).GetComponent<MeteorController>();
        // The end point is the scene's, given anew to the prefab each time the scene is built.
        Travel.Set(meteor, "pointTodestroy", end);
        return meteor;
    }
}
