// Stands in for the Unity engine: Quaternion, only the identity that Instantiate takes.
namespace UnityEngine
{
    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }
}
