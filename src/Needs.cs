/*
 * Collects the goods a building needs and sums their star and money rewards as each need is added.
 * It also carries a countdown using the same formula as the mini game timer: building time minus
 * elapsed time minus bonus. SetTimeStarted keeps the stored current time rather than resetting it,
 * so elapsed time is whatever SetCurrentTime last stored minus the start.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[Serializable]
public class Needs {
    public List<Need> needs = new List<Need>();
    public int stars;
    public int money;
    public int timeLeft = 0;

    private int timeStarted = 0;
    private int timeCurrent = 0;
    private int timeElapsed = 0;
    private int bonusTime = 0;
    private int buildingTime = 0;

    public void AddNeed(Settings.Goods _name, int _count, int _stars, int _money)
    {
        Need need = new Need();
        need.name = _name;
        need.count = _count;
        need.stars = _stars;
        need.money = _money;

        // Totals grow with every call and never shrink, so adding the same good twice counts its
        // rewards twice.
        stars += _stars;
        money += _money;

        needs.Add(need);

    }

    public void UpdateTime()
    {
        if(timeLeft > 0) {
            timeElapsed = timeCurrent - timeStarted;
            timeLeft = buildingTime - timeElapsed - bonusTime;
            // Reaching zero clears every timer field, including building and bonus time, so a new
            // countdown needs SetBuildingTime again.
            if (timeLeft <= 0) {
                ResetValues();
            }
        }
    }

    public void SetTimeStarted(int time ) {
        timeStarted = time;
        timeElapsed = timeCurrent - timeStarted;
        timeLeft = buildingTime - timeElapsed - bonusTime;
    }

    public void SetCurrentTime(int time)
    {
        // Only a running countdown accepts a new current time.
        if (timeLeft > 0)
        {
            timeCurrent = time;
        }
    }

    private void ResetValues() {
        timeStarted = 0;
        timeCurrent = 0;
        timeElapsed = 0;
        timeLeft = 0;
        bonusTime = 0;
        buildingTime = 0;
    }

    public void SetBuildingTime(int time ) {
        buildingTime = time;
    }

    public int GetTimeLeft() {
        return timeLeft;
    }

    public void SetBonusTime(int time) {
        bonusTime = time;
    }
}
