/*
 * Wraps the Facebook SDK for login, logout, link sharing and app invites, and copies the logged-in
 * identity into GameCtrl's player settings. Awake initializes the SDK, and once it is ready
 * InitCallback logs the player back in if the settings say they were logged in before. Login
 * either reuses an existing session or asks for read permissions. AuthCallback then takes the
 * logged-in or failed path and reports the result to the settings panel. The logged-in path stores
 * the id, starts a cloud load and fetches the name asynchronously.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
    using Facebook.Unity;

public class FacebookCtrl : MonoBehaviour
{
    /// <summary>
    /// When true, the next successful login resets the last-save time and saves to the server once,
    /// then clears itself.
    /// </summary>
    public bool forceSaveOnServer = false;
    public static FacebookCtrl instance;
    void Awake()
    {
        // Only the first instance is kept as the shared one, but every instance still runs the SDK
        // setup below.
        if (instance == null)
        {
            instance = this;
        }

        // If the SDK is already initialized, only the app-activation event is sent and
        // InitCallback does not run.
        if (!FB.IsInitialized)
        {
            FB.Init(this.InitCallback, this.OnHideUnity);
        }
        else
        {
            FB.ActivateApp();
        }
    }

    private void InitCallback()
    {
        // The state is checked again here because this callback is reached even when
        // initialization fails, which the else branch logs.
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
            if (GameCtrl.instance == null) // Can't get info for player from the game controller; exit method
                return;
            if (GameCtrl.instance.data == null) // Can't get info for player from the game controller; exit method
                return;
            else if (GameCtrl.instance.data.playerSettings.isLoggedFB) // If he was logged in facebook, log him in again.
            {
                this.Login();
            }
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// Called by the SDK when it covers or uncovers the game; timeScale 0 freezes all time-scaled
    /// updates until the game is shown again.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    private void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            this.UserIsLoggedIn();
        }
        else
        {
            this.UserIsNotLoggedIn();
            // A failed or cancelled login is also recorded on the server as FB_ERROR.
            GameCtrl.instance.serverCtrl.RecordOnServer("FB_ERROR");
        }

        // Runs on both paths so the settings panel always shows the current login state.
        GameCtrl.instance.settingsPanelCtrl.LoggedIn(FB.IsLoggedIn);
    }

    private void UserIsLoggedIn()
    {
        AccessToken aToken = AccessToken.CurrentAccessToken;
        GameCtrl.instance.data.playerSettings.isLoggedFB = true;
        // The SDK user id gets a prefix, e.g. id 123 is stored as "facebook:123".
        GameCtrl.instance.data.playerSettings.userIdFB = "facebook:" + aToken.UserId;
        // Cloud data loads after a 0.1 second delay, while the name request below completes
        // separately through GetFacebookData.
        GameCtrl.instance.serverCtrl.LoadCloudDataWithDelayFB(0.1f);

        FB.API("me?fields=name", HttpMethod.GET, this.GetFacebookData, null);
        if (forceSaveOnServer)
        {
            // The flag is cleared before saving so the forced save happens only once.
            forceSaveOnServer = false;
            GameCtrl.instance.serverCtrl.ResetLastTimeSavedOnServer();
            GameCtrl.instance.serverCtrl.SaveOnServer("normal");
        }

        foreach (string perm in aToken.Permissions)
        {
        }
    }

    private void UserIsNotLoggedIn()
    {
        GameCtrl.instance.data.playerSettings.userIdFB = null;
        // Saves only when autosave is on and the settings do not already mark the player as logged
        // in to Facebook.
        if (GameCtrl.instance.autoSaveDataOnServer && !GameCtrl.instance.data.playerSettings.isLoggedFB)
        {
            GameCtrl.instance.serverCtrl.SaveOnServer("normal");
        }
        MessagePanelCtrl.instance.Show("There was a problem with your Facebook login.", 2f);
    }

    private void GetFacebookData(IGraphResult result)
    {
        // Copies the name field of the "me?fields=name" response into player settings.
        GameCtrl.instance.data.playerSettings.userNameFB = result.ResultDictionary["name"].ToString();
    }

    private void ShareCallback(IShareResult result)
    {
        // Cancelled and failed shares are both logged as errors; a success logs the post id when
        // one comes back.
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink Error: " + result.Error);
        }
        else if (!String.IsNullOrEmpty(result.PostId))
        {
            // Print post identifier of the shared content
            Debug.Log(result.PostId);
        }
        else
        {
            // Share succeeded without postID
            Debug.Log("ShareLink success!");
        }
    }

    public void Login()
    {
        // An existing session skips the login dialog and goes straight to the logged-in path.
        if (FB.IsLoggedIn)
        {
            this.UserIsLoggedIn();
            return;
        }
        var perms = new List<string>() { "public_profile", "email" };
        FB.LogInWithReadPermissions(perms, this.AuthCallback);
    }

    public void Logout()
    {
        // Ends the SDK session, clears every stored Facebook field and tells the settings panel
        // the player is logged out.
        FB.LogOut();
        GameCtrl.instance.data.playerSettings.isLoggedFB = false;
        GameCtrl.instance.data.playerSettings.userNameFB = null;
        GameCtrl.instance.data.playerSettings.userIdFB = null;

        GameCtrl.instance.settingsPanelCtrl.LoggedIn(false);
    }

    public void ShareLink()
    {
        FB.ShareLink(
            new System.Uri(GameCtrl.instance.gameURL),
            "",
            "",
            null,
            ShareCallback);
    }

    public void InviteFriends()
    {
        // Opens the mobile app invite dialog with the fixed link; HandleResult only logs the
        // outcome.
        FB.Mobile.AppInvite(
            new Uri("https://fb.me/YOUR_APP_LINK_ID"),
            null,
            this.HandleResult);
    }

    private void HandleResult(IResult result)
    {
        // The checks run in order: null, error, cancelled, non-empty raw result, and otherwise
        // empty.
        if (result == null)
        {
            Debug.Log("HandleResult: Null Response");
            return;
        }
        if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("HandleResult: Error Response:\n" + result.Error);
        }
        else if (result.Cancelled)
        {
            Debug.Log("HandleResult: Cancelled Response:\n" + result.RawResult);
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("HandleResult: Success Response:\n" + result.RawResult);
        }
        else
        {
            Debug.Log("HandleResult: Empty Response");
        }
    }

}
