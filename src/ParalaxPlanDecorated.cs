/*
 * Extends ParalaxPlan by filling each background tile with decoration objects. The base class
 * calls SpawnDecoration for each tile in Init and with no argument when a tile is recycled, so the
 * tile given by ActiveBackground is refilled; DecObjects keeps one list of spawned objects per
 * tile, and Release destroys them all. Slot positions come from BackgroundDecPos by the current
 * ActiveSprite, and a slot can take a fixed prefab set for that sprite or else a random one from
 * DecPrefab.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParalaxPlanDecorated : ParalaxPlan {
    public GameObject[] DecPrefab;
    public float[] DecWeights;
    float[] DecLookups;
    public List<BackDecorPos> BackgroundDecPos;
    public BackDecorFixed[] DecPrefabFixed;
    [Range(0f, 1f)]
    public float emptyDecorationChance;
    [Range(0f, 1f)]
    public float DecFixedChance;

    public float dec_z_offset = 0.01f;

    List<List<GameObject>> DecObjects = new List<List<GameObject>>();
    
    /// <summary>
    /// Slot positions, local to a tile, for one sprite index.
    /// </summary>
    [System.Serializable]
    public struct BackDecorPos{
        public Vector2[] Positions;
        public BackDecorPos(Vector2[] _Positions){
            Positions = _Positions;
        }
    }
    /// <summary>
    /// One slot index and the prefabs it may draw from.
    /// </summary>
    [System.Serializable]
    public struct BackDecorFixedPos
    {
        public int Pos;
        public GameObject[] Prefab;
        public BackDecorFixedPos(int _pos, GameObject[] _prefab)
        {
            Pos = _pos;
            Prefab = _prefab;
        }
    }

    /// <summary>
    /// Fixed-slot data that applies while ActiveSprite equals this entry's ActiveSprite.
    /// </summary>
    [System.Serializable]
    public struct BackDecorFixed
    {
        public int ActiveSprite;
        public BackDecorFixedPos[] Data;
        public BackDecorFixed(int _activeSprite, BackDecorFixedPos[] _data) {
            ActiveSprite = _activeSprite;
            Data = _data;
        }
    }

    public override void Release(){
        foreach(List<GameObject> children in DecObjects){
            foreach(GameObject child in children){
                Destroy(child);
            }
        }
        DecObjects.Clear();
		base.Release ();
    }

    public override void SpawnDecoration(int background = -1)
    {
        if (background < 0)
            background = ActiveBackground;
        // The first call grows DecObjects to one list per tile; once the counts match, the tile's
        // old decorations are destroyed before it is refilled.
        if (DecObjects.Count != BacksT.Length)
        {
            for (int i = DecObjects.Count; i < BacksT.Length; i++)
            {
                DecObjects.Add(new List<GameObject>());
            }
        }
        else{
            foreach (GameObject obj in DecObjects[background])
            {
                Destroy(obj);
            }
        }
        DecObjects[background].Clear();

        if (BackgroundDecPos != null && BackgroundDecPos.Count > ActiveSprite)
        {
            if (BackgroundDecPos[ActiveSprite].Positions.Length > 0)
            {
                for (int j = 0; j < BackgroundDecPos[ActiveSprite].Positions.Length; j++)
                {
                    // Each slot stays empty with probability emptyDecorationChance; at 0.25 about
                    // three of four slots are filled.
                    if (Random.value > emptyDecorationChance)
                    {
                        GameObject present = null;
                        if (DecPrefabFixed.Length > 0)
                        {
                            
                            for (int i = 0; i < DecPrefabFixed.Length; i++)
                            {
                                // Once a prefab is found, later entries are skipped; within an
                                // entry the first matching Pos ends the search, and a failed
                                // DecFixedChance roll leaves the slot to later entries or to
                                // DecPrefab.
                                if (DecPrefabFixed[i].ActiveSprite == ActiveSprite && present == null)
                                {
                                    foreach(BackDecorFixedPos fixedPos in DecPrefabFixed[i].Data){
                                        if (fixedPos.Pos == j)
                                        {
                                            if (Random.value > DecFixedChance)
                                            {
                                                if(fixedPos.Prefab.Length > 0)
                                                    present = fixedPos.Prefab[Random.Range(0, fixedPos.Prefab.Length)];
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // A slot without a fixed prefab takes a random one of DecPrefab.
                        if (present == null)
                            present = DecPrefab[Random.Range(0, DecPrefab.Length)];
                        DecObjects[background].Add(CreateDecoration(present, BackgroundDecPos[ActiveSprite].Positions[j], background));
                    }
                }
            }
        }
    }

    public GameObject CreateDecoration(GameObject target, Vector3 pos, int background)
    {
        GameObject decoration = GameObject.Instantiate(target, BacksT[background].position, Quaternion.identity);
        decoration.transform.SetParent(BacksT[background]);
        // The Vector2 slot position arrives with z 0; z is replaced by dec_z_offset, so every
        // decoration sits at that local depth on its tile.
        pos.z = dec_z_offset;
        decoration.transform.localPosition = pos;
        return decoration;
    }
}
