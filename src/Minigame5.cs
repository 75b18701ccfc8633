/*
 * A serializable holder for one minigame type number, set by the constructor.
 */
using System;
using UnityEngine;

[Serializable]
public class Minigame5
{
    [SerializeField]
    int gameType;

    public Minigame5(int gameType)
    {
        this.gameType = gameType;
    }
}
