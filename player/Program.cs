// The start: boots the stand-in engine, registers the MainMenu scene, loads it as the engine loads
// a game's first scene, plays the title clip until the menu shows, then loads MainMenu a second
// time. The engine's trace is printed as it comes, with what the menu shows after each visit.
using System;
using System.Globalization;
using System.IO;
using StandIn;
using UnityEngine;
using Object = UnityEngine.Object;

static class Program
{
    static void Main()
    {
        Host.Tracing = true;
        Host.Boot(Path.Combine(AppContext.BaseDirectory, "prefs"));
        Host.RegisterScene("MainMenu", MainMenuScene.Build);

        Host.LoadScene("MainMenu");
        MainMenuScene.PlayTitle();
        Show();

        Host.LoadScene("MainMenu");
        Host.RunFrames(1);
        Show();
    }

    static void Show()
    {
        MainMenuController menu = Object.FindObjectOfType<MainMenuController>();
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
            "{0,7:0.00} player UI elements shown: {1}, canvas active: {2}, camera at {3}",
            Time.unscaledTime, menu.UIElements.activeInHierarchy, menu.canvas.activeInHierarchy,
            menu.camera.transform.localPosition));
    }
}
