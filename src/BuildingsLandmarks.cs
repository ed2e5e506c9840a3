/*
 * Saved state of one landmark: level, needs, lock and reveal flags, and a build countdown. The
 * countdown is driven by setting build and bonus time, then calling SetTimeStarted, feeding
 * timestamps through SetCurrentTime, and calling UpdateTime.
 */
using UnityEngine;

[System.Serializable]
public class BuildingsLandmarks
{
    public Settings.BuildingLandmarks name;
    public float level;
    public int timeLeft;
    public Needs needs;
    public bool locked;
    public bool revealed;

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
            // For example, with buildingTime 300 and bonusTime 50, elapsed 200 gives timeLeft 50.
            // At elapsed 250 it reaches 0 and the build completes.
            timeLeft = buildingTime - timeElapsed - bonusTime;

            if (timeLeft <= 0)
            {
                ResetValues();
                IncrementLevel();
            }
        }
    }

    public void SetTimeStarted(int time)
    {
        timeStarted = time;
        timeElapsed = timeCurrent - timeStarted;
        // Uses whatever timeCurrent already holds; SetCurrentTime is ignored until timeLeft is
        // positive.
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

    public void IncrementLevel()
    {
        // Floors first, so a fractional level still advances to the next whole number.
        level = Mathf.FloorToInt(level) + 1;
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
