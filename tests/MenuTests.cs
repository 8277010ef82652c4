/*
 * Checks the Select codes of the main menu and of each lesson menu: which panel each code shows or
 * hides, which scene or video it asks for, that 12 starts the lesson's game, and that every press
 * plays the click clip.
 */
using System;
using System.Linq;
using AnimalAround;
using ArabicNumbers;
using EarthDefender;
using FlowerBlossom;
using MainMenu;
using SpringFestival;
using Toothbrush;
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
    /// <summary>
    /// Records Awake and Start so the test can tell that the menu's copy of the game was really
    /// brought to life.
    /// </summary>
    public class Probe : MonoBehaviour
    {
        public bool awoken, started;

        void Awake() { awoken = true; }
        void Start() { started = true; }
    }

    [Fact]
    public void MainMenuShowsTeamsAsksForLessonsAndQuits()
    {
        GameObject canvas = new GameObject("Canvas");
        Menu menu = canvas.AddComponent<Menu>();
        menu.source = audio;
        menu.clip = Clips(1);
        menu.teams = Obj(canvas, "teams", false);
        Host.Frame();
        // The first frame sets the screen to 1366 by 768 in full screen.
        Assert.Equal((1366, 768, true), (Screen.width, Screen.height, Screen.fullScreen));
        menu.Select(1);
        Assert.True(menu.teams.activeSelf);
        menu.Select(2);
        Assert.False(menu.teams.activeSelf);
        // Codes 11 and 19 ask for the scenes of lessons 1 and 9.
        menu.Select(11);
        Assert.Equal("1 阿拉伯数字（接水果）", Application.levelRequested);
        menu.Select(19);
        Assert.Equal("9 过年", Application.levelRequested);
        // Code 5 clicks but does not quit; code 3 quits.
        menu.Select(5);
        Assert.False(Application.quitRequested);
        menu.Select(3);
        Assert.True(Application.quitRequested);
        // Six presses, so six clicks.
        Assert.Equal(6, audio.oneShots.Count(c => c == menu.clip[0]));
    }

    [Theory]
    [InlineData(typeof(MenuArabic), "1_ArabicNumbers.mp4")]
    [InlineData(typeof(MenuToothbrush), "2_Toothbrush.mp4")]
    [InlineData(typeof(MenuAnimal), "6_AnimalAround.mp4")]
    [InlineData(typeof(MenuEarthDefender), "7_EarthDefender.mp4")]
    [InlineData(typeof(MenuFlowerBlossom), "8_FlowerBlossom.mp4")]
    [InlineData(typeof(MenuSpringFestival), "9_SpringFestival.mp4")]
    public void LessonMenuRunsItsButtons(Type type, string video)
    {
        GameObject game = Host.Prefab("game");
        game.AddComponent<Probe>();
        // Menu is generic over the menu type and the type comes as data here, so it is called by
        // reflection, with null as the target because it is static.
        dynamic menu = typeof(EngineTest).GetMethod("Menu").MakeGenericMethod(type).Invoke(null, new object[] { game });
        Assert.Same(menu.clip[1], audio.clip);
        Assert.True(audio.isPlaying && Screen.width == 1366);
        menu.Select(1);
        Assert.True(menu.teams.activeSelf);
        menu.Select(2);
        Assert.False(menu.teams.activeSelf);
        menu.Select(10);
        Assert.Equal(video, Handheld.moviePlayed);
        menu.Select(11);
        Assert.True(menu.gameMenu.activeSelf);
        // Code 12 instantiates the game under the menu and hides the game panel; Probe shows that
        // the copy got both Awake and Start.
        menu.Select(12);
        Host.Frame();
        Probe copy = Live<Probe>();
        Assert.True(copy.awoken && copy.started && !menu.gameMenu.activeSelf);
        Assert.Same(menu.transform, copy.transform.parent);
        menu.Select(11);
        menu.Select(14);
        Assert.False(menu.gameMenu.activeSelf);
        menu.Select(15);
        Assert.True(menu.helper.activeSelf);
        menu.Select(16);
        Assert.False(menu.helper.activeSelf);
        menu.Select(3);
        Assert.True(Application.quitRequested);
        // Ten presses, and each plays the click once.
        Assert.Equal(10, audio.oneShots.Count(c => c == menu.clip[0]));
    }
}
