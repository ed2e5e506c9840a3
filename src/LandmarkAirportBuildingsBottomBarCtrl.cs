/*
 * Drives the airport landmark's build bar. Init fills the need slots from a Needs object and
 * switches to the deliver panel. PopulateBeforeBuilt shows the build panel with the landmark's
 * population boost and star values. BuildClicked checks storage through GameCtrl, hides the bar,
 * lets landmarkCtrl build, then deducts each need and adds the stars.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LandmarkAirportBuildingsBottomBarCtrl : MonoBehaviour
{
	public GameObject needs_content;

	public GameObject btn_build;
	public GameObject btn_deliver;

	public GameObject PanelBuild;
    public GameObject PanelDeliver;
	
	public LandmarkAirportCtrl landmarkCtrl;

	public TMP_Text txt_population;
	public TMP_Text txt_stars;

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
        if (GameCtrl.instance.HaveEnoughGoods(allNeeds))
        {
            gameObject.SetActive(false);
			
			// landmarkCtrl.BuildClicked runs before storage is deducted. allNeeds still holds the
			// values set by the last Init.
			landmarkCtrl.BuildClicked();
			
			UpdateStorage();
        }
        else
        {
			// Unlike the initiative panels, a shortage here only logs a message.
			Debug.Log("NOT ENOUGH GOODS");
        }
    }
	
	public void UpdateStorage()
    {
        for (int i = 0; i < allNeeds.needs.Count; i++)
        {
            // Each need's good id is looked up by name and its count subtracted, so a need of 5
            // passes -5.
            data.UpdateStorage(data.GetGoodIdByName(allNeeds.needs[i].name.ToString()), -allNeeds.needs[i].count);
        }

        // stars
        data.UpdateStars(allNeeds.stars);

        GameCtrl.instance.ShowStarsCollectedAnimation(gameObject.transform.position);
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

    private void SetData()
    {
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }

    public void Init(Needs _allNeeds, int id)
    {
		InitPrefabs();
		
        allNeeds = _allNeeds;
        
        SetData();

        PopulateNeeds(allNeeds);
		
		// Init always ends on the deliver panel, so PopulateBeforeBuilt must be called after it to
		// show the build panel.
		PopulateWhenDeliver();
    }

    private void PopulateNeeds(Needs allNeeds)
    {
        // needs

        for (int i = 0; i < needs.Count; i++)
        {
            need = needs[i].GetComponent<NeedBuildingPrefab>();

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
    }
	
	public void CrystalClicked()
	{		
	}
	
	public void PopulateBeforeBuilt()
	{
        Show();

        PanelBuild.SetActive(true);
        PanelDeliver.SetActive(false);
		
		// These values come from the airport controller on LandmarksCtrl.instance, not from
		// landmarkCtrl. A populationBoost of 10 shows as +10%.
		txt_population.text = "+" + LandmarksCtrl.instance.landmarkAirportCtrl.buildingSO.populationBoost + "%";
		txt_stars.text = "" + LandmarksCtrl.instance.landmarkAirportCtrl.buildingSO.stars;
	}
	
	public void PopulateWhenDeliver()
	{
        Show();

        PanelBuild.SetActive(false);
        PanelDeliver.SetActive(true);
	}
}
