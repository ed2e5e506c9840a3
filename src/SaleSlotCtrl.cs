/*
 * Shows one sale slot on screen from its SaleSlots record, choosing one of five layouts: grey, new
 * sale, new slot, on sale and ready to collect. The panel calls Init with the slot's index and
 * record, then calls DoUpdate again and again. Both go through Populate, which picks the layout
 * from the slot's lock, the previous slot's lock, the good name and the time left. Each Show
 * method switches child objects only when the layout code changes, so repeated updates mostly just
 * refresh the countdown text. The buy and collect clicks change shared game data through other
 * controllers, then have SellResourcesPanelCtrl rebuild every slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaleSlotCtrl : MonoBehaviour {
    public GameObject grey;
    public GameObject btn_newSale;
    public GameObject btn_newSlot;
    public GameObject btn_newSlot_btn;
    public TMPro.TMP_Text txtCost;
    public GameObject btn_onSale;
    public TMPro.TMP_Text txt_onSale_time;
    public TMPro.TMP_Text txt_onSale_count;
    public Image image_onSale_good;
    public TMPro.TMP_Text txt_onSale_money;
    public GameObject btn_onSaleReady;
    public TMPro.TMP_Text txt_onSaleReady_count;
    public Image image_onSaleReady_good;
    public TMPro.TMP_Text txt_onSaleReady_money;

    /// <summary>
    /// Layout code: -1 none, 0 grey, 1 new sale, 2 new slot, 3 on sale, 4 ready. Each Show method
    /// compares against it before touching any objects.
    /// </summary>
    int status;
    int cost;
    GoodSO good;
    DataCtrl data;


    int time;
    int id;
    SaleSlots saleSlot;
    /// <summary>
    /// Crystal price for each slot index, read in Init. Every slot index needs an entry here, so
    /// there can be fifteen slots at most. Slots 0 to 2 cost nothing, and slot 4, for example,
    /// costs 10.
    /// </summary>
    int[] slotPrice = new int[] { 0, 0, 0, 5, 10, 10, 15, 15, 20, 20, 25, 25, 30, 30, 35 };



	void Start () {
    }
	
    void Update () 
    {
    }

    /// <summary>
    /// Skips slots whose object is inactive and slots that Init has not yet given a record.
    /// </summary>
    public void DoUpdate()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        if(saleSlot == null)
        {
            return;
        }

        Populate();
    }

    private void UpdateText()
    {
        // An empty slot offers to start a sale, whatever its timer holds.
        if (saleSlot.goodName == Settings.Goods.None)
        {
            ShowNewSale();
            return;
        }

        // The good is looked up once and stays cached until the next Init reads it again.
        if (good == null)
        {
            good = data.GetGoodByName(saleSlot.goodName.ToString());
        }


        time = saleSlot.timeLeft;
        // A timer of zero means the sale is finished and its money waits to be collected. While
        // time remains, the countdown text is rewritten on every pass, but the rest of the on-sale
        // layout is drawn only when the layout code changes.
        if (time == 0)
        {
            ShowOnSaleReady();
        }
        else
        {
            ShowOnSale();
            UpdateTimeText();
        }
    }



    private void Populate()
    {

        // Locked slots open in order: only a locked slot whose previous slot is unlocked shows the
        // buy button, and later ones stay grey. With slots 0 to 2 open, slot 3 shows the new-slot
        // button for 5 crystals and slot 4 is grey. A locked slot 0 keeps whatever it showed
        // before.
        if (saleSlot.locked)
        {
            if (id == 0)
            {
                return;
            }

            if (data.saleSlots[id - 1].locked)
            {
                ShowGrey();
            }
            else
            {
                ShowNewSlot();
            }

        }
        else
        {
            UpdateText();
        }
    }

    void SetData()
    {
        // Follows whichever data object GameCtrl currently holds, so a replaced data object is
        // picked up.
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }

    public void Init(int _id, SaleSlots _saleSlot)
    {
        SetData();
        id = _id;
        saleSlot = _saleSlot;
        // Forces the next Show call to redraw, even if the layout is the same as before.
        status = -1;
        good = data.GetGoodByName(saleSlot.goodName.ToString());

        cost = slotPrice[id];
        txtCost.text = cost.ToString();

        Populate();
    }

    public void CrystalClicked()
    {
        // Spends only when the balance covers the price. Otherwise the shop panel opens instead.
        if(data.crystals - cost >= 0)
        {
            data.UpdateCrystals(-cost);
            AnalyticsCtrl.instance.CustomEventDiamondsSpent("DiamondsSpent", "SaleSlotUnlock", cost);
            TimerCtrl.instance.SetSaleSlotsLock(id, false);
            // Repopulating re-inits every slot, so the next locked slot now changes from grey to a
            // buy button.
            SellResourcesPanelCtrl.instance.Populate();

        }
        else
        {
            GameCtrl.instance.shopPanelCtrl.Show();
        }
    }




    private void ShowGrey()
    {
        // The guard makes repeated calls for the same layout do nothing. The other Show methods
        // follow the same pattern with their own code.
        if (status != 0)
        {
            status = 0;
            gameObject.SetActive(true);
            grey.SetActive(true);
            btn_newSale.SetActive(false);
            btn_newSlot.SetActive(false);
            btn_onSale.SetActive(false);
            btn_onSaleReady.SetActive(false);
        }
    }

    private void ShowNewSale()
    {
        if(status != 1)
        {
            status = 1;
            gameObject.SetActive(true);
            grey.SetActive(false);
            btn_newSale.SetActive(true);
            btn_newSlot.SetActive(false);
            btn_onSale.SetActive(false);
            btn_onSaleReady.SetActive(false);
        }
    }

    private void ShowNewSlot()
    {
        if (status != 2)
        {
            status = 2;
            grey.SetActive(false);
            gameObject.SetActive(true);
            btn_newSale.SetActive(false);
            btn_newSlot.SetActive(true);
            btn_onSale.SetActive(false);
            btn_onSaleReady.SetActive(false);
        }
    }

    private void ShowOnSale()
    {
        if (status != 3)
        {
            status = 3;
            gameObject.SetActive(true);
            grey.SetActive(false);
            btn_newSale.SetActive(false);
            btn_newSlot.SetActive(false);
            btn_onSale.SetActive(true);
            btn_onSaleReady.SetActive(false);

            // Count, sprite and money are written only when this layout is first entered.
            UpdateShowOnSaleData();
        }
    }

    private void ShowOnSaleReady()
    {
        if (status != 4)
        {
            status = 4;
            gameObject.SetActive(true);
            grey.SetActive(false);
            btn_newSale.SetActive(false);
            btn_newSlot.SetActive(false);
            btn_onSale.SetActive(false);
            btn_onSaleReady.SetActive(true);

            UpdateShowOnSaleReadyData();
        }
    }

    public void CollectClicked()
    {
        data.UpdateMoney(saleSlot.money);
        // The money is read and credited before the slot is handed to TimerCtrl.ResetSaleSlots.
        GameCtrl.instance.ShowMoneyCollectedAnimation(gameObject.transform.position);
        SoundsCtrl.instance.PlayGoodCollectSound();
        TimerCtrl.instance.ResetSaleSlots(id);
        SellResourcesPanelCtrl.instance.Populate();
    }

    private void UpdateTimeText()
    {
        txt_onSale_time.text = GF.instance.FormatTime(time);
    }

    private void UpdateShowOnSaleData()
    {
        UpdateTimeText();
        // The n0 format adds group separators and no decimals, so 12345 shows as 12,345 under an
        // English culture.
        txt_onSale_count.text = saleSlot.count.ToString("n0");
        image_onSale_good.sprite = good.sprite;
        txt_onSale_money.text = saleSlot.money.ToString("n0");
    }

    private void UpdateShowOnSaleReadyData()
    {
        txt_onSaleReady_count.text = saleSlot.count.ToString("n0");
        image_onSaleReady_good.sprite = good.sprite;
        txt_onSaleReady_money.text = saleSlot.money.ToString("n0");
    }

    public void NewSaleClicked()
    {
        // Passes only this slot's index to the storage panel's new-sale view.
        PanelStorageCtrl.instance.ShowNewSalePanel(id);
    }

}
