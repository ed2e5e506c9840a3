/*
 * Computes and pays out the city hall's tax income. UpdateRewards derives a daily rate from
 * population, global tax boost and player level, and accrues it over the game time elapsed since
 * the last collection. The amount is capped at one day's rate, and the collect button is shown
 * only from 100 upward. CollectClicked pays the amount, resets the collection time and refreshes
 * the display after the frame ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class LandmarkCityHallBuildingsBottomBarCtrl : MonoBehaviour
{

    public LandmarkCityHallCtrl landmarkCtrl;
    public GameObject panel;
    float moneyPerDay;
    float availableMoney;

    public TMP_Text txt1;
    public TMP_Text txt2;

    public GameObject btn_build;
    public GameObject btn_collect;

    DataCtrl data;

    void Start()
    {
    }

    void Update()
    {
        
    }


    public void DoUpdate()
    {
        if (gameObject.activeInHierarchy == false)
            return;

        Init();
        UpdateRewards();

    }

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

    void UpdateRewards()
    {
        // The population term equals 10·√p: 10000 gives 10000/√100 = 1000, which a 20% global
        // boost raises to 1200. Level 4 adds 5000·√4 = 10000, so moneyPerDay is 11200. The guard
        // skips p = 0, which would divide zero by zero.
        float bonusPopulation = 0;
        if (data.population > 0)
        {
            bonusPopulation = data.population / Mathf.Sqrt(data.population / 100f);
        }

        float amountFromPopulation = bonusPopulation  * (1f + (GameCtrl.instance.GetGlobalTaxBoost()/ 100f));

        float amountFromLevel = 5000 * Mathf.Sqrt(data.GetCurrentLevel());

        moneyPerDay =  Mathf.FloorToInt( amountFromPopulation + amountFromLevel);

        // Pulls the last-collect time back when it lies ahead of the elapsed time, so the accrual
        // below never goes negative.
        if (data.timeAtLastTaxCollect > data.timeElapsed)
        {
            data.timeAtLastTaxCollect = data.timeElapsed;
        }
        // Pro-rates over 86400 seconds: half a day at 11200 per day gives 5600.
        availableMoney = (moneyPerDay * (data.timeElapsed - data.timeAtLastTaxCollect)) / 86400;

        // Before the first collection, 2500 is added, but the cap below still limits the total to
        // one day's rate.
        if(data.GetMoneyCollected() == 0)
        {
            availableMoney += 2500;
        }
        if (availableMoney > moneyPerDay)
        {
            availableMoney = moneyPerDay;
        }

        txt1.text = moneyPerDay.ToString("n0") + " in";
        if (availableMoney >= 1000)
        {
            txt2.text = availableMoney.ToString("n0");
        }
        else
        {
            txt2.text = availableMoney.ToString("n2");
        }


        if (availableMoney >= 100)
        {

            btn_collect.GetComponent<Button>().interactable = true;
            btn_collect.GetComponent<ButtonScaleCtrl>().enabled = true;
            btn_collect.SetActive(true);

        }
        else
        {   
           btn_collect.GetComponent<Button>().interactable = false;
            btn_collect.GetComponent<ButtonScaleCtrl>().enabled = false;
            btn_collect.SetActive(false);
        }

    }

    IEnumerator UpdateRewardsCoroutine()
    {
        yield return new WaitForEndOfFrame();
        DoUpdate();
    }

    public void CollectClicked()
    {
        if (GameCtrl.instance.ArePanelsOpen())
            return;

        if(TutorialCtrl.instance.EndOfAllTutorials())
        {
            GameCtrl.instance.serverCtrl.RecordOnServer("city_hall_"+ (int)availableMoney);
        }

        data.SetMoneyCollected((int)availableMoney);
        data.UpdateMoney((int)availableMoney); 
        GameCtrl.instance.ShowMoneyCollectedAnimation(txt2.gameObject.transform.position);
        SoundsCtrl.instance.PlayStarsCollectSound();
        data.timeAtLastTaxCollect = data.timeElapsed;
        GameCtrl.instance.UpdateAchievements();
        StartCoroutine(UpdateRewardsCoroutine());
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        DoUpdate();
    }

    public void PopulateBeforeBuilt()
    {
        Show();

        // Show runs DoUpdate, which may enable the collect button, so the button is hidden after
        // it.
        panel.SetActive(false);
        btn_collect.SetActive(false);
        btn_build.SetActive(true);

    }


    public void PopulateAfterBuilt()
    {
        Show();

        panel.SetActive(true);


        // The button is enabled before DoUpdate so that UpdateRewards decides its final state from
        // the amount available.
        btn_collect.SetActive(true);
        
        DoUpdate();
        btn_build.SetActive(false);
    }
}
