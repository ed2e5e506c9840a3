using UnityEngine;

/// <summary>
/// The platform's game services through Unity's Social API: sign-in, achievements and
/// leaderboards. Signing in sets the game-services account in playerSettings and loads the cloud
/// save kept under that account.
/// </summary>
public class GameServicesCtrl : MonoBehaviour
{
    public static GameServicesCtrl instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Login()
    {
        if (Social.localUser.authenticated)
        {
            UserIsLoggedIn();
            return;
        }
        Social.localUser.Authenticate(AuthCallback);
    }

    private void AuthCallback(bool success)
    {
        if (success)
        {
            UserIsLoggedIn();
        }
        else
        {
            UserIsNotLoggedIn();
            GameCtrl.instance.serverCtrl.RecordOnServer("GS_ERROR");
        }
    }

    /// <summary>
    /// The account id names the cloud save, so the cloud copy is loaded once the id is known.
    /// </summary>
    private void UserIsLoggedIn()
    {
        GameCtrl.instance.data.playerSettings.isLogged = true;
        GameCtrl.instance.data.playerSettings.userId = Social.localUser.id;
        GameCtrl.instance.data.playerSettings.userName = Social.localUser.userName;
        GameCtrl.instance.serverCtrl.LoadCloudDataWithDelay(0.1f);
    }

    /// <summary>
    /// Without an account the save is kept on the server under the device id, as when the player
    /// is too low in level to sign in.
    /// </summary>
    private void UserIsNotLoggedIn()
    {
        GameCtrl.instance.data.playerSettings.isLogged = false;
        GameCtrl.instance.data.playerSettings.userId = null;
        if (GameCtrl.instance.autoSaveDataOnServer)
        {
            GameCtrl.instance.serverCtrl.SaveOnServer("normal");
        }
    }

    /// <summary>
    /// Reported only while signed in.
    /// </summary>
    public void UnlockAchievement(string _id)
    {
        if (!Social.localUser.authenticated)
            return;

        Social.ReportProgress(_id, 100.0, ReportCallback);
    }

    /// <summary>
    /// The leaderboard is named by its id on the platform, e.g. "level" or "population".
    /// </summary>
    public void AddScoreToLeaderboard(string _leaderboard, int _score)
    {
        if (!Social.localUser.authenticated)
            return;

        Social.ReportScore(_score, _leaderboard, ReportCallback);
    }

    public void ShowLeaderboards()
    {
        Social.ShowLeaderboardUI();
    }

    public void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }

    private void ReportCallback(bool success)
    {
        if (!success)
        {
            Debug.Log("Game services report failed");
        }
    }
}
