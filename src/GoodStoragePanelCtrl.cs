/*
 * Shows one good's sprite and stored count as an entry in the storage display. Populate must run
 * first, because it caches the data object and the good that the count and mouse handlers read.
 * Pressing on the entry shows the good's spaced name and description through StorageDisplayCtrl,
 * and releasing hides them again. In dev mode, a click adds 10 units and then refreshes both this
 * entry and the display's totals.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GoodStoragePanelCtrl : MonoBehaviour
{
    private Image image;

    public TMP_Text count;

    private int value;
    private GoodSO goodSO;
    private DataCtrl data;

    void Start()
    {
    }

    void Update()
    {
    }

    void Init()
    {
        SetData();
    }
    
    /// <summary>
    /// Re-reads GameCtrl.instance.data whenever the cached reference differs from it, so a replaced
    /// data object is picked up on the next call.
    /// </summary>
    private void SetData() 
    {
        if (data == null || (data != GameCtrl.instance.data)) 
        { 
            data = GameCtrl.instance.data;
        }
    }

    public void Populate(GoodSO _good)
    {
        // Init must come first: UpdateCount reads the count from the data reference that Init
        // caches.
        Init();
        goodSO = _good;
        UpdateCount();
        image = GetComponent<Image>();
        image.sprite = goodSO.sprite;
    }

    private void UpdateCount()
    {
        value = data.GetGoodCount(goodSO.id);
        count.text = value.ToString();
    }


    private void OnMouseDown()
    {
        MouseDown();
    }

    private void OnMouseUp()
    {
        MouseUp();
    }

    private void OnMouseUpAsButton()
    {
        MouseClick();
    }


    private void MouseDown()
    {
        StorageDisplayCtrl.instance.ShowGoodDescription(GF.instance.AddSpaces(goodSO.name.ToString()),
            goodSO.description);
    }

    private void MouseUp()
    {
        StorageDisplayCtrl.instance.HideGoodDescription();
    }

    private void MouseClick()
    {
        // Outside dev mode a click does nothing; dev mode adds 10 units, e.g. a count of 3 becomes
        // 13, and the totals are redrawn.
        if (BannerAreaCtrl.instance.devMode)
        {
            data.UpdateStorage(goodSO.id, 10);
            UpdateCount();
            StorageDisplayCtrl.instance.PopulateCount();
        }
    }
}
