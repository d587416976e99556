// Stands in for the Unity engine: SceneManager. Scenes are not files here: the host registers a
// builder for each name, and a load at the end of the frame destroys the scene and builds the next.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string pending;
        private static Scene active;

        public static void Register(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            foreach (var root in FrameDriver.objects.Where(o => o.transform.parent == null).ToArray())
            {
                root.DestroyNow();
            }
            active = new Scene(pending);
            pending = null;
            DeviceLog.Write("scene: " + active.name);
            FrameDriver.loading = true;
            builders[active.name]();
            FrameDriver.loading = false;
            // Awake and OnEnable once the whole scene stands, as after Unity's loader.
            foreach (var root in FrameDriver.objects.Where(o => o.transform.parent == null && o.activeSelf).ToArray())
            {
                root.Changed(true);
            }
        }
    }
}
