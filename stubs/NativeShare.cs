// Stand-in for the NativeShare plugin (global namespace): prints what the share sheet would share.
using UnityEngine;

public class NativeShare
{
    private string _text = "";
    private string _title = "";

    public NativeShare SetText(string text)
    {
        _text = text;
        return this;
    }

    public NativeShare SetTitle(string title)
    {
        _title = title;
        return this;
    }

    public void Share()
    {
        Debug.Log("[share] " + _title + ": " + _text);
    }
}
