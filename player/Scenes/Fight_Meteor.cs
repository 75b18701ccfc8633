// The duel with the Lava monster, as its scene file would make it: the shared duel parts (Fight)
// with LavaMonster_fight_controller, which from 1 s every 2 s throws one of its two meteors
// ("mt_fly") or breathes its fire stream ("FireStream", "FireShoot-remade") from its mouth, and
// roars ("big monster3") every 15 s.
public static class Fight_MeteorScene
{
    public static void Build()
    {
        LavaMonster_fight_controller boss = Fight.Build<LavaMonster_fight_controller>(Bosses.LavaMonster);
        boss.startPosStream = CityRun.Child(boss.gameObject, "StreamStart", -3, 4).transform;
        boss.PrefabBulletName1 = Fight.Bullet<ABullet_fight>("meteor_fight_small");
        boss.PrefabBulletName2 = Fight.Bullet<ABullet_fight>("meteor_fight_big");
        Fight.Finish();
        PauseMenu.Build(OBTAVEL.Scenes.Fight_Meteor);
    }
}
