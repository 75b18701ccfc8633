// The duel with the Water monster, as its scene file would make it: the shared duel parts (Fight)
// with WaterMonst_fight_controller, which from 2 s every 2 s spits a slime ball ("sliz 2") or
// pours its water stream ("WaterStream", "wt_water_loop"), and roars ("big monster7") every 15 s.
public static class Fight_WaterScene
{
    public static void Build()
    {
        WaterMonst_fight_controller boss = Fight.Build<WaterMonst_fight_controller>(Bosses.WaterMonster);
        boss.posForBullet = CityRun.Child(boss.gameObject, "BulletSpot", -3, 3).transform;
        boss.PrefabBulletName1 = boss.PrefabBulletName2 = Fight.Bullet<C_SlimeBall_fight>("SlimeBall");
        Fight.Finish();
        PauseMenu.Build(OBTAVEL.Scenes.Fight_Water);
    }
}
