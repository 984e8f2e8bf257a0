// Stand-in for Unity's engine: objects, components, messages, coroutines and invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine holds; a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool Destroyed;
        internal virtual bool Dead => Destroyed;

        static bool Null(Object o) => o is null || o.Dead;
        public static implicit operator bool(Object o) => !Null(o);
        public static bool operator ==(Object a, Object b) => Null(a) || Null(b) ? Null(a) && Null(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Clones the game object with its children and public fields; references inside it follow.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = Clone(source, null, map);
            foreach (var pair in map)
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    // Copies only public instance fields, whereas Unity also copies private fields
                    // marked SerializeField.
                    object value = field.GetValue(pair.Key);
                    field.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out Object mapped) ? mapped : value);
                }
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.Wake();
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { activeSelf = source.activeSelf };
            copy.transform.SetParent(parent);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.Components.Skip(1))
                map[component] = copy.Add((Component)Activator.CreateInstance(component.GetType()));
            foreach (Transform child in source.transform.Children)
                Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>
        /// Destroys the object at the end of the frame, after the given seconds.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            Frames.Doomed.Add((obj, Frames.Now + t));
        }

        public static void DestroyImmediate(Object obj)
        {
            // A destroyed component is only flagged and stays in its object's list, so its script
            // still gets Update; Unity removes it and stops calling it.
            obj.Destroyed = true;
            if (obj is GameObject g)
            {
                Frames.Objects.Remove(g);
                foreach (Transform child in g.transform.Children.ToArray())
                    DestroyImmediate(child.gameObject);
                g.transform.SetParent(null);
            }
        }

        /// <summary>
        /// Accepts only a game object, throwing on a component, and merely flags it; Unity also
        /// accepts a component and keeps its game object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).Kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Frames.Live<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool Kept;
        internal readonly List<Component> Components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            Frames.Objects.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform => (Transform)Components[0];
        public GameObject gameObject => this;

        /// <summary>
        /// Sends no OnEnable or OnDisable, and deactivating leaves coroutines in place to resume on
        /// reactivation; Unity sends both messages and stops the coroutines of a deactivated
        /// object.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = (T)Add(new T());
            Wake();
            return component;
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            Components.Add(component);
            return component;
        }

        /// <summary>
        /// Sends Awake to the behaviours that are active in the hierarchy and have not had it.
        /// </summary>
        internal void Wake()
        {
            if (!activeInHierarchy)
                return;
            foreach (MonoBehaviour behaviour in Components.OfType<MonoBehaviour>().ToArray())
                behaviour.Wake();
            foreach (Transform child in transform.Children.ToArray())
                child.gameObject.Wake();
        }

        internal void Send(string message, object arg)
        {
            foreach (MonoBehaviour behaviour in Components.OfType<MonoBehaviour>().ToArray())
                behaviour.Send(message, arg);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Dead => Destroyed || gameObject.Destroyed;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Position relative to the parent, without rotation or scale; children move with their parent.
    /// </summary>
    public class Transform : Component
    {
        Transform Parent;
        internal readonly List<Transform> Children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation;

        public Vector3 position
        {
            get => Parent == null ? localPosition : Parent.position + localPosition;
            set => localPosition = Parent == null ? value : value - Parent.position;
        }

        public Transform parent
        {
            get => Parent;
            set
            {
                Vector3 world = position;
                SetParent(value);
                position = world;
            }
        }

        internal void SetParent(Transform value)
        {
            Parent?.Children.Remove(this);
            Parent = value;
            value?.Children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// The frame loop never checks this flag for scripts, so a disabled MonoBehaviour still
        /// gets Start, FixedUpdate and Update, which Unity skips; colliders do honour the flag.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine
        {
            public IEnumerator Body;
            public float Time;
            public bool EndOfFrame;
        }

        bool Awoken;
        internal bool Started;
        readonly List<Routine> Routines = new List<Routine>();
        readonly List<Routine> Invokes = new List<Routine>();

        internal void Wake()
        {
            if (!Awoken)
            {
                Awoken = true;
                Send("Awake");
            }
        }

        /// <summary>
        /// Calls the named method, public or private, if the script has it.
        /// </summary>
        internal object Send(string message, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return method?.Invoke(this, args.Take(method.GetParameters().Length).ToArray());
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Begin(Routines, routine);
        }

        public void StartCoroutine(string methodName, object value)
        {
            StartCoroutine((IEnumerator)Send(methodName, value));
        }

        public void StopAllCoroutines()
        {
            Routines.Clear();
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Begin(Invokes, Repeat(methodName, time, repeatRate));
        }

        public void CancelInvoke()
        {
            Invokes.Clear();
        }

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Send(methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }

        void Begin(List<Routine> list, IEnumerator body)
        {
            Routine routine = new Routine { Body = body };
            list.Add(routine);
            Resume(list, routine);
        }

        /// <summary>
        /// Resumes the coroutines and invokes that are due.
        /// </summary>
        internal void Tick(bool endOfFrame)
        {
            foreach (List<Routine> list in new[] { Routines, Invokes })
                foreach (Routine routine in list.ToArray())
                    if (list.Contains(routine) && routine.EndOfFrame == endOfFrame && (endOfFrame || routine.Time <= Frames.Now))
                        Resume(list, routine);
        }

        void Resume(List<Routine> list, Routine routine)
        {
            try
            {
                if (!routine.Body.MoveNext())
                {
                    list.Remove(routine);
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                list.Remove(routine);
                return;
            }
            object wait = routine.Body.Current;
            routine.EndOfFrame = wait is WaitForEndOfFrame;
            routine.Time = Frames.Now + (wait is WaitForSeconds seconds ? seconds.Seconds - 0.001f : 0.01f);
        }
    }

    public class WaitForSeconds
    {
        internal float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }
}
