using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's state, kept across scenes: made on first use, with the saved progress, on an object
/// that no scene load destroys. The progress (the last hero and boss, the story's next boss, the
/// stars, the hub's unlocks, the tutorials and hints seen) is saved to the player's prefs, also
/// when stars are added and when the app is closed, and read back on reload.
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
                instance.ReloadGameController();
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
    /// The story's next boss, counted in the order of GD.Threat and Bosses.
    /// </summary>
    public int IndexBoss;

    /// <summary>
    /// The run's last level was won; a restart clears it.
    /// </summary>
    public bool levelIsDone;

    /// <summary>
    /// The kind of level that runs now.
    /// </summary>
    public bool isFightLevel, isRoadLevel, isRoadMylt, isSkyLevel, isAllFight;

    /// <summary>
    /// How the last trip ended: its time ran out, or its fuel.
    /// </summary>
    public bool timelEnd, fuelEnd;

    /// <summary>
    /// The hub's unlocks: the full game bought, AllFight opened by five stars, the first intro
    /// seen, the stars shown; boolCheck asks the hub to show them once more.
    /// </summary>
    public bool levelBought, levelActivated, firstIntroPlayed, activeStars, boolCheck;

    public bool trainAllFightDone, trainPlaygroundDone, trainRoadDone, trainSkyDone;

    /// <summary>
    /// The hint hand: the one that shows now, and each kind already shown.
    /// </summary>
    public int countHintHand;
    public bool handCloudShowed, handKranShowed, handLukShowed, handMeteorShowed, handStoneShowed;

    public int CountPlaygroundScenes;

    /// <summary>
    /// The fights' results: the last duel's winner, the duels won, the last AllFight's result and
    /// how many AllFights were played.
    /// </summary>
    public bool hero_is_win, boss_is_win, allFightWin;
    public int countWin, allFightsPlayed;

    public int score;
    public int level;

    /// <summary>
    /// The transition screen's logo shown last.
    /// </summary>
    public int lastIndexLogo;

    /// <summary>
    /// A status for each star slot of the hub; a true one holds a star.
    /// </summary>
    public List<bool> starsStatuses = new List<bool>();

    /// <summary>
    /// The light on the hub's all-costumes stand.
    /// </summary>
    public float allCostumesStuffLight = 1f;

    /// <summary>
    /// Adds so many stars and saves them, so that a reload keeps them.
    /// </summary>
    public void AddStarStatuses(int count)
    {
        for (int i = 0; i < count; i++) starsStatuses.Add(true);
        SavePlayerPrefs();
    }

    public void ChangeVisualizationOfAllCostumesStuff(float intensity)
    {
        allCostumesStuffLight = intensity;
    }

    /// <summary>
    /// Writes the progress that outlives the run to the player's prefs.
    /// </summary>
    public void SavePlayerPrefs()
    {
        foreach (KeyValuePair<string, int> entry in Progress()) PlayerPrefs.SetInt(entry.Key, entry.Value);
        PlayerPrefs.SetString("starsStatuses", string.Join(",", starsStatuses.ConvertAll(s => s ? "1" : "0")));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reads the saved progress back from the player's prefs (what was never saved stays) and
    /// leaves the last run's mode and the last duel's winner, so that the next duel is fought.
    /// </summary>
    public void ReloadGameController()
    {
        Dictionary<string, int> saved = new Dictionary<string, int>();
        foreach (KeyValuePair<string, int> entry in Progress()) saved[entry.Key] = PlayerPrefs.GetInt(entry.Key, entry.Value);
        currentHero = (Heroes)saved["currentHero"];
        currentBoss = (Bosses)saved["currentBoss"];
        IndexBoss = saved["IndexBoss"];
        levelBought = saved["levelBought"] == 1;
        levelActivated = saved["levelActivated"] == 1;
        firstIntroPlayed = saved["firstIntroPlayed"] == 1;
        activeStars = saved["activeStars"] == 1;
        boolCheck = saved["boolCheck"] == 1;
        trainAllFightDone = saved["trainAllFightDone"] == 1;
        trainPlaygroundDone = saved["trainPlaygroundDone"] == 1;
        trainRoadDone = saved["trainRoadDone"] == 1;
        trainSkyDone = saved["trainSkyDone"] == 1;
        handCloudShowed = saved["handCloudShowed"] == 1;
        handKranShowed = saved["handKranShowed"] == 1;
        handLukShowed = saved["handLukShowed"] == 1;
        handMeteorShowed = saved["handMeteorShowed"] == 1;
        handStoneShowed = saved["handStoneShowed"] == 1;
        string stars = PlayerPrefs.GetString("starsStatuses", null);
        if (stars != null) starsStatuses = stars.Length == 0 ? new List<bool>() : new List<string>(stars.Split(',')).ConvertAll(s => s == "1");
        isAllFight = false;
        hero_is_win = boss_is_win = false;
    }

    /// <summary>
    /// The progress made since the last save, such as a star won on the hub, is kept when the app
    /// is closed.
    /// </summary>
    void OnApplicationQuit()
    {
        SavePlayerPrefs();
    }

    IEnumerable<KeyValuePair<string, int>> Progress()
    {
        yield return new KeyValuePair<string, int>("currentHero", (int)currentHero);
        yield return new KeyValuePair<string, int>("currentBoss", (int)currentBoss);
        yield return new KeyValuePair<string, int>("IndexBoss", IndexBoss);
        yield return Flag("levelBought", levelBought);
        yield return Flag("levelActivated", levelActivated);
        yield return Flag("firstIntroPlayed", firstIntroPlayed);
        yield return Flag("activeStars", activeStars);
        yield return Flag("boolCheck", boolCheck);
        yield return Flag("trainAllFightDone", trainAllFightDone);
        yield return Flag("trainPlaygroundDone", trainPlaygroundDone);
        yield return Flag("trainRoadDone", trainRoadDone);
        yield return Flag("trainSkyDone", trainSkyDone);
        yield return Flag("handCloudShowed", handCloudShowed);
        yield return Flag("handKranShowed", handKranShowed);
        yield return Flag("handLukShowed", handLukShowed);
        yield return Flag("handMeteorShowed", handMeteorShowed);
        yield return Flag("handStoneShowed", handStoneShowed);
    }

    static KeyValuePair<string, int> Flag(string key, bool value)
    {
        return new KeyValuePair<string, int>(key, value ? 1 : 0);
    }

    /// <summary>
    /// Counts an AllFight played to its end, won or lost.
    /// </summary>
    public void AllFightLevelPlayed()
    {
        allFightsPlayed++;
    }

    /// <summary>
    /// No kind of level runs any more.
    /// </summary>
    public void ResetLevels()
    {
        isFightLevel = isRoadLevel = isRoadMylt = isSkyLevel = false;
    }
}
