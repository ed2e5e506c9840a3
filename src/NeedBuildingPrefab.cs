/*
 * Shows one required good and its amount as a UI row, with the text coloured by GF.GreenOrRed from
 * stock against requirement. Init looks up the good's id from its enum name, reads the stock and
 * fills the text and sprite. HaveEnough and UpdateStorage use the values stored by Init, so Init
 * must run first. A required amount of zero hides the row.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DoozyUI;

public class NeedBuildingPrefab : MonoBehaviour
{
    Settings.Goods need;
    int min, total;
    int goodID;
    DataCtrl data;
    GoodSO good;
    public Image img;
    public TMP_Text txt;

    void Start()
    {

    }


    void Update()
    {

    }

    void SetData()
    {
        // Re-reads GameCtrl's data whenever it has been replaced, so later calls use the current
        // store.
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }

    public void Init(GoodSO _good, int _min)
    {
        good = _good;
        min = _min;
        SetData();
        goodID = data.GetGoodIdByName(good.name.ToString());
        Populate();
    }

    private void Populate()
    {
        if (min == 0)
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            gameObject.SetActive(true);
        }

        total = data.GetGoodCount(goodID);

        txt.text = "<" + GF.instance.GreenOrRed(total, min) + ">" + total + "/" + min + "</color>";
        img.sprite = good.sprite;
    }

    public bool HaveEnough()
    {
        if (min <= total)
            return true;
        else
            return false;
    }

    public void UpdateStorage()
    {
        // Removes the whole required amount without checking HaveEnough first.
        data.UpdateStorage(goodID, -min);
    }




}
