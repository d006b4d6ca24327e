/*
 * Keeps one persistent Play Games service object across scenes: it configures and activates the
 * Play Games platform, signs the user in and shows the result as a toast. Score and achievement
 * reports go through Unity's Social API and are sent only while the local user is authenticated.
 * CheckAchievement unlocks milestones from the stored SemuaCompleted count.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameServices : MonoBehaviour
{
    public static bool IsConnect;

    public static GameServices gameServices = null;

    void Awake()
    {
        // The first instance survives scene loads and becomes the static reference; any later copy
        // destroys itself.
        if(gameServices == null)
        {
            DontDestroyOnLoad(this.gameObject);
            gameServices = this;
        }
        else if(gameServices != this)
        {
            Destroy(this.gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();

        PlayGamesPlatform.InitializeInstance(config);

        PlayGamesPlatform.DebugLogEnabled = false;

        // Activate makes Play Games the active Social platform, so it runs before SignIn and the
        // Social calls below.
        PlayGamesPlatform.Activate();

        SignIn();
    }

    void SignIn()
    {
        Social.localUser.Authenticate((bool success) =>
        {

            if (success)
            {
                // Needs an object named AndroidNative with that component in the scene when the
                // callback runs.
                GameObject.Find("AndroidNative").GetComponent<AndroidNative>().ShowToast("Success signIn");
            }
            else
            {
                GameObject.Find("AndroidNative").GetComponent<AndroidNative>().ShowToast("Failed signIn");
            }

        });
    }

    public bool Authenticated
    {
        get
        {
            return Social.Active.localUser.authenticated;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CheckAchievement()
    {
        // Each threshold is tested on its own, so a count of 250 reports the 25, 100 and 200
        // milestones, and every call reports all reached ones again.
        if (ObscuredPrefs.GetInt("SemuaCompleted") >= 25)
        {
            UnlockAchievement("YOUR_ACHIEVEMENT_ID_25");
        }
        if (ObscuredPrefs.GetInt("SemuaCompleted") >= 100)
        {
            UnlockAchievement("YOUR_ACHIEVEMENT_ID_100");
        }
        if (ObscuredPrefs.GetInt("SemuaCompleted") >= 200)
        {
            UnlockAchievement("YOUR_ACHIEVEMENT_ID_200");
        }
        if (ObscuredPrefs.GetInt("SemuaCompleted") >= 500)
        {
            UnlockAchievement("YOUR_ACHIEVEMENT_ID_500");
        }
        if (ObscuredPrefs.GetInt("SemuaCompleted") >= 800)
        {
            UnlockAchievement("YOUR_ACHIEVEMENT_ID_800");
        }
        if (ObscuredPrefs.GetInt("SemuaCompleted") >= 1000)
        {
            UnlockAchievement("YOUR_ACHIEVEMENT_ID_1000");
        }
    }

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    public void SubmitScore()
    {
        if (Authenticated)
        {
            // The report result is ignored.
            Social.ReportScore(ObscuredPrefs.GetInt("Score"), "YOUR_LEADERBOARD_ID", (bool success) =>
            {

            });
        }
    }

    public void ShowAchievement()
    {
        Social.ShowAchievementsUI();
    }

    public void UnlockAchievement(string achId)
    {
        if (Authenticated)
        {
            // Progress 100 marks the achievement fully completed.
            Social.ReportProgress(achId, 100f, (bool success) =>
            {

            });
        }
    }

}
