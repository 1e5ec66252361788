// Stand-in for the Unity engine (UnityEngine), not the engine: just the types the add-on uses, for building and running it outside Unity.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        private List<Component> components = new List<Component>();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T)
                    return (T)component;
            }
            return null;
        }

        // How the engine calls Update, FixedUpdate and the like: the named method on each component that has one, public or not.
        public void SendMessage(string methodName)
        {
            foreach (Component component in components)
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                // A missing method is skipped silently here, unlike Unity, whose SendMessage by
                // default logs an error.
                if (method != null)
                    method.Invoke(component, null);
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public static class Application
    {
        // False until the host enters play mode.
        public static bool isPlaying { get; set; }
    }

    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
    }
}
