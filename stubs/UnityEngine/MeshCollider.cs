// Stands in for the Unity engine: MeshCollider, the box of its mesh.
namespace UnityEngine
{
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        internal override Mesh Shape => sharedMesh;
    }
}
