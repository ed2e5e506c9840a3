/*
 * Top-level shop window that switches between a diamonds sub-panel and a resources sub-panel and
 * keeps GameCtrl's shopPanelVisible flag in step with its own active state. Show always opens the
 * diamonds page, and each page switch reports a Shop screen visit with the page name to Unity
 * Analytics.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class ShopPanelCtrl : MonoBehaviour
{
	public static ShopPanelCtrl instance;

	public ShopResourcesPanelCtrl shopResourcesPanelCtrl;
	public ShopDiamondsPanelCtrl shopDiamondsPanelCtrl;

	void Awake()
	{
		// The first instance to wake becomes the singleton, and later ones leave it unchanged.
		if (instance == null)
		{
			instance = this;
		}
	}

	void Start()
	{

	}

	void Update()
	{

	}

	public void Show()
	{
		ShowDiamondsPanel();
	}

	public void Hide()
	{
		shopDiamondsPanelCtrl.Hide();
		shopResourcesPanelCtrl.Hide();
		gameObject.SetActive(false);
		GameCtrl.instance.shopPanelVisible = false;
	}

	public void ShowDiamondsPanel()
	{
		gameObject.SetActive(true);
		GameCtrl.instance.shopPanelVisible = true;

		// show and hide sub panels
		shopDiamondsPanelCtrl.Show();
		shopResourcesPanelCtrl.Hide();

		// report that reached this point
		var menuType = "Shop";
		var eventData = new Dictionary<string, object>();
		eventData.Add("Page", "Diamonds");
		AnalyticsEvent.ScreenVisit(menuType, eventData);
	}

	public void ShowResourcesPanel()
	{
		gameObject.SetActive(true);
		GameCtrl.instance.shopPanelVisible = true;
		// show and hide sub panels
		shopDiamondsPanelCtrl.Hide();
		shopResourcesPanelCtrl.Show();

		// report that reached this point
		var menuType = "Shop";
		var eventData = new Dictionary<string, object>();
		eventData.Add("Page", "Resources");
		AnalyticsEvent.ScreenVisit(menuType, eventData);
	}
}
