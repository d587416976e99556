// Stands in for the Unity engine: Transform. Positions and scales follow the parents; each
// transform keeps its own rotation, which the parents do not turn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 angles;

        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 offset = value - parent.position;
                Vector3 scale = parent.lossyScale;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }

        /// <summary>
        /// Each angle is reported in 0..360, as Unity does.
        /// </summary>
        public Vector3 eulerAngles
        {
            get { return new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z)); }
            set { angles = value; }
        }

        /// <summary>
        /// Reads and sets the same angles as eulerAngles whatever the parent, while in Unity local
        /// angles are relative to the parent's rotation.
        /// </summary>
        public Vector3 localEulerAngles
        {
            get { return eulerAngles; }
            set { eulerAngles = value; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Keeps only the world position when worldPositionStays is true; Unity also keeps world
        /// rotation and scale.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        /// <summary>
        /// Turns the position about point and the rotation about axis by angle degrees.
        /// </summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            float radians = angle * Mathf.Deg2Rad;
            Vector3 v = position - point;
            Vector3 turned = v * Mathf.Cos(radians) + Vector3.Cross(axis, v) * Mathf.Sin(radians) + axis * (Vector3.Dot(axis, v) * (1 - Mathf.Cos(radians)));
            position = point + turned;
            angles += axis * angle;
        }

        static float Wrap(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }
    }
}
