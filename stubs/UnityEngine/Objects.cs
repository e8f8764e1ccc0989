// Stand-in for UnityEngine.Object, GameObject, Component, MonoBehaviour and ScriptableObject (Unity engine, the host).
// There is no scene graph: a GameObject holds its components, and the player loop calls Awake, Start and Update.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static void Destroy(Object obj)
        {
            // Destroying a GameObject only marks it here, and it leaves the list at the next
            // RunFrame, while a component is removed at once. Unity defers both to the end of the
            // frame and calls OnDestroy, which this stub never calls.
            if (obj is GameObject gameObject)
                gameObject.IsDestroyed = true;
            else if (obj is Component component)
                component.gameObject?.Remove(component);
        }

        /// <summary>
        /// Empty here, while Unity moves the object so it survives scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class GameObject : Object
    {
        private static readonly List<GameObject> AllGameObjects = new List<GameObject>();
        private readonly List<Component> _components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            AllGameObjects.Add(this);
        }

        internal bool IsDestroyed { get; set; }

        public IReadOnlyList<Component> Components => _components;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            _components.Add(component);
            (component as MonoBehaviour)?.RunAwake();
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var component in _components)
                if (component is T found)
                    return found;
            return null;
        }

        internal void Remove(Component component) => _components.Remove(component);

        // Raised after each frame's updates; UniRx's EveryUpdate and main-thread scheduler follow it.
        internal static event Action FrameUpdated;

        // One frame of the player loop: Start once, then Update, for every live behaviour.
        public static void RunFrame()
        {
            AllGameObjects.RemoveAll(gameObject => gameObject.IsDestroyed);
            foreach (var gameObject in AllGameObjects.ToArray())
            foreach (var component in gameObject._components.ToArray())
                (component as MonoBehaviour)?.RunFrame();
            Time.frameCount++;
            Time.time += Time.deltaTime;
            FrameUpdated?.Invoke();
        }

        public static void DestroyAll()
        {
            foreach (var gameObject in AllGameObjects)
                gameObject.IsDestroyed = true;
            AllGameObjects.Clear();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private bool _started;
        private System.Threading.Tasks.Task _start;

        internal void RunAwake()
        {
            Invoke("Awake");
        }

        // An async Start (a UniTask) that fails throws from the next frame, where Unity would log what UniTask reports.
        internal void RunFrame()
        {
            if (!enabled)
                return;
            if (!_started)
            {
                _started = true;
                _start = Invoke("Start") is Cysharp.Threading.Tasks.UniTask start ? start.AsTask() : null;
            }
            else if (_start is { IsFaulted: true })
            {
                var failed = _start;
                _start = null;
                failed.GetAwaiter().GetResult();
            }
            Invoke("Update");
        }

        private object Invoke(string method)
        {
            var methodInfo = GetType().GetMethod(method,
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
                null, Type.EmptyTypes, null);
            return methodInfo?.Invoke(this, null);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }
}
