// Stands in for the Unity engine: MonoBehaviour, its messages found by reflection, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal readonly List<Coroutine> routines = new List<Coroutine>();
        internal bool awoken;
        internal bool started;
        internal bool live;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // An inactive object gets null here with no message; Unity also logs an error.
            if (!gameObject.activeInHierarchy)
            {
                return null;
            }
            var coroutine = new Coroutine(routine);
            routines.Add(coroutine);
            coroutine.Step();
            if (coroutine.done)
            {
                routines.Remove(coroutine);
            }
            return coroutine;
        }

        public void Invoke(string methodName, float time)
        {
            FrameDriver.invokes.Add((this, methodName, FrameDriver.time + time));
        }

        internal void Send(string message, params object[] args)
        {
            var key = (GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[key] = method;
            }
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            // enabled is only read when the object turns active; setting it later sends no
            // OnEnable or OnDisable, as Unity would.
            if (enabled && !live && gameObject.activeInHierarchy)
            {
                live = true;
                Send("OnEnable");
            }
        }

        internal void Deactivate()
        {
            if (live)
            {
                live = false;
                Send("OnDisable");
            }
            foreach (var coroutine in routines)
            {
                coroutine.done = true;
            }
            routines.Clear();
        }
    }
}
