/*
 * Shows the level-up reward screen. Show plays the sound and reads the level from the star count.
 * It then fills the reward slots found under the rewards object: slot 0 gets the crystal amount,
 * slot 1 the money amount, and later slots the goods stored earlier by AddGoods. Unused slots are
 * hidden. Hide does nothing until a two-second coroutine started by Show unlocks it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;


public class PanelLevelUpgrade : MonoBehaviour
{
    public static PanelLevelUpgrade instance;
    
    public TMP_Text txt_level;
    public TMP_Text txt_rewards;
    public GameObject rewards;
    public Sprite crystalSprite;
    public Sprite moneySprite;

    private List<GoodSO> goods = new List<GoodSO>();
    private List<RewardGoodCtrl> rewardList;
    private int level;
    private bool buttonsActive = false;


    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Stores the list reference as given, and the next Show reads it.
    /// </summary>
    public void AddGoods(List<GoodSO> _goods)
    {
        goods = _goods;
    }

    public void Show(int crystals, int money)
    {
        SoundsCtrl.instance.PlayLevelUpSound();
        buttonsActive = false;
        gameObject.SetActive(true);        
        GameCtrl.instance.panelLevelUpgradeVisible = true;

        level = GameCtrl.instance.data.GetLevelByStars().level;
        txt_level.text = "Level " + level.ToString();
        txt_rewards.text = "Here are your rewards";

        // Slots are cached once, and the code needs at least two children for crystals and money.
        if (rewardList == null)
        {
            rewardList = new List<RewardGoodCtrl>();

            foreach (Transform go in rewards.transform)
            {
                rewardList.Add(go.GetComponent<RewardGoodCtrl>());
            }
        }

        rewardList[0].Populate(crystalSprite, crystals.ToString());
        rewardList[0].Show();

        rewardList[1].Populate(moneySprite, money.ToString());
        rewardList[1].Show();

        // Good k goes to slot k+2. With five slots and two goods, slots 2 and 3 show the goods and
        // slot 4 is hidden. Goods beyond the slot count are dropped.
        for (int j = 2; j < rewardList.Count; j++)
        {
            if (j-2 < goods.Count)
            {
                rewardList[j].Populate(goods[j - 2].sprite, GF.instance.AddSpaces(goods[j-2].name.ToString()));
                rewardList[j].Show();
            }
            else
            {
                rewardList[j].Hide();
            }            
        }

        // The object was activated earlier in Show, which Unity requires before a coroutine can
        // start on it.
        StartCoroutine(MakeButtonsActiveCoroutine());
    }
    

    /// <summary>
    /// Ignored while buttonsActive is false, so a tap in the first two seconds cannot close the
    /// screen.
    /// </summary>
    public void Hide()
    {
        if (buttonsActive)
        {
            gameObject.SetActive(false);
            GameCtrl.instance.panelLevelUpgradeVisible = false;
            buttonsActive = false;
        }
    }


    IEnumerator MakeButtonsActiveCoroutine()
    {
        yield return new WaitForSeconds(2);
        MakeButtonsActive();
    }

    private void MakeButtonsActive()
    {
        buttonsActive = true;
    }

}
