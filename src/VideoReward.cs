/*
 * Counts down a timed reward in whole time units: timeLeft = buildingTime - (timeCurrent -
 * timeStarted) - bonusTime, recomputed by SetTimeStarted and UpdateTime. SetBuildingTime must come
 * before SetTimeStarted, because SetCurrentTime only stores a time while timeLeft is positive.
 * When UpdateTime finds timeLeft at or below 0, it clears every field, including type and value.
 */
using UnityEngine;
using System;

[Serializable]
public class VideoReward
{
    public string type;
    public int value;

    public int timeLeft;
    int timeStarted;
    int timeCurrent;
    int timeElapsed;
    int bonusTime;
    int buildingTime = 0;

    public void UpdateTime()
    {
        if (timeLeft > 0)
        {
            // Example: buildingTime 300, started at 1000, current 1100 and bonus 50 give a
            // timeLeft of 150.
            timeElapsed = timeCurrent - timeStarted;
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
        timeElapsed = timeCurrent - timeStarted;
        timeLeft = buildingTime - timeElapsed - bonusTime;
    }
    public void SetCurrentTime(int time)
    {
        if (timeLeft > 0)
        {
            timeCurrent = time;
        }
    }

    void ResetValues()
    {
        timeStarted = 0;
        timeCurrent = 0;
        timeElapsed = 0;
        timeLeft = 0;
        bonusTime = 0;
        buildingTime = 0;
        type = "";
        value = 0;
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
