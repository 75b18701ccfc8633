// The FightSuper_Ice scene (the ice boss's super fight) as its scene file would make it: the street
// that moves left under the houses (a ParalaxBackground), the places past the right edge where
// the houses, the cars in their three lanes and the crowd come from (pooled kinds, as
// FightSuper_Ice_Controller names them), the ice boss whose trigger zone shoots icicles at what
// enters it, the hero (the game's current one) who fires at taps, and the super fight's timer,
// score and result panel.
using UnityEngine;

public static class FightSuper_IceScene
{
    public static void Build()
    {
        UIController ui = SuperFight.Build(
            Frozen<HouseController_Ice>("House", "Massovka", 3),
            Frozen<CarController_Ice>("Car1_d1", "Plane", 2), Frozen<CarController_Ice>("Car2_d1", "Plane", 2), Frozen<CarController_Ice>("Car3_d1", "Plane", 2),
            Frozen<CarController_Ice>("Car4", "Plane", 2), Frozen<CarController_Ice>("Car5", "Plane", 2),
            Frozen<Pers_iceFightSuper_controller>("Pers1_d4", "Massovka", 1), Frozen<Pers_iceFightSuper_controller>("Pers2_d4", "Massovka", 1),
            Frozen<Pers_iceFightSuper_controller>("Pers3_d4", "Massovka", 1), Frozen<Pers_iceFightSuper_controller>("Pers4_d4", "Massovka", 1),
            Frozen<Pers_iceFightSuper_controller>("Pers5_d4", "Massovka", 1), Frozen<Pers_iceFightSuper_controller>("Pers6_d2", "Massovka", 1),
            SuperFight.Prefab<Sosulka_stream_superFight_controller>("Sosulka_stream", "Sosulka", 0.5f, true, icicle => { }),
            SuperFight.Prefab<PoolObject>("Sosulka_stream_image", "Sosulka", 0.5f, true, icicle => { }));
        new GameObject("MainPool") { tag = "MainPool" };
        new GameObject("Ground") { tag = "GroundParent" };

        FightSuper_Ice_Controller controller = new GameObject("FightSuper_Ice_Controller").AddComponent<FightSuper_Ice_Controller>();
        controller.UIManager = ui;
        controller.ParalaxBack = Travel.Paralax(Camera.main, "Street", 0);
        controller.houseParent = controller.ParalaxBack.Paralaxers[0].BackgroundGroup;
        controller.carParent = new GameObject("Cars").transform;
        controller.housePoses = new[] { CityRun.Point("HousePos", 13, -1) };
        controller.carPoses = new[] { CityRun.Point("CarPos1", 13, -5), CityRun.Point("CarPos2", 13, -4), CityRun.Point("CarPos3", 13, -3) };
        controller.massovkaObj_pos = CityRun.Point("MassovkaPos", 12, -2.5f);

        GameObject boss = SuperFight.Body("IceMonster", "Untagged", null, 5, -1, 1, true);
        boss.GetComponent<BoxCollider2D>().size = new Vector2(6, 8);
        IceMonster_superFight_controller monster = boss.AddComponent<IceMonster_superFight_controller>();
        monster.animator = Travel.Skeleton("Skeleton", boss.transform, "idel3");
        monster.waterStream = SuperFight.Off("WaterStream", boss.transform);
        monster.pointer = new GameObject("Pointer");
        monster.bulletSpeed = 0.1f;

        Object.Instantiate(SuperFight.Hero(C_Game_Controller.Instance.currentHero)).transform.position = new Vector3(-8, -4, 0);
    }

    /// <summary>
    /// What the ice freezes: a trigger of its kind's tag, its ice (off until frozen), the stars
    /// that show while it waits to be thawed, and the ice sprites a house melts.
    /// </summary>
    static GameObject Frozen<T>(string name, string tag, float size) where T : AObstacleControllerIce
    {
        return SuperFight.Prefab<T>(name, tag, size, true, frozen =>
        {
            frozen.ice = SuperFight.Off("Ice", frozen.transform);
            frozen.particleStars = SuperFight.Off("Stars", frozen.transform);
            if (frozen is HouseController_Ice house)
            {
                house.snow = SuperFight.Off("Snow", house.transform);
                GameObject sprite = new GameObject("IceSprite");
                sprite.transform.SetParent(house.transform, false);
                house.iceSprites = new[] { sprite.AddComponent<SpriteRenderer>() };
            }
            if (frozen is Pers_iceFightSuper_controller person)
            {
                person.animation = SuperFight.Person(person.gameObject);
                GameObject star = new GameObject("StarSprite");
                star.transform.SetParent(person.transform, false);
                person.starSprite = star.AddComponent<SpriteRenderer>();
            }
        });
    }
}
