// The FightSuper_Stone scene (the stone boss's super fight) as its scene file would make it: the
// stone boss who throws stones (two pooled kinds) from his hands and from four points past the
// right edge, four boats on the waves (their rocking Animators off until the fight starts them),
// each with its fire and the two people who swim off when it sinks, the sky's clouds, and the
// super fight's timer, score and result panel.
using UnityEngine;

public static class FightSuper_StoneScene
{
    public static void Build()
    {
        GameObject big = Stone("Stone", 1), small = Stone("StoneSmall", 0.8f);
        UIController ui = SuperFight.Build(big, small);

        FightSuper_Stone_Controller controller = new GameObject("FightSuper_Stone_Controller").AddComponent<FightSuper_Stone_Controller>();
        Travel.Set(controller, "UIManager", ui);
        CloudsControler clouds = new GameObject("Clouds").AddComponent<CloudsControler>();
        clouds.Cam = Camera.main;
        clouds.ActionCamera = Camera.main.transform;
        clouds.CloudPrefabs = new GameObject[0];
        Travel.Set(controller, "cloudsController", clouds);

        GameObject explosion = SuperFight.Effect("BoatExplosion");
        Animator[] boats = new Animator[4];
        for (int i = 0; i < boats.Length; i++)
        {
            GameObject go = SuperFight.Body("Boat" + (i + 1), "Untagged", null, -9 + 4 * i, -4, 2.5f, false);
            boats[i] = go.AddComponent<Animator>();
            StandIn.Host.AddClip(boats[i], "Swing", 2, true);
            boats[i].enabled = false;
            BoatController_Stone boat = go.AddComponent<BoatController_Stone>();
            boat.spriteRenderer = go.GetComponent<SpriteRenderer>();
            boat.fire = SuperFight.Particles("Fire", go.transform);
            boat.broken_boat = new Sprite { name = "broken_boat" };
            boat.explosionPref = explosion;
            boat.pers = new System.Collections.Generic.List<GameObject>();
            for (int j = 0; j < 2; j++)
            {
                GameObject person = SuperFight.Off("Sailor" + (i + 1) + (j + 1), go.transform);
                person.GetComponent<SpriteRenderer>().enabled = false;
                person.AddComponent<Pers_fightSuper_water>().animation = SuperFight.Person(person);
                boat.pers.Add(person);
            }
        }
        Travel.Set(controller, "boats", boats);

        GameObject boss = new GameObject("StoneMonster");
        boss.transform.position = new Vector3(9, -1, 0);
        StoneMonster_superFight_controller monster = boss.AddComponent<StoneMonster_superFight_controller>();
        monster.animator = Travel.Skeleton("Skeleton", boss.transform, "idle");
        monster.start_pos_boss = CityRun.Point("StartPosBoss", 8, 2);
        monster.start_poses = new[] { CityRun.Point("StartPos1", 10.5f, 4), CityRun.Point("StartPos2", 10.5f, 2), CityRun.Point("StartPos3", 10.5f, 0), CityRun.Point("StartPos4", 10.5f, -2) };
        monster.PrefabBulletsNames = new[] { big, small };
    }

    /// <summary>
    /// A burning stone: a solid body tagged "Meteor" that boats count hits of, burst by a tap.
    /// </summary>
    static GameObject Stone(string name, float scale)
    {
        return SuperFight.Prefab<C_Stone_superFight>(name, "Meteor", 1, false, stone =>
        {
            stone.transform.localScale = Vector3.one * scale;
            stone.gameObject.AddComponent<Rigidbody2D>();
            stone.handPrefab = SuperFight.Hand();
            stone.fire = SuperFight.Particles("Fire", stone.transform);
        });
    }
}
