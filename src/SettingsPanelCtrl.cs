/*
 * Settings panel singleton. It flips PlayerSettings flags on the current GameCtrl data, mirrors
 * them in toggles and labels, reports clicks through RecordOnServer and Unity Analytics, and opens
 * external pages, email and Facebook actions. Most methods call Init first so that the cached
 * playerSettings follows GameCtrl.instance.data when that object is replaced. Show marks the panel
 * visible and refreshes every control. Hide clears that mark and, in development mode, acts on how
 * many times SettingsPressed was called while the panel was open.
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using OneLineSpline.Scripts.Utilities;
using UnityEngine.Networking;
using UnityEngine.Analytics;
using Assets.SimpleAndroidNotifications;

public class SettingsPanelCtrl : MonoBehaviour
{
    public static SettingsPanelCtrl instance;
    
    public ToggleCtrl toggleSounds;
    public ToggleCtrl toggleNotifications;
    
    public GameObject   btnLike;
    public GameObject   txt2Like;
    public GameObject   btnShare;
    public GameObject   txt2Share;
    public TMPro.TMP_Text      txt1Login;
    public TMPro.TMP_Text      txt2Login;

    /// <summary>
    /// Counts SettingsPressed calls in development mode; it is reset on every Hide.
    /// </summary>
    int nrDevPressed;
    
    private PlayerSettings playerSettings;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    
    void Start()
    {
        Init();
    }

    void Update()
    {
        
    }

    void Init()
    {
        SetData();
    }
    
    /// <summary>
    /// Refreshes the cached settings when GameCtrl.instance.data has been swapped, for example by
    /// SessionCtrl.KeepCloudData.
    /// </summary>
    void SetData()
    {
        if (playerSettings == null || playerSettings != GameCtrl.instance.data.playerSettings)
        {
            playerSettings = GameCtrl.instance.data.playerSettings;
        }
    }

    /// <summary>
    /// Brings both toggles and the like, share and login labels in line with the stored flags.
    /// </summary>
    void DealButtons()
    {
        Init();
        toggleSounds.isOn = playerSettings.sounds;
        toggleNotifications.isOn = playerSettings.notifications;

        DealLike();
        DealShare();
        DealLogin();
    }
    
    void DealLike()
    {
        Init();
        // The second like line is visible only while the page has not been liked; DealShare
        // handles the share line the same way.
        if (playerSettings.liked)
        {
            txt2Like.SetActive(false);
        }
        else
        {
            txt2Like.SetActive(true);
        }
    }

    void DealShare()
    {
        Init();
        if (playerSettings.shared)
        {
            txt2Share.SetActive(false);
        }
        else
        {
            txt2Share.SetActive(true);
        }
    }

    void DealLogin()
    {
        Init();
        // The labels follow isLoggedFB alone, so they change only after FacebookCtrl has updated
        // that flag.
        if (playerSettings.isLoggedFB)
        {
            txt1Login.text = "Logout from Facebook";
            txt2Login.text = "Your progress will not be saved to cloud.";
        }
        else
        {
            txt1Login.text = "Login with Facebook";
            txt2Login.text = "Save your progress to the cloud.";
        }
    }
    
    public void Show()
    {
        Init();
        gameObject.SetActive(true);
        GameCtrl.instance.settingsPanelVisible = true;
        DealButtons();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        GameCtrl.instance.settingsPanelVisible = false;
        
        if (!GameCtrl.instance.developmentMode) return;
        
        // Only exact counts act. Ten presses stop ads, show the development banner and record
        // "dev_mode_1". Twenty presses switch ads to test mode and record "dev_mode_2". Fifteen
        // presses, or any other count, do nothing. Because the count resets below, the presses
        // must all happen during one opening of the panel.
        if (nrDevPressed == 10)
        {
            AppodealCtrl.instance.StopAds();
            
            BannerAreaCtrl.instance.ShowDevelopment(true);
            
            GameCtrl.instance.serverCtrl.RecordOnServer("dev_mode_" + 1);
        }
        else if (nrDevPressed == 20)
        {
            AppodealCtrl.instance.SetTestMode();
            
            GameCtrl.instance.serverCtrl.RecordOnServer("dev_mode_" + 2);
        }

        nrDevPressed = 0;
    }

    public void SoundsClicked()
    {
        Init();
        playerSettings.sounds = !playerSettings.sounds;
        toggleSounds.isOn = playerSettings.sounds;
        // GameCtrl.instance.data.playerSettings is the same object that Init just cached, so the
        // new value is read here. The record becomes "clicked_sounds_True" or
        // "clicked_sounds_False".
        SoundsCtrl.instance.SetVolume(GameCtrl.instance.data.playerSettings.sounds);
        GameCtrl.instance.serverCtrl.RecordOnServer("clicked_sounds_" + playerSettings.sounds);
    }

    public void Login()
    {
        Init();
        FacebookCtrl.instance.Login();
    }

    public void Logout()
    {
        Init();
        FacebookCtrl.instance.Logout();
        // Logout refreshes the labels at once, while Login waits for the LoggedIn callback to do
        // so.
        DealLogin();
    }

    /// <summary>
    /// success is ignored; the labels are redrawn from isLoggedFB either way.
    /// </summary>
    public void LoggedIn(bool success)
    {
        DealLogin();
    }

    public void LoggedOut()
    {
        
    }

    public void LoginClicked()
    {
        if (playerSettings.isLoggedFB)
        {
            Logout();
        }
        else
        {
            // Only a login asks FacebookCtrl to force a server save.
            FacebookCtrl.instance.forceSaveOnServer = true;
            Login();
        }

        GameCtrl.instance.serverCtrl.RecordOnServer("clicked_login");
    }
    
    public void InviteFriendsClicked()
    {
        FacebookCtrl.instance.InviteFriends();
        
        // analytics
        Analytics.CustomEvent("SettingsClicked", new Dictionary<string, object>
        {
            { "InviteFriendsClicked", 1 }
        });
    }
    
    public void NotificationsClicked()
    {
        Init();
        playerSettings.notifications = !playerSettings.notifications;
        toggleNotifications.isOn = playerSettings.notifications;

        // InitNotifications runs after the flag has been flipped and the toggle updated.
        NotificationsCtrl.instance.InitNotifications();
        
        // analytics
        Analytics.CustomEvent("SettingsClicked", new Dictionary<string, object>
        {
            { "NotificationsClicked", playerSettings.notifications }
        });
        
        GameCtrl.instance.serverCtrl.RecordOnServer("clicked_notifications_" + playerSettings.notifications);
    }
    
    public void ContactUsClicked()
    {
        // analytics
        Analytics.CustomEvent("SettingsClicked", new Dictionary<string, object>
        {
            { "ContactUsClicked", 1 }
        });

        GameCtrl.instance.serverCtrl.RecordOnServer("clicked_contact");
        
        SendEmail();
    }
    
    public void FacebookLikeClicked()
    {
        // analytics
        Analytics.CustomEvent("SettingsClicked", new Dictionary<string, object>
        {
            { "FacebookLikeClicked", 1 }
        });

        GameCtrl.instance.serverCtrl.RecordOnServer("clicked_facebook");
        
        // reward user with crystals
        if (!playerSettings.liked)
        {
            playerSettings.liked = true;
            GameCtrl.instance.data.UpdateCrystals(3);
            GameCtrl.instance.ShowCrystalCollectedAnimation(btnLike.transform.position);

            // analytics
            Analytics.CustomEvent("DiamondsCollected", new Dictionary<string, object>
            {
                { "FacebookLike", 3 }
            });
        }
        
        DealLike();
        
        Application.OpenURL("fb://page/YOUR_FACEBOOK_PAGE_ID");
    }
    
    public void ShareGameClicked()
    {
        // analytics
        Analytics.CustomEvent("SettingsClicked", new Dictionary<string, object>
        {
            { "ShareGameClicked", 1 }
        });

        GameCtrl.instance.serverCtrl.RecordOnServer("clicked_share");
        
        // reward user with crystals
        if (!playerSettings.shared)
        {
            playerSettings.shared = true;
            GameCtrl.instance.data.UpdateCrystals(3);
            GameCtrl.instance.ShowCrystalCollectedAnimation(btnShare.transform.position);
            
            // analytics
            Analytics.CustomEvent("DiamondsCollected", new Dictionary<string, object>
            {
                { "SharedGame", 3 }
            });

        }
        
        DealShare();
        
        AppodealCtrl.instance.StopAds();
        
        // Hide runs before the image is shared. Being the normal Hide, it also clears the visible
        // flag and handles the development counter.
        Hide();
        
        GameCtrl.instance.ShareGameImage();
    }
    
    public void RateGameClicked()
    {
        // analytics
        Analytics.CustomEvent("SettingsClicked", new Dictionary<string, object>
        {
            { "RateGameClicked", 1 }
        });

        GameCtrl.instance.serverCtrl.RecordOnServer("clicked_rate");
        
        // Rating sets a flag but grants no reward. The store page opens through the market scheme
        // with this app's identifier.
        if (!playerSettings.rated)
        {
            playerSettings.rated = true;
        }
        
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
    
    public void PrivacyPolicyClicked()
    {
        // analytics
        Analytics.CustomEvent("SettingsClicked", new Dictionary<string, object>
        {
            { "PrivacyPolicyClicked", 1 }
        });

        GameCtrl.instance.serverCtrl.RecordOnServer("clicked_policy");

        Application.OpenURL("https://gamestudio.example/PrivacyPolicy/privacy_policy.html");
    }

    void SendEmail()
    {
        // email variables
        string email = "googleplay@gamestudio.example";
        string subject = "Business Magnate (Desktop Support)";
        subject = MyEscapeURL("Business Magnate (Android Support)");
        // The body carries the device model and guid so that support can identify the install.
        string body = MyEscapeURL("Tell us what you need help with\r\n\n" +
            "\nDevice: " + GameCtrl.instance.data.deviceInfo.deviceModel +
            "\nID: " + GameCtrl.instance.data.deviceInfo.guid);

        // Open the Native Send Email
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }
    
    string MyEscapeURL(string url)
    {
        // EscapeURL encodes spaces as '+', which mailto clients do not read as spaces. Replacing
        // them gives, for example, "Tell us" becoming "Tell%20us"; a literal '+' is already
        // encoded as %2B, so only spaces are affected.
        return UnityWebRequest.EscapeURL(url).Replace("+", "%20");
    }
    
    public void SettingsPressed()
    {
        // Presses count only in development mode.
        if (!GameCtrl.instance.developmentMode) return;

        nrDevPressed++;
    }
    
    public void HowToPlayClicked()
    {
        HowToPlayPanelCtrl.instance.Show();
    }
}
