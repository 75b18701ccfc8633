using UnityEngine;

/// <summary>
/// The game's state, kept across scenes: made on first use on an object that no scene load
/// destroys.
/// </summary>
public class C_Game_Controller : MonoBehaviour
{
    static C_Game_Controller instance;

    public static C_Game_Controller Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject holder = new GameObject("C_Game_Controller");
                DontDestroyOnLoad(holder);
                instance = holder.AddComponent<C_Game_Controller>();
            }
            return instance;
        }
    }

    /// <summary>
    /// The main menu's title cartoon has played in this run.
    /// </summary>
    public bool myltPlay;
}
