/// <summary>
/// The spider hero's blue core, a shot of the duel.
/// </summary>
public class C_BlueCore_fight : AHeroShot_fight
{
    C_BlueCore_fight()
    {
        speed = 10f;
    }
}
