/*
 * Checks round play: a matching swipe moves the player and camera one unit and scores, while a
 * wrong swipe or a run-out timer ends the round. Leaving to the menu pays the points and resets
 * the board. Other facts cover the 40-pixel swipe threshold, the per-move timer allowance that
 * pauses while rolling, cube flags 7, 10 and 11, the first-game tutorial, and the rating prompt
 * and loot box. Each fact calls Start and usually StartRound, then drives input through Run
 * commands or the Input and EngineLoop stubs.
 */
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
    [Fact]
    public void MatchingSwipesScoreAndAWrongOneEndsTheRoundWithAFifthOfTheScore()
    {
        Start();
        StartRound();
        Vector3 camera = scene.Camera.transform.position;
        string side = Side(true);
        Run("swipe " + side);
        // Maps the swipe name to a world step where up is +z and down is -z. For example, right
        // moves the player to (1,0,0) and moves the camera by the same x and z while keeping its
        // height.
        Vector3 step = side == "right" ? Vector3.right : side == "left" ? Vector3.left : side == "up" ? Vector3.forward : Vector3.back;
        Assert.Equal(new Vector3(step.x, 0f, step.z), scene.Player.transform.position);
        Assert.Equal(new Vector3(camera.x + step.x, camera.y, camera.z + step.z), scene.Camera.transform.position);
        Assert.Equal("1", scene.Board.ScoreTE.text);
        Assert.DoesNotContain("-", scene.Show().Split('\n')[^1]);
        // Seven points in total end the round. The reward line shows 1 point, since 7 / 5 = 1.4 is
        // shown as 1, and 7 becomes the best score.
        Score(6);
        Run("swipe " + Side(false));
        Assert.True(scene.Menu.GameplayMenuAnim.GetBool("EndGame"));
        Assert.True(scene.Player.Menu);
        Assert.Equal("+ 1 points", scene.Menu.PointsPlusTE.text);
        Assert.Equal(7, Save.BestScore);
    }

    [Fact]
    public void WaitingPastTheMoveTimeEndsTheRound()
    {
        Start();
        StartRound();
        // The move limit lies between 2.9 and 3.1 seconds, and a round that times out pays
        // nothing.
        Run("wait 2.9");
        Assert.False(scene.Menu.GameplayMenuAnim.GetBool("EndGame"));
        Run("wait 0.2");
        Assert.True(scene.Menu.GameplayMenuAnim.GetBool("EndGame"));
        Assert.Equal("+ 0 points", scene.Menu.PointsPlusTE.text);
    }

    [Fact]
    public void EachMoveShortensTheAllowanceAndTheTimerPausesDuringTheRoll()
    {
        Start();
        StartRound();
        // ProcentTimer starts at 0.03 and reads 0.0299 after two moves, which is 0.00005 less per
        // move. A Timer still above 2.9 right after moving shows that the roll does not use up the
        // allowance.
        Assert.Equal(0.03f, scene.Board.ProcentTimer, 5);
        Score(2);
        Assert.Equal(0.0299f, scene.Board.ProcentTimer, 5);
        Assert.True(scene.Board.Timer > 2.9f);
        // After 405 moves the round must still be running with more than 0.9 s left, so the
        // allowance has not run out during the rolls.
        Score(403);
        Assert.False(scene.Menu.GameplayMenuAnim.GetBool("EndGame"));
        Assert.True(scene.Board.Timer > 0.9f);
    }

    [Fact]
    public void SwipeFiresOnlyPastFortyPixels()
    {
        Start();
        StartRound();
        // Both drag points are held at x 100. A 40 px upward drag leaves Naprav at 0, and 41 px
        // fires the swipe and sets Naprav to 3.
        Input.SetMouse(true, new Vector3(100f, 100f, 0f));
        EngineLoop.Step();
        Input.SetMouse(true, new Vector3(100f, 140f, 0f));
        EngineLoop.Step();
        Assert.Equal(0, scene.Player.Naprav);
        Input.SetMouse(true, new Vector3(100f, 141f, 0f));
        EngineLoop.Step();
        Assert.Equal(3, scene.Player.Naprav);
    }

    [Fact]
    public void CubeSevenReversesTheSwipe()
    {
        Start();
        Save.Cube = new bool[12];
        Save.Cube[7] = true;
        StartRound();
        // With only flag 7 set, a right swipe moves the player to -x instead of +x.
        Run("swipe right");
        Assert.Equal(new Vector3(-1f, 0f, 0f), scene.Player.transform.position);
    }

    [Fact]
    public void CubesTenAndElevenChangeTheSceneOrTheMusic()
    {
        Start();
        Save.Cube = new bool[12];
        Save.Cube[10] = true;
        StartRound();
        Assert.Same(scene.Menu.NynCats, RenderSettings.skybox);
        Assert.Same(scene.Menu.Nyn, scene.Menu.Audio.clip);
        // Leaving to the menu restores the standard skybox. The second round, with only flag 11
        // set, changes only the music clip and must start it playing.
        Run("MenuManager.BackMenuLose");
        Assert.Same(scene.Menu.Standart, RenderSettings.skybox);
        Save.Cube = new bool[12];
        Save.Cube[11] = true;
        StartRound();
        Assert.Same(scene.Menu.Port, scene.Menu.Audio.clip);
        Assert.True(scene.Menu.Audio.isPlaying);
    }

    [Fact]
    public void TutorialShowsOnTheFirstGameUntilItEnds()
    {
        Start();
        Run("MenuManager.StartGame");
        Assert.True(scene.Menu.MenuTutors.activeSelf);
        Run("GamePlayAnim.TutorsEnd");
        Assert.False(scene.Menu.MenuTutors.activeSelf);
        Assert.True(Save.Tutor);
        Assert.True(scene.Menu.GameplayMenuAnim.GetBool("StartGame"));
    }

    [Fact]
    public void BackToTheMenuPaysTheRewardAndResetsTheBoard()
    {
        Start();
        StartRound();
        Score(5);
        // Five points pay 5 / 5 = 1 into Save.Points. The remaining checks fix the reset state:
        // player at the origin, camera at its start position, the first background cube at
        // (0,-1,0) and the other seven at x 21.35.
        Run("swipe " + Side(false), "MenuManager.BackMenuLose");
        Assert.Equal(1, Save.Points);
        Assert.Equal("1", scene.Menu.Points.text);
        Assert.Equal(Vector3.zero, scene.Player.transform.position);
        Assert.Equal(new Vector3(3.421765f, 2.59f, -0.34f), scene.Camera.transform.position);
        Assert.Equal(Vector3.down, scene.Board.FonsCube[0].transform.position);
        for (int i = 1; i < 8; i++)
            Assert.Equal(new Vector3(21.35f, -1f, 0f), scene.Board.FonsCube[i].transform.position);
        Assert.Equal("0", scene.Board.ScoreTE.text);
        Assert.False(scene.Menu.RateS.activeSelf);
        Assert.Equal(1600f, scene.Menu.ShopMenu.anchoredPosition.x);
    }

    [Fact]
    public void BackToTheMenuAsksForARatingAfterFiftyRollsAndOpensTheLootBoxAtAHundredPoints()
    {
        Start();
        // Fifty rolls are enough to show the rating prompt, and 100 points open the case menu with
        // its tap label, both on the same return to the menu.
        Save.OborotCube = 50;
        Save.Points = 100;
        Run("MenuManager.BackMenuLose");
        Assert.True(scene.Menu.RateS.activeSelf);
        Assert.True(scene.Menu.CaseMenu.activeSelf);
        Assert.Equal("Tap to open", scene.Menu.Casenot.text);
    }
}
