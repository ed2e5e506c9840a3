/*
 * Pairs a goods value with a count, serializable by Unity.
 */
using UnityEngine;

[System.Serializable]
public class Storage
{

    public Settings.Goods name;
    public int count;
}
