/*
 * Holds an Inspector-assigned array of parallax plans and has no behavior.
 */
using UnityEngine;

public class ParalaxGroup : MonoBehaviour {
    public ParalaxPlan[] Paralaxers;
}
