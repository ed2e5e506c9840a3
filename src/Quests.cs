/*
 * Serializable progress for one quest slot: the current quest index and, per building type,
 * whether initiatives are counted and how many, with -1 meaning unset.
 */
using UnityEngine;
using static Settings;
using System;

[Serializable]
public class Quests
{
    public int index = -1;

    [Space(20)]
    public bool countResidencyInitiatives = false;
    public int indexResidencyInitiatives = -1;

    [Space(20)]
    public bool countIndustryInitiatives = false;
    public int indexIndustryInitiatives = -1;

    [Space(20)]
    public bool countServicesInitiatives = false;
    public int indexServicesInitiatives = -1;
}
