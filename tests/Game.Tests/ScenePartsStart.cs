// Scene parts of the start, clock and level paths (see SceneParts.cs).
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static partial class SceneParts
{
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
}
