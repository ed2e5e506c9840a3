using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One good that an upgrade of the storage capacity takes (ids 70 to 72), with what is in stock
/// against what is needed.
/// </summary>
public class GoodIncreaseStorageCtrl : MonoBehaviour
{
    private Image image;

    public TMP_Text count;

    private int value;
    private int needed;
    private GoodSO goodSO;
    private DataCtrl data;

    void Init()
    {
        SetData();
    }

    private void SetData()
    {
        if (data == null || (data != GameCtrl.instance.data))
        {
            data = GameCtrl.instance.data;
        }
    }

    /// <summary>
    /// Init must run first so data is set before UpdateCount reads it.
    /// </summary>
    public void Populate(GoodSO _good)
    {
        Init();
        goodSO = _good;
        UpdateCount();
        image = GetComponent<Image>();
        image.sprite = goodSO.sprite;
    }

    /// <summary>
    /// One of the good is needed per full hundred of capacity, plus one: 20 to 90 take 1, 100 to
    /// 190 take 2, and so on. The text reads e.g. "1/2", the stock green once it covers the need.
    /// </summary>
    private void UpdateCount()
    {
        value = data.GetGoodCount(goodSO.id);
        needed = data.goodsCapacity / 100 + 1;
        count.text = "<" + GF.instance.GreenOrRed(value, needed) + ">" + value + "</color>/" + needed;
    }

    public int GetGoodID()
    {
        return goodSO.id;
    }

    public int GetCount()
    {
        return needed;
    }

    public bool RequirementsMet()
    {
        return data.GetGoodCount(goodSO.id) >= needed;
    }
}
