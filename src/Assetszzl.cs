/*
 * Declares a shared page flag and enums naming the bosses, the heroes and the box spawn kinds.
 */
using System.Timers;
public static class Assetszzl
{
    public static bool isPlayPage = false;
}
public enum Bosses { LavaMonster, WaterMonster, StoneMonster, FireMonster, IceMonster }
public enum Heroes { SuperHippa, HippaBetman, SpiderHippa, IronHippa, HippaHulk }
public enum BoxesId { FromSky, OnGround }
