/*
 * Serializable record of one goods slot and whether it is locked, locked by default.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using static Settings;

[System.Serializable]
public class TopSlotsStatus
{
    public Goods goodName;
    public bool locked = true;
}
