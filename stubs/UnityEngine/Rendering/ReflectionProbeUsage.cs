// Stands in for the Unity engine: ReflectionProbeUsage.
namespace UnityEngine.Rendering
{
    public enum ReflectionProbeUsage
    {
        Off
    }
}
