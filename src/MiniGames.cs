/*
 * Keeps a countdown for one mini game as plain serializable data. A caller sets the building time
 * and an optional bonus time, then calls SetTimeStarted. After that it feeds in the current time
 * through SetCurrentTime and calls UpdateTime. Time left is the building time minus the elapsed
 * time minus the bonus, and once it reaches zero every timer field returns to zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[Serializable]
public class MiniGames {

    public Settings.MiniGame name;
    public int timeLeft = 0;
    public bool locked;

    private int timeStarted = 0;
    private int timeCurrent = 0;
    private int timeElapsed = 0;
    private int bonusTime = 0;
    private int buildingTime = 0;

    public void UpdateTime()
    {
        // Only a running timer is updated. Once it hits zero, the fields stay cleared until
        // SetBuildingTime and SetTimeStarted run again.
        if (timeLeft > 0)
        {
            timeElapsed = timeCurrent - timeStarted;
            // Example: building time 300, started at 1000, current time 1100 and bonus 50 give 300
            // - 100 - 50 = 150 left.
            timeLeft = buildingTime - timeElapsed - bonusTime;
            if (timeLeft <= 0)
            {
                ResetValues();
            }
        }
    }

    public void SetTimeStarted(int time)
    {
        timeStarted = time;
        // The current time starts at the start time, so the elapsed time begins at 0.
        timeCurrent = timeStarted;
        timeElapsed = timeCurrent - timeStarted;
        timeLeft = buildingTime - timeElapsed - bonusTime;
    }

    public void SetCurrentTime(int time)
    {
        // The current time is ignored while no countdown is running, so SetTimeStarted must run
        // after SetBuildingTime for updates to take effect.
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

}
