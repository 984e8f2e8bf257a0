// Stand-in for Unity's engine: the frame loop. Frames is not Unity API but the stand-in's own,
// called by the start and the tests in place of the engine's player loop.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Not Unity API: runs frames at a fixed step, takes the space key, and holds the live objects,
    /// the scene builders and the Resources assets.
    /// </summary>
    public static class Frames
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly List<Object> Assets = new List<Object>();
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static readonly List<(Object Target, float Time)> Doomed = new List<(Object, float)>();
        internal static float Now;
        static bool KeyDown, KeyUp;

        /// <summary>
        /// The space key goes down or up; Input answers it in the next frame.
        /// </summary>
        public static void Key(bool down)
        {
            if (down)
                KeyDown = true;
            else
                KeyUp = true;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
                Next();
        }

        /// <summary>
        /// One frame: pending Starts, FixedUpdate, the physics step, Update, due coroutines and
        /// invokes, then the end of the frame.
        /// </summary>
        public static void Next()
        {
            Input.Down = KeyDown;
            Input.Up = KeyUp;
            KeyDown = KeyUp = false;
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => !b.Started))
            {
                behaviour.Started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
                behaviour.Send("FixedUpdate");
            Physics2D.Step();
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
                behaviour.Send("Update");
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
                behaviour.Tick(false);
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
                behaviour.Tick(true);
            foreach (var doomed in Doomed.ToArray())
                if (doomed.Time <= Now + 0.001f)
                {
                    Doomed.Remove(doomed);
                    Object.DestroyImmediate(doomed.Target);
                }
            Input.Down = Input.Up = false;
            Now += Time.deltaTime;
        }

        internal static T[] Live<T>()
        {
            return Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.Components).OfType<T>().ToArray();
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => 0.02f * timeScale;
    }

    public enum KeyCode
    {
        Space = 32
    }

    public static class Input
    {
        internal static bool Down, Up;

        public static bool GetKeyDown(KeyCode key)
        {
            return Down;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return Up;
        }
    }
}
