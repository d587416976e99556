// Stands in for the Unity engine: Time, one frame being 1 / Application.targetFrameRate.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
        public static float time => (float)FrameDriver.time;
    }
}
