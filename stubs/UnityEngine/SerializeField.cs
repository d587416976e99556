// Stands in for the Unity engine: SerializeField; Instantiate copies the fields it marks.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
