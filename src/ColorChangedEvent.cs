/*
 * Declares UnityEvent types that pass a Color, or three floats, to their listeners.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class ColorChangedEvent : UnityEvent<Color>
{ }

public class HSVChangedEvent : UnityEvent<float, float, float>
{ }
