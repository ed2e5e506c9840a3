/*
 * Holds one sale slot's saved state and runs its countdown. The state is the good, amount and
 * money on sale, a lock flag, and a timer built from start, current, bonus and total times.
 * SetTimeStarted recomputes timeLeft from the fields as they stand. A positive result is what lets
 * SetCurrentTime and UpdateTime track the sale. When the countdown reaches zero, every timing
 * field goes back to zero, and that zero timeLeft is how the slot reads as ready.
 */
using System;
using UnityEngine;

[Serializable]
public class SaleSlots{

    public Settings.Goods goodName;
    public int count;
    public int timeLeft;
    public int money;
    public bool locked = true;

    private int timeStarted;
    private int timeCurrent;
    private int timeElapsed;
    private int bonusTime;
    private int buildingTime;

    public void UpdateTime()
    {
        // Example: total 600, started 1000, current 1250 and bonus 50 give elapsed 250 and 300
        // left. A finished slot is left alone, and its good, count and money stay in place so they
        // can still be collected.
        if (timeLeft > 0)
        {
            timeElapsed = timeCurrent - timeStarted;
            timeLeft = buildingTime - timeElapsed - bonusTime;
            // Zeroing all timing fields keeps later calls from restarting the countdown until a
            // new start is set.
            if (timeLeft <= 0)
            {
                timeStarted = 0;
                timeCurrent = 0;
                timeElapsed = 0;
                timeLeft = 0;
                bonusTime = 0;
                buildingTime = 0;
            }
        }        
    }

    public void SetTimeStarted(int time)
    {
        timeStarted = time;
        timeElapsed = timeCurrent - timeStarted;
        timeLeft = buildingTime - timeElapsed - bonusTime;
    }
    public void SetCurrentTime(int time)
    {
        // Ignored once the sale has finished, so a ready slot's timer stays at zero.
        if (timeLeft > 0)
        {
            timeCurrent = time;
        }
    }


    /// <summary>
    /// Clears the sale and its timer but keeps the lock flag.
    /// </summary>
    public void ResetValues()
    {
        ResetGoodName();

        timeStarted = 0;
        timeCurrent = 0;
        timeElapsed = 0;
        timeLeft = 0;
        bonusTime = 0;
        buildingTime = 0;
        count = 0;
        money = 0;
    }

    public void ResetGoodName()
    {
        goodName = Settings.Goods.None;
    }

    public void SetGoodName(Settings.Goods name)
    {
        goodName = name;
    }

    public void SetBuildingTime(int time)
    {
        buildingTime = time;
    }

    public int GetTimeLeft()
    {
        return timeLeft;
    }

    public void SetBonusTime(int time) {
        bonusTime = time;
    }

    public void SetLocked(bool value)
    {
        locked = value;
    }

    public bool GetLocked()
    {
        return locked;
    }

    public void SetCount(int value)
    {
        count = value;
    }

    public void SetMoney(int value)
    {
        money = value;
    }
}
