/*
 * Spawns a random meteor prefab every spawnSpeed seconds, at topPoint's x and a random height
 * between topPoint and bottomPoint, until StopSpawn is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeteorSpawner : MonoBehaviour
{
    [SerializeField]
    private Transform topPoint;

    [SerializeField]
    private Transform bottomPoint;

    [SerializeField]
    private float spawnSpeed;

    [SerializeField]
    private MeteorController[] meteorController;

    // Start is called before the first frame update
    void Start()
    {
        // The coroutine is started by name so that StopCoroutine with the same string can find it.
        StartCoroutine("SpawnMeteorCo");
    }

    IEnumerator SpawnMeteorCo()
    {
        var spawnY = Random.Range(topPoint.position.y, bottomPoint.position.y);

        Instantiate(meteorController[Random.Range(0, meteorController.Length)].gameObject, new Vector3(topPoint.position.x, spawnY, -9.36f), Quaternion.identity);

        yield return new WaitForSeconds(spawnSpeed);

        // Each run starts a fresh copy of itself and then ends, instead of looping. Stopping by
        // name halts whichever copy is waiting, which ends the chain.
        StartCoroutine("SpawnMeteorCo");
    }

    public void StopSpawn()
    {
        StopCoroutine("SpawnMeteorCo");
    }
}
