using System.Globalization;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as the start does, with its own prefs file and fresh services.</summary>
public abstract class GameTest : System.IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".json");
    readonly TextWriter console = System.Console.Out;
    readonly StringWriter printed = new StringWriter();
    protected Scene scene;

    protected GameTest()
    {
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        PlayerPrefs.FilePath = prefs;
        UnityPurchasing.Pays = false;
        UnityPurchasing.receipts.Clear();
        Advertisement.result = ShowResult.Finished;
        PlayGamesPlatform.Instance = new PlayGamesPlatform();
        UnityEngine.Random.InitState(7);
        System.Console.SetOut(printed);
    }

    public void Dispose()
    {
        System.Console.SetOut(console);
        File.Delete(prefs);
    }

    protected Save Save { get { return scene.Saves.sv; } }

    /// <summary>Everything printed since the last call.</summary>
    protected string Printed()
    {
        string text = printed.ToString();
        printed.GetStringBuilder().Clear();
        return text;
    }

    protected Scene Start()
    {
        return scene = Scene.Start();
    }

    protected void Run(params string[] lines)
    {
        foreach (string line in lines)
            scene.Command(line);
    }

    /// <summary>Starts a round after the tutorial and brings it to the first move.</summary>
    protected void StartRound()
    {
        Save.Tutor = true;
        Run("MenuManager.StartGame", "wait 2", "GamePlayAnim.ChangeStage");
    }

    /// <summary>The side whose tile has (or, with matching false, has not) the cube's colour.</summary>
    protected string Side(bool matching)
    {
        Vector3 at = scene.Board.PlayerCube.transform.position;
        string cube = "#" + ColorUtility.ToHtmlStringRGB(scene.Board.PlayerCubeRender.materials[1].color);
        if ((scene.TileColour(at.x + 1, at.z) == cube) == matching) return "right";
        if ((scene.TileColour(at.x - 1, at.z) == cube) == matching) return "left";
        if ((scene.TileColour(at.x, at.z + 1) == cube) == matching) return "up";
        return "down";
    }

    protected void Score(int moves)
    {
        for (int i = 0; i < moves; i++)
            Run("swipe " + Side(true));
    }
}
