/*
 * Offers the pending video reward and pays it out after a rewarded video. Show copies type and
 * amount from data.videoReward, so RewardDouble still pays them after the countdown has cleared
 * that reward. Update enables the button each frame only while a "double_reward" video can be
 * shown. WatchVideoClicked requests the video with RewardDouble as the callback, sets the reward's
 * timeLeft to 0 at once, refreshes the top icon and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Analytics;
using static Settings;

public class WatchVideoPanel : MonoBehaviour
{
    public static WatchVideoPanel instance;
    public TMP_Text txt_reward;
    public Image img_reward;
    public Sprite spriteMoney;
    public Sprite spritePassports;
    public Button btnWatchVideo;

    DataCtrl data;
    int amount;
    string type;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    void Update()
    {
        if (AppodealCtrl.instance.CanShowRewarded("double_reward"))
        {
            btnWatchVideo.GetComponent<Button>().interactable = true;
        }
        else
        {
            btnWatchVideo.GetComponent<Button>().interactable = false;
        }
    }

    #region Setters and Getters
    void SetData()
    {
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }
    void Init()
    {
        SetData();
    }
    #endregion

    #region PANEL
    public void Show()
    {
        Init();
        type = data.videoReward.type;
        amount = data.videoReward.value;
        GameCtrl.instance.watchVideoPanelVisible = true;
        gameObject.SetActive(true);
        Populate();

        AnalyticsEvent.ScreenVisit("WatchVideo");
    }
    void Populate()
    {
        // Formats with group separators and no decimals, e.g. 12500 as "12,500" in a culture that
        // groups with commas.
        txt_reward.text = amount.ToString("n0");

        // Any other type leaves the previous sprite in place.
        if (type == "money")
        {
            img_reward.sprite = spriteMoney;
        }
        else if (type == "passports")
        {
            img_reward.sprite = spritePassports;
        }
    }
    public void Hide()
    {
        gameObject.SetActive(false);
        GameCtrl.instance.watchVideoPanelVisible = false;
    }


    #endregion PANEL
    public void WatchVideoClicked()
    {
        AppodealCtrl.instance.ShowRewardedVideo("double_reward", RewardDouble);
        data.videoReward.timeLeft = 0;
        TopIconVideoRewardCtrl.instance.DoUpdate();
        Hide();
    }
    public void RewardDouble()
    {
        // Adds amount as it is and plays the collect animation from the panel's position; a type
        // other than money or passports pays nothing.
        if (type == "money")
        {
            data.UpdateMoney(amount);
            GameCtrl.instance.ShowMoneyCollectedAnimation(gameObject.transform.position);
        }
        else if (type == "passports")
        {
            data.UpdatePassports(amount);
            GameCtrl.instance.ShowPassportsCollectedAnimation(gameObject.transform.position);
        }
    }
}
