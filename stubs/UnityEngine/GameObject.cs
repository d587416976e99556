// Stands in for the Unity engine: GameObject, with activation and the lifecycle messages it sends.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            FrameDriver.objects.Add(this);
        }

        public Transform transform { get; private set; }
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when the tag set is not defined in
        /// its tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name)
        {
            // Only an exact name matches here; Unity's Find also takes a slash-separated path
            // through the hierarchy.
            return FrameDriver.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy && !FrameDriver.loading)
            {
                behaviour.Activate();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive != activeInHierarchy && !FrameDriver.loading)
            {
                Changed(activeInHierarchy);
            }
        }

        // Tells this object and the children that follow it that they became active or inactive.
        internal void Changed(bool active)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                if (active)
                {
                    behaviour.Activate();
                }
                else
                {
                    behaviour.Deactivate();
                }
            }
            foreach (var child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Changed(active);
                }
            }
        }

        internal GameObject Clone(Dictionary<object, object> map)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            copy.transform.localScale = transform.localScale;
            foreach (var component in components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(clone);
                map[component] = clone;
            }
            foreach (var child in transform.children)
            {
                child.gameObject.Clone(map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        internal void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            if (activeInHierarchy)
            {
                Changed(false);
            }
            destroyed = true;
            foreach (var child in transform.children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            foreach (var behaviour in components.OfType<MonoBehaviour>().Where(b => b.awoken))
            {
                behaviour.Send("OnDestroy");
            }
            transform.SetParent(null);
            FrameDriver.objects.Remove(this);
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }
    }
}
