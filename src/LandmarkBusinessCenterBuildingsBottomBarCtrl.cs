/*
 * Bottom bar for a landmark's build step. Init caches the game data and fills the child need
 * slots; BuildClicked then checks storage, hands off to the landmark controller and settles the
 * cost. PopulateBeforeBuilt and PopulateAfterBuilt switch which of the two buttons shows. Init
 * must run before BuildClicked or UpdateStorage, since both use the needs and data it sets.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class LandmarkBusinessCenterBuildingsBottomBarCtrl : MonoBehaviour
{

    public GameObject needs_content;
    public GameObject btn_build;
    public GameObject btn_upgrade;

    public LandmarkBusinessCenterCtrl landmarkCtrl;
    public TMP_Text txt_stars, txt_money, txt_build_passports, txt_upgrade_passports;
    private Needs allNeeds;
    private DataCtrl data;
    private List<GameObject> needs;
    private NeedBuildingPrefab need;

    private int id;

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

    public void BuildClicked()
    {
        // Only when GameCtrl reports enough goods does it hand off and deduct, and the goods are
        // taken after landmarkCtrl.BuildClicked runs. Otherwise only a log line is written.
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
    /// Takes every need from storage, also those beyond the slots that PopulateNeeds shows.
    /// </summary>
    public void UpdateStorage()
    {
        for (int i = 0; i < allNeeds.needs.Count; i++)
        {
            data.UpdateStorage(data.GetGoodIdByName(allNeeds.needs[i].name.ToString()), -allNeeds.needs[i].count);
        }

        // Completing the build step pays out the needs' stars and money, each animated from its
        // own label.
        data.UpdateStars(allNeeds.stars);
        GameCtrl.instance.ShowStarsCollectedAnimation(txt_stars.gameObject.transform.position);

        data.UpdateMoney(allNeeds.money);
        GameCtrl.instance.ShowMoneyCollectedAnimation(txt_money.gameObject.transform.position);
    }


    void InitPrefabs()
    {
        // Slots are collected once, in hierarchy order, and reused on later calls.
        if (needs != null) { return; }

        needs = new List<GameObject>();

        foreach (Transform t in needs_content.transform)
        {
            needs.Add(t.gameObject);
        }
    }

    private void SetData()
    {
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

    private void PopulateNeeds(Needs allNeeds, int passports)
    {
        // Slot i shows need i. With five slots and three needs, slots 3 and 4 are hidden.
        for (int i = 0; i < needs.Count; i++)
        {
            need = needs[i].GetComponent<NeedBuildingPrefab>();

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

        txt_stars.text = allNeeds.stars.ToString();
        txt_money.text = allNeeds.money.ToString();

        // The same passport count goes on both buttons, since only one of them is visible at a
        // time.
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
