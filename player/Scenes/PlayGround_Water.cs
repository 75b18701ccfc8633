// The city run against the Water monster, as its scene file would make it: the shared city parts
// (CityRun) with WaterBoss, and WaterObsticleController, which puts trash, a hydrant ("Kran": a
// tap shuts it from afar) or a manhole ("Luk": hit up close, once the hero is near it) on the
// road every 5 seconds and the crowd (Pers1_d2..Pers5_d2, Pers6_d1) every 3; the boss's trigger
// opens the hydrants and manholes it meets, and its water ("Sosulka_stream") washes the crowd off.
using UnityEngine;

public static class PlayGround_WaterScene
{
    public static void Build()
    {
        CityRun.Build<WaterBoss>("Water Monster");
        WaterObsticleController obstacles = new GameObject("WaterObsticleController").AddComponent<WaterObsticleController>();
        obstacles.parent = obstacles.parent2 = CityRun.Road;
        obstacles.box_3D_pos = CityRun.Point("BoxSpawn", 20, -7);
        obstacles.kran_pos = CityRun.Point("KranSpawn", 20, -6);
        obstacles.luk_pos = CityRun.Point("LukSpawn", 20, -7);
        obstacles.massovkaObj_pos = CityRun.CrowdPoints();
        Kran();
        Luk();
        string[] crowd = { "Pers1_d2", "Pers2_d2", "Pers3_d2", "Pers4_d2", "Pers5_d2", "Pers6_d1" };
        foreach (string name in crowd)
        {
            Pers_water_controller pers = CityRun.Crowd<Pers_water_controller>(name);
            pers.washOffParticle = CityRun.Child(pers.gameObject, "WashOff", 0, 1);
        }
        CityRun.Projectile("Sosulka_stream", "Sosulka");
        CityRun.Finish();
        PauseMenu.Build(OBTAVEL.Scenes.PlayGround_Water);
    }

    static void Kran()
    {
        GameObject go = CityRun.Prefab("Kran");
        go.tag = "Kran";
        go.layer = 14;
        KranScript kran = go.AddComponent<KranScript>();
        kran.Collider = CityRun.Box(go, 2, 3, 1.5f, true);
        go.AddComponent<Obsticle>().Type = Obsticle.type.Kran;
        kran.Kran = CityRun.Child(go, "Valve", 0, 2.5f).transform;
        kran.HitPosition = CityRun.Child(go, "HitPosition", 0, 2).transform;
        kran.Water = CityRun.Child(go, "Water", 1, 2).AddComponent<ParticleSystem>();
        kran.Water2 = CityRun.Child(go, "Water2", -1, 2).AddComponent<ParticleSystem>();
        kran.Source = go.AddComponent<AudioSource>();
        kran.handPrefab = CityRun.Hand();
        CityRun.Pool(go);
    }

    static void Luk()
    {
        GameObject go = CityRun.Prefab("Luk");
        go.tag = "Luk";
        go.layer = 14;
        LukScript luk = go.AddComponent<LukScript>();
        luk.Collider = CityRun.Box(go, 3, 1, 0, true);
        go.AddComponent<Obsticle>().Type = Obsticle.type.Luk;
        luk.Krushka = CityRun.Child(go, "Lid", 0, 0).transform;
        luk.Water = CityRun.Child(go, "Water", 0, 1).AddComponent<ParticleSystem>();
        luk.Source = go.AddComponent<AudioSource>();
        luk.handPrefab = CityRun.Hand();
        CityRun.Pool(go);
    }
}
