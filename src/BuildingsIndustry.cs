/*
 * Saved state of one industry building. Its level's integer part counts completed builds and its
 * fraction counts specializations, alongside a build countdown. SetBuildingTime and SetBonusTime
 * feed SetTimeStarted, and SetCurrentTime supplies timestamps while time remains. UpdateTime
 * finishes the build by clearing the timers and raising the level.
 */
using System.Globalization;
using UnityEngine;

[System.Serializable]
public class BuildingsIndustry
{
    public Settings.BuildingIndustry name;
    public float level;
    public int timeLeft;
    public bool locked;
    public bool revealed;
    [Space(10)]
    public int riddleID = -1;

    private int timeStarted;
    private int timeCurrent;
    private int timeElapsed;
    private int bonusTime;
    private int buildingTime;

    [Space(10)]
    public Needs needs;

    public void UpdateTime()
    {
        if (timeLeft > 0)
        {
            timeElapsed = timeCurrent - timeStarted;
            timeLeft = buildingTime - timeElapsed - bonusTime;

            if (timeLeft <= 0)
            {
                // ResetValues zeroes timeLeft, so later UpdateTime and SetCurrentTime calls do
                // nothing until a new start.
                ResetValues();
                IncrementLevel();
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
        // Drops any fraction first: 3.2 becomes 4.
        level = Mathf.FloorToInt(level) + 1;
    }

    public void IncrementSubLevel()
    {
        //Uppercap on specialization
        if (level == 10.1f || level == 20.2f || level == 30.3f )
            return;

        float val = Mathf.FloorToInt(level);
        float inc = 0.001f;

        if (val < 10)
        {
            inc = 0.1f;
        }
        else if(val >= 10)
        {
            inc = 0.01f;
        }

        float.TryParse(("0." + val), out float rest);

        int firstPart = 0;
        int secondPart = 0;
        int.TryParse(level.ToString(CultureInfo.InvariantCulture).Split('.')[0], out firstPart);

        if (level.ToString(CultureInfo.InvariantCulture).Split('.').Length > 1)
        {
            int.TryParse(level.ToString(CultureInfo.InvariantCulture).Split('.')[1], out secondPart);
        }

        // The fraction may grow only while it is below the integer part. Level 3 steps to 3.1, 3.2
        // and 3.3, then stops; level 12 steps by 0.01 up to 12.12.
        if (firstPart > secondPart)
        {
            level += inc;
            // Rounds to two decimals to shed float drift before the next string split.
            float.TryParse(level.ToString("F2"), out level);
        }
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
