/*
 * Panel for raising storage capacity. Populate rebuilds one entry for each of goods 70 to 72 and
 * shows total goods against capacity as text and a slider. UpgradeClicked deducts each entry's
 * count from storage, adds 10 capacity and rebuilds the panel. CheckUpdate enables the upgrade
 * button only when every entry reports its requirements met. Once capacity has reached the
 * maximum, it shows PanelStorageCtrl instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Image = UnityEngine.UI.Image;

public class IncreaseStoragePanelCtrl : MonoBehaviour
{
    public static IncreaseStoragePanelCtrl instance;

    private DataCtrl data;

    public TMP_Text text_count;
    public Slider slider;
    public GameObject goodsGO;
    public GameObject goodPrefab;

    public Image upgradeBtnImage;
    public Sprite normalButtonImage;
    public Sprite disabledButtonImage;
    
    private GameObject good;
    private GoodSO goodSO;

    /// <summary>
    /// The first instance becomes the static reference; later ones leave it unchanged.
    /// </summary>
    private void Awake()
    {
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

    private void SetData()
    {
        if ((data == null) || (data != GameCtrl.instance.data))
        {
            data = GameCtrl.instance.data;
        }
    }

    public void Populate()
    {
        SetData();
        DestroyAllGoods();
        for (int i = 70; i < 73; i++)
        {
            good = Instantiate(goodPrefab, goodsGO.transform);
            goodSO = data.GetGoodSO(i);
            good.GetComponent<GoodIncreaseStorageCtrl>().Populate(goodSO);
        }

        PopulateCount();
    }

    public void PopulateCount()
    {
        // This is skipped while the panel is inactive or before Populate has cached data.
        if (gameObject.activeInHierarchy && (data != null))
        {
            text_count.text = data.GetGoodsTotal() + "/" + data.goodsCapacity;
            slider.maxValue = data.goodsCapacity;
            slider.value = data.GetGoodsTotal();
            CheckUpdate();
        }
    }

    public void UpgradeClicked()
    {
        foreach (Transform t in goodsGO.transform)
        {
            int id = t.gameObject.GetComponent<GoodIncreaseStorageCtrl>().GetGoodID();
            int c = t.gameObject.GetComponent<GoodIncreaseStorageCtrl>().GetCount();
            // Passing the negative count subtracts it, e.g. an entry count of 5 lowers that good's
            // storage by 5.
            data.UpdateStorage(id, -c);
        }

        data.UpdateGoodsCapacity(10);
        
        Populate();
    }

    public void CheckUpdate()
    {
        bool ok = true;
        foreach (Transform t in goodsGO.transform)
        {
            if (!t.gameObject.GetComponent<GoodIncreaseStorageCtrl>().RequirementsMet())
            {
                ok = false;
            }
        }
        

        // At or above the maximum, the button state is left as it is and the storage panel is
        // shown instead.
        if (data.goodsCapacity >= data.maxCapacity)
        {
            PanelStorageCtrl.instance.Show();
            return;
        }
        
        if (ok)
        {
            upgradeBtnImage.gameObject.GetComponent<UnityEngine.UI.Button>().interactable = true;
        }
        else
        {
            upgradeBtnImage.gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;
        }
    }

    private IEnumerator ShowPanelStorageWithDelay()
    {
        yield return new WaitForSeconds(2f);
    }

    private void DestroyAllGoods()
    {
        // Destroy takes effect after the current frame, so the removed entries remain children of
        // goodsGO for the rest of this frame.
        foreach (Transform t in goodsGO.transform)
        {
            Destroy(t.gameObject);
        }
    }

    public void Close()
    {
        DestroyAllGoods();
    }
}
