// Stands in for the Unity engine: Mesh, only its bounding box.
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Bounds bounds { get; set; }
    }
}
