/*
 * Drives the stadium landmark's bottom bar, which lists the goods a build needs and the stars and
 * money it rewards. Init must run before any click: it collects the child slots of needs_content
 * once, stores the Needs, takes the DataCtrl from GameCtrl and fills the slots and reward labels.
 * BuildClicked checks stock through GameCtrl, hides the bar, hands the build to landmarkCtrl and
 * then settles storage, stars and money. PopulateBeforeBuilt and PopulateAfterBuilt only swap
 * which of the build and upgrade buttons is visible.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class LandmarkStadiumBuildingsBottomBarCtrl : MonoBehaviour
{
    //Material prefabs:
    public GameObject needs_content;
    public GameObject btn_build;
    public GameObject btn_upgrade;

    //Rewards
    public LandmarkStadiumCtrl landmarkCtrl;
    public TMP_Text txt_stars;
    public TMP_Text txt_money;
    public TMP_Text txt_build_passports;
    public TMP_Text txt_upgrade_passports;

    //Data
    private Needs allNeeds;
    private DataCtrl data;

    //PrefabChildren
    List<GameObject> needs;

    private NeedBuildingPrefab need;

    private int id;



    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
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

    /// <summary>
    /// Nothing changes when stock is short. On success the bar is hidden and
    /// landmarkCtrl.BuildClicked runs before goods are taken and rewards granted.
    /// </summary>
    public void BuildClicked()
    {
        if (GameCtrl.instance.HaveEnoughGoods(allNeeds))
        {
            gameObject.SetActive(false);
            landmarkCtrl.BuildClicked();
            UpdateStorage();
        }
        else
        {
            Debug.Log("NOT ENOUGH GOODS");
        }
    }


    /// <summary>
    /// Goods are matched to ids by name through DataCtrl and subtracted by their counts. Stars and
    /// money are then added, each with an animation that starts at its reward label.
    /// </summary>
    public void UpdateStorage()
    {
        //Needs
        for (int i = 0; i < allNeeds.needs.Count; i++)
        {
            // Every need is taken, also those beyond the slots that PopulateNeeds shows.
            data.UpdateStorage(data.GetGoodIdByName(allNeeds.needs[i].name.ToString()), -allNeeds.needs[i].count);
        }

        //Stars
        data.UpdateStars(allNeeds.stars);
        GameCtrl.instance.ShowStarsCollectedAnimation(txt_stars.gameObject.transform.position);

        //Money
        data.UpdateMoney(allNeeds.money);
        GameCtrl.instance.ShowMoneyCollectedAnimation(txt_money.gameObject.transform.position);
    }

    #region init

    private void InitPrefabs()
    {
        // Slots are collected on the first Init only, so children added to needs_content
        // afterwards never get filled.
        if (needs != null)
        {
            return;
        }

        //needs
        needs = new List<GameObject>();
        foreach (Transform child in needs_content.transform)
        {
            needs.Add(child.gameObject);
        }
    }

    private void SetData()
    {
        // Re-reads GameCtrl's DataCtrl on each Init, so a replaced instance is followed.
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }

    public void Init(Needs _allNeeds, int passports)
    {
        InitPrefabs();

        allNeeds = _allNeeds;
        SetData();

        gameObject.SetActive(true);

        PopulateNeeds(allNeeds, passports);
    }

    #endregion

    private void PopulateNeeds(Needs allNeeds, int passports)
    {
        // Slot i shows need i: with three slots and two needs, slots 0 and 1 are filled and slot 2
        // is hidden.
        for (int i = 0; i < needs.Count; i++)
        {
            // Each slot must carry a NeedBuildingPrefab; the shared need field is reused for every
            // slot.
            need = needs[i].GetComponent<NeedBuildingPrefab>();

            if (i < allNeeds.needs.Count)
            {
                //goods
                GoodSO good = data.GetGoodByName(allNeeds.needs[i].name.ToString());

                need.Init(good, allNeeds.needs[i].count);

                need.gameObject.SetActive(true);
            }
            else
            {
                need.gameObject.SetActive(false);
            }

        }

        //Rewards
        txt_stars.text = allNeeds.stars.ToString();
        txt_money.text = allNeeds.money.ToString();
        // Both passport labels get the same count.
        txt_build_passports.text = passports.ToString();
        txt_upgrade_passports.text = passports.ToString();
    }

    public void PopulateBeforeBuilt()
    {
        needs_content.SetActive(true);
        btn_upgrade.SetActive(false);
        btn_build.SetActive(true);
    }

    public void PopulateAfterBuilt()
    {
        needs_content.SetActive(true);
        btn_upgrade.SetActive(true);
        btn_build.SetActive(false);
    }


}
