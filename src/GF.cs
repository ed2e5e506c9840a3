using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Global helper functions for display: colours from hex strings, time texts, enum names as words
/// and the green or red colour tag for have/need counts. No scene object holds it, so the one
/// instance is made on first use.
/// </summary>
public class GF {

    public static GF instance = new GF();

    /// <summary>
    /// Colour put in a TMP tag when the amount held reaches the amount needed.
    /// </summary>
    public string colorGreen = "#3cb043";
    /// <summary>
    /// Colour put in a TMP tag when the amount held is short, the same as the "Requires" texts.
    /// </summary>
    public string colorRed = "#ff5a36";

    /// <summary>
    /// Reads "#rrggbb".
    /// </summary>
    public static Color HexToColor(string _hex) {
        float r = Convert.ToByte(_hex.Substring(1, 2), 16) / 255f;
        float g = Convert.ToByte(_hex.Substring(3, 2), 16) / 255f;
        float b = Convert.ToByte(_hex.Substring(5, 2), 16) / 255f;
        return new Color(r, g, b, 1f);
    }

    /// <summary>
    /// Short timer text with the two largest units: "2d 03h", "1h 05m", "4m 10s", "12s".
    /// </summary>
    public string FormatTime(int _seconds) {
        int seconds = _seconds;
        int days = seconds / 86400;
        int hours = (seconds % 86400) / 3600;
        int minutes = (seconds % 3600) / 60;
        int secs = seconds % 60;

        if (days > 0) {
            return days + "d " + hours.ToString("00") + "h";
        }
        if (hours > 0) {
            return hours + "h " + minutes.ToString("00") + "m";
        }
        if (minutes > 0) {
            return minutes + "m " + secs.ToString("00") + "s";
        }
        return secs + "s";
    }

    /// <summary>
    /// The same two largest units as FormatTime, written out as words: "2 days 3 hours",
    /// "1 hour 5 minutes", "4 minutes 10 seconds", "12 seconds".
    /// </summary>
    public string FormatTimeWithText(int _seconds) {
        int seconds = _seconds;
        int days = seconds / 86400;
        int hours = (seconds % 86400) / 3600;
        int minutes = (seconds % 3600) / 60;
        int secs = seconds % 60;

        if (days > 0) {
            return UnitText(days, "day") + " " + UnitText(hours, "hour");
        }
        if (hours > 0) {
            return UnitText(hours, "hour") + " " + UnitText(minutes, "minute");
        }
        if (minutes > 0) {
            return UnitText(minutes, "minute") + " " + UnitText(secs, "second");
        }
        return UnitText(secs, "second");
    }

    string UnitText(int _value, string _unit) {
        if (_value == 1) {
            return _value + " " + _unit;
        }
        return _value + " " + _unit + "s";
    }

    /// <summary>
    /// Turns an enum name into display words: "FoodSupplyStore" gives "Food Supply Store" and
    /// "TVProgram" gives "TV Program".
    /// </summary>
    public string AddSpaces(string _name) {
        StringBuilder sb = new StringBuilder(_name.Length + 8);
        for (int i = 0; i < _name.Length; i++) {
            char c = _name[i];
            if (i > 0 && _name[i - 1] != ' ') {
                char prev = _name[i - 1];
                bool nextIsLower = i + 1 < _name.Length && char.IsLower(_name[i + 1]);
                if (char.IsUpper(c) && (char.IsLower(prev) || (char.IsUpper(prev) && nextIsLower))) {
                    sb.Append(' ');
                }
            }
            sb.Append(c);
        }
        return sb.ToString();
    }

    /// <summary>
    /// The inside of a TMP colour tag, e.g. "#3cb043": green when _have reaches _need, else red.
    /// </summary>
    public string GreenOrRed(int _have, int _need) {
        if (_have >= _need) {
            return colorGreen;
        }
        return colorRed;
    }

    public string GreenOrRed(float _have, float _need) {
        if (_have >= _need) {
            return colorGreen;
        }
        return colorRed;
    }
}
