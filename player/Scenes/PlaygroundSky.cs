// The PlaygroundSky scene (the sky trip of SuperHippa, SpiderHippa and IronHippa) as its scene file
// would make it: the sky that moves by the plane, with the PlaygroundController that sets its
// speed; SkyController with the three planes, the four lanes the game puts its obstacles and
// pickups in (from the scene's pools, moving with the sky), the light and the alarm lamps, and on
// the canvas the journey timer, the energy gauge and the continue button.
using UnityEngine;

public static class PlaygroundSkyScene
{
    public static void Build()
    {
        // SkyController comes first: its Start marks the sky level before PlaygroundController's
        // Start looks.
        GameObject level = new GameObject("SkyController");
        SkyController controller = level.AddComponent<SkyController>();
        Camera camera = Travel.Camera();
        Transform sky = Travel.Playground(camera, "Sky", 10);
        GameObject fluffy = Travel.Obstacle<FluffyController>("Fluffy", "Balloon");
        fluffy.AddComponent<AudioSource>();
        fluffy.GetComponent<FluffyController>().mainSource = fluffy.GetComponent<AudioSource>();
        Travel.Pools(
            fluffy,
            Travel.Obstacle<CrowController>("Crow", "Crow"),
            Travel.Obstacle<EagleController>("Eagle", "Hole"),
            Travel.Obstacle<PlaneController>("Plane", "Plane"),
            Travel.Obstacle<BattaryController>("Crystal", "Battary"),
            Travel.Obstacle<BattaryController>("Battary", "Battary"),
            Travel.Obstacle<ArrowController>("Arow", "Arrow"));

        controller.parent = sky.gameObject;
        controller.Heroes = new[]
        {
            Travel.Hero<SuperManPlaneController>("SuperHippa", -7, 0).gameObject,
            Travel.Hero<SpiderPlaneController>("SpiderHippa", -7, 0).gameObject,
            Travel.Hero<IronPlaneController>("IronHippa", -7, 0).gameObject
        };
        controller.heroesImage = Travel.Sprites("SuperHippa", "SpiderHippa", "IronHippa");
        controller.box_poses = PlaygroundRoadScene.Lanes(level.transform, 4, 1.5f, -1.5f, -4);
        Transform canvas = Travel.Gauges(controller, "Crystal", "Battary");
        controller.continue_button = Travel.Continue(canvas, controller.GoToBoss);
        PauseMenu.Build(OBTAVEL.Scenes.PlaygroundSky);
    }
}
