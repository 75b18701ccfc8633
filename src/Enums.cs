/*
 * Declares shared game data: ECamera pairs a Unity Camera with a flag marking it as a GUI camera,
 * and Enums nests the enumerations other code uses for stages, colors, parts, ships and
 * directions.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


[System.Serializable]
public class ECamera
{
    //Class that store camera info
    public Camera camera;
    public bool guiCamera;
    public ECamera(Camera cam, bool gui)
    {
        camera = cam;
        guiCamera = gui;
    }
}


public class Enums
{
    public enum GameStage
    {
        first, second
    }

    public enum FoodColor
    {
        red, green, blue, yellow
    }

    public enum PartStatus
    {
        waiting, moving, placed
    }

    public enum ButtonType
    {
        color, sticker
    }

    public enum PlateColor
    {
        red, green, white, yellow, orange, black
    }

    public enum PartType
    {
        briz, shuttle
    }

    public enum GameModes
    {
        easy, normal
    }

    public enum RocketPos
    {
        /// <summary>
        /// Values run -1, 0 and 1, so an int cast gives a signed side offset.
        /// </summary>
        left = -1, center = 0, right = 1
    }

    public enum ShipBuildStage
    {
        brizBuild, brizWeld, shuttleBuild, shuttlePaint, fuel, launch, lowEnegry, disable
    }

    public enum ShipType
    {
        /// <summary>
        /// Explicit values are out of declaration order but cover 0 to 4 once each.
        /// </summary>
        colonization = 2, expedition = 4, EarthVenus = 3, asteroid = 0, cargo = 1
    }

    public enum PanelPos
    {
        leftTop, leftBot, rightTop, rightBot
    }

    public enum Direction
    {
        /// <summary>
        /// An int cast gives the sign of the direction.
        /// </summary>
        left = -1, right = 1
    }
    public enum Minigame5 {
        connectionError, systemError, systemCrash
    };
}
