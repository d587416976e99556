// Stands in for the Unity engine: Collider, a trigger box.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public Bounds bounds => Bounds.Of(Shape, transform);
        internal virtual Mesh Shape => null;
    }
}
