/*
 * Serializable achievement record that adds a current count and a collected flag to the same
 * fields, so Unity can show and save it.
 */
using System;
using UnityEngine;

[Serializable]
public class Achievements
{
    public string name;
    public string description;
    public int reward;
    [Space(10)]
    public int current;
    public int target;
    public bool collected;
    public string GameCenterId;
}
