/*
 * Lets the player choose between a local and a cloud DataCtrl. Show fills two columns with play
 * time, level, money and crystals from each and then locks every button for two seconds. Keeping
 * local uploads the local data and closes the panel, keeping cloud hands over to the session
 * controller, and cancelling logs out; all of them do nothing until the lock lifts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.Analytics;

public class ReplaceDataPanelCtrl : MonoBehaviour
{
    public static ReplaceDataPanelCtrl instance;

    public TMP_Text local_txt_1;
    public TMP_Text local_txt_2;
    public TMP_Text local_txt_3;
    public TMP_Text local_txt_4;

    public TMP_Text cloud_txt_1;
    public TMP_Text cloud_txt_2;
    public TMP_Text cloud_txt_3;
    public TMP_Text cloud_txt_4;

    public GameObject mainGame;

    /// <summary>
    /// False while the two-second lock runs; every handler, Hide included, returns early while it
    /// is false.
    /// </summary>
    public bool buttonsActive;

    private void Awake() {
        if(instance == null) {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Show(DataCtrl localData, DataCtrl cloudData) {
        buttonsActive = false;

        gameObject.SetActive(true);
        GameCtrl.instance.replaceDataPanelVisible = true;

        Populate(localData, cloudData);

        // Started after Populate; reopening the panel restarts the lock.
        StartCoroutine(MakeButtonsActiveCoroutine());

        AnalyticsEvent.ScreenVisit("ReplaceData");
    }

    public void Hide() {
        // Also blocks closing, so the panel cannot be dismissed during the lock.
        if(!buttonsActive)
            return;
        
        gameObject.SetActive(false);
        GameCtrl.instance.replaceDataPanelVisible = false;
    }

    public void Cancel() {
        if(!buttonsActive)
            return;
        
        SettingsPanelCtrl.instance.Logout();

        Hide();
    }

    public void KeepLocalClicked() {
        if(!buttonsActive)
            return;
        
        GameCtrl.instance.serverCtrl.SaveOnServer("normal");

        Hide();
    }

    public void KeepCloudClicked() {
        if(!buttonsActive)
            return;
        // Relocked so that repeated clicks cannot call KeepCloudData twice; the panel is not
        // hidden here.
        buttonsActive = false;
        GameCtrl.instance.sessionCtrl.KeepCloudData();
    }

    public void Populate(DataCtrl localData, DataCtrl cloudData) {
        local_txt_1.text = GF.instance.FormatTimeWithText(localData.timeElapsed).ToString();
        // The level comes from LevelCtrl's mapping of the save's stars, not from a stored level.
        local_txt_2.text = "Level " + LevelCtrl.instance.GetLevelByStars(localData.stars).level.ToString();
        // The n0 format adds group separators and no decimals, so 1234567 becomes 1,234,567 under
        // an English culture.
        local_txt_3.text = localData.money.ToString("n0");
        local_txt_4.text = localData.crystals.ToString("n0");

        cloud_txt_1.text = GF.instance.FormatTimeWithText(cloudData.timeElapsed).ToString();
        cloud_txt_2.text = "Level " + LevelCtrl.instance.GetLevelByStars(cloudData.stars).level.ToString();
        cloud_txt_3.text = cloudData.money.ToString("n0");
        cloud_txt_4.text = cloudData.crystals.ToString("n0");
    }

    IEnumerator MakeButtonsActiveCoroutine() {
        yield return new WaitForSeconds(2);
        buttonsActive = true;
    }
}
