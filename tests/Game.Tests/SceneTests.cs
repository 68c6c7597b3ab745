/*
 * Xunit tests that load a scene by build index, step it a set number of frames through the Play
 * helper, and check the loading bar, the menu fade and which scene Unity reports as loaded
 * afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
    [Fact]
    public void LoadingFillsItsBarAndOpensTheMenu()
    {
        Play.Load(2);
        Play.Frames(100);
        // After 100 frames the bar must be strictly between 1% and 99% full, so neither an
        // untouched nor an already finished bar passes.
        Assert.InRange(Play.Find("LoadingBar").GetComponent<Image>().fillAmount, 0.01f, 0.99f);
        Assert.StartsWith("LOADING...", Play.Find("LoadingText").GetComponent<Text>().text);
        Play.Frames(400);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void PlayFadesTheMenuAndOpensTheGame()
    {
        Play.Load(0);
        Play.Find("Fade").SetActive(true);
        Play.Frames(50);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.InRange(Play.Find("Fade").GetComponent<Image>().color.a, 0.4f, 0.6f);
        Play.Frames(60);
        Assert.Equal("Game", Application.loadedLevelName);
    }

    [Fact]
    public void NextSceneGoesToLoadingWhichComesRoundToTheMenu()
    {
        Play.Load(1);
        // From the game scene, NextScene must pass through Loading before the loader brings play
        // back round to build index 0.
        Play.Click("GameManager", "NextScene");
        Play.Frames(1);
        Assert.Equal("Loading", Application.loadedLevelName);
        Play.Frames(400);
        Assert.Equal(0, Application.loadedLevel);
    }
}
