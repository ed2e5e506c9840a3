/*
 * Countdown for one lower production slot. After SetGoodName, SetGoodTime and SetBonusTime,
 * SetTimeStarted fixes the start time. SetCurrentTime then feeds later timestamps, and UpdateTime
 * recomputes timeLeft, clamping it at zero so that CanBeCollected turns true. Reset empties the
 * slot but keeps its lock flag.
 */
using UnityEngine;

[System.Serializable]
public class BottomSlotsStatus
{
    public Settings.Goods goodName;
    public int timeLeft;

    private int timeStarted;
    private int timeCurrent;
    private int timeElapsed;
    private int bonusTime;
    private int goodTime;

    public bool locked = true;

    public void UpdateTime()
    {
        if (goodName != Settings.Goods.None)
        {
            // A negative start, where the bonus already exceeds the good's time, is clamped too.
            if (timeLeft != 0)
            {
                timeElapsed = timeCurrent - timeStarted;
                // For example, with goodTime 60, bonusTime 10, start 100 and current 130, elapsed
                // is 30, so timeLeft = 60 − 30 − 10 = 20.
                timeLeft = goodTime - timeElapsed - bonusTime;

                if (timeLeft < 0)
                {
                    timeStarted = 0;
                    timeCurrent = 0;
                    timeElapsed = 0;
                    timeLeft = 0;
                }
            }
        }
    }

    public bool CanBeCollected()
    {
        if (goodName != Settings.Goods.None && timeLeft == 0)
        {
            return true;
        }

        return false;
    }

    public void SetTimeStarted(int time)
    {
        timeStarted = time;
        // Current equals start here, so elapsed is zero and timeLeft starts as goodTime minus
        // bonusTime; UpdateTime then clamps it if that is negative.
        timeCurrent = timeStarted;
        timeElapsed = timeCurrent - timeStarted;
        timeLeft = goodTime - timeElapsed - bonusTime;
        
        UpdateTime();
    }

    public void SetCurrentTime(int time)
    {
        // Once timeLeft reaches zero, the slot stops taking new timestamps.
        if (goodName != Settings.Goods.None && timeLeft > 0)
        {
            timeCurrent = time;
        }
    }

    public void SetGoodTime(int time)
    {
        goodTime = time;
    }

    public int GetTimeLeft()
    {
        return timeLeft;
    }

    public void SetBonusTime(int time)
    {
        // Adds to the stored bonus instead of replacing it, unlike the building classes'
        // SetBonusTime.
        bonusTime += time;
    }

    public int GetBonusTime()
    {
        return bonusTime;
    }

    public void Reset()
    {
        ResetGoodName();

        timeStarted = 0;
        timeCurrent = 0;
        timeElapsed = 0;
        timeLeft = 0;
        bonusTime = 0;
        goodTime = 0;
    }

    public void ResetGoodName()
    {
        goodName = Settings.Goods.None;
    }

    public void SetGoodName(Settings.Goods name)
    {
        goodName = name;
    }

    public void UnlockSlot()
    {
        locked = false;
    }

    public bool IsLocked()
    {
        return locked;
    }
}
