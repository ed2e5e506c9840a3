/*
 * Shows a popup listing the rewards for the next player level while the icon is held down. A press
 * works out the next level from GameCtrl.instance.data and refills the reward slots only when that
 * level differs from the last one shown; it then shows the popup, and releasing hides it. The
 * slots are the RewardLevelPopupCtrl components on the children of rewards, collected once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class TopIconLevelCtrl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public GameObject popup;
    public TMPro.TMP_Text txt_level;
    public GameObject rewards;
    public Sprite crystalSprite;
    public Sprite moneySprite;

    private int nextLevel;
    private List<RewardLevelPopupCtrl> goods = null;

    void Start ()
    {
        Init();
        popup.SetActive(false);
    }

    void Update ()
    {
    }

    public void Init()
    {
        if (goods != null)
            return;

        goods = new List<RewardLevelPopupCtrl>();
        foreach (Transform go in rewards.transform)
        {
            goods.Add(go.GetComponent<RewardLevelPopupCtrl>());
        }
    }

    /// <summary>
    /// -1 marks that nothing has been populated yet.
    /// </summary>
    int lastLevelPopulated = -1;

    public void OnPointerDown(PointerEventData eventData)
    {
        nextLevel = GameCtrl.instance.data.GetLevelByStars().level + 1;
        if (lastLevelPopulated != nextLevel)
        {
            lastLevelPopulated = nextLevel;
            Populate();
        }

        ShowPopup();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        HidePopup();
    }

    public void ShowPopup()
    {
        popup.SetActive(true);
    }

    public void HidePopup()
    {
        popup.SetActive(false);
    }

    void Populate()
    {
        txt_level.text = "Level " + nextLevel.ToString() + " rewards";

        // The first two slots always show crystal and money. From slot 2 on, each slot shows the
        // next unlocked good or is hidden. For example, with five slots and two goods, slots 2 and
        // 3 show goods and slot 4 is hidden.
        goods[0].Populate(crystalSprite);
        goods[1].Populate(moneySprite);

        List<GoodSO> goodsToShow = GameCtrl.instance.data.GetGoodsUnlockedByLevel(nextLevel);
        for (int i = 2; i < goods.Count; i++)
        {
            if (i - 2 < goodsToShow.Count)
            {
                goods[i].Populate(goodsToShow[i - 2].sprite);
            }
            else
            {
                goods[i].Hide();
            }
        }
    }
}
