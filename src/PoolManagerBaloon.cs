/*
 * Keeps named pools of prefab instances. Awake builds each pool's inactive instances under a
 * container and indexes the pools by name in a dictionary. An instance counts as free while it is
 * inactive in the hierarchy. GetPooledObject returns the first free one, adds a new instance if
 * willGrow is set, or returns null. Callers activate the returned object themselves and deactivate
 * it to give it back.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Pool
{
    public string name;
    [Space(5)]
    public GameObject pooledObject;
    public List<GameObject> pooledObjects;
    public int poolAmount = 10;
    public bool willGrow = true;

    //Взять из пула

    public GameObject GetPooledObject()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeInHierarchy)
            {
                // The object is still inactive, so until the caller activates it, repeated calls
                // return this same object.
                return pooledObjects[i];
            }
        }
        if (willGrow)
        {
            // Growing depends on PoolManagerBaloon.instance being set.
            return PoolManagerBaloon.instance.AddObjectToPool(this);
        }
        return null;
    }
}

public class PoolManagerBaloon : MonoBehaviour
{
    public static PoolManagerBaloon instance;
    [SerializeField] GameObject m_ObjectsContainer;
    public List<Pool> pools;
    public Dictionary<string, Pool> poolsDictionary;

    bool isInited;

    public static GameObject objectsCointainer
    {
        get { return instance.m_ObjectsContainer; }
    }

    public static void InitSingletone()
    {
        PoolManagerBaloon foundMgr = FindObjectOfType<PoolManagerBaloon>();

        if (foundMgr != null)
        {
            instance = foundMgr;
            foundMgr.Init();
        }
    }

    void Awake()
    {
        instance = this;
        Init();
    }

    void Init()
    {
        // The isInited guard keeps Awake and InitSingletone from building the pools twice.
        if (instance == null || isInited) { return; }

        if (m_ObjectsContainer == null)
        {
            m_ObjectsContainer = new GameObject("PooledObjects");
        }
        poolsDictionary = new Dictionary<string, Pool>();
        foreach (Pool pool in pools)
        {
            InitializePool(pool);
            // Dictionary.Add throws ArgumentException if two pools share a name.
            poolsDictionary.Add(pool.name, pool);
        }
        // After this, pools can be reached only through poolsDictionary.
        pools = null;
        isInited = true;
    }

    //Создание пула
    void InitializePool(Pool pool)
    {
        pool.pooledObjects = new List<GameObject>();

        for (int i = 0; i < pool.poolAmount; i++)
        {
            GameObject pooledObject = Instantiate(pool.pooledObject);
            pooledObject.SetActive(false);
            pool.pooledObjects.Add(pooledObject);
            pooledObject.transform.SetParent(m_ObjectsContainer.transform);
        }
    }

    //Прирост при НЕХВАТКЕ
    public GameObject AddObjectToPool(Pool pool)
    {
        GameObject pooledObject = Instantiate(pool.pooledObject);
        pooledObject.SetActive(false);
        pool.pooledObjects.Add(pooledObject);
        return pooledObject;
    }

    public static Pool GetPoolByName(string poolName)
    {
        if (instance == null) { InitSingletone(); }
        // An unknown name throws KeyNotFoundException. If no manager exists in the scene, instance
        // stays null and this line throws.
        return instance.poolsDictionary[poolName];
    }

    public static void SetDefaultContainer(GameObject tempObject)
    {
        tempObject.transform.SetParent(instance.m_ObjectsContainer.transform);
    }
}
