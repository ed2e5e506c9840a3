using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One stocked good in the new sale panel; clicking it makes it the good to put on sale.
/// </summary>
public class GoodNewSalePanelCtrl : MonoBehaviour
{
    private Image image;

    public TMP_Text count;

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
    /// Init must run first so data is set before the count is read.
    /// </summary>
    public void Populate(GoodSO _good)
    {
        Init();
        goodSO = _good;
        count.text = data.GetGoodCount(goodSO.id).ToString();
        image = GetComponent<Image>();
        image.sprite = goodSO.sprite;
    }

    /// <summary>
    /// Fires only for a press and release on the same collider.
    /// </summary>
    private void OnMouseUpAsButton()
    {
        SoundsCtrl.instance.PlayButtonSound();
        NewSalePanelCtrl.instance.PopulateBottom(goodSO);
    }
}
