/*
 * Central game data holder: prefab tables keyed by enums, two spark effects and the threat
 * sequence. Awake publishes the component through Instance; other scripts then request fresh
 * prefab copies or the next threat, and Obsticle.AskFarHit hits move and play the sparks while it
 * is enabled.
 */
using System;
using UnityEngine;
public class GD : MonoBehaviour
{
    //Enum
    
    public enum Powers
    {
        super,
        bat,
        spider,
        iron,
        hulk
 

    }
    public enum Threat
    {
        fire, water, spider, tornado, cloud, slime, flower


    }
    public enum Animal
    {
        giraf, racoon, hippo


    }
    //Structs
    [Serializable]
    public struct Family
    {
        public Animal type;
        public GameObject Object;

    }
    /// <summary>
    /// Assigned in Awake, so it is null until a GD wakes, and a later GD replaces the earlier one.
    /// </summary>
    public static GD Instance;
    private Threat prew;

    [Serializable]
    public struct Hero
    {
        public Powers type;
        public GameObject Object;
    }
    void Awake()
    {
        Instance = this;
    }
    public ParticleSystem Spark1, Spark2;
    public Transform Spark1transform, Spark2transform;
    //Funcs

    private void OnEnable()
    {
        // Paired with the unsubscribe in OnDisable so a disabled GD stops receiving hits.
        Obsticle.AskFarHit += SparkSet;
    }

    private void OnDisable()
    {
        Obsticle.AskFarHit -= SparkSet;
    }
    public void SparkSet(Vector3 pos)
    {
        // Both transforms move only when Spark2transform is set; each effect then plays on its own
        // if assigned.
        if (Spark2transform != null)
        {
            Spark2transform.position = pos;
            Spark1transform.position = pos;



        }
        if (Spark1 != null)
        {
            Spark1.Play();
        }
        if (Spark2 != null)
        {
            Spark2.Play();
        }
    }
    


        public GameObject GetFamily(Animal type)
    {
        // The first matching entry wins and a new copy of its prefab is returned; no match or an
        // empty array gives null.
        for (int i = 0; i < AllPersonages.Length; i++)
        {
            if (AllPersonages[i].type == type)
            {
                return Instantiate(AllPersonages[i].Object);
            }

        }
        return null;

    }
    public GameObject GetHero(Powers type)
    {
        for (int i = 0; i < AllHeroes.Length; i++)
        {
            if (AllHeroes[i].type == type)
            {
                return Instantiate(AllHeroes[i].Object);
            }

        }
        return null;

    }
    public GameObject GetWinHero(Powers type)
    {
        for (int i = 0; i < AllUIHeroes.Length; i++)
        {
            if (AllUIHeroes[i].type == type)
            {
                return Instantiate(AllUIHeroes[i].Object);
            }

        }
        return null;

    }

    public Threat GetNewMessage()
    {
        // Reads then advances the counter, so threats come in enum order: index 0 gives fire, the
        // next call water; the value reaches Bosses through its integer.
        int index = C_Game_Controller.Instance.IndexBoss;
        C_Game_Controller.Instance.IndexBoss++;
        Threat newthreat = (Threat)index;
        C_Game_Controller.Instance.currentBoss = (Bosses)newthreat;
        return newthreat;
      

    }

    //Arrays
    public Family[] AllPersonages;

    public Hero[] AllHeroes;

    public Hero[] AllUIHeroes;
}
