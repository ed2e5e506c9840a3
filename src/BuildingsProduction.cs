/*
 * Saved state of one production building: lock and reveal flags, its upper and lower slot lists,
 * and a build countdown. Completion differs from the other building types. The level is set to 1
 * rather than incremented, and the game controller is told the building was revealed.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BuildingsProduction
{
    public Settings.BuildingSupplyTypes name;
    public float level;
    public int timeLeft;
    public bool locked;
    public bool revealed;

    public List <TopSlotsStatus> topSlots;
    public List<BottomSlotsStatus> bottomSlots;

    private int timeStarted;
    private int timeCurrent;
    private int timeElapsed;
    private int bonusTime;
    private int buildingTime;

    public void UpdateTime()
    {
        if (timeLeft > 0)
        {
            timeElapsed = timeCurrent - timeStarted;
            // For example, buildingTime 120, bonusTime 20 and elapsed 100 give 0, which completes
            // the build.
            timeLeft = buildingTime - timeElapsed - bonusTime;

            if (timeLeft <= 0)
            {
                ResetValues();
                level = 1;
                // Called after the timers are cleared and the level set, so this object already
                // shows a finished build.
                GameCtrl.instance.ProductionBuildingRevealed();
            }
        }
    }

    public void SetTimeStarted(int time)
    {
        timeStarted = time;
        timeElapsed = timeCurrent - timeStarted;
        // Uses the stored timeCurrent; SetCurrentTime is ignored until timeLeft is positive.
        timeLeft = buildingTime - timeElapsed - bonusTime;
    }

    public void SetCurrentTime(int time)
    {
        if (timeLeft > 0)
        {
            timeCurrent = time;
        }
    }

    private void ResetValues()
    {
        timeStarted = 0;
        timeCurrent = 0;
        timeElapsed = 0;
        timeLeft = 0;
        bonusTime = 0;
        buildingTime = 0;
    }

    public void Upgrade()
    {
    }

    public void SetBuildingTime(int time)
    {
        buildingTime = time;
    }

    public int GetTimeLeft()
    {
        return timeLeft;
    }

    public void SetBonusTime(int time)
    {
        bonusTime = time;
    }

    public void SetRevealed(bool value)
    {
        revealed = value;
    }

    public bool GetRevealed()
    {
        return revealed;
    }
}
