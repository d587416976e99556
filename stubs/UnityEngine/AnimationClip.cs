// Stands in for the Unity engine: AnimationClip, only its name.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }
}
