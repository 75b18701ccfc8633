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

    public Heroes currentHero;
    public Bosses currentBoss;

    /// <summary>
    /// The run's last level was won; a restart clears it.
    /// </summary>
    public bool levelIsDone;

    /// <summary>
    /// The kind of level that runs now.
    /// </summary>
    public bool isFightLevel, isRoadLevel, isRoadMylt, isSkyLevel;

    /// <summary>
    /// The transition screen's logo shown last.
    /// </summary>
    public int lastIndexLogo;

    /// <summary>
    /// Writes the progress that outlives the run to the player's prefs.
    /// </summary>
    public void SavePlayerPrefs()
    {
        PlayerPrefs.SetInt("currentHero", (int)currentHero);
        PlayerPrefs.SetInt("currentBoss", (int)currentBoss);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reads the saved progress back from the player's prefs.
    /// </summary>
    public void ReloadGameController()
    {
        currentHero = (Heroes)PlayerPrefs.GetInt("currentHero", (int)currentHero);
        currentBoss = (Bosses)PlayerPrefs.GetInt("currentBoss", (int)currentBoss);
    }

    /// <summary>
    /// No kind of level runs any more.
    /// </summary>
    public void ResetLevels()
    {
        isFightLevel = isRoadLevel = isRoadMylt = isSkyLevel = false;
    }
}
