/*
 * Shows the requirement panel for one services building's current initiative and lets the player
 * complete it. Init stores the building and its Needs, collects the need slots from
 * needs_content's children once, then fills each slot, the star and money labels and the riddle
 * text. CompleteInitiative asks GameCtrl whether the stock is sufficient. On success it consumes
 * the goods through the slots, credits the rewards and tells the building to complete and reset
 * its riddle; otherwise it passes the needs to NotEnoughResourcesPanel.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ServicesBuildingsTitleCtrl : MonoBehaviour
{
    public GameObject needs_content;
    public TMPro.TMP_Text txt_stars;
    public TMPro.TMP_Text txt_money;

    public TMPro.TMP_Text txt_riddle;
    public GameObject btn_riddle;
    public GameObject btn_complete_initiative;
    
    private    Needs allNeeds;
    private DataCtrl           data;
    private ServicesBuildingCtrl building;

    /// <summary>
    /// Need slots in child order; slot i displays allNeeds.needs[i].
    /// </summary>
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
        if (GameCtrl.instance.HaveEnoughGoods(allNeeds))
        {
            gameObject.SetActive(false);
            UpdateStorage();
            GameCtrl.instance.RecordCompletedInitiative(allNeeds);
            building.CompleteInitiative();
            building.ResetRiddle();
            TimerCtrl.instance.DoUpdate();
        }
        else
        {
            NotEnoughResourcesPanel.instance.SetBuildingsObject("services");
            NotEnoughResourcesPanel.instance.Populate(allNeeds);
        }
    }
    
    /// <summary>
    /// If the label currently shows the riddle it switches to the answer; any other text, the
    /// answer included, switches back to the riddle.
    /// </summary>
    public void RiddleClicked()
    {
        if (txt_riddle.text == building.GetRiddleObject().riddle)
            txt_riddle.text = building.GetRiddleObject().answer;
        else
            txt_riddle.text = building.GetRiddleObject().riddle;
    }

    public void ReloadInitiativeClicked()
    {
        building.ReloadInitiativeClicked();
    }
    
    /// <summary>
    /// Indexes the slot list by allNeeds.needs, so there must be at least as many slots as needs or
    /// needs[i] throws. Money is credited once. If a "double_reward" rewarded ad can be shown, the
    /// same amount is also passed to UpdateVideoReward, so 500 money gives UpdateMoney(500) and
    /// then UpdateVideoReward("money", 500).
    /// </summary>
    void UpdateStorage()
    {
        for (int i = 0; i < allNeeds.needs.Count; i++)
        {
            need = needs[i].GetComponent<NeedBuildingPrefab>();
            need.UpdateStorage();
        }
        
        data.UpdateStars(allNeeds.stars);
        GameCtrl.instance.ShowStarsCollectedAnimation(building.gameObject.transform.position);
        
        data.UpdateMoney(allNeeds.money);
        GameCtrl.instance.ShowMoneyCollectedAnimation(building.gameObject.transform.position);

        if (AppodealCtrl.instance.CanShowRewarded("double_reward"))
        {
            data.UpdateVideoReward("money", allNeeds.money);
            GameCtrl.instance.ShowVideoBoostAnimation(building.gameObject.transform.position);
        }
    }
    
    /// <summary>
    /// Re-reads GameCtrl.instance.data whenever it differs from the cached reference, because that
    /// object can be replaced, as SessionCtrl does when it loads saved or cloud data.
    /// </summary>
    void SetData()
    {
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }

    public void Init(ServicesBuildingCtrl _building, Needs _allNeeds)
    {
        InitPrefabs();
        allNeeds = _allNeeds;
        building = _building;
        
        SetData();
        
        // building and allNeeds are stored before this check, so a later parameterless Init
        // retries with the same values.
        if (allNeeds == null)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);

        PopulateNeeds(allNeeds);

        // At low levels the complete button shakes once after a 1 s delay. Resetting the scale and
        // killing earlier tweens first stops repeated Init calls from stacking shakes or leaving
        // the button part-way through a shake.
        if (data.currentLevel <= GameCtrl.instance.maxLevelTimeBoost)
        {
            btn_complete_initiative.transform.localScale = new Vector3(1f, 1f, 1f);
            DOTween.Kill(btn_complete_initiative.transform);
            btn_complete_initiative.transform.DOShakeScale(0.5f, 0.5f, 10, 25f).SetDelay(1f);
        }
    }

    void InitPrefabs()
    {
        if (needs != null) return;

        needs = new List<GameObject>();
        foreach (Transform child in needs_content.transform)
        {
            needs.Add(child.gameObject);
        }
    }

    /// <summary>
    /// Rebuilds the panel from the building and needs last passed to Init.
    /// </summary>
    public void Init()
    {
        Init(building, allNeeds);
    }

    void PopulateNeeds(Needs allNeeds)
    {
        for (int i = 0; i < needs.Count; i++)
        {
            need = needs[i].GetComponent<NeedBuildingPrefab>(); 
            
            // Slots beyond the number of needs are hidden, and needs beyond the slot count are not
            // displayed.
            if (i < allNeeds.needs.Count)
            {
                GoodSO good = data.GetGoodByName(allNeeds.needs[i].name.ToString());
                need.Init(good,allNeeds.needs[i].count);
                need.gameObject.SetActive(true);
            }
            else
            {
                need.gameObject.SetActive(false);
            }
        }
        
        // "n0" adds group separators and drops decimals, so 12345 becomes "12,345" under an
        // English culture.
        txt_stars.text = allNeeds.stars.ToString("n0");
        txt_money.text = allNeeds.money.ToString("n0");

        btn_riddle.SetActive(true);
        txt_riddle.text = building.GetRiddleObject().riddle;
    }
}
