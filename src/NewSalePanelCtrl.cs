/*
 * Drives the panel for putting goods on sale in a slot. Populate spawns one entry for each good in
 * stock, shows how full storage is and preselects the first good. PopulateBottom derives the
 * quantity and price ranges for the chosen good, and the plus and minus handlers step through
 * those ranges with wraparound. PutOnSale takes the chosen quantity out of storage and passes the
 * slot's good, count, duration and total money to TimerCtrl.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DanielLochner.Assets.SimpleSideMenu;

public class NewSalePanelCtrl : MonoBehaviour
{
    /// <summary>
    /// Singleton reference. Only the first instance to wake is kept.
    /// </summary>
    public static NewSalePanelCtrl instance;

    DataCtrl data;
    int countCurrent;
    int countMin = 1;
    /// <summary>
    /// Upper limit on units per sale. PopulateBottom sets countMax to this value or the stock,
    /// whichever is smaller.
    /// </summary>
    int countMaxOriginal = 10;
    int countMax = 10;

    int priceMin;
    int priceMax;
    int priceCurrent;
    int priceStep;

    
    public TMP_Text text_count;
    public UnityEngine.UI.Slider slider;

    public GameObject goodsGO;
    public GameObject goodPrefab;
    private GameObject good;
    private GoodSO goodSO;
    private List<GoodSO> goods;

    public ScrollRect scrollRect;

    public Image img_selectedGood;
    public TMP_Text txt_selectedCount;
    public GameObject btn_minusGood;
    public GameObject btn_plusGood;

    public TMP_Text txt_price;
    public GameObject btn_minusPrice;
    public GameObject btn_plusPrice;

    int slotID;

    public GameObject btn_putOnSale;

    private void Awake()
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

    void SetData()
    {
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }
    
    public void Populate(int _slotID)
    {
        
        SetData();
        slotID = _slotID;
        countMax = countMaxOriginal;

        DestroyAllGoods();
        goods = new List<GoodSO>();
        // Good ids are used directly as indexes from 0 to GetAllGoodsCount() - 1, and the goods
        // list follows the order of the spawned entries.
        for (int i = 0; i < data.GetAllGoodsCount(); i++)
        {
            if (data.GetGoodCount(i) > 0)
            {
                good = Instantiate(goodPrefab, goodsGO.transform);
                goodSO = data.GetGoodSO(i);
                good.GetComponent<GoodNewSalePanelCtrl>().Populate(goodSO);
                goods.Add(goodSO);
            }
        }

        PopulateCount();

        // With nothing in stock, goodSO keeps its previous value, so the put-on-sale button is
        // hidden in that state.
        if (goods.Count > 0) {
            PopulateBottom(goods[0]);
        }
        btn_putOnSale.SetActive(goods.Count > 0);

        ResetScroll();
        
    }

    void ResetScroll() {
        scrollRect.normalizedPosition = Vector3.zero;
    }

    public void PopulateBottom(GoodSO good)
    {
        goodSO = good;
        countCurrent = countMin;
        // Step is a tenth of the good's money, rounded up. The range runs from one step to ten
        // steps and starts at five: money 25 gives step 3, range 3..30, start 15.
        priceStep = Mathf.CeilToInt(goodSO.money/10f);
        priceMin = priceStep;
        priceMax = priceMin * 10;
        priceCurrent = priceMin * 5;
        // Quantity starts at 1 and tops out at the stock, capped at countMaxOriginal.
        countMax = Mathf.Min(data.GetGoodCount(goodSO.id), countMaxOriginal);

        img_selectedGood.sprite = goodSO.sprite;
        txt_selectedCount.text = countCurrent.ToString("n0");
        txt_price.text = priceCurrent.ToString("n0");
    }

    public void PopulateCount()
    {
        Debug.Log("gameObject.activeInHierarchy= " + gameObject.activeInHierarchy);
        // Skips the update while the panel is inactive or before SetData has run.
        if (gameObject.activeInHierarchy && data != null)
        {
            text_count.text = data.GetGoodsTotal() + "/" + data.goodsCapacity;
            slider.maxValue = data.goodsCapacity;
            slider.value = data.GetGoodsTotal();
        }
    }

    private void DestroyAllGoods()
    {
        foreach (Transform child in goodsGO.transform)
        {
            Destroy(child.gameObject);
        }

    }

    public void Close()
    {
        DestroyAllGoods();
    }

    public void PutOnSale()
    {
        // Uses the good last chosen in PopulateBottom and the current count and price.
        data.UpdateStorage(goodSO.id, -countCurrent);
        TimerCtrl.instance.SetSaleSlotsName(slotID, goodSO.name);
        TimerCtrl.instance.SetCountForNewSaleSlots(slotID, countCurrent);
        // Sale duration in seconds is random between 0.75 and 1.25 hours per unit, so 2 units give
        // 5400 to 9000.
        TimerCtrl.instance.SetTimeForNewSaleSlots(slotID, (int)UnityEngine.Random.Range(countCurrent * 60 * 60 * 0.75f, countCurrent * 60 * 60 * 1.25f));
        // Money credited is the unit price times the count.
        TimerCtrl.instance.SetMoneyForNewSaleSlots(slotID, priceCurrent * countCurrent);
        
        
        TimerCtrl.instance.DoUpdate();
        PanelStorageCtrl.instance.ShowSellResourcesPanel();
    }

    public void MouseClick(int i)
    {
        // Index from the UI buttons: 0 and 1 change quantity, 2 and 3 change price, and any other
        // value is ignored.
        switch (i)
        {
            case 0:
                GoodMinusClicked();
                break;
            case 1:
                
                GoodPlusClicked();
                break;
            case 2:
                PriceMinusClicked();
                break;
            case 3:
                PricePlusClicked();
                break;
            default:
                break;
        }
    }

    public void GoodMinusClicked()
    {
        countCurrent--;
        // Going below 1 wraps to countMax, so with countMax 4 the sequence runs 2, 1, 4.
        if (countCurrent < countMin)
        {
            countCurrent = countMax;
        }
        txt_selectedCount.text = countCurrent.ToString("n0");
    }

    public void GoodPlusClicked()
    {
        countCurrent ++;
        if (countCurrent > countMax)
        {
            countCurrent = countMin;
        }
        txt_selectedCount.text = countCurrent.ToString("n0");
    }

    public void PriceMinusClicked()
    {
        priceCurrent -= priceStep;
        if (priceCurrent < priceMin)
        {
            priceCurrent = priceMax;
        }
        txt_price.text = priceCurrent.ToString("n0");
    }

    public void PricePlusClicked()
    {
        priceCurrent += priceStep;
        // Passing priceMax wraps to priceMin, so with step 3 a price of 30 + 3 returns to 3.
        if (priceCurrent > priceMax)
        {
            priceCurrent = priceMin;
        }
        txt_price.text = priceCurrent.ToString("n0");
    }


}
