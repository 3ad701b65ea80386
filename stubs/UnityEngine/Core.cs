// Stand-in for the Unity engine: objects, game objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int lastId;
        private readonly int id = ++lastId;
        private string objectName = "";
        internal bool m_Destroyed;

        // A component's name is its GameObject's.
        public string name
        {
            get { return Named().objectName; }
            set { Named().objectName = value; }
        }

        private Object Named()
        {
            Component c = this as Component;
            return (object)c != null ? c.m_GameObject : this;
        }

        // Carried out at the end of the frame (EngineHost.RunFrame).
        public static void Destroy(Object obj)
        {
            if (obj != null)
                EngineHost.pending.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
            if ((object)go == null)
                return;
            Transform t = go.transform;
            while ((object)t.parentT != null)
                t = t.parentT;
            t.m_GameObject.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        public static Object Instantiate(Object original)
        {
            return Instantiate(original, null);
        }

        // Only a prefab (a GameObject from Resources.Load) can be copied: the copy is built afresh from its layout.
        public static Object Instantiate(Object original, Transform parent)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject prefab = original as GameObject;
            if ((object)prefab == null || prefab.layoutText == null)
                throw new NotSupportedException("Only a prefab loaded by Resources.Load can be instantiated: " + original.name);
            GameObject copy;
            GameObject.loading++;
            try
            {
                copy = Resources.Build(prefab.layoutText, prefab.layoutFile, prefab.name + "(Clone)", true);
                if (parent != null)
                    copy.transform.SetParent(parent);
            }
            finally
            {
                GameObject.loading--;
            }
            EngineHost.AwakeTree(copy);
            return copy;
        }

        // As in Unity, a destroyed object compares equal to null and is false.
        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.m_Destroyed;
            bool bNull = (object)b == null || b.m_Destroyed;
            return aNull || bNull ? aNull && bNull : (object)a == (object)b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return (other == null || other is Object) && this == (Object)other;
        }

        public override int GetHashCode()
        {
            return id;
        }
    }

    public sealed class GameObject : Object
    {
        // Above zero while Instantiate builds a copy: no Awake until it is whole.
        internal static int loading;
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool scene;
        internal bool kept;
        internal string layoutText;
        internal string layoutFile;
        private readonly RectTransform rect;
        private bool active = true;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool scene)
        {
            this.name = name;
            this.scene = scene;
            // Every object gets a RectTransform here, whereas Unity gives a plain Transform to
            // objects that are not UI.
            rect = new RectTransform();
            rect.m_GameObject = this;
            components.Add(rect);
            if (scene)
                EngineHost.roots.Add(this);
        }

        public Transform transform { get { return rect; } }

        public GameObject gameObject { get { return this; } }

        public int layer { get; set; }

        /// <summary>
        /// Any string is accepted here, unlike Unity, which throws for a tag that is not defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = rect; (object)t != null; t = t.parentT)
                    if (!t.m_GameObject.active)
                        return false;
                return true;
            }
        }

        /// <summary>
        /// No OnEnable or OnDisable is sent here, unlike Unity, which calls them on the behaviours
        /// when the object turns on or off.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            if (value)
                EngineHost.AwakeTree(this);
        }

        public T GetComponent<T>()
        {
            T[] found = GetComponents<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T)
                    found.Add((T)(object)c);
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            components.Add(c);
            if (scene && !m_Destroyed)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if ((object)b != null)
                    EngineHost.behaviours.Add(b);
                if (loading == 0 && activeInHierarchy)
                {
                    c.m_Awoken = true;
                    EngineHost.Send(c, "Awake");
                }
            }
            return c;
        }

        // Self first, then the children depth-first; active objects only.
        public T GetComponentInChildren<T>()
        {
            List<GameObject> list = new List<GameObject>();
            if (activeInHierarchy)
                EngineHost.AddActive(this, list);
            foreach (GameObject go in list)
                if (go.GetComponent<T>() != null)
                    return go.GetComponent<T>();
            return default(T);
        }

        // Active objects only; a name with '/' is a path from a root object's name.
        public static GameObject Find(string name)
        {
            bool isPath = name.IndexOf('/') >= 0;
            string wanted = name.TrimStart('/');
            foreach (GameObject go in EngineHost.ActiveObjects())
            {
                string path = go.name;
                for (Transform t = go.rect.parentT; isPath && (object)t != null; t = t.parentT)
                    path = t.name + "/" + path;
                if (path == wanted)
                    return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.transform; } }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // EngineHost never looks at what the routine yields and resumes it once a frame,
            // unlike Unity, where a WaitForSeconds or a nested coroutine decides when it resumes.
            EngineHost.StartRoutine(this, routine);
            return new Coroutine();
        }
    }

    public sealed class Coroutine
    {
        internal Coroutine()
        {
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        // No rotation or scale maths: the sum of the local positions up the chain.
        public Vector3 position
        {
            get
            {
                Vector3 p = localPosition;
                for (Transform t = parentT; (object)t != null; t = t.parentT)
                    p += t.localPosition;
                return p;
            }
            set
            {
                localPosition = (object)parentT != null ? value - parentT.position : value;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform parent
        {
            get { return parentT; }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>
        /// worldPositionStays is ignored here and localPosition is kept, so the world position
        /// moves with the new parent, unlike Unity, which by default recomputes the local values to
        /// keep the world position.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            // A destroyed parent counts as none.
            p = p ? p : null;
            if ((object)p == (object)parentT || m_Destroyed)
                return;
            for (Transform t = p; (object)t != null; t = t.parentT)
                if ((object)t == (object)this)
                    return;
            if ((object)parentT != null)
                parentT.children.Remove(this);
            else if (m_GameObject.scene)
                EngineHost.roots.Remove(m_GameObject);
            parentT = p;
            if ((object)p != null)
                p.children.Add(this);
            else if (m_GameObject.scene)
                EngineHost.roots.Add(m_GameObject);
            EngineHost.AwakeTree(m_GameObject);
        }

        // Each segment names a direct child, inactive ones included; the first match in creation order.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0)
                    continue;
                t = t.children.Find(child => child.name == part);
                if ((object)t == null)
                    return null;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin { get; set; }

        public Vector2 offsetMax { get; set; }

        public Vector2 sizeDelta { get; set; }
    }
}
