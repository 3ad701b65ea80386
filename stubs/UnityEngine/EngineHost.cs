// Stand-in for the Unity engine: the host's part (not Unity's): the live scene, the life cycle and the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        private sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public bool done;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> pending = new List<Object>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<Tuple<Type, string>, MethodInfo> messages = new Dictionary<Tuple<Type, string>, MethodInfo>();
        private static int frame;
        private static bool inFrame;

        // The live root objects (the scene's and the DontDestroyOnLoad ones) in creation order.
        public static GameObject[] Roots { get { return roots.ToArray(); } }

        // One frame: a pending scene load, Starts, Updates, coroutines, then the frame's Destroys.
        public static void RunFrame()
        {
            frame++;
            inFrame = true;
            try
            {
                SceneManager.LoadPending();
                MonoBehaviour[] snapshot = behaviours.ToArray();
                foreach (MonoBehaviour b in snapshot)
                {
                    if (!b.m_Destroyed && b.m_Awoken && !b.m_Started && b.enabled && b.gameObject.activeInHierarchy)
                    {
                        b.m_Started = true;
                        Send(b, "Start");
                    }
                }
                foreach (MonoBehaviour b in snapshot)
                    if (!b.m_Destroyed && b.m_Started && b.enabled && b.gameObject.activeInHierarchy)
                        Send(b, "Update");
                foreach (Routine r in routines.ToArray())
                {
                    if (r.done || r.frame > frame)
                        continue;
                    // A destroyed or inactive owner drops the coroutine.
                    if (r.owner == null || !r.owner.gameObject.activeInHierarchy || !r.body.MoveNext())
                        r.done = true;
                    r.frame = frame + 1;
                    if (r.done)
                        routines.Remove(r);
                }
                while (pending.Count > 0)
                {
                    Object obj = pending[0];
                    pending.RemoveAt(0);
                    DestroyNow(obj);
                }
            }
            finally
            {
                inFrame = false;
            }
        }

        // For tests: destroys every object at once and puts the engine's state back to its defaults.
        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray())
                DestroyNow(root);
            pending.Clear();
            routines.Clear();
            GameObject.loading = 0;
            SceneManager.Reset();
            Input.Reset();
            Screen.width = 1080;
            Screen.height = 1920;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        // Work done between frames belongs to the coming frame, so its coroutines resume in the frame after that.
        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine();
            r.owner = owner;
            r.body = body;
            r.frame = (inFrame ? frame : frame + 1) + 1;
            if (body.MoveNext())
                routines.Add(r);
        }

        // Awake for every component not yet awake in the part of the tree that is active, parents before children.
        internal static void AwakeTree(GameObject go)
        {
            if (go.scene && GameObject.loading == 0)
                AwakeActive(go);
        }

        private static void AwakeActive(GameObject go)
        {
            if (go.m_Destroyed || !go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (!c.m_Awoken && !c.m_Destroyed && go.activeInHierarchy)
                {
                    c.m_Awoken = true;
                    Send(c, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                AwakeActive(child.gameObject);
        }

        // A parameterless life-cycle method of any access in the script's class hierarchy; an IEnumerator one runs as a coroutine.
        internal static void Send(Component c, string message)
        {
            if (!(c is MonoBehaviour))
                return;
            Tuple<Type, string> key = Tuple.Create(c.GetType(), message);
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                for (Type t = c.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            if (method == null)
                return;
            IEnumerator routine = method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null) as IEnumerator;
            if (routine != null)
                ((MonoBehaviour)c).StartCoroutine(routine);
        }

        // A GameObject goes with its children and components; assets and prefabs are never destroyed.
        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            List<Component> killed = new List<Component>();
            if ((object)go != null && go.scene)
            {
                Transform t = go.transform;
                if ((object)t.parentT != null)
                    t.parentT.children.Remove(t);
                else
                    roots.Remove(go);
                MarkTree(go, killed);
            }
            else if ((object)comp != null && comp.gameObject.scene && !(comp is Transform))
            {
                comp.gameObject.components.Remove(comp);
                comp.m_Destroyed = true;
                killed.Add(comp);
            }
            behaviours.RemoveAll(b => b.m_Destroyed);
            foreach (Component c in killed)
                if (c.m_Awoken)
                    Send(c, "OnDestroy");
        }

        private static void MarkTree(GameObject go, List<Component> killed)
        {
            go.m_Destroyed = true;
            foreach (Component c in go.components)
            {
                c.m_Destroyed = true;
                killed.Add(c);
            }
            foreach (Transform child in go.transform.children)
                MarkTree(child.gameObject, killed);
        }

        // Every active scene object, depth-first from the roots in creation order.
        internal static List<GameObject> ActiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in roots)
                AddActive(root, list);
            return list;
        }

        internal static void AddActive(GameObject go, List<GameObject> list)
        {
            if (!go.activeSelf)
                return;
            list.Add(go);
            foreach (Transform child in go.transform.children)
                AddActive(child.gameObject, list);
        }
    }
}
