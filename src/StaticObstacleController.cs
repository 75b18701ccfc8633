/*
 * An AObsticle that adds nothing to its base class.
 */
using DG.Tweening;
using UnityEngine;

public class StaticObstacleController : AObsticle
{
}
