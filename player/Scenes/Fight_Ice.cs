// The duel with the Ice monster, as its scene file would make it: the shared duel parts (Fight)
// with IceMonster_fight_controller, which from 1 s every 2 s throws one of its two icicles
// ("mt_fly") or blows its icy stream ("WaterStream"), and roars ("big monster3") every 15 s.
public static class Fight_IceScene
{
    public static void Build()
    {
        IceMonster_fight_controller boss = Fight.Build<IceMonster_fight_controller>(Bosses.IceMonster);
        boss.startPosStream = CityRun.Child(boss.gameObject, "StreamStart", -3, 4).transform;
        boss.PrefabBulletName1 = Fight.Bullet<C_Sosulka_fight>("Sosulka_small");
        boss.PrefabBulletName2 = Fight.Bullet<C_Sosulka_fight>("Sosulka_big");
        Fight.Finish();
        PauseMenu.Build(OBTAVEL.Scenes.Fight_Ice);
    }
}
