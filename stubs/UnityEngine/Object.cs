// Stands in for the Unity engine: the base of engine objects, with cloning and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Clones the tree; serialized fields that point inside it point at the clones.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = original.Clone(map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component component && !(component is Transform))
                {
                    CopyFields(component, pair.Value, map);
                }
            }
            copy.transform.position = position;
            // The rotation argument is ignored and the clone is always unrotated; Unity applies
            // it.
            copy.transform.eulerAngles = Vector3.zero;
            if (copy.activeInHierarchy && !FrameDriver.loading)
            {
                copy.Changed(true);
            }
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed here; a component fails the cast and throws,
            // where Unity removes just that component.
            FrameDriver.destroying.Add((GameObject)obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            ((GameObject)obj).DestroyNow();
        }

        /// <summary>
        /// The components of type T on active objects, in creation order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FrameDriver.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        // Engine components keep all their state; game scripts only public and [SerializeField] fields.
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var type = from.GetType(); type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)) || type.Assembly == typeof(Object).Assembly)
                    {
                        field.SetValue(to, Map(field.GetValue(from), map));
                    }
                }
            }
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            if (value == null)
            {
                return null;
            }
            if (map.TryGetValue(value, out object mapped))
            {
                return mapped;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Map(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                {
                    copy.Add(Map(item, map));
                }
                return copy;
            }
            // Other objects are returned as they are, so an instance of a plain serializable class
            // is shared by original and clone; Unity gives the clone its own serialized copy.
            return value;
        }
    }
}
