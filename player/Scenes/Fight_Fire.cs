// The duel with the Fire monster, as its scene file would make it: the shared duel parts (Fight)
// with FireMonster_fight_controller, which from 1 s every 2 s throws its big fire meteor (the
// second bullet, taken in its "_d2" look) or breathes its fire stream ("FireStream"), and roars
// ("big monster3") every 15 s.
public static class Fight_FireScene
{
    public static void Build()
    {
        FireMonster_fight_controller boss = Fight.Build<FireMonster_fight_controller>(Bosses.FireMonster);
        boss.startPosStream = CityRun.Child(boss.gameObject, "StreamStart", -3, 4).transform;
        boss.PrefabBulletName1 = Fight.Bullet<ABullet_fight>("meteor_fire_fight_small_d2");
        boss.PrefabBulletName2 = Fight.Bullet<ABullet_fight>("meteor_fire_fight_big_d1");
        Fight.Bullet<ABullet_fight>("meteor_fire_fight_big_d2");
        Fight.Finish();
        PauseMenu.Build(OBTAVEL.Scenes.Fight_Fire);
    }
}
