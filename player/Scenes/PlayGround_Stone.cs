// The city run against the Stone monster, as its scene file would make it: the shared city parts
// (CityRun) with BossStone, StonesController, which drops a stone ("Stone(Clone)", shot down as a
// meteor is) or puts a box or barrel on the road every 3 seconds, and StoneObsticleController,
// which puts trash every 5 seconds and the crowd (Pers1_d1..Pers5_d1) every 3. The boss's stone
// ("Stone_playground") encases the crowd member it reaches; a tap frees it.
using UnityEngine;

public static class PlayGround_StoneScene
{
    public static void Build()
    {
        CityRun.Build<BossStone>("Stone Monster");
        StonesController stones = new GameObject("StonesController").AddComponent<StonesController>();
        stones.MeteorPrefab = CityRun.Meteor("Stone");
        stones.MeteorPrefab2 = CityRun.Meteor("BigStone");
        stones.CraterPrefab = CityRun.Crater();
        stones.parent = CityRun.Road;
        stones.GroundPos = CityRun.Point("GroundPos", 0, -7);
        stones.MeteorSpawnPosition = CityRun.Point("MeteorSpawn", 6, 8);
        stones.box_3D_pos = CityRun.Point("BoxSpawn", 20, -7);
        stones.ExplosionPool = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            stones.ExplosionPool[i] = new GameObject("StoneExplosion" + (i + 1));
            stones.ExplosionPool[i].SetActive(false);
        }
        string[] boxes = { "box3D", "barrel3D", "trash3D", "wood_barrel3D", "gray_box3D" };
        foreach (string name in boxes) CityRun.Pool(CityRun.Trash(name));

        StoneObsticleController obstacles = new GameObject("StoneObsticleController").AddComponent<StoneObsticleController>();
        obstacles.parent = CityRun.Road;
        obstacles.box_3D_pos = stones.box_3D_pos;
        obstacles.massovkaObj_pos = CityRun.CrowdPoints();
        for (int i = 1; i <= 5; i++) CityRun.Crowd<Pers_stone_controller>("Pers" + i + "_d1");
        CityRun.Pool(CityRun.Effect("BrakeStone"));
        CityRun.Projectile("Stone_playground", "Box");
        CityRun.Finish();
        PauseMenu.Build(OBTAVEL.Scenes.PlayGround_Stone);
    }
}
