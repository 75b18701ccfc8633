// The PlaygroundRoad scene (the road trip of HippaBetman and HippaHulk) as its scene file would
// make it: the road that moves under the car, with the PlaygroundController that sets its speed;
// RoadController with the two cars, the bosses that walk past, the four lanes the game puts its
// obstacles and pickups in (from the scene's pools, moving with the road), the light and the
// alarm lamps, and on the canvas the journey timer, the fuel gauge and the continue button.
using UnityEngine;

public static class PlaygroundRoadScene
{
    public static void Build()
    {
        Camera camera = Travel.Camera();
        Transform road = Travel.Playground(camera, "Road", 10);
        Travel.Pools(
            Travel.Obstacle<ArrowController>("Arow", "Arrow"),
            Travel.Obstacle<BattaryController>("Fuel", "Battary"),
            Travel.Obstacle<BattaryController>("Meat", "Battary"),
            Travel.Obstacle<StaticObstacleController>("Hole", "Hole"),
            Travel.Obstacle<BucklerController>("Car", "Buckler"),
            Travel.Obstacle<BucklerController>("Car1", "Buckler"),
            Travel.Obstacle<BucklerController>("Car2", "Buckler"),
            Travel.Obstacle<BucklerController>("Car3", "Buckler"),
            Travel.Obstacle<WaterController>("Water", "Water"),
            Travel.Obstacle<BucklerController>("Wheel", "Wheel"));

        GameObject level = new GameObject("RoadController");
        RoadController controller = level.AddComponent<RoadController>();
        controller.parent = road.gameObject;
        controller.Heroes = new[] { Car<BatmobileController>("HippaBetman"), Car<HulkMobileController>("HippaHulk") };
        controller.heroesImage = Travel.Sprites("HippaBetman", "HippaHulk");
        controller.Bosses = Travel.Bosses(Travel.HalfHeight * 16 / 9f + 5, 2);
        controller.bossParent = new GameObject("BossParent");
        controller.bossParent.transform.position = new Vector3(6, 0, 0);
        controller.Trash = new GameObject("Trash");
        controller.Trash.SetActive(false);
        controller.box_poses = Lanes(level.transform, 3, 1, -1.2f, -3.4f);
        Transform canvas = Travel.Gauges(controller, "Fuel", "Meat");
        controller.continue_button = Travel.Continue(canvas, controller.GoToBoss);
        PauseMenu.Build(OBTAVEL.Scenes.PlaygroundRoad);
    }

    /// <summary>
    /// A car: its body's skeleton and the hero's, which the car sorts by the lane it is in.
    /// </summary>
    static GameObject Car<T>(string name) where T : AHeroRoadController
    {
        T car = Travel.Hero<T>(name, -7, 0.1f);
        if (car is BatmobileController bat)
        {
            bat.plane = bat.skeletonAnimatorPlane.GetComponent<MeshRenderer>();
            bat.hero = bat.skeletonAnimatorHero.GetComponent<MeshRenderer>();
        }
        return car.gameObject;
    }

    /// <summary>
    /// The places, past the right edge of the view, where the lanes' obstacles come from.
    /// </summary>
    public static Transform[] Lanes(Transform parent, params float[] heights)
    {
        Transform[] lanes = new Transform[heights.Length];
        for (int i = 0; i < heights.Length; i++)
        {
            lanes[i] = new GameObject("Lane" + i).transform;
            lanes[i].SetParent(parent, false);
            lanes[i].position = new Vector3(Travel.HalfHeight * 16 / 9f + 2, heights[i], 0);
        }
        return lanes;
    }
}
