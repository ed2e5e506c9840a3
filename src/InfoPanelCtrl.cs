/*
 * Shows the info chart panel and ignores Hide for two seconds after it appears. Closing clears
 * GameCtrl's panel flag, locks the buttons again and starts the buildFirstIndustryTutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InfoPanelCtrl : MonoBehaviour {

    public static InfoPanelCtrl instance;

    private bool buttonsActive = true;

	// Use this for initialization
	void Awake ()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Show()
    {
        // Buttons stay locked until the coroutine unlocks them; if the object is deactivated
        // first, the coroutine stops and Hide stays ignored until Show runs again.
        this.buttonsActive = false;
        this.gameObject.SetActive(true);
        GameCtrl.instance.panelInfoChartVisible = true;
        StartCoroutine(MakeButtonsActiveCoroutine());
    }

    public void Hide()
    {
        if (this.buttonsActive)
        {
            this.gameObject.SetActive(false);
            GameCtrl.instance.panelInfoChartVisible = false;
            this.buttonsActive = false;

            GameCtrl.instance.tutorialCtrl.InitTutorials("buildFirstIndustryTutorial");
        }
    }

    private IEnumerator MakeButtonsActiveCoroutine()
    {
        yield return new WaitForSeconds(2f);
        this.MakeButtonsActive();
    }

    private void MakeButtonsActive()
    {
        this.buttonsActive = true;
    }
}
