using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's pools of ready copies, one for each prefab that the scene's PoolSetup lists, found
/// by the prefab's name.
/// </summary>
public static class PoolManager
{
    [System.Serializable]
    public struct PoolPart
    {
        public string name;
        public PoolObject prefab;
        public int count;
    }

    static Dictionary<string, ObjectPooling> pools = new Dictionary<string, ObjectPooling>();

    /// <summary>
    /// Makes the scene's pools anew, their copies under one object of the scene.
    /// </summary>
    public static void Initialize(PoolPart[] parts)
    {
        pools = new Dictionary<string, ObjectPooling>();
        Transform holder = new GameObject("Pools").transform;
        foreach (PoolPart part in parts)
        {
            ObjectPooling pool = new ObjectPooling();
            pool.Initialize(part.count, part.prefab, holder);
            pools[part.name] = pool;
        }
    }

    /// <summary>
    /// A free copy of the named prefab, placed and active; null when no pool has that name.
    /// </summary>
    public static GameObject GetObject(string name, Vector3 position)
    {
        if (!pools.TryGetValue(name, out ObjectPooling pool)) return null;
        GameObject copy = pool.GetObject().gameObject;
        copy.transform.position = position;
        copy.SetActive(true);
        return copy;
    }
}
