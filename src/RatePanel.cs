/*
 * Asks for a rating once the player has progressed. Show removes the panel for good after the
 * player has rated; otherwise it opens the panel at most once per ratePanelFrequency of game
 * timer, tracked in PlayerPrefs. The first question leads to either the rate step or the contact
 * step, and each answer is logged to analytics and the server.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class RatePanel : MonoBehaviour
{
    public static RatePanel instance;
    public GameObject q1;
    public GameObject q2;
    public GameObject q3;

    private int lastTimeRatePanelWasShown;
    /// <summary>
    /// Measured in the same units as data.gameTimer.
    /// </summary>
    private const int ratePanelFrequency = 18000;

    private void Awake() {
        if(instance == null) {
            instance = this;
        }
    }

    public void Show() {
        if(GameCtrl.instance.data.playerSettings.rated) {
            // Destroying the object ends all further prompts for this session's panel.
            Destroy(gameObject);
            return;
        }

        // Show it this time only later in the game
        if(GameCtrl.instance.data.currentLevel < 10) {
            return;
        }

        lastTimeRatePanelWasShown = PlayerPrefs.GetInt("lastTimeRatePanelWasShown", 0);

        // Check frequency
        if(GameCtrl.instance.data.gameTimer - lastTimeRatePanelWasShown >= ratePanelFrequency && 
            GameCtrl.instance.data.currentLevel > 10) {
            
            // Reached only from level 11 on, given the earlier return below level 10, and only
            // once the timer is ratePanelFrequency past the stored value: a stored 2000 and a
            // timer of 20000 differ by 18000 and pass.
            lastTimeRatePanelWasShown = GameCtrl.instance.data.gameTimer;

            gameObject.SetActive(true);
            GameCtrl.instance.ratePanelVisible = true;
            AnalyticsEvent.ScreenVisit("RatePanel");

            // Every showing starts on the first question.
            q1.SetActive(true);
            q2.SetActive(false);
            q3.SetActive(false);

            // Saved immediately so the interval holds across restarts.
            PlayerPrefs.SetInt("lastTimeRatePanelWasShown", GameCtrl.instance.data.gameTimer);
            PlayerPrefs.Save();
        }
    }

    public void Hide() {
        gameObject.SetActive(false);
        GameCtrl.instance.ratePanelVisible = false;
    }

    public void Populate() {
        Show();
    }

    public void YesClicked() {
        q1.SetActive(false);
        q2.SetActive(true);
        q3.SetActive(false);

        Analytics.CustomEvent("RatePanel", new Dictionary<string, object>
        {
            { "YesClicked", 1 }
        });
        GameCtrl.instance.serverCtrl.RecordOnServer("clicked_rate_yes");
    }

    public void NoClicked() {
        q1.SetActive(false);
        q2.SetActive(false);
        q3.SetActive(true);

        Analytics.CustomEvent("RatePanel", new Dictionary<string, object>
        {
            { "NoClicked", 1 }
        });
        GameCtrl.instance.serverCtrl.RecordOnServer("clicked_rate_no");
    }

    public void RateClicked() {
        SettingsPanelCtrl.instance.RateGameClicked();
        Hide();
    }

    public void ContactClicked() {
        SettingsPanelCtrl.instance.ContactUsClicked();
        Hide();
    }
}
