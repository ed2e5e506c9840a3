/*
 * Serializable pair of an audio clip and an Inspector-hidden counter.
 */
using System;
using UnityEngine;

namespace TappyTower
{
    [Serializable]
    public class Sound
    {
        public AudioClip clip;

        [HideInInspector]
        public int simultaneousPlayCount;
    }
}
