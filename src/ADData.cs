/*
 * Holds one static flag that is shared across scenes without needing an instance.
 */
using UnityEngine;

public class ADData : MonoBehaviour {
    public static bool isGameBackMap;
}
