/*
 * Checks the game's use of the Play Games layer through xUnit facts built on the shared GameTest
 * helpers: the leaderboard score after sign-in, a new best sent when a round ends, achievements
 * unlocked at fixed roll counts, and the lifecycle of a native capture-capabilities response
 * wrapper. Most facts call Start first, then drive the game through Run commands or by setting
 * Save fields directly. They read results back from the PlayGamesPlatform instance's scores and
 * achievements collections.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.Native.Cwrapper;
using GooglePlayGames.Native.PInvoke;
using Xunit;

public class PlayGamesTests : GameTest
{
    [Fact]
    public void SignedInAtStartTheLeaderboardGetsTheBestScoreFirst()
    {
        Start();
        Assert.True(PlayGamesPlatform.Instance.localUser.authenticated);
        Assert.True(GoogleOnl.Instance.GoogleConnect);
        // The best score is set to 12 before the leaderboard command, so the printed line must
        // pair this saved value with the local user name.
        Save.BestScore = 12;
        Printed();
        Run("MenuManager.Leaderbords");
        Assert.Contains("Leaderboard LEADERBOARD_ID: " + Environment.UserName + " 12", Printed());
    }

    [Fact]
    public void ANewBestAtTheEndOfARoundIsSent()
    {
        Start();
        StartRound();
        Score(2);
        // As in the round tests, a swipe to Side(false) ends the round, so the 2 points just
        // scored must reach the leaderboard entry.
        Run("swipe " + Side(false));
        Assert.Equal(2, PlayGamesPlatform.Instance.scores["LEADERBOARD_ID"]);
    }

    [Fact]
    public void AchievementsUnlockOnceAtTheirRollCounts()
    {
        Start();
        int[] rolls = { 100, 500, 1000, 2500, 5000, 10000 };
        // For each threshold, one roll short leaves flag i false and the exact count sets it.
        // Index i maps to ACHIEVEMENT_(i+1)_ID, so i = 2 needs 1000 rolls and reports
        // ACHIEVEMENT_3_ID.
        for (int i = 0; i < rolls.Length; i++)
        {
            Save.OborotCube = rolls[i] - 1;
            scene.Saves.AchivUpdate();
            Assert.False(Save.Achivments[i]);
            Save.OborotCube = rolls[i];
            scene.Saves.AchivUpdate();
            Assert.True(Save.Achivments[i]);
            Assert.Contains("ACHIEVEMENT_" + (i + 1) + "_ID", PlayGamesPlatform.Instance.achievements);
        }
        // All six flags are already set here, so after the list is cleared a further AchivUpdate
        // must report nothing, which shows each achievement is sent only once.
        PlayGamesPlatform.Instance.achievements.Clear();
        scene.Saves.AchivUpdate();
        Assert.Empty(PlayGamesPlatform.Instance.achievements);
        Printed();
        Run("MenuManager.ShowAchiwment");
        Assert.Contains("Achievements unlocked:", Printed());
    }

    [Fact]
    public void ARollCountsTowardTheAchievements()
    {
        Start();
        StartRound();
        Save.OborotCube = 99;
        // With 99 rolls saved, Score(1) brings the count to 100, the first threshold, so the
        // rolling path itself must run the achievement check.
        Score(1);
        Assert.Equal(100, Save.OborotCube);
        Assert.Contains("ACHIEVEMENT_1_ID", PlayGamesPlatform.Instance.achievements);
    }

    [Fact]
    public void CaptureCapabilitiesResponse()
    {
        IntPtr capabilities = new IntPtr(77);
        IntPtr pointer = VideoManager.VideoManager_GetCaptureCapabilitiesResponse_Create(CommonErrorStatus.ResponseStatus.Valid, capabilities);
        GetCaptureCapabilitiesResponse response = GetCaptureCapabilitiesResponse.FromPointer(pointer);
        Assert.True(response.RequestSucceeded());
        Assert.Equal(CommonErrorStatus.ResponseStatus.Valid, response.GetStatus());
        Assert.Equal(capabilities, response.GetData().SelfPtr().Handle);
        // Disposing twice must not fail. Afterwards the native dispose on the same pointer throws,
        // which shows the wrapper released it on the first call.
        response.Dispose();
        response.Dispose();
        Assert.Throws<InvalidOperationException>(() => VideoManager.VideoManager_GetCaptureCapabilitiesResponse_Dispose(new System.Runtime.InteropServices.HandleRef(null, pointer)));

        // A Timeout status counts as a failed request and gives no data object, and a zero pointer
        // gives no wrapper at all.
        using (GetCaptureCapabilitiesResponse failed = GetCaptureCapabilitiesResponse.FromPointer(
            VideoManager.VideoManager_GetCaptureCapabilitiesResponse_Create(CommonErrorStatus.ResponseStatus.Timeout, IntPtr.Zero)))
        {
            Assert.False(failed.RequestSucceeded());
            Assert.Null(failed.GetData());
        }
        Assert.Null(GetCaptureCapabilitiesResponse.FromPointer(IntPtr.Zero));
    }
}
