/*
 * Tests that a new save is set up and that progress is written and read back. A second Start in
 * the same test reads the prefs file GameTest chose for that test, so values survive a quit or a
 * pause, and an old save with short arrays still loads.
 */
using UnityEngine;
using Xunit;

public class LaunchAndSaveTests : GameTest
{
    [Fact]
    public void NewSaveOwnsCubeZeroAndTheMenuShowsTheLanguageFile()
    {
        Start();
        Assert.Equal(new[] { true, false, false, false, false, false, false, false, false, false, false, false }, Save.Cube);
        Assert.Equal(0, scene.Menu.KubicNumber);
        Assert.Equal("Tap to play", scene.Lang.TapToPlay.text);
        Assert.Equal("Best score", scene.Lang.BestScore.text);
        Assert.Equal("0", scene.Menu.Points.text);
        Assert.Equal("0", scene.Menu.BestScore.text);
        Assert.True(scene.Menu.Audio.isPlaying);
        Assert.Equal("Buy", scene.Menu.Noads.text);
        Assert.Equal("FlagEN", scene.Lang.LangButton.sprite.name);
    }

    [Fact]
    public void ProgressSavedOnQuitIsShownAtTheNextStart()
    {
        Start();
        Save.Points = 42;
        Save.BestScore = 17;
        Save.Rate = 3;
        Run("quit");
        Start();
        Assert.Equal("42", scene.Menu.Points.text);
        Assert.Equal("42", scene.Menu.PointsMenu.text);
        Assert.Equal("17", scene.Menu.BestScore.text);
        Assert.True(scene.Menu.RateS.activeSelf);
    }

    [Fact]
    public void ProgressIsSavedOnPause()
    {
        Start();
        Save.Points = 5;
        // No quit comes before the next Start, so the 5 it reads must have been written on pause.
        EngineLoop.Pause(true);
        Start();
        Assert.Equal(5, Save.Points);
    }

    [Fact]
    public void OldSaveWithShortArraysIsEnlarged()
    {
        // The old save keeps its points, but its two achievements and its one greeting are
        // expected back as all-false arrays of 7 and 4.
        PlayerPrefs.SetString("SaveGame", "{\"Points\":3,\"Cube\":[true,false,false,false,false,false,false,false,false,false,false,false],\"Achivments\":[true,true],\"Hello\":[true]}");
        Start();
        Assert.Equal(3, Save.Points);
        Assert.Equal(new bool[7], Save.Achivments);
        Assert.Equal(new bool[4], Save.Hello);
    }
}
