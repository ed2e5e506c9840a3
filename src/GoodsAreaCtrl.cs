using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The goods row of the selected production building: one GoodCtrl button per good, open or locked
/// by the player level. The buttons are this object's children, in the order of the building's goods.
/// </summary>
public class GoodsAreaCtrl : MonoBehaviour
{
    private DataCtrl data;
    private List<GoodCtrl> goodButtons;
    private GoodSO[] goods;

    private void SetData()
    {
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }

    /// <summary>
    /// The child list is gathered once; children added afterwards are never picked up.
    /// </summary>
    private void AssignGoodButtons()
    {
        if (goodButtons == null)
        {
            goodButtons = new List<GoodCtrl>();

            foreach (Transform child in gameObject.transform)
            {
                goodButtons.Add(child.gameObject.GetComponent<GoodCtrl>());
            }
        }
    }

    /// <summary>
    /// Shows one button per good of the building at selectedTop; buttons past the number of goods
    /// are hidden.
    /// </summary>
    public void PopulateGoods(GoodSO[] _goods)
    {
        SetData();
        AssignGoodButtons();

        goods = _goods;

        gameObject.SetActive(true);

        for (int i = 0; i < goodButtons.Count; i++)
        {
            if (i < goods.Length)
            {
                // 1 is an open good that can be dragged onto a slot, 2 a good locked until its level.
                if (IsLocked(i))
                {
                    goodButtons[i].Populate(goods[i], 2);
                }
                else
                {
                    goodButtons[i].Populate(goods[i], 1);
                }

                goodButtons[i].gameObject.SetActive(true);
            }
            else
            {
                goodButtons[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Called by DataCtrl when a good's lock has flipped; the row is refreshed only while it is shown.
    /// </summary>
    public void PopulateGoods()
    {
        if (goods == null || !gameObject.activeInHierarchy)
        {
            return;
        }

        PopulateGoods(goods);
    }

    /// <summary>
    /// The i-th top slot of the building holds the lock of its i-th good (see
    /// DataCtrl.SetLockedOrUnlocked); a good without a top slot counts as locked.
    /// </summary>
    private bool IsLocked(int i)
    {
        List<TopSlotsStatus> topSlots = data.buildingsProduction[GameCtrl.instance.selectedTop].topSlots;

        if (i < topSlots.Count)
        {
            return topSlots[i].locked;
        }

        return true;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
