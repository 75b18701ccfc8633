/*
 * Static state for minigame 5 plus pools of voice-line keys. It picks a random success or fail key
 * and reports whether any key from a pool is playing now.
 */
#region

using UnityEngine;
using OBTAVEL;
using System;
using OBTAVEL.Audio;

#endregion

public static class GameControllerSpace
{

    #region Public Fields
    public static Enums.Minigame5 gameType;
    public static int starsCountMg5;

    /// <summary>
    /// uv-hp-23 is listed twice, so it is picked 2 times in 6.
    /// </summary>
    public static string[] successPhrase = new string[]
    {
      "uv-hp-40",
      "uv-hp-23",
      "uv-hp-23",
      "uv-hp-18",
      "uv-hp-25",
      "uv-hp-28",
    };

    public static string[] failPhrase = new string[]
    {
      "uv-hp-53",
      "uv-hp-59",
      "uv-hp-65",
      "uv-hp-66",
      "uv-hp-57",
    };

    public static string GetRandomSuccsesPhrase()
     {
      // The int Range excludes its maximum, so id runs from 0 to Length-1.
      int id = UnityEngine.Random.Range(0, successPhrase.Length);
      return successPhrase[id];
     }

    public static string GetRandomFailPhrase()
    {
      int id = UnityEngine.Random.Range(0, failPhrase.Length);
      return failPhrase[id];
    }

    public static bool IsFailsPhrasePlaying()
    {
      // Logs each key as it is checked and returns true at the first one that is playing; keys
      // after that are neither checked nor logged.
      foreach (string phrase in failPhrase)
      {
        Debug.Log(phrase);
        if (AudioControllerBase.IsSoundPlaying(phrase))
        {
          return true;
        }
      }
      return false;
    }

    public static bool IsSuccsesPhrasePlaying()
    {
      foreach (string phrase in successPhrase)
      {
        Debug.Log(phrase);
        if (AudioControllerBase.IsSoundPlaying(phrase))
        {
          return true;
        }
      }
      return false;
    }
    #endregion

    #region Private Fields
    #endregion

    #region Public Methods
    #endregion

    #region Private Methods
    #endregion

    #region Coroutines
    #endregion
}
