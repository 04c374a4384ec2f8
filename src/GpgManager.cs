/*
 * Sets up Google Play Games sign-in and wraps leaderboard calls. On Start, when not yet signed in,
 * it keeps its object alive across scene loads. It then initialises and activates the Play Games
 * platform with a default configuration and starts authentication, whose outcome SignInCallback
 * only logs. The static helpers used by the game-over screen report a score or open the
 * leaderboard UI, each only after checking that the local user is authenticated. GPGSIds holds the
 * leaderboard id they use.
 */
using GooglePlayGames;
using UnityEngine;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public static class GPGSIds
{
    public const string leaderboard_crossing_gaps_hero = "YOUR_LEADERBOARD_ID"; //replace the constant with string provided on creating successfull leader board
}

public class GpgManager : MonoBehaviour
{
    /// <summary>
    /// Set as soon as SignIn asks to authenticate, whether or not sign-in later succeeds, so Start
    /// skips setup once it is true.
    /// </summary>
    private bool IsLogin;
    void Start()
    {
        if(!IsLogin)
        {
            DontDestroyOnLoad(this);
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
              .Build();
            PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.Activate();
            SignIn();
        }

    }

    public void SignIn()
    {
        PlayGamesPlatform.Instance.Authenticate(SignInCallback, false);
        IsLogin = true;
    }

     public void SignInCallback(bool success)
    {
         if (success)
         {
             Debug.Log("(Crossinggaps) Signed in!");
         }
         else
         {
             Debug.Log("(Crossinggaps) Sign-in failed...");
         }
     }

    /// <summary>
    /// When the user is not authenticated, the score is dropped without any log.
    /// </summary>
    public static void AddScoreToLeaderboard(string leaderboardId, long score)
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ReportScore(score, GPGSIds.leaderboard_crossing_gaps_hero, (bool success) => {
                Debug.Log("(CrossingGpasHero) Leaderboard update success: " + success);
            });
        }
    }

    public static void ShowLeaderboards()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }
        else
        {
            Debug.Log("Cannot show leaderboard: not authenticated");
        }
    }
}
