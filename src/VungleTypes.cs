/// <summary>
/// Ad orientation and gender options for Vungle; VungleGender uses -1 for None.
/// </summary>
public enum VungleAdOrientation
{
    AutoRotate = 0,
    MatchVideo = 1,
}

public enum VungleGender
{
    None = -1,
    Male = 0,
    Female = 1,
}
