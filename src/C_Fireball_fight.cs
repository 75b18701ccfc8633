/// <summary>
/// The iron hero's fireball, a shot of the duel.
/// </summary>
public class C_Fireball_fight : AHeroShot_fight
{
    C_Fireball_fight()
    {
        speed = 12f;
    }
}
