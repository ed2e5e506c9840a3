/*
 * Diamond shop panel. Its rows are the children of itemsGO, paired by index with the inspector
 * entries in dataItem. Row 0 is always a rewarded-ad offer. The other rows show a store product's
 * localized price, looked up in Purchaser.instance.products, and a discount read from
 * ServerXmlCtrl's XML. BuyClicked plays an ad for "diamonds_1" and otherwise starts a consumable
 * purchase unless the device guid is listed in the server's banned_from_iap text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

[System.Serializable]
public class ShopDiamondsItem
{
    /// <summary>
    /// Matched against the store product's definition id when filling prices.
    /// </summary>
    public string productID;
    public Sprite sprite;
    public int    count;
    public float  money;
    public string localizedPrice;
}

public class ShopDiamondsPanelCtrl : MonoBehaviour
{
    public static ShopDiamondsPanelCtrl instance;
    
    public List<ShopDiamondsItem> dataItem;
    public GameObject            itemsGO;
    public ScrollRect            scrollRect;
    
    private List<ShopItemDiamondsCtrl> items;
    private ShopItemDiamondsCtrl       item;
    
    private DataCtrl                   data;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void BuyClicked(string productID)
    {
        if (productID == "diamonds_1")
        {
            AppodealCtrl.instance.ShowRewardedVideo("buy_diamond", RewardDiamond);
        }
        else
        {
            // Contains is a substring test on the node's whole text.
            if (ServerXmlCtrl.instance.XMLNode.SelectSingleNode("banned_from_iap").InnerText.Contains(GameCtrl.instance.data.deviceInfo.guid))
            {
                MessagePanelCtrl.instance.Show("Something went wrong, please contact us!",3);
                GameCtrl.instance.serverCtrl.RecordOnServer("banned_iap");
            }
            else
            {
                Purchaser.instance.BuyConsumable(productID);
            }
        }
    }

    /// <summary>
    /// Grants 1 crystal per completed ad, using the data cached on the first Init.
    /// </summary>
    public void RewardDiamond()
    {
        data.UpdateCrystals(1);
        GameCtrl.instance.ShowCrystalCollectedAnimation(gameObject.transform.position);
            
        // analytics
        UnityEngine.Analytics.Analytics.CustomEvent("DiamondsCollected", new Dictionary<string, object>
        {
            { "Shop", 1}
        });
    }
    
    public void Show()
    {
        gameObject.SetActive(true);
        // (1,1) moves the scroll view to its top-right corner, so a vertical list starts at the
        // top.
        scrollRect.normalizedPosition = new Vector2(1,1);
        Populate();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    
    void Populate()
    {
        Init();

        // dataItem must have at least as many entries as there are rows.
        for (int i = 0; i < items.Count; i++)
        {
            // Row 0 ignores store data: it gets a fixed ad label and a discount of 0.
            if (i == 0)
            {
                items[i].Populate(dataItem[i].productID, dataItem[i].sprite, dataItem[i].count.ToString(), "Watch an ad video", 0);

            }
            else
            {
                // "Error!" stays as the price only when no store product has this row's productID;
                // a match overwrites it. The discount is the integer text of the discountNode item
                // whose value attribute equals the productID.
                items[i].Populate(dataItem[i].productID, dataItem[i].sprite, dataItem[i].count.ToString(), "Error!", 0);
                for (int j = 0; j < Purchaser.instance.products.Count; j++)
                {
                    if (dataItem[i].productID == Purchaser.instance.products[j].definition.id)
                    {
                        items[i].Populate(Purchaser.instance.products[j].definition.id, dataItem[i].sprite, dataItem[i].count.ToString(), Purchaser.instance.products[j].metadata.localizedPriceString, int.Parse(ServerXmlCtrl.instance.XMLNode.SelectSingleNode("discountNode/item[@value='" + dataItem[i].productID + "']").InnerXml));
                        break;
                    }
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
        // Purchasing is initialised on every call, before the early return; the rows and data are
        // cached only on the first call.
        Purchaser.instance.InitializePurchasing();
        
        if (items != null) return;
        
        SetData();
        
        items = new List<ShopItemDiamondsCtrl>();

        foreach (Transform child in itemsGO.transform)
        {
            item = child.gameObject.GetComponent<ShopItemDiamondsCtrl>();
            items.Add(item);
        }
    }
}
