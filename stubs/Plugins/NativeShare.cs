// Stand-in for the NativeShare plug-in: the device's share sheet. Nothing is shown; the share is logged.
using System.Collections.Generic;
using UnityEngine;

public class NativeShare
{
    readonly List<string> files = new List<string>();
    string subject = "";
    string text = "";

    public NativeShare AddFile(string _filePath)
    {
        files.Add(_filePath);
        return this;
    }

    public NativeShare SetSubject(string _subject)
    {
        subject = _subject;
        return this;
    }

    public NativeShare SetText(string _text)
    {
        text = _text;
        return this;
    }

    public void Share()
    {
        Debug.Log("[NativeShare stand-in] Share subject=\"" + subject + "\" text=\"" + text + "\" files=" + string.Join(";", files));
    }
}
