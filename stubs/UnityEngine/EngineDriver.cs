// Stand-in for the Unity engine's player loop. The engine is not rebuilt: EngineDriver is a
// stand-in-only class through which the start and the tests run frames (Time, Start, FixedUpdate,
// Update, coroutines, OnGUI, deferred destroys), load registered scenes and feed input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineDriver
    {
        /// <summary>
        /// Every frame advances exactly this much real time, scaled by Time.timeScale for game
        /// time; Unity measures each frame instead.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        /// <summary>Where Debug.Log and the stand-ins' prints go.</summary>
        public static Action<string> Output = Console.WriteLine;

        internal static readonly List<GameObject> sObjects = new List<GameObject>();
        internal static readonly List<Object> sPendingDestroy = new List<Object>();
        internal static int sPrefabDepth;
        private static int sLoadDepth;
        private static readonly List<Component> sComponents = new List<Component>();
        private static readonly List<Component> sPendingAwake = new List<Component>();
        private static readonly List<Routine> sRoutines = new List<Routine>();
        private static readonly Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();
        private static float sFixedTime;
        internal static string sGuiClick;
        internal static bool sMouseDown;
        internal static Vector3 sMousePosition;

        private class Routine
        {
            public MonoBehaviour Owner;
            public Stack<IEnumerator> Stack = new Stack<IEnumerator>();
            public object Wait;
            public float WaitUntil;
            public Coroutine Handle = new Coroutine();
        }

        public static void RegisterScene(string name, Action build) { sScenes[name] = build; }

        public static void ClickGuiButton(string text) { sGuiClick = text; }

        public static void SetMouse(bool down, Vector3 position)
        {
            sMouseDown = down;
            sMousePosition = position;
        }

        /// <summary>Runs an IEnumerator as a coroutine owned by no object.</summary>
        public static Coroutine RunCoroutine(IEnumerator routine) { return StartCoroutine(null, routine); }

        public static void Advance(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            Time.unscaledDeltaTime = FrameTime;
            float delta = FrameTime * Time.timeScale;
            Time.time += delta;
            RunStarts();
            sFixedTime += delta;
            while (sFixedTime >= Time.fixedDeltaTime)
            {
                sFixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
            }
            Time.deltaTime = delta;
            // No LateUpdate is sent here, unlike Unity's loop.
            Broadcast("Update");
            RunRoutines();
            // OnGUI is sent once per frame, where Unity sends it once per GUI event, at least for
            // layout and repaint; a click set by ClickGuiButton lasts this one pass only.
            Broadcast("OnGUI");
            sGuiClick = null;
            FlushDestroys();
        }

        /// <summary>Drops every object, persistent ones too, and starts time, prefs and input afresh.</summary>
        public static void Reset()
        {
            foreach (GameObject go in sObjects)
            {
                go.mDestroyed = true;
                foreach (Component c in go.mComponents)
                {
                    c.mDestroyed = true;
                }
            }
            sObjects.Clear();
            sComponents.Clear();
            sPendingAwake.Clear();
            sPendingDestroy.Clear();
            sRoutines.Clear();
            sScenes.Clear();
            PlayerPrefs.DeleteAll();
            Time.time = 0;
            Time.timeScale = 1;
            sFixedTime = 0;
            sGuiClick = null;
            sMouseDown = false;
            Application.loadedLevelName = string.Empty;
        }

        /// <summary>Runs a build with Awake held back until it returns, as Unity does for Instantiate and scene loads.</summary>
        internal static void Loading(Action build)
        {
            sLoadDepth++;
            try
            {
                build();
            }
            finally
            {
                sLoadDepth--;
            }
            if (sLoadDepth == 0)
            {
                Component[] pending = sPendingAwake.ToArray();
                sPendingAwake.Clear();
                foreach (Component c in pending)
                {
                    if (!c.mDestroyed && c.gameObject.activeInHierarchy)
                    {
                        Wake(c);
                    }
                }
            }
        }

        internal static void LoadLevel(string name)
        {
            GameObject[] all = sObjects.ToArray();
            for (int i = all.Length - 1; i >= 0; i--)
            {
                if (!all[i].mDestroyed && !all[i].transform.root.gameObject.mPersistent)
                {
                    DestroyNow(all[i]);
                }
            }
            Application.loadedLevelName = name;
            Action build;
            if (sScenes.TryGetValue(name, out build))
            {
                Loading(build);
            }
            else
            {
                Debug.Log("Level '" + name + "' is not in this build: loaded empty.");
            }
            // The level number is the name's position among the registered scenes, or -1 for one
            // never registered; Unity passes the build index.
            int level = new List<string>(sScenes.Keys).IndexOf(name);
            foreach (Component c in sComponents.ToArray())
            {
                if (!c.mDestroyed && c.mAwoken)
                {
                    Call(c, "OnLevelWasLoaded", level, false);
                }
            }
        }

        internal static void Added(Component c)
        {
            if (!c.gameObject.mLive)
            {
                return;
            }
            sComponents.Add(c);
            if (sLoadDepth > 0)
            {
                sPendingAwake.Add(c);
            }
            else if (c.gameObject.activeInHierarchy)
            {
                Wake(c);
            }
        }

        private static void Wake(Component c)
        {
            if (c.mAwoken)
            {
                return;
            }
            c.mAwoken = true;
            Call(c, "Awake", null, false);
            if (!c.mDestroyed && IsEnabled(c) && c.gameObject.activeInHierarchy)
            {
                Call(c, "OnEnable", null, false);
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (!go.mLive)
            {
                return;
            }
            List<Component> comps = new List<Component>();
            comps.AddRange(go.mComponents);
            foreach (Transform child in go.transform)
            {
                Gather(child.gameObject, comps);
            }
            foreach (Component c in comps)
            {
                if (c.mDestroyed)
                {
                    continue;
                }
                if (nowActive)
                {
                    if (!c.mAwoken)
                    {
                        if (sLoadDepth == 0)
                        {
                            Wake(c);
                        }
                    }
                    else if (IsEnabled(c))
                    {
                        Call(c, "OnEnable", null, false);
                    }
                }
                else if (c.mAwoken && IsEnabled(c))
                {
                    Call(c, "OnDisable", null, false);
                }
            }
        }

        private static void Gather(GameObject go, List<Component> into)
        {
            if (!go.mActiveSelf)
            {
                return;
            }
            into.AddRange(go.mComponents);
            foreach (Transform child in go.transform)
            {
                Gather(child.gameObject, into);
            }
        }

        private static bool IsEnabled(Component c)
        {
            Behaviour b = c as Behaviour;
            return b == null || b.enabled;
        }

        private static bool IsRunning(Component c)
        {
            return !c.mDestroyed && c.mAwoken && IsEnabled(c) && c.gameObject.activeInHierarchy;
        }

        private static void RunStarts()
        {
            bool again = true;
            while (again)
            {
                again = false;
                foreach (Component c in sComponents.ToArray())
                {
                    if (!c.mStarted && IsRunning(c))
                    {
                        c.mStarted = true;
                        again = true;
                        Call(c, "Start", null, false);
                    }
                }
            }
        }

        private static void Broadcast(string message)
        {
            foreach (Component c in sComponents.ToArray())
            {
                if (c.mStarted && IsRunning(c))
                {
                    Call(c, message, null, false);
                }
            }
        }

        /// <summary>Calls a Unity message by name, private ones and base classes' too; exceptions are logged as Unity does.</summary>
        internal static void Call(Component target, string name, object arg, bool withArg)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null)
            {
                return;
            }
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                {
                    m.Invoke(target, null);
                }
                else if (ps.Length == 1)
                {
                    m.Invoke(target, new object[] { arg });
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        private static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (sMethods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(Component) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract)
                    {
                        found = m;
                        break;
                    }
                }
            }
            sMethods[key] = found;
            return found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine();
            r.Owner = owner;
            r.Stack.Push(routine);
            Step(r);
            if (!r.Handle.mDone)
            {
                sRoutines.Add(r);
            }
            return r.Handle;
        }

        private static void Step(Routine r)
        {
            while (r.Stack.Count > 0)
            {
                IEnumerator top = r.Stack.Peek();
                if (!top.MoveNext())
                {
                    r.Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    r.Stack.Push((IEnumerator)y);
                    continue;
                }
                // Every other yield, such as null or a Coroutine handle, resumes on the next
                // frame, unlike Unity, which waits for a yielded Coroutine to finish.
                r.Wait = y;
                if (y is WaitForSeconds)
                {
                    r.WaitUntil = Time.time + ((WaitForSeconds)y).mSeconds;
                }
                return;
            }
            r.Handle.mDone = true;
        }

        private static void RunRoutines()
        {
            foreach (Routine r in sRoutines.ToArray())
            {
                if (r.Handle.mDone)
                {
                    continue;
                }
                if (!ReferenceEquals(r.Owner, null) && (r.Owner.mDestroyed || !r.Owner.gameObject.activeInHierarchy))
                {
                    r.Handle.mDone = true;
                    continue;
                }
                if (r.Wait is WaitForSeconds && Time.time < r.WaitUntil)
                {
                    continue;
                }
                Step(r);
            }
            sRoutines.RemoveAll(r => r.Handle.mDone);
        }

        private static void FlushDestroys()
        {
            while (sPendingDestroy.Count > 0)
            {
                Object[] pending = sPendingDestroy.ToArray();
                sPendingDestroy.Clear();
                foreach (Object o in pending)
                {
                    DestroyNow(o);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsDead(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = obj as Component;
                if (c != null)
                {
                    c.mDestroyed = true;
                    c.gameObject.mComponents.Remove(c);
                    if (c.mAwoken)
                    {
                        // OnDisable is not sent before OnDestroy here, unlike Unity, which
                        // disables an enabled, active component first.
                        Call(c, "OnDestroy", null, false);
                    }
                    sComponents.Remove(c);
                }
                else
                {
                    obj.mDestroyed = true;
                }
                return;
            }
            foreach (Transform child in go.transform)
            {
                DestroyNow(child.gameObject);
            }
            go.transform.parent = null;
            go.mDestroyed = true;
            foreach (Component c in go.mComponents.ToArray())
            {
                c.mDestroyed = true;
                if (c.mAwoken)
                {
                    // As with a lone component, no OnDisable precedes this OnDestroy.
                    Call(c, "OnDestroy", null, false);
                }
                sComponents.Remove(c);
            }
            sObjects.Remove(go);
        }
    }
}
