/*
 * Serializable data holder pairing a list of quests with three integer settings.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class QuestsList
{
    public List<QuestSO> quests;

    public int startValueMoney;

    public int incrementalMoney;

    public int starsDivider;
}
