// Scene parts of the production screens (see SceneParts.cs).
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static partial class SceneParts
{
    static T ProductionObject<T>() where T : Component { return (T)Player.FindObject(typeof(T)); }

    static GameObject ProductionChild(Transform _parent, string _name)
    {
        GameObject _go = new GameObject(_name);
        _go.transform.SetParent(_parent, false);
        return _go;
    }

    static T ProductionChild<T>(Transform _parent, string _name) where T : Component
    {
        return ProductionChild(_parent, _name).AddComponent<T>();
    }

    /// <summary>The left bar's buttons with the "text" and "image" children ShowSelected styles.</summary>
    public static void LeftBarLabels()
    {
        LeftBarButtons();
        foreach (Transform _button in ProductionObject<LeftBarCtrl>().buttonsGO.transform) {
            ProductionChild<TMP_Text>(_button, "text");
            ProductionChild<Image>(_button, "image");
        }
    }

    /// <summary>The production top bar: a ScrollRect with a mask over the building buttons (its
    /// content), one TopBarButtonCtrl per production building with its sprite.</summary>
    public static void ProductionTopBar()
    {
        TopBarCtrl _topBar = ProductionObject<TopBarCtrl>();
        ProductionButtonsCtrl _buttons = ProductionObject<ProductionButtonsCtrl>();
        _buttons.buttonPrefab.transform.SetParent(null);  // a prefab is an asset, not one of the buttons
        _topBar.gameObject.AddComponent<ScrollRect>().content = _buttons.GetComponent<RectTransform>();
        ProductionChild<Mask>(_topBar.transform, "mask");
        for (int i = 0; i < 13; i++) {
            TopBarButtonCtrl _button = ProductionChild<TopBarButtonCtrl>(_buttons.transform, "button");
            _button.gameObject.AddComponent<Button>();
            _button.buildingTitle = ProductionChild<TMP_Text>(_button.transform, "title");
            _button.image = ProductionChild<Image>(_button.transform, "image");
            _button.checkmark = ProductionChild(_button.transform, "checkmark");
            _buttons.productionBuildingList.Add(new Sprite());
        }
    }

    /// <summary>The building picture's CanvasGroup (faded in by BuildingAreaCtrl.Populate).</summary>
    public static void BuildingFade()
    {
        ProductionObject<BuildingAreaCtrl>().gameObject.AddComponent<CanvasGroup>();
    }

    /// <summary>The build cost row of the not-built area: a NeedBuildingPrefab on `need`.</summary>
    public static void BuildNeedRow()
    {
        NeedBuildingPrefab _need = ProductionObject<ProductionBuildingsTitleCtrl>().need.AddComponent<NeedBuildingPrefab>();
        _need.img = ProductionChild<Image>(_need.transform, "img");
        _need.txt = ProductionChild<TMP_Text>(_need.transform, "txt");
    }

    /// <summary>The goods row: GoodsAreaCtrl's children, each a GoodCtrl button with its image and
    /// the collider a slot's trigger meets.</summary>
    public static void GoodsRow()
    {
        Transform _row = ProductionObject<GoodsAreaCtrl>().transform;
        for (int i = 0; i < 6; i++) {
            GoodCtrl _good = ProductionChild<GoodCtrl>(_row, "good" + i);
            _good.gameObject.AddComponent<Image>();
            _good.gameObject.AddComponent<Collider2D>();
            _good.img_lock = ProductionChild<Image>(_good.transform, "img_lock").gameObject;
        }
    }

    /// <summary>The five production slots: SlotsAreaCtrl's children (SlotsAreaCtrl.cs:61), each a
    /// SlotCtrl with its drop and button colliders and its parts.</summary>
    public static void ProductionSlots()
    {
        Transform _area = ProductionObject<SlotsAreaCtrl>().transform;
        while (_area.childCount > 0) {
            _area.GetChild(0).SetParent(_area.parent, false);  // the area's buttons sit beside the slots
        }
        for (int i = 0; i < 5; i++) {
            SlotCtrl _slot = ProductionChild<SlotCtrl>(_area, "slot" + i);
            _slot.gameObject.AddComponent<Collider2D>();
            _slot.gameObject.AddComponent<Collider2D>();
            _slot.slot_img = ProductionChild<Image>(_slot.transform, "slot_img").gameObject;
            _slot.slot_bg = ProductionChild<Image>(_slot.transform, "slot_bg").gameObject;
            _slot.empty_top = ProductionChild(_slot.transform, "empty_top");
            _slot.empty_bottom = ProductionChild(_slot.transform, "empty_bottom");
            _slot.empty_bottom_ready = ProductionChild(_slot.transform, "empty_bottom_ready");
            _slot.crystal = ProductionChild(_slot.transform, "crystal");
            _slot.txtRemainingTime = ProductionChild<TMP_Text>(_slot.transform, "txtRemainingTime");
            _slot.txtCost = ProductionChild<TMP_Text>(_slot.transform, "txtCost");
            _slot.txtFree = ProductionChild<TMP_Text>(_slot.transform, "txtFree");
        }
    }

    /// <summary>The missing-goods rows: NotEnoughResourcesPanel.needsGO's children (NotEnoughResourcesPanel.cs:95).</summary>
    public static void MissingGoodsRows()
    {
        Transform _needs = ProductionObject<NotEnoughResourcesPanel>().needsGO.transform;
        for (int i = 0; i < 3; i++) {
            NeedNotEnoughResourcesPrefab _row = ProductionChild<NeedNotEnoughResourcesPrefab>(_needs, "need" + i);
            _row.img = ProductionChild<Image>(_row.transform, "img");
            _row.txt = ProductionChild<TMP_Text>(_row.transform, "txt");
            _row.txt_cost = ProductionChild<TMP_Text>(_row.transform, "txt_cost");
            _row.cost_go = ProductionChild(_row.transform, "cost_go");
            _row.btn_make = ProductionChild(_row.transform, "btn_make");
        }
    }

    /// <summary>The script of FlyingObjectsCtrl's storage-full prefab, with its text.</summary>
    public static void StorageFullIcon()
    {
        GameObject _prefab = ProductionObject<FlyingObjectsCtrl>().increaseStoragePrefab;
        _prefab.AddComponent<IncreaseStorageToStorageCtrl>().txt = ProductionChild<TMP_Text>(_prefab.transform, "txt");
    }
}
