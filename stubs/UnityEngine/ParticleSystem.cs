// Stands in for the Unity engine: ParticleSystem; Play prints where it plays.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public MainModule main = new MainModule { startLifetimeMultiplier = 1 };

        public void Play()
        {
            DeviceLog.Write("particles: " + name + " at " + transform.position);
        }

        public struct MainModule
        {
            public float startLifetimeMultiplier;
        }
    }
}
