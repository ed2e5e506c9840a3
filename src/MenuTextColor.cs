/*
 * Holds hex color strings for normal and highlighted menu text, plus a serializable name-and-level
 * pair.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MenuTextColor
{
    public MenuTextColor() { }
    public static string color_normal = "#7792a8";
    public static string color_highlighted = "#FF821D";
}

[System.Serializable]
public class LockedElement
{
    public string name;
    public int level;
}
