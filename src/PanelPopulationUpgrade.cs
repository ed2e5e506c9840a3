/*
 * Shows the population milestone screen. Show plays the sound, shows the milestone population
 * reached and locks closing for two seconds. Hide then closes the screen and starts the
 * "buildFirstProductionTutorial" tutorial. When GameCtrl.clickWillUpgrade is set, Hide also
 * reports the milestone through SetProgressString.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;

public class PanelPopulationUpgrade : MonoBehaviour
{
    public static PanelPopulationUpgrade instance;

    public TMP_Text txt_population;

    private int population;
    /// <summary>
    /// Public, so other code can read or set the close lock.
    /// </summary>
    public bool buttonsActive = false;


    void Awake()
    {
        if (instance == null)
        {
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

    public void Show()
    {
        SoundsCtrl.instance.PlayPopulationUpSound();
        buttonsActive = false;
        gameObject.SetActive(true);
        GameCtrl.instance.panelPopulationUpgradeVisible = true;

        // GetPreviousPopulation gives the highest milestone not above the current population. With
        // 600 people and milestones of 500 and 750, the screen shows 500.
        population = PopulationMilestones.instance.GetPreviousPopulation(GameCtrl.instance.data.population);
        txt_population.text = "Population: " + population;
        StartCoroutine(MakeButtonsActiveCoroutine());
    }
    

    public void Hide()
    {
        // Until the coroutine sets buttonsActive, Hide has no effect and no tutorial starts.
        if (buttonsActive)
        {
            gameObject.SetActive(false);
            GameCtrl.instance.panelPopulationUpgradeVisible = false;
            buttonsActive = false;
            GameCtrl.instance.tutorialCtrl.InitTutorials("buildFirstProductionTutorial");

            if (GameCtrl.instance.clickWillUpgrade)
            {
                GameCtrl.instance.SetProgressString("Population - " + population);
            }            
        }
    }

    IEnumerator MakeButtonsActiveCoroutine()
    {
        yield return new WaitForSeconds(2);
        MakeButtonsActive();
    }

    private void MakeButtonsActive()
    {
        buttonsActive = true;
    }
}
