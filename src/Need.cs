/*
 * Serializable data holder pairing a Settings.Goods entry with count, stars and money integers.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
public class Need
{
    public Settings.Goods name;
    public int count;
    public int stars;
    public int money;
    public Need()
    {
    }
}
