using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Singleton that takes the crash screenshot and shares it or the app's URL.
/// </summary>
public class ShareManager : MonoBehaviour
{
    public static ShareManager Instance { get; private set; }

    [SerializeField] private string appUrl = "";
    [SerializeField] private string screenshotName = "screenshot.png";

    public string AppUrl
    {
        get { return appUrl; }
    }

    public string ScreenshotPath
    {
        get { return Path.Combine(Application.persistentDataPath, screenshotName); }
    }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            DestroyImmediate(Instance.gameObject);
            Instance = this;
        }
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void CreateScreenshot()
    {
        ScreenCapture.CaptureScreenshot(ScreenshotPath);
    }

    public void NativeShare()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("shareImage", ScreenshotPath, AppUrl);
    }

    public void FacebookShare()
    {
        Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + Uri.EscapeDataString(AppUrl));
    }
}
