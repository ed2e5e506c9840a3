/*
 * Shows a popup for the next population milestone while the icon is held down. A press asks
 * PopulationMilestones for the milestone after the current population and rebuilds the popup only
 * when that value has changed. A result of 0 shows the metropolis text and hides the rewards; any
 * other value shows the landmark reward and a population title. Releasing the press hides the
 * popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class TopIconPopulationCtrl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public GameObject popup;
    public TMPro.TMP_Text txt_level;
    public TMPro.TMP_Text txt_metropolis;
    public GameObject rewards;
    public Sprite landmarkSprite;

    List<RewardLevelPopupCtrl> goods = null;
    int nextPopulation;

    void Start ()
    {
        popup.SetActive(false);
        Init();
    }

    void Update ()
    {
    }

    public void Init()
    {
        if (goods != null)
            return;

        goods = new List<RewardLevelPopupCtrl>();
        foreach (Transform go in rewards.transform)
        {
            goods.Add(go.GetComponent<RewardLevelPopupCtrl>());
        }
    }

    /// <summary>
    /// -1 differs from both 0 and any positive milestone, so the first press builds the popup.
    /// </summary>
    int lastPopulation = -1;

    public void OnPointerDown(PointerEventData eventData)
    {
        nextPopulation = PopulationMilestones.instance.GetNextPopulation(GameCtrl.instance.data.population);
        if (lastPopulation != nextPopulation)
        {
            lastPopulation = nextPopulation;
            if (nextPopulation == 0)
            {
                PopulateEmpty();
            }
            else
            {
                Populate();
            }
        }
        
        ShowPopup();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        HidePopup();
    }

    public void ShowPopup()
    {
        popup.SetActive(true);
    }

    public void HidePopup()
    {
        popup.SetActive(false);
    }

    void Populate()
    {
        // Only slot 0 is filled here; every other slot keeps whatever state it already had.
        goods[0].Populate(landmarkSprite);
        rewards.SetActive(true);
        txt_level.text = "Population " + nextPopulation.ToString() + " rewards";
        txt_metropolis.gameObject.SetActive(false);
        txt_level.gameObject.SetActive(true);
    }

    void PopulateEmpty()
    {
        rewards.SetActive(false);
        txt_metropolis.gameObject.SetActive(true);
        txt_level.gameObject.SetActive(false);
    }
}
