/*
 * On Awake, passes the serialized pool parts to PoolManager.Initialize. In the editor, OnValidate
 * names each part after its prefab.
 */
using UnityEngine;

public class PoolSetup : MonoBehaviour
{
    [SerializeField] PoolManager.PoolPart[] pools;

    private void OnValidate()
    {
        for (int i=0;i<pools.Length;i++)
        {
            pools[i].name = pools[i].prefab.name;
        }
    }

    private void Awake()
    {
        Initialize();
    }

    void Initialize()
    {
        PoolManager.Initialize(pools);
    }
}
