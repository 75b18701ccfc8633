// The RoadMylt scene (the cartoon where the hero of the sky or space trip meets the boss) as its
// scene file would make it: the road that moves under the planes, with the PlaygroundController
// that sets its speed; C_RoadMyltController with the three planes, the five bosses and the trash
// they bring, the place the boss comes to, and the continue button.
using UnityEngine;

public static class RoadMyltScene
{
    public static void Build()
    {
        Camera camera = Travel.Camera();
        Travel.Playground(camera, "Road", 4.5f);
        C_RoadMyltController controller = new GameObject("C_RoadMyltController").AddComponent<C_RoadMyltController>();
        controller.Heroes = new[]
        {
            Travel.Hero<SuperManPlaneController>("SuperHippa", -7, 0).gameObject,
            Travel.Hero<SpiderPlaneController>("SpiderHippa", -7, 0).gameObject,
            Travel.Hero<IronPlaneController>("IronHippa", -7, 0).gameObject
        };
        controller.Bosses = Travel.Bosses(6, 0);
        controller.bossParent = new GameObject("BossParent");
        controller.bossParent.transform.position = new Vector3(6, 0, 0);
        controller.Trash = new GameObject("Trash");
        controller.Trash.SetActive(false);
        controller.continue_button = Travel.Continue(Travel.Canvas().transform, controller.LoadNextLevel);
        PauseMenu.Build(OBTAVEL.Scenes.RoadMylt);
    }
}
