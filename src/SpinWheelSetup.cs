/*
 * Fills the prize wheel's slots once at Start, then runs the wheel's own setup. PopulateWheel
 * gathers the player's unlocked goods plus extra goods and shuffles them. Every slot except the
 * last three gets one good with a small count. The last three get money, a single crystal, and a
 * final prize of passports or crystals. Counts grow with the square root of the player's level,
 * and without a GameCtrl the slots are left as they are.
 */
using System.Collections.Generic;
using UnityEngine;
using GameBench;
using static Settings;
using System.Linq;

public class SpinWheelSetup : MonoBehaviour
{
    public static SpinWheelSetup instance;
    public float speed = 3.0f;

    public SpinWheel spinWheel;
    public List<WheelGoodCtrl> goodsList;

    /// <summary>
    /// The default of 15 is overwritten by the player's level whenever PopulateWheel finds a
    /// GameCtrl.
    /// </summary>
    private int currentLevel = 15;
    private DataCtrl data;

    public List<GoodSO> additionalGoods;
    public Sprite crystalSprite;
    public Sprite moneySprite;
    public Sprite passportSprite;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Use this for initialization
    void Start ()
    {       
        this.PopulateWheel();
        this.spinWheel.RunSetup();
    }

    // Update is called once per frame
    void Update ()
    {
    }

    private void SetData ()
    {
        // Refreshes the cached reference whenever it is missing or differs from GameCtrl's current
        // data.
        if (this.data == null || this.data != GameCtrl.instance.data)
        {
            this.data = GameCtrl.instance.data;
        }
    }

    private void PopulateWheel ()
    {
        if (GameCtrl.instance == null)
        {
            return;
        }

        this.SetData();

        currentLevel = GameCtrl.instance.data.currentLevel;

        List<GoodSO> unlockedGoods = new List<GoodSO>();
        if (this.data != null)
        {
            unlockedGoods = this.data.GetAllUnlockedGoods();
        }

        for (int i = 0; i < this.additionalGoods.Count; i++)
        {
            // The first four extra goods are always offered; from index 4 on they are added only
            // at level 12 or higher.
            if (i >= 4)
            {
                if (currentLevel >= 12)
                {
                    unlockedGoods.Add(this.additionalGoods[i]);
                }
            }
            else
            {
                unlockedGoods.Add(this.additionalGoods[i]);
            }
        }

        // Ordering by a fresh random key per item shuffles the list.
        List<GoodSO> goods = unlockedGoods.OrderBy(x => Random.value).ToList();

        for (int i = 0; i < this.goodsList.Count; i++)
        {
            if (i < this.goodsList.Count - 3)
            {
                // Taking the front item and removing it means no good appears twice; this needs at
                // least goodsList.Count - 3 goods in the pool.
                GoodSO good = goods[0];
                // Integer Random.Range excludes the upper bound: at level 16, sqrt is 4, so counts
                // are 1 to 3; up to level 3 the bound is 1 and the result is always 1.
                int number = UnityEngine.Random.Range(1, (int)(Mathf.Sqrt(currentLevel) / 1));
                goods.RemoveAt(0);
                this.goodsList[i].Init(good, number);
            }
            else if (i < this.goodsList.Count - 2)
            {
                // Money ranges from 100 to 100 * level - 1, e.g. 100 to 1499 at level 15.
                int number = UnityEngine.Random.Range(100, 100 * currentLevel);
                this.goodsList[i].Init(moneySprite, MiniGameReward.MONEY, number);
            }
            else if (i < this.goodsList.Count - 1)
            {
                int number = 1;
                this.goodsList[i].Init(crystalSprite, MiniGameReward.CRYSTAL, number);
            }
            else if (i < this.goodsList.Count)
            {
                if (currentLevel >= 12)
                {
                    // Values 0 to 4 out of 0 to 9 give an even chance of passports or crystals.
                    if (Random.Range(0, 10) < 5)
                    {
                        // Level 16: 4 / 1.5 = 2.67, truncated to 2, gives 3 or 4 passports; the
                        // crystal branches divide by 2, so level 12 gives 1 and always 3 crystals.
                        int number = Random.Range(3, 3 + (int)(Mathf.Sqrt(currentLevel) / 1.5f));
                        this.goodsList[i].Init(passportSprite, MiniGameReward.PASSPORT, number);
                    }
                    else
                    {
                        int number = Random.Range(3, 3 + (int)(Mathf.Sqrt(currentLevel) / 2));
                        this.goodsList[i].Init(crystalSprite, MiniGameReward.CRYSTAL, number);
                    }
                }
                else
                {
                    // Below level 12 the last slot is always crystals, never passports.
                    int number = Random.Range(3, 3 + (int)(Mathf.Sqrt(currentLevel) / 2));
                    this.goodsList[i].Init(crystalSprite, MiniGameReward.CRYSTAL, number);
                }
            }
        }
    }
}
