/*
 * Keeps a list of inactive clones of a PoolObject prefab under one parent and hands out the first
 * inactive one. Initialize must run first and create at least one clone, because when every clone
 * is in use GetObject grows the pool by cloning the first list entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPooling {
    private List<PoolObject> objects;
    private Transform objectsParent;

    void Start () {
    }

    void Update () {
    }

    public void Initialize(int count, PoolObject sample, Transform objects_parent)
    {
        objects = new List<PoolObject>();
        objectsParent = objects_parent;

        for (int i = 0; i < count; i++)
        {
            AddObject(sample, objects_parent);
        }
    }

    void AddObject(PoolObject sample, Transform objects_parent)
    {
        GameObject copy = Object.Instantiate(sample.gameObject);
        copy.name = sample.name;
        copy.transform.SetParent(objects_parent);
        // The clone has a PoolObject because it was copied from one.
        objects.Add(copy.GetComponent<PoolObject>());
        if (copy.GetComponent<Animator>())
            copy.GetComponent<Animator>().StartPlayback();
        copy.SetActive(false);
    }
    public PoolObject GetObject()
    {

        for (int i = 0; i < objects.Count; i++)
        {
            if (objects[i].gameObject.GetComponent<PoolObject>() && !objects[i].gameObject.activeInHierarchy)
            {
                return objects[i];
            }
        }
            
        // Every clone is active, so a new one is cloned from the first entry and returned, since
        // it was added last.
        AddObject(objects[0], objectsParent);

        return objects[objects.Count-1];
    }
}
