/*
 * Shows what the airport landmark's current initiative needs and completes it when storage holds
 * enough. Init fills the need slots from a Needs object. CompleteInitiative pays out through those
 * slots and the shared DataCtrl, tells GameCtrl and landmarkCtrl, and refreshes TimerCtrl. If
 * goods are short, it opens the shortage panel tagged as landmarks. Unlike the industry panel, the
 * reward amount goes to passports.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class LandmarkAirportBottomAreaCtrl : MonoBehaviour
{
	public LandmarkAirportCtrl landmarkCtrl;
	
	public GameObject needs_content;
	public GameObject needPrefab;

	public TMP_Text txt_stars;
	public TMP_Text txt_money;
    
	private Needs allNeeds;

    private DataCtrl data;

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
            // The area is hidden first, then storage is settled before landmarkCtrl completes the
            // initiative.
            gameObject.SetActive(false);

            UpdateStorage();

            GameCtrl.instance.RecordCompletedInitiative(allNeeds);
			
			landmarkCtrl.CompleteInitiative();
            
            TimerCtrl.instance.DoUpdate();
        }
        else
        {
            NotEnoughResourcesPanel.instance.SetBuildingsObject("landmarks");
            NotEnoughResourcesPanel.instance.Populate(allNeeds);
        }
    }

    private void UpdateStorage()
    {
        // needs_content needs at least as many child slots as the initiative has needs, because
        // slot i pays need i.
        for (int i = 0; i < allNeeds.needs.Count; i++)
        {
            need = needs[i].GetComponent<NeedBuildingPrefab>();
            need.UpdateStorage();
        }

        // stars
        data.UpdateStars(allNeeds.stars);

        GameCtrl.instance.ShowStarsCollectedAnimation(landmarkCtrl.gameObject.transform.position);

        // money
        data.UpdatePassports(allNeeds.money);
        // The Needs money value is credited as passports here, not money, and the video reward
        // below is recorded under passports too.
        GameCtrl.instance.ShowPassportsCollectedAnimation(landmarkCtrl.gameObject.transform.position);

        // reward with video
        if (AppodealCtrl.instance.CanShowRewarded("double_reward"))
        {
            data.UpdateVideoReward("passports", allNeeds.money);
            GameCtrl.instance.ShowVideoBoostAnimation(landmarkCtrl.gameObject.transform.position);
        }
    }

    private void SetData()
    {
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }

    public void Init(Needs _allNeeds)
    {
		InitPrefabs();
		
        allNeeds = _allNeeds;
		
        SetData();

        // A null Needs hides the area and skips filling the slots.
        if (allNeeds == null)
        {
            gameObject.SetActive(false);

            return;
        }

        gameObject.SetActive(true);

        PopulateNeeds(allNeeds);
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
        // Re-runs Init with the needs kept from the last call.
        Init(allNeeds);
    }

    private void PopulateNeeds(Needs allNeeds)
    {
        // needs

        for (int i = 0; i < needs.Count; i++)
        {
            need = needs[i].GetComponent<NeedBuildingPrefab>();

            // Unused slots are hidden, and their old data stays in place.
            if (i < allNeeds.needs.Count)
            {

                GoodSO so = data.GetGoodByName(allNeeds.needs[i].name.ToString());

                need.Init(so, allNeeds.needs[i].count);

                need.gameObject.SetActive(true);

            }
            else
            {
                need.gameObject.SetActive(false);
            }
        }

        // stars
        txt_stars.text = allNeeds.stars.ToString();

        // money
        txt_money.text = allNeeds.money.ToString();
    }
}
