// The FightSuper_Meteor scene (the lava boss's super fight) as its scene file would make it: the
// volcano with its lava streams and the fifteen glowing lava parts that the hose freezes, the lava
// boss who runs from side to side and throws meteors (two pooled kinds), six houses with their
// fires and the resident who runs off when one burns, the hose that follows the finger while it is
// down, and the super fight's timer, score and result panel.
using System;
using UnityEngine;

public static class FightSuper_MeteorScene
{
    public static void Build()
    {
        GameObject big = Meteor("MeteorBig", 1), small = Meteor("MeteorSmall", 0.8f);
        UIController ui = SuperFight.Build(big, small);
        Type part = typeof(FightSuper_Meteor_Controller).Assembly.GetType("ValnoVik.ExtinguishableVolcano");
        Type hose = typeof(FightSuper_Meteor_Controller).Assembly.GetType("ValnoVik.FireHose_volkano");

        FightSuper_Meteor_Controller controller = new GameObject("FightSuper_Meteor_Controller").AddComponent<FightSuper_Meteor_Controller>();
        controller.UIManager = ui;
        GameObject vulcano = new GameObject("Vulcano");
        vulcano.transform.position = new Vector3(0, 2, 0);
        Travel.Set(controller, "vulcano", vulcano);
        Travel.Set(controller, "lavas", new[] { SuperFight.Particles("Lava_left", vulcano.transform), SuperFight.Particles("Lava_middle", vulcano.transform), SuperFight.Particles("Lava_right", vulcano.transform) });
        Travel.Set(controller, "mainLlava", SuperFight.Particles("MainLava", vulcano.transform));
        Travel.Set(controller, "sparks", SuperFight.Particles("Sparks", vulcano.transform));
        // The lava parts down the volcano's slopes: their ice shows (alpha) as the water cools them.
        for (int i = 0; i < 15; i++)
        {
            GameObject lava = SuperFight.Body("Lava" + (i + 1), "Untagged", vulcano.transform, -3.5f + i % 5 * 1.75f, 1 - i / 5 * 1.2f, 1, true);
            lava.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            lava.AddComponent(part);
        }

        GameObject boss = new GameObject("LavaMonster");
        boss.transform.position = new Vector3(-4, -1.5f, 0);
        LavaMonster_superFight_controller monster = boss.AddComponent<LavaMonster_superFight_controller>();
        monster.animator = Travel.Skeleton("Skeleton", boss.transform, "idle");
        monster.start_pos = CityRun.Point("StartPos", 0, 0);
        monster.start_pos.SetParent(boss.transform, false);
        monster.start_pos.localPosition = new Vector3(0, 2, 0);
        monster.right_pos = CityRun.Point("RightPos", 4, -1.5f);
        monster.left_pos = CityRun.Point("LeftPos", -4, -1.5f);
        monster.PrefabBulletName1 = big;
        monster.PrefabBulletName2 = small;

        Transform runAway = CityRun.Point("RunAway", -16, -5);
        GameObject explosion = SuperFight.Effect("HouseExplosion");
        for (int i = 0; i < 6; i++)
        {
            float x = -9 + 3.6f * i;
            GameObject house = SuperFight.Body("House" + (i + 1), "Player", null, x, -4, 2.5f, false);
            HouseController_Meteor burning = house.AddComponent<HouseController_Meteor>();
            burning.fire = SuperFight.Particles("Fire", house.transform);
            burning.broken_house = new Sprite { name = "broken_house" };
            burning.burned_out_house = new Sprite { name = "burned_out_house" };
            burning.explosionPref = explosion;
            GameObject resident = new GameObject("Resident" + (i + 1));
            resident.transform.position = new Vector3(x, -4, 0);
            resident.SetActive(false);
            SuperFight.Person(resident);
            Travel.Set(resident.AddComponent<Pers_fightSuper_volcano>(), "destination", runAway);
            burning.pers = resident;
        }

        GameObject water = SuperFight.Body("Hose", "Liser", null, 0, -5, 1, true);
        water.GetComponent<BoxCollider2D>().enabled = false;
        Component spray = water.AddComponent(hose);
        Travel.Set(spray, "m_WaterParticle", SuperFight.Particles("Water", water.transform));
        Travel.Set(spray, "m_Collider", water.GetComponent<BoxCollider2D>());
    }

    /// <summary>
    /// A meteor the boss throws: it burns, strikes houses (a solid body tagged "Meteor") and bursts
    /// at a tap; the big one blasts big. Ten times the stone boss's throws push it, so it weighs
    /// ten, and its arcs land on the houses beside the boss.
    /// </summary>
    static GameObject Meteor(string name, float scale)
    {
        return SuperFight.Prefab<C_Meteor_superFight>(name, "Meteor", 1, false, meteor =>
        {
            meteor.transform.localScale = Vector3.one * scale;
            meteor.gameObject.AddComponent<Rigidbody2D>().mass = 10;
            meteor.fire = SuperFight.Particles("Fire", meteor.transform);
        });
    }
}
