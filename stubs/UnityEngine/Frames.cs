// Stand-in for the Unity engine: the player loop that runs frames, and the clock.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Frames
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> destroys = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static Exception error;

        // Start of the components not yet started, then Update, then LateUpdate, then the
        // destroys; an exception is reported after the frame has been completed.
        public static void Run()
        {
            error = null;
            DoDestroys();
            // Only Start, Update and LateUpdate are ever called; Awake, OnEnable, OnDisable and
            // OnDestroy never run in this stub, unlike Unity, which calls them.
            foreach (Component c in Live(false))
            {
                c.started = true;
                Call(c, "Start");
            }
            foreach (Component c in Live(true))
            {
                Call(c, "Update");
            }
            foreach (Component c in Live(true))
            {
                Call(c, "LateUpdate");
            }
            DoDestroys();
            Input.EndFrame();
            Time.time += Time.deltaTime;
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        public static void Run(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Run();
            }
        }

        public static void RunFor(float seconds)
        {
            Run((int)Math.Ceiling(seconds / Time.deltaTime - 0.001));
        }

        private static Component[] Live(bool started)
        {
            return components.Where(c => c is MonoBehaviour && c.started == started && !c.destroyed && c.gameObject.activeInHierarchy).ToArray();
        }

        private static void DoDestroys()
        {
            while (destroys.Count > 0)
            {
                Object obj = destroys[0];
                destroys.RemoveAt(0);
                Object.DestroyNow(obj);
            }
        }

        private static void Call(Component c, string name)
        {
            if (c.destroyed)
            {
                return;
            }
            if (!methods.TryGetValue((c.GetType(), name), out MethodInfo m))
            {
                for (Type t = c.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(c.GetType(), name)] = m;
            }
            try
            {
                m?.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                if (error == null)
                {
                    error = e.InnerException;
                }
                else
                {
                    Console.Error.WriteLine(e.InnerException);
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            // A fixed sixtieth of a second in this stub, unlike Unity, where deltaTime is the
            // measured length of the last frame.
            get { return 1f / 60; }
        }

        public static float time { get; internal set; }
    }
}
