// Scene parts of the storage, market and quest panels (see SceneParts.cs).
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static partial class SceneParts
{
    /// <summary>The capacity page's good prefab (GoodIncreaseStorageCtrl, its Image and count) and the
    /// upgrade button's Button (IncreaseStoragePanelCtrl.cs:65, :91).</summary>
    public static void CapacityGoods()
    {
        IncreaseStoragePanelCtrl _panel = (IncreaseStoragePanelCtrl)Player.FindObject(typeof(IncreaseStoragePanelCtrl));
        _panel.goodPrefab.transform.SetParent(null);
        _panel.goodPrefab.AddComponent<Image>();
        Parts(_panel.goodPrefab.AddComponent<GoodIncreaseStorageCtrl>());
        _panel.upgradeBtnImage.gameObject.AddComponent<Button>();
    }

    /// <summary>The new-sale page's good prefab: GoodNewSalePanelCtrl with its Image and count (NewSalePanelCtrl.cs:96).</summary>
    public static void SaleGoods()
    {
        NewSalePanelCtrl _panel = (NewSalePanelCtrl)Player.FindObject(typeof(NewSalePanelCtrl));
        _panel.goodPrefab.transform.SetParent(null);
        _panel.goodPrefab.AddComponent<Image>();
        Parts(_panel.goodPrefab.AddComponent<GoodNewSalePanelCtrl>());
    }

    /// <summary>The market's six sale slots: children of slots, each a SaleSlotCtrl with its parts (SellResourcesPanelCtrl.cs:76).</summary>
    public static void SaleSlots()
    {
        GameObject _slots = ((SellResourcesPanelCtrl)Player.FindObject(typeof(SellResourcesPanelCtrl))).slots;
        for (int i = 0; i < 6; i++) {
            GameObject _slot = new GameObject("slot" + i);
            _slot.transform.SetParent(_slots.transform, false);
            Parts(_slot.AddComponent<SaleSlotCtrl>());
        }
    }

    /// <summary>The quest board's rows: itemsContainer's children after a first non-row child, each a
    /// QuestItem with its parts and the image's AspectRatioFitter (QuestsCtrl.cs:93).</summary>
    public static void QuestRows()
    {
        GameObject _container = ((QuestsCtrl)Player.FindObject(typeof(QuestsCtrl))).itemsContainer;
        new GameObject("header").transform.SetParent(_container.transform, false);
        for (int i = 0; i < 5; i++) {
            GameObject _row = new GameObject("quest" + i);
            _row.transform.SetParent(_container.transform, false);
            QuestItem _item = _row.AddComponent<QuestItem>();
            Parts(_item);
            _item.image.gameObject.AddComponent<AspectRatioFitter>();
        }
    }

    /// <summary>The residency panel's ScrollRect over its tiles, which a highlight snaps to (ResidencyBuildingsPanel.cs:86).</summary>
    public static void ResidencyScroll()
    {
        ResidencyBuildingsPanel _panel = (ResidencyBuildingsPanel)Player.FindObject(typeof(ResidencyBuildingsPanel));
        ScrollRect _scroll = _panel.gameObject.AddComponent<ScrollRect>();
        _scroll.content = _panel.buildingsGO.GetComponent<RectTransform>();
        _scroll.viewport = _panel.GetComponent<RectTransform>();
    }
}
