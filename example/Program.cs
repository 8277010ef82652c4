// The start: does the engine's part for the main menu's scene. It builds the camera with its
// AudioSource and the Menu with its teams panel and click clip, runs the frames, presses the menu
// buttons given on the command line and prints what shows after each.
// Usage: dotnet run --project example -- 1 2 11 3
using System;
using MainMenu;
using UnityEngine;

Console.OutputEncoding = System.Text.Encoding.UTF8;
AudioSource source = new GameObject("Main Camera").AddComponent<Camera>().gameObject.AddComponent<AudioSource>();
GameObject canvas = new GameObject("Canvas");
Menu menu = canvas.AddComponent<Menu>();
menu.source = source;
menu.clip = new[] { new AudioClip { name = "click" } };
menu.teams = new GameObject("teams");
menu.teams.transform.parent = canvas.transform;
menu.teams.SetActive(false);
Host.Frame();
Console.WriteLine("screen: " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? ", full screen" : ""));
foreach (string arg in args)
{
    menu.Select(int.Parse(arg));
    Host.Frame();
    Console.WriteLine(arg + ": click played " + source.oneShots.Count + " times; teams " + (menu.teams.activeSelf ? "shown" : "hidden")
        + "; level asked for: " + (Application.levelRequested ?? "none") + "; quit asked: " + (Application.quitRequested ? "yes" : "no"));
}
