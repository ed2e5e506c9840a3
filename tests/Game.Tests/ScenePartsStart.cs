// Scene parts of the start, clock and level paths (see SceneParts.cs).
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static partial class SceneParts
{
    /// <summary>The flying good, crystal and money prefabs with their scripts (and particles, image).</summary>
    public static void FlyingRewards()
    {
        FlyingObjectsCtrl _flying = (FlyingObjectsCtrl)Player.FindObject(typeof(FlyingObjectsCtrl));
        GoodToStorageCtrl _good = _flying.goodPrefab.AddComponent<GoodToStorageCtrl>();
        _good.particles = NewChild(_flying.goodPrefab, "particles");
        _good.image = NewChild(_flying.goodPrefab, "image").AddComponent<Image>();
        _flying.crystalPrefab.AddComponent<CrystalToStorageCtrl>().particles = NewChild(_flying.crystalPrefab, "particles");
        _flying.moneyPrefab.AddComponent<MoneyToStorageCtrl>().particles = NewChild(_flying.moneyPrefab, "particles");
    }

    /// <summary>The level-up panel's reward slots: five children of rewards, each a RewardGoodCtrl.</summary>
    public static void LevelUpRewards()
    {
        PanelLevelUpgrade _panel = (PanelLevelUpgrade)Player.FindObject(typeof(PanelLevelUpgrade));
        for (int i = 0; i < 5; i++) {
            RewardGoodCtrl _slot = NewChild(_panel.rewards, "reward" + i).AddComponent<RewardGoodCtrl>();
            _slot.img = NewChild(_slot.gameObject, "img").AddComponent<Image>();
            _slot.txt = NewChild(_slot.gameObject, "txt").AddComponent<TMP_Text>();
        }
    }

    static GameObject NewChild(GameObject _parent, string _name)
    {
        GameObject _child = new GameObject(_name);
        _child.transform.SetParent(_parent.transform, false);
        return _child;
    }
}
