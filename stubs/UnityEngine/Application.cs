// Stands in for the Unity engine: Application. persistentDataPath lies outside the repository; the
// host and tests may set it.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static string persistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-player");

        public static void OpenURL(string url)
        {
            DeviceLog.Write("url: " + url);
        }
    }
}
