/*
 * Builds star thresholds for 100 levels at startup and maps a star total to a level.
 * CheckLevelUpgrade compares the levels before and after a star gain and pays the level-up
 * rewards. level[i] holds the stars needed within level i, and totalStars[i] holds the running
 * total where level i+1 starts, so totalStars[i] = totalStars[i-1] + level[i].
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class LevelChosen 
{
    public int level = -1;
    public int currentStars = -1;
    public int maxStars = -1;
}

public class LevelCtrl : MonoBehaviour
{
    public static LevelCtrl instance;

    public List<int> level = new List<int> (){0, 80, };
    private List<int> incremental = new List<int> (){0, 10, 10, 15, 15, 20, 30, 50, };
    private List<int> levelIncremental = new List<int> (){0, 10};
    public List<int> totalStars = new List<int> (){0, 80, };

    private int sumStars;

    void Awake ()
    {
        if (instance == null)
        {
            instance = this;
        }

        Init ();
    }
    
    /// <summary>
    /// level[i] is level[i-1] plus levelIncremental[i-1]. Trace: i=2 adds level 90 for a total of
    /// 170, and i=3 adds level 110 for a total of 280. Beyond the incremental list, the step grows
    /// by 50 per level.
    /// </summary>
    void Init ()
    {
        sumStars += totalStars [1];
        
        for (int i = 2; i < 100; i++)
        {
            int incr = levelIncremental [i-1];

            if (i < incremental.Count)
            {
                incr = incr + incremental [i];
            }
            else 
            {
                incr = incr + 50;
            }

            levelIncremental.Add (incr);

            sumStars = sumStars + level [i-1] + levelIncremental [levelIncremental.Count-2];
            totalStars.Add (sumStars);

            level.Add (level [i-1] + levelIncremental [levelIncremental.Count-2]);
        }
    }

    public LevelChosen GetLevelByStars (int _stars)
    {
        LevelChosen levelChosen = new LevelChosen ();

        for (int i = 0; i < 99; i++)
        {
            // For example, 100 stars falls in 80..169, giving level 2 with 20 current stars out of
            // 90. Totals below 0, or at totalStars[99] and above, leave level at -1.
            if (_stars >= totalStars[i] && _stars < totalStars[i + 1])
            {
                levelChosen.level = i + 1;
                levelChosen.currentStars = _stars - totalStars [i];
                levelChosen.maxStars = level [i + 1];
                break;
            }
        }

        return levelChosen;
    }

    public int GetTotalStarsForNextLevel (int i)
    {
        // i is clamped to 1..Count-1. The result is the highest star total still below
        // totalStars[i], e.g. 169 for i=2.
        if (i > totalStars.Count - 1)
        {
            i = totalStars.Count - 1;
        }
        if (i < 1)
        {
            i = 1;
        }

        return totalStars [i] - 1;
    }

    public void CheckLevelUpgrade (int _oldStars, int _addStars)
    {
        // A jump across several levels still calls LevelUpgraded only once.
        if (GetLevelByStars (_oldStars).level < GetLevelByStars (_oldStars + _addStars).level)
        {
            LevelUpgraded ();
        }
    }

    void LevelUpgraded ()
    {
        GameCtrl.instance.SetAllUnlockedGoods ();
        int playerLevel = GameCtrl.instance.data.GetLevelByStars().level;
        // Crystals are the level divided by 10, rounded up (level 2 gives 1, level 11 gives 2);
        // money is 100 per level.
        int crystalsReward = Mathf.CeilToInt(playerLevel / 10f);
        GameCtrl.instance.data.UpdateCrystals (crystalsReward);

        GameCtrl.instance.ShowCrystalCollectedAnimation (Vector2.zero);

        int moneyReward = playerLevel * 100;
        GameCtrl.instance.data.UpdateMoney (moneyReward);

        GameCtrl.instance.ShowMoneyCollectedAnimation (Vector2.zero);

        GameCtrl.instance.panelLevelUpgrade.Show (crystalsReward, moneyReward);

        GameCtrl.instance.SetMinMaxGoodsByLevel ();

        GameCtrl.instance.serverCtrl.RecordOnServer ("LevelUp");
        Analytics.CustomEvent ("LevelUp", new Dictionary<string, object>
        {
            { "Level", playerLevel }
        });
        Analytics.CustomEvent ("DiamondsCollected", new Dictionary<string, object>
        {
            { "LevelUp", crystalsReward }
        });
    }
}
