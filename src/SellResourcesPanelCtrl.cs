/*
 * Pairs the child SaleSlotCtrl objects under slots with the entries of data.saleSlots by index and
 * drives them. Populate gathers the children once, re-inits each slot with its record, then
 * refreshes them all. DoUpdate only refreshes, and does nothing before the first Populate. Child i
 * serves record i, so there must be at least as many children as records.
 */
using System.Collections.Generic;
using UnityEngine;

public class SellResourcesPanelCtrl : MonoBehaviour {

    public static SellResourcesPanelCtrl instance;

    public GameObject slots;
    List<SaleSlotCtrl> saleSlots;
    DataCtrl data;



	void Awake () {

        if (instance == null)
        {
            instance = this;
        }
	}
	
	void Start () {
		
	}
	
	void Update () 
    {
	}


    public void DoUpdate()
    {
        if (saleSlots == null)
        {
            return;
        }
        // Loops over the data's slot count, not the list's size, so the record count decides how
        // many children are updated.
        for (int i = 0; i < data.saleSlots.Length; i++)
        {
            saleSlots[i].DoUpdate();
        }
    }


    void SetData()
    {
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }


    public void Populate()
    {
        SetData();
        InitSlots();

        
        for (int i = 0; i < data.saleSlots.Length; i++)
        {
            // Init resets each slot's layout code, so every slot is redrawn from its current
            // record.
            saleSlots[i].Init(i, data.saleSlots[i]);
        }
        DoUpdate();

    }


    private void InitSlots()
    {
        if(saleSlots != null)
        {
            return;
        }

        saleSlots = new List<SaleSlotCtrl>();
        // Children are taken in hierarchy order. The list is built only once, so children added
        // later are not picked up.
        foreach (Transform slot in slots.transform)
        {
            saleSlots.Add(slot.gameObject.GetComponent<SaleSlotCtrl>());
        }

    }

    public void Close()
    {

    }
}
