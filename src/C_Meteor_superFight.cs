using UnityEngine;

/// <summary>
/// Meteor projectile of the lava boss's super fight: a tap on it scores.
/// </summary>
public class C_Meteor_superFight : MonoBehaviour
{
    public delegate void Callback();

    public static event Callback ShotIn;
}
