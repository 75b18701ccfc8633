/*
 * Keeps one save record in Save.json under the persistent data path. On Start it loads the file if
 * present, or else seeds a new record with a single Minigame5(-1) entry. Either way it then writes
 * the record back. Awake publishes the instance statically before any Start runs.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[System.Serializable]
public class Save
{
    public int cityIndex;
    public List<Minigame5> mg5 = new List<Minigame5>();
}

public class SaveManager : MonoBehaviour
{
    public static SaveManager instance;
    private string path;

    private Save sv = new Save();

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        path = Path.Combine(Application.persistentDataPath, "Save.json");
        if (File.Exists(path))
        {
            var jsonF = File.ReadAllText(path);
            sv = JsonUtility.FromJson<Save>(jsonF);
        }
        else
        {
            JsonInit();
        }
        SaveInfo();
    }

    private void SaveInfo()
    {
        var json = JsonUtility.ToJson(sv, true);
        File.WriteAllText(path, json);
    }
    private void JsonInit()
    {
        sv.mg5.Add(new Minigame5(-1));
    }
}
