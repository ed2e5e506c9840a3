/*
 * Serializable data record pairing an id with a star count and passed flag.
 */
using System;
using UnityEngine;
[System.Serializable]
public class Milestone
{
    public int stars;
    public int id;
    public bool passed;
    public Milestone()
    {

    }
}
