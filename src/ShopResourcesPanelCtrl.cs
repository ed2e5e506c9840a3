/*
 * Resources page of the shop. Show resets the scroll to the top and fills each child item from the
 * Inspector list dataItem and the store products known to Purchaser. BuyClicked refuses the
 * purchase for a device listed in the server XML and otherwise starts a consumable purchase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using DG.Tweening;

using Debug = UnityEngine.Debug;

public class ShopResourcesPanelCtrl : MonoBehaviour
{
	public static ShopResourcesPanelCtrl instance;
	public List<ShopResourceItem> dataItem;

	public GameObject itemsGO;
	public ScrollRect scrollRect;

	List<ShopItemResourcesCtrl> items;
	ShopItemResourcesCtrl item;

	DataCtrl data;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void BuyClicked(string productID)
	{
		// This is a substring test on the node's text, so the device guid only has to appear
		// somewhere in it.
		var inBannedList = ServerXmlCtrl.instance.XMLNode.SelectSingleNode("banned_from_iap").InnerText;
		if (inBannedList.Contains(GameCtrl.instance.data.deviceInfo.guid))
		{
			MessagePanelCtrl.instance.Show("Something went wrong, please contact us!", 3f);
			return;
		}
		Purchaser.instance.BuyConsumable(productID);
	}

	public void Show()
	{
		gameObject.SetActive(true);
		scrollRect.normalizedPosition = new Vector2(1, 1);
		Populate();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	void Populate()
	{
		Init();

		// Items and dataItem are paired by index, so dataItem needs at least as many entries as
		// there are child items. Each item first shows "Error!" and is overwritten only when a
		// store product with a matching id is found.
		for (int i = 0; i < items.Count; i++)
		{
			items[i].Populate(dataItem[i].productID, "Error!", 0);
			for (int j = 0; j < Purchaser.instance.products.Count; j++)
			{
				if (dataItem[i].productID == Purchaser.instance.products[j].definition.id)
				{
					// The discount node for this product must exist and hold an integer, or the
					// lookup or Int32.Parse throws.
					var percentageStr = ServerXmlCtrl.instance.XMLNode.SelectSingleNode("discountNode/item[@value='" + dataItem[i].productID + "']").InnerXml;
					items[i].Populate(dataItem[i].productID, Purchaser.instance.products[j].metadata.localizedPriceString, Int32.Parse(percentageStr));
					break;
				}
			}
		}
	}

	void SetData()
	{
		if (data == null || data != GameCtrl.instance.data)
		{
			data = GameCtrl.instance.data;
		}
	}

	void Init()
	{
		Purchaser.instance.InitializePurchasing();

		// Purchasing is initialised on every Show, but the item list is gathered from the children
		// only once.
		if (items != null)
		{
			return;
		}

		SetData();

		items = new List<ShopItemResourcesCtrl>();
		foreach (Transform child in itemsGO.transform)
		{
			item = child.gameObject.GetComponent<ShopItemResourcesCtrl>();
			items.Add(item);
		}
	}
}
