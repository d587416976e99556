// Stands in for the Unity engine: TextureFormat.
namespace UnityEngine
{
    public enum TextureFormat
    {
        ARGB32
    }
}
