// The city run against the Fire monster, as its scene file would make it: the shared city parts
// (CityRun) with MeteorBoss, the house over the street with its windows (Window1..Window3), and
// FireObstacleController, which puts trash on the road every 8 seconds and sends the crowd
// (Pers1..Pers6) across every 3. The boss aims at the window in the middle of the view and sets
// it burning with its 3D fire stream ("Sosulka_stream3D"); a tap on a burning window puts it out.
using UnityEngine;

public static class PlayGround_FireScene
{
    public static void Build()
    {
        CityRun.Build<MeteorBoss>("Fire Monster");
        FireObstacleController obstacles = new GameObject("FireObstacleController").AddComponent<FireObstacleController>();
        obstacles.parent = CityRun.Road;
        obstacles.box_3D_pos = CityRun.Point("BoxSpawn", 20, -7);
        obstacles.massovkaObj_pos = CityRun.CrowdPoints();
        for (int i = 1; i <= 6; i++) CityRun.Crowd<Pers_meteor_controller>("Pers" + i);

        GameObject house = new GameObject("House");
        GameObject hand = CityRun.Hand();
        hand.AddComponent<HandObsticleFire>();
        for (int i = 0; i < 3; i++)
        {
            GameObject go = CityRun.Child(house, "Window" + (i + 1), -6 + 6 * i, 0);
            go.tag = "Massovka";
            go.layer = 14;
            go.AddComponent<BoxCollider>().size = new Vector3(3, 3, 1);
            go.AddComponent<MeshRenderer>();
            Window_fire_controller window = go.AddComponent<Window_fire_controller>();
            window.handPrefab = hand;
            window.explosion = CityRun.Child(go, "Explosion", 0, 0);
            window.explosion.SetActive(false);
            window.fire = CityRun.Child(go, "Flames", 0, 0).AddComponent<ParticleSystem>();
        }
        GameObject stream = CityRun.Prefab("Sosulka_stream3D");
        stream.tag = "Sosulka";
        stream.AddComponent<BoxCollider>();
        CityRun.Pool(stream);
        CityRun.Finish();
        PauseMenu.Build(OBTAVEL.Scenes.PlayGround_Fire);
    }
}
