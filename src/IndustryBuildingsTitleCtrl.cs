/*
 * Shows the goods, stars and money an industry building's current initiative asks for, and
 * completes the initiative when storage holds enough. Init fills the need slots from a Needs
 * object and keeps the building. CompleteInitiative then pays out through the same slots and the
 * shared DataCtrl, tells GameCtrl and the building, and refreshes TimerCtrl. Buildings with a
 * passport cost show a random reward row; the others show a riddle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class IndustryBuildingsTitleCtrl : MonoBehaviour
{
    public GameObject needs_content;

    public TMP_Text txt_stars;
    public TMP_Text txt_money;

    public GameObject rewards;

    public TMP_Text txt_riddle;
    public GameObject btn_riddle;

    public GameObject rewards_random;

    public GameObject btn_complete_initiative;

    private Needs allNeeds;
    
    private DataCtrl data;

    private IndustryBuildingCtrl building;

    private List<GameObject> needs;

    private NeedBuildingPrefab need;

    void Start()
    {

    }

    void Update()
    {

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void CompleteInitiative()
    {
        // The steps below run only when GameCtrl confirms every need is in storage. Otherwise the
        // shortage panel opens and is told the request came from industry.
        if (GameCtrl.instance.HaveEnoughGoods(allNeeds))
        {
            gameObject.SetActive(false);

            // Storage and rewards are settled before the building's own CompleteInitiative and
            // ResetRiddle run.
            UpdateStorage();
                
            RewardRandomItems();

            GameCtrl.instance.RecordCompletedInitiative(allNeeds);

            building.CompleteInitiative();

            building.ResetRiddle();
            
            TimerCtrl.instance.DoUpdate();
        }
        else
        {
            NotEnoughResourcesPanel.instance.SetBuildingsObject("industry");
            NotEnoughResourcesPanel.instance.Populate(allNeeds);
        }
    }

    public void RiddleClicked()
    {
        // Comparing the shown text with the riddle tells which side is visible, so each click
        // flips between riddle and answer.
        if (txt_riddle.text == building.GetRiddleObject().riddle)
        {
            txt_riddle.text = building.GetRiddleObject().answer;
        }
        else
        {
            txt_riddle.text = building.GetRiddleObject().riddle;
        }
    }

    public void ReloadInitiativeClicked()
    {
        building.ReloadInitiativeClicked();
    }

    private void RewardRandomItems()
    {
        if (building.GetBuildingSO().costPassports > 0)
        {
            // Integer Random.Range excludes its upper bound, so the good is 73, 74 or 75. Each one
            // is also counted by its own data setter below.
            int random_good_id = UnityEngine.Random.Range(73, 76);

            data.UpdateStorage(random_good_id, 1);

            GameCtrl.instance.ShowGoodCollectedAnimation(random_good_id,
                building.gameObject.transform.position);

            if (random_good_id == 73)
            {
                data.SetBriefcasesCollected(1);
            }
            else if (random_good_id == 74)
            {
                data.SetDocumentsCollected(1);
            }
            else if (random_good_id == 75)
            {
                data.SetLaptopsCollected(1);
            }

            GameCtrl.instance.UpdateAchievements();
        }
    }

    private void UpdateStorage()
    {
        // Slot i is paired with need i, so needs_content must have at least as many children as
        // the initiative has needs.
        for (int i = 0; i < allNeeds.needs.Count; i++)
        {
            need = needs[i].GetComponent<NeedBuildingPrefab>();
            need.UpdateStorage();
        }

        // stars
        data.UpdateStars(allNeeds.stars);

        GameCtrl.instance.ShowStarsCollectedAnimation(building.gameObject.transform.position);

        // money
        data.UpdateMoney(allNeeds.money);
        GameCtrl.instance.ShowMoneyCollectedAnimation(building.gameObject.transform.position);

        // video reward
        if (AppodealCtrl.instance.CanShowRewarded("double_reward"))
        {
            // When a double_reward video is available, the money amount is also passed to
            // UpdateVideoReward under money.
            data.UpdateVideoReward("money", allNeeds.money);

            GameCtrl.instance.ShowVideoBoostAnimation(building.gameObject.transform.position);
        }
    }

    private void SetData()
    {
        // The cached reference follows GameCtrl.instance.data, so a replaced data object is picked
        // up.
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }

    public void Init(IndustryBuildingCtrl _building, Needs _allNeeds)
    {
        InitPrefabs();

        allNeeds = _allNeeds;

        building = _building;

        SetData();

        // A null Needs means there is no initiative: the panel hides and nothing else is filled.
        if (allNeeds == null)
        {
            gameObject.SetActive(false);

            return;
        }

        gameObject.SetActive(true);

        PopulateNeeds(allNeeds);

        if (data.currentLevel <= GameCtrl.instance.maxLevelTimeBoost)
        {
            // At levels up to maxLevelTimeBoost the complete button shakes after a 1 s delay. Its
            // scale is reset and old tweens are killed first, so repeated Init calls neither stack
            // shakes nor leave the button mis-scaled.
            btn_complete_initiative.transform.localScale = new Vector3(1, 1, 1);
            DOTween.Kill(btn_complete_initiative.transform);
            btn_complete_initiative.transform.DOShakeScale(0.5f, 0.5f, 10, 25, false).SetDelay(1.0f);
        }
    }

    private void InitPrefabs()
    {
        if (needs == null)
        {
            needs = new List<GameObject>();

            foreach (Transform child in needs_content.transform)
            {
                needs.Add(child.gameObject);
            }
        }
    }

    // Used when is built to skip arguments
    public void Init()
    {
        // Re-runs Init with the building and needs kept from the last call.
        Init(building, allNeeds);
    }

    private void PopulateNeeds(Needs allNeeds)
    {
        // needs

        for (int i = 0; i < needs.Count; i++)
        {
            need = needs[i].GetComponent<NeedBuildingPrefab>();

            // Slots past the initiative's need count are hidden rather than cleared.
            if (i < allNeeds.needs.Count)
            {

                GoodSO good = data.GetGoodByName(allNeeds.needs[i].name.ToString());

                need.Init(good, allNeeds.needs[i].count);

                need.gameObject.SetActive(true);

            }
            else
            {
                need.gameObject.SetActive(false);
            }
        }

        // stars
        txt_stars.text = allNeeds.stars.ToString("n0");

        // money
        txt_money.text = allNeeds.money.ToString("n0");

        // rewards
        if (building.GetBuildingSO().costPassports > 0)
        {
            // The n0 format above adds group separators and no decimals, so 12500 shows as 12,500
            // in an English culture. Buildings with a passport cost then show the reward rows and
            // hide the riddle button.
            rewards.SetActive(true);
            rewards_random.SetActive(true);

            btn_riddle.SetActive(false);
        }
        else
        {
            rewards.SetActive(false);
            rewards_random.SetActive(false);

            btn_riddle.SetActive(true);

            // riddle
            txt_riddle.text = building.GetRiddleObject().riddle;

        }
    }
}
