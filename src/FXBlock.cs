using UnityEngine;

/// <summary>
/// Holds a list of particle prefabs set in the Inspector. It has no logic of its own.
/// </summary>
public class FXBlock : MonoBehaviour {

  public GameObject[] particlePrefabs;

}
