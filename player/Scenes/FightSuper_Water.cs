// The FightSuper_Water scene (the water boss's super fight) as its scene file would make it: the
// water boss who sends rain clouds (three pooled small kinds along the clouds' path, and a large
// one that sends small ones itself), the dam whose level rises with the rain, the water behind
// the town, three houses that float up when the water reaches them and are washed away after ten
// seconds afloat, with their residents, the heroes that the fight picks from, and the super
// fight's timer, score and result panel.
using System;
using UnityEngine;

public static class FightSuper_WaterScene
{
    public static void Build()
    {
        UIController ui = SuperFight.Build(Cloud("CloudSmall"), Cloud("CloudSmall1"), Cloud("CloudSmall2"), SuperFight.Prefab<CloudLargeController>("CloudLarge", "Untagged", 3, false, large =>
        {
            large.rain = SuperFight.Particles("Rain", large.transform);
            large.cloud = SuperFight.Particles("Cloud", large.transform);
        }));
        CityRun.Point("pos1cloudPath", 2, 4);
        CityRun.Point("pos2cloudPath", -4, 3);

        FightSuper_Water_Controller controller = new GameObject("FightSuper_Water_Controller").AddComponent<FightSuper_Water_Controller>();
        controller.UIManager = ui;
        controller.waterParticleLevel0 = SuperFight.Particles("WaterLevel0", controller.transform);
        controller.waterParticleLevel1 = SuperFight.Particles("WaterLevel1", controller.transform);
        controller.waterParticleLevel2 = SuperFight.Particles("WaterLevel2", controller.transform);
        GameObject boss = new GameObject("WaterMonster");
        boss.transform.position = new Vector3(8, -1, 0);
        controller.animatorBoss = Travel.Skeleton("Skeleton", boss.transform, "idel");
        controller.start_pos = CityRun.Point("StartPos", 8, 2);
        controller.startHeroPos = CityRun.Point("StartHeroPos", -9, -4);
        controller.HeroesPrefabs = Array.ConvertAll((Heroes[])Enum.GetValues(typeof(Heroes)), SuperFight.Hero);

        new GameObject("WaterDamb").AddComponent<WaterDambController>().transform.position = new Vector3(6, -6, 0);
        GameObject water = SuperFight.Body("Water", "Water", null, 0, -14, 1, false);
        water.GetComponent<BoxCollider2D>().size = new Vector2(24, 8);
        water.AddComponent<WaterBackgroundController>();

        HouseController_Water next = null;
        for (int i = 2; i >= 0; i--)
        {
            GameObject house = SuperFight.Body("House" + (i + 1), "Untagged", null, -8 + 5 * i, -3, 3, false);
            GameObject roof = new GameObject("Roof");
            roof.transform.SetParent(house.transform, false);
            HouseController_Water floating = house.AddComponent<HouseController_Water>();
            floating.indexLevel = i;
            floating.spriteRender = house.GetComponent<SpriteRenderer>();
            floating.spriteRender.sortingOrder = 20 + i;
            floating.animator = house.AddComponent<Animator>();
            StandIn.Host.AddClip(floating.animator, "Up", 1, false);
            StandIn.Host.AddClip(floating.animator, "Down", 1, false);
            floating.timeToDown = 10;
            floating.newHouse = next == null ? null : next.gameObject;
            floating.pers = new System.Collections.Generic.List<GameObject>();
            for (int j = 0; j < 2; j++)
            {
                GameObject resident = new GameObject("Resident" + (i + 1) + (j + 1));
                resident.transform.SetParent(roof.transform, false);
                resident.transform.localPosition = new Vector3(j - 0.5f, 1.5f, 0);
                Pers_fightSuper_water person = resident.AddComponent<Pers_fightSuper_water>();
                person.animation = SuperFight.Person(resident);
                person.posOnNewHouse = new Vector3(j - 0.5f, 1.5f, 0);
                floating.pers.Add(resident);
            }
            next = floating;
        }
    }

    /// <summary>
    /// A small rain cloud: three taps burst it.
    /// </summary>
    static GameObject Cloud(string name)
    {
        return SuperFight.Prefab<CloudSmallController>(name, "Untagged", 2, false, cloud =>
        {
            cloud.handPrefab = SuperFight.Hand();
            cloud.countTapToDestroy = 3;
            cloud.rain = SuperFight.Particles("Rain", cloud.transform);
            cloud.cloud = SuperFight.Particles("Cloud", cloud.transform);
        });
    }
}
