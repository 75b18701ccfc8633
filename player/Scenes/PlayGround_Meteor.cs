// The city run against the Lava monster, as its scene file would make it: the shared city parts
// (CityRun) with MeteorBoss, and MetorController, which drops a meteor ("Meteor(Clone)") or puts
// trash on the road every 3 seconds and sends the panicking crowd (Pers1..Pers6) across. A big
// meteor that lands (`hit Meteor(Clone) Ground`) leaves a crater ("Krater(Clone)"), hit up close.
public static class PlayGround_MeteorScene
{
    public static void Build()
    {
        CityRun.Build<MeteorBoss>("Lava Monster");
        MetorController meteors = new UnityEngine.GameObject("MetorController").AddComponent<MetorController>();
        meteors.MeteorPrefab = CityRun.Meteor("Meteor");
        meteors.CraterPrefab = CityRun.Crater();
        meteors.parent = CityRun.Road;
        meteors.GroundPos = CityRun.Point("GroundPos", 0, -7);
        meteors.MeteorSpawnPosition = CityRun.Point("MeteorSpawn", 6, 8);
        meteors.box_3D_pos = CityRun.Point("BoxSpawn", 20, -7);
        meteors.massovkaObj_pos = CityRun.CrowdPoints();
        CityRun.Pool(CityRun.Effect("meteor_explosion"));
        for (int i = 1; i <= 6; i++) CityRun.Crowd<Pers_meteor_controller>("Pers" + i);
        CityRun.Finish();
        PauseMenu.Build(OBTAVEL.Scenes.PlayGround_Meteor);
    }
}
