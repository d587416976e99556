// Stands in for the Unity engine: LightProbeUsage.
namespace UnityEngine.Rendering
{
    public enum LightProbeUsage
    {
        Off
    }
}
