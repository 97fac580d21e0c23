/*
 * Tests the rewarded video that doubles a round's points and the interstitial shown between games.
 * Each test starts the game, plays a round through GameTest's commands, sets Advertisement.result
 * or ready to choose the ad's outcome, then checks menu fields and the save; GameTest resets
 * result to Finished before each test.
 */
using UnityEngine.Advertisements;
using Xunit;

public class AdTests : GameTest
{
    void EndRoundWithPoints()
    {
        StartRound();
        Score(5);
        // Five matching moves earn points, then a move onto a tile without the cube's colour ends
        // the round.
        Run("swipe " + Side(false));
    }

    [Fact]
    public void RewardedVideoDoublesThePendingPointsOnce()
    {
        Start();
        EndRoundWithPoints();
        Assert.True(scene.Menu.knopkaR.interactable);
        Run("MenuManager.PlayReklama");
        // Five moves leave one pending point, as the Failed case shows; the video doubles it to 2,
        // which BackMenuLose then banks into the save.
        Assert.Equal("+ 2 points", scene.Menu.PointsPlusTE.text);
        Assert.False(scene.Menu.knopkaR.interactable);
        Assert.False(scene.Menu.Reklam2x);
        Run("MenuManager.BackMenuLose");
        Assert.Equal(2, Save.Points);
    }

    [Theory]
    [InlineData(ShowResult.Skipped, "+ 2 points")]
    [InlineData(ShowResult.Failed, "+ 1 points")]
    public void SkippedDoublesAndFailedKeepsTheReward(ShowResult result, string reward)
    {
        Start();
        EndRoundWithPoints();
        Advertisement.result = result;
        Run("MenuManager.PlayReklama");
        Assert.Equal(reward, scene.Menu.PointsPlusTE.text);
        Assert.False(scene.Menu.Reklam2x);
    }

    [Fact]
    public void DoubleButtonIsOffWithNothingToDoubleOrNoAd()
    {
        Start();
        StartRound();
        Run("swipe " + Side(false));
        Assert.False(scene.Menu.knopkaR.interactable);
        Run("MenuManager.BackMenuLose");
        Advertisement.ready = false;
        EndRoundWithPoints();
        Assert.False(scene.Menu.knopkaR.interactable);
    }

    [Fact]
    public void InterstitialShowsAfterEveryFourthGameAndIsLoadedAgain()
    {
        Start();
        Save.Tutor = true;
        // Four lost games pass with no interstitial and the fifth LoseGames shows one; ReklamaType
        // back at 0 means the count starts again, so the second round must behave the same.
        for (int round = 0; round < 2; round++)
        {
            for (int game = 0; game < 4; game++)
            {
                Run("GamePlayAnim.LoseGames");
                Assert.DoesNotContain("Interstitial ad shown", Printed());
                Run("MenuManager.StartGame", "MenuManager.BackMenuLose");
            }
            Run("GamePlayAnim.LoseGames", "wait 0.1");
            string printed = Printed();
            Assert.Contains("Interstitial ad shown", printed);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(printed, "Interstitial ad loaded"));
            Assert.Equal(0, scene.Menu.ReklamaType);
        }
    }
}
