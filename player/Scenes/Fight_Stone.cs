// The duel with the Stone monster, as its scene file would make it: the shared duel parts (Fight)
// with StoneMonster_fight_controller, which from 1 s every 2 s throws one of its two rocks
// ("ataka2", "mt_fly") or breathes its fire stream ("ataka3", "FireStream"), and roars
// ("big monster3") every 15 s.
public static class Fight_StoneScene
{
    public static void Build()
    {
        StoneMonster_fight_controller boss = Fight.Build<StoneMonster_fight_controller>(Bosses.StoneMonster);
        boss.startPosStream = CityRun.Child(boss.gameObject, "StreamStart", -3, 4).transform;
        boss.PrefabBulletName1 = Fight.Bullet<ABullet_fight>("stone_fight_small");
        boss.PrefabBulletName2 = Fight.Bullet<ABullet_fight>("stone_fight_big");
        Fight.Finish();
        PauseMenu.Build(OBTAVEL.Scenes.Fight_Stone);
    }
}
