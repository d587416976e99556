// Stands in for the Unity engine: AudioClip, only its name.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
