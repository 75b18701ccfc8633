// The FightSuper_Fire scene (the fire boss's super fight) as its scene file would make it: the
// fire boss who walks to a house and sets it on fire with his flame, four houses each with two
// windows and a roof that burn and two residents who flee to a house not on fire, the hose whose
// water (a trigger tagged "Water") follows the finger below the roofs, and the super fight's
// timer, score and result panel.
using System.Collections.Generic;
using UnityEngine;

public static class FightSuper_FireScene
{
    public static void Build()
    {
        UIController ui = SuperFight.Build();
        FightSuper_Fire_Controller controller = new GameObject("FightSuper_Fire_Controller").AddComponent<FightSuper_Fire_Controller>();
        controller.UIManager = ui;

        GameObject icon = SuperFight.Effect("FireIcon");
        HouseController_Fire[] houses = new HouseController_Fire[4];
        for (int i = 0; i < houses.Length; i++)
        {
            GameObject go = SuperFight.Body("House" + (i + 1), "Untagged", null, i < 2 ? -9 + 4.5f * i : 4.5f * (i - 1), -2, 3, false);
            go.GetComponent<SpriteRenderer>().sortingOrder = 10 * (i + 1);
            HouseController_Fire house = houses[i] = go.AddComponent<HouseController_Fire>();
            house.index = i;
            house.fireIconPrefab = icon;
            house.allWindowsAndRoof = new[] { Window("Window" + (i + 1) + "_1", go, i, -0.7f, -0.5f), Window("Window" + (i + 1) + "_2", go, i, 0.7f, -0.5f), Window("Roof" + (i + 1), go, i, 0, 1.2f) };
            house.pers = new List<GameObject>();
            for (int j = 0; j < 2; j++)
            {
                GameObject resident = new GameObject("Resident" + (i + 1) + (j + 1));
                resident.transform.SetParent(go.transform, false);
                resident.transform.localPosition = new Vector3(j - 0.5f, -1, 0);
                resident.AddComponent<Pers_fightSuper_fire>().animation = SuperFight.Person(resident);
                house.pers.Add(resident);
            }
        }
        controller.housesControllers = houses;

        GameObject boss = new GameObject("FireMonster");
        boss.transform.position = new Vector3(0, -3, 0);
        MeteorBossSuperFight monster = boss.AddComponent<MeteorBossSuperFight>();
        monster.animator = Travel.Skeleton("Skeleton", boss.transform, "idel3");
        monster.pointer = new GameObject("Pointer");
        monster.fire = SuperFight.Particles("Fire", boss.transform);
        monster.fireStreamObject = new GameObject("FireStream");
        monster.fireStreamObject.transform.SetParent(boss.transform, false);
        monster.fireStreamObject.transform.localPosition = new Vector3(1, 1, 0);
        monster.houses = houses;

        GameObject hose = new GameObject("Hose");
        hose.transform.position = new Vector3(0, -4, 0);
        FireHose_fire spray = hose.AddComponent<FireHose_fire>();
        Travel.Set(spray, "collideWithObject", SuperFight.Body("Water", "Water", hose.transform, 0, 1, 1, true));
        Travel.Set(spray, "WaterParticle", SuperFight.Particles("WaterParticle", hose.transform));
    }

    /// <summary>
    /// A window or the roof of a house: its flame, and a trigger the hose's water puts it out in.
    /// </summary>
    static Window_fire_fight_controller Window(string name, GameObject house, int index, float x, float y)
    {
        Window_fire_fight_controller window = SuperFight.Body(name, "Untagged", house.transform, x, y, 0.8f, true).AddComponent<Window_fire_fight_controller>();
        window.index = index;
        window.fire = SuperFight.Particles("Fire", window.transform);
        return window;
    }
}
