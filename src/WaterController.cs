/*
 * Declares an obstacle type that adds no members to AObsticle.
 */
using DG.Tweening;
using OBTAVEL;
using UnityEngine;
using OBTAVEL.Audio;

public class WaterController : AObsticle {
}
