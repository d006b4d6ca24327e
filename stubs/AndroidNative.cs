// Stand-in for the phone's native plug-in (toasts and the share sheet): prints what it would show
// or share.
using System;
using UnityEngine;

public class AndroidNative : MonoBehaviour
{
    public void ShowToast(string message)
    {
        Console.WriteLine("Toast: " + message);
    }

    public void ShareText(string subject, string body)
    {
        Console.WriteLine("Share text: " + subject + " | " + body);
    }

    public void ShareImage(string path, string subject, string title, string body)
    {
        Console.WriteLine("Share image: " + path + " | " + subject + " | " + title + " | " + body.Trim());
    }
}
