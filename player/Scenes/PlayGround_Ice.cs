// The city run against the Ice monster, as its scene file would make it: the shared city parts
// (CityRun) with IceBoss, and IceObsticleController, which puts trash on the road every 5 seconds
// and the crowd (Pers1_d3..Pers5_d3) every 3. The boss's icicle stream ("Sosulka_stream")
// freezes the crowd member it reaches; a tap frees it.
using UnityEngine;

public static class PlayGround_IceScene
{
    public static void Build()
    {
        CityRun.Build<IceBoss>("Ice Monster");
        IceObsticleController obstacles = new GameObject("IceObsticleController").AddComponent<IceObsticleController>();
        obstacles.parent = CityRun.Road;
        obstacles.box_3D_pos = CityRun.Point("BoxSpawn", 20, -7);
        obstacles.massovkaObj_pos = CityRun.CrowdPoints();
        for (int i = 1; i <= 5; i++) CityRun.Crowd<Pers_ice_controller>("Pers" + i + "_d3");
        CityRun.Pool(CityRun.Effect("BrakeIce"));
        CityRun.Projectile("Sosulka_stream", "Sosulka");
        CityRun.Finish();
        PauseMenu.Build(OBTAVEL.Scenes.PlayGround_Ice);
    }
}
