// Stands in for the Unity engine: Bounds, an axis-aligned box.
namespace UnityEngine
{
    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 center { get; set; }
        public Vector3 size { get; set; }
        public Vector3 min => center - size / 2;
        public Vector3 max => center + size / 2;

        public bool Intersects(Bounds other)
        {
            return min.x <= other.max.x && max.x >= other.min.x && min.y <= other.max.y && max.y >= other.min.y && min.z <= other.max.z && max.z >= other.min.z;
        }

        // The mesh's box times the lossy scale, at the transform's position.
        internal static Bounds Of(Mesh mesh, Transform transform)
        {
            Vector3 scale = transform.lossyScale;
            return new Bounds(transform.position + Vector3.Scale(mesh.bounds.center, scale), Vector3.Scale(mesh.bounds.size, scale));
        }
    }
}
