using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One riddle with its answer, shown on an initiative's title.
/// </summary>
[Serializable]
public class Riddle
{
    public string riddle;
    public string answer;
}

/// <summary>
/// Holds the riddles shown on industry, residency and services initiatives. A building keeps the
/// id of its riddle, counted from 1, since 0 means no riddle is assigned.
/// </summary>
public class RiddlesCtrl : MonoBehaviour
{
    public static RiddlesCtrl instance;

    public List<Riddle> riddles = new List<Riddle>();

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// A random riddle that no building holds yet; once every riddle is held, any riddle.
    /// </summary>
    public int GetAvailableRiddleId()
    {
        List<int> usedIds = GetUsedRiddleIds();
        List<int> availableIds = new List<int>();

        for (int id = 1; id <= riddles.Count; id++)
        {
            if (!usedIds.Contains(id))
            {
                availableIds.Add(id);
            }
        }

        if (availableIds.Count == 0)
        {
            return UnityEngine.Random.Range(1, riddles.Count + 1);
        }

        return availableIds[UnityEngine.Random.Range(0, availableIds.Count)];
    }

    /// <summary>
    /// An id outside 1..count, such as the -1 a building starts with, is clamped into the list.
    /// </summary>
    public Riddle GetSelectedRiddle(int _id)
    {
        int index = Mathf.Clamp(_id, 1, riddles.Count) - 1;
        return riddles[index];
    }

    private List<int> GetUsedRiddleIds()
    {
        DataCtrl data = GameCtrl.instance.data;
        List<int> usedIds = new List<int>();

        for (int i = 0; i < data.buildingsIndustry.Length; i++)
        {
            usedIds.Add(data.buildingsIndustry[i].riddleID);
        }
        for (int i = 0; i < data.buildingsResidency.Length; i++)
        {
            usedIds.Add(data.buildingsResidency[i].riddleID);
        }
        for (int i = 0; i < data.buildingsServices.Length; i++)
        {
            usedIds.Add(data.buildingsServices[i].riddleID);
        }
        return usedIds;
    }
}
