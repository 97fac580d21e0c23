/*
 * Wraps Google Play Games sign-in, leaderboard and achievement calls behind a lazily created
 * singleton. The first read of Instance runs the private constructor, which enables plugin debug
 * logging and activates the platform before any method here is used. GoogleConnect becomes true
 * after a successful interactive or silent sign-in and is never reset here.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using GooglePlayGames.BasicApi.Multiplayer;

public class GoogleOnl
{
    private static GoogleOnl _instance = null;
    public bool GoogleConnect = false;
    public static GoogleOnl Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new GoogleOnl();
            }
            return _instance;
        }
    }
    /// <summary>
    /// Private, so Instance is the only way to create the object, and activation happens when the
    /// static field is first filled.
    /// </summary>
    GoogleOnl()
    {
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }

    public void SignIn()
    {
        if (!PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Interactive sign-in; GoogleConnect changes only inside the callback, not when SignIn
            // returns.
            PlayGamesPlatform.Instance.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.Log("We're signed in! Welcome " + PlayGamesPlatform.Instance.localUser.userName);
                    GoogleConnect = true;
                }
                else
                    Debug.Log("Oh... we're not signed in.");
            });
            
        }
        else
            Debug.Log("You're already signed in.");
    }

    public void TrySilentSignIn()
    {
        if (!PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // The true argument requests silent authentication, which shows no sign-in UI.
            PlayGamesPlatform.Instance.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.Log("Silently signed in! Welcome " + PlayGamesPlatform.Instance.localUser.userName);
                    GoogleConnect = true;
                }
                else
                    Debug.Log("Oh... we're not signed in.");
            }, true);
        }
        else
            Debug.Log("We're already signed in");
    }
    private string LeaderboardId = "LEADERBOARD_ID";

    public void leaderBooardsScoreSend()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Sends the saved BestScore; the callback ignores the result, so a failed report goes
            // unnoticed.
            PlayGamesPlatform.Instance.ReportScore(PlayerSaves.instance.sv.BestScore, LeaderboardId, (bool success) =>
            {
            });
        }
    }
    public void leaderBooardsShow()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Reports the current best first, so the board opened next can include it.
            leaderBooardsScoreSend();
            PlayGamesPlatform.Instance.ShowLeaderboardUI(LeaderboardId);
        }
    }

    public void AchivmentsShow()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
    }

    public void Achivment1()
    {
        // A progress of 100 completes the achievement; the seven methods differ only in the ID
        // they report.
        PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_1_ID", 100.0f, (bool success) =>
        {
        });
    }
    public void Achivment2()
    {
        PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_2_ID", 100.0f, (bool success) =>
        {
        });
    }
    public void Achivment3()
    {
        PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_3_ID", 100.0f, (bool success) =>
        {
        });
    }
    public void Achivment4()
    {
        PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_4_ID", 100.0f, (bool success) =>
        {
        });
    }
    public void Achivment5()
    {
        PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_5_ID", 100.0f, (bool success) =>
        {
        });
    }
    public void Achivment6()
    {
        PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_6_ID", 100.0f, (bool success) =>
        {
        });
    }
    public void Achivment7()
    {
        PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_7_ID", 100.0f, (bool success) =>
        {
        });
    }
}
