// Stand-in for the Unity engine: objects, components and behaviours, with only the members that
// the game's scripts and the host (example, tests) call. Not the engine: nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name;

        /// <summary>
        /// As in Unity, a destroyed object compares equal to null and is false.
        /// </summary>
        public static implicit operator bool(Object obj) => !IsNull(obj);

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj.destroyed;

        /// <summary>
        /// Destroyed at the end of the frame (at once between frames); a GameObject's children go
        /// with it.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            // No scenes are loaded, so every object already lives on.
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
            {
                behaviour.Activate();
            }
            return component;
        }

        /// <summary>
        /// In this stub a destroyed component stays in the list, so this can return it, and it
        /// compares equal to null, even when another live component of type T follows. Unity drops
        /// a destroyed component, so it would find that other one.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (value == active)
            {
                return;
            }
            List<MonoBehaviour> before = Behaviours().Where(b => b.gameObject.activeInHierarchy).ToList();
            active = value;
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                bool now = behaviour.gameObject.activeInHierarchy;
                if (now && !before.Contains(behaviour))
                {
                    behaviour.Activate();
                }
                else if (!now && before.Contains(behaviour))
                {
                    behaviour.Deactivate();
                }
            }
        }

        /// <summary>
        /// The behaviours of this object and of every object below it.
        /// </summary>
        internal IEnumerable<MonoBehaviour> Behaviours() =>
            components.OfType<MonoBehaviour>().Concat(transform.Cast<Transform>().SelectMany(t => t.gameObject.Behaviours())).ToList();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public virtual Transform transform => gameObject.transform;

        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (value == isEnabled)
                {
                    return;
                }
                isEnabled = value;
                if (this is MonoBehaviour behaviour && gameObject.activeInHierarchy)
                {
                    behaviour.Send(value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>
        /// Runs the coroutine up to its first yield at once; the engine resumes it after later frames'
        /// Updates.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // In this stub StartCoroutine returns nothing, unlike Unity, which returns a Coroutine
            // handle that can be yielded or passed to StopCoroutine.
            Coroutine coroutine = new Coroutine { routine = routine };
            coroutines.Add(coroutine);
            coroutine.Step();
            if (coroutine.done)
            {
                coroutines.Remove(coroutine);
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in coroutines)
            {
                coroutine.done = true;
            }
            coroutines.Clear();
        }

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (enabled && gameObject.activeInHierarchy)
            {
                Send("OnEnable");
            }
        }

        internal void Deactivate()
        {
            StopAllCoroutines();
            if (enabled)
            {
                Send("OnDisable");
            }
        }

        /// <summary>
        /// Calls a message method (Awake, Update, OnApplicationPause...) by name, private or not, as
        /// Unity does.
        /// </summary>
        internal void Send(string message, params object[] args)
        {
            var key = (GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (Type type = GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                        | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                }
                messages[key] = method;
            }
            try
            {
                method?.Invoke(this, args);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static readonly Dictionary<(Type, string), System.Reflection.MethodInfo> messages =
            new Dictionary<(Type, string), System.Reflection.MethodInfo>();
    }

    class Coroutine
    {
        internal IEnumerator routine;
        internal bool done;
        int yieldFrame;
        float resumeTime;

        /// <summary>
        /// Resumes after a later frame's Updates: null waits one frame, WaitForSeconds until Time.time.
        /// </summary>
        internal bool Due => !done && Engine.frameCount > yieldFrame && Time.time >= resumeTime;

        internal void Step()
        {
            done = !routine.MoveNext();
            yieldFrame = Engine.frameCount;
            // In this stub any yielded value other than WaitForSeconds waits one frame, including
            // a nested IEnumerator or routine. Unity first runs that nested routine to its end.
            resumeTime = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
