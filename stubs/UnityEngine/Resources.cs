// Stand-in for the Unity engine: assets, Resources.Load and the layout files prefabs are built from.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Mesh : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;

        internal Material()
        {
        }

        public Material(Material source)
        {
            // Only name and color are copied here; Unity's copy constructor takes the source's
            // shader and all its properties.
            name = source.name;
            color = source.color;
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        private static Dictionary<string, Type> componentTypes;

        public static Object Load(string path)
        {
            // Unity's Resources.Load(path) returns the asset at path whatever its type; this stub
            // always asks for a GameObject.
            return Load(path, typeof(GameObject));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // A GameObject is a prefab built from Resources/<path>.txt; the art the project lacks is a blank placeholder.
        public static Object Load(string path, Type type)
        {
            if (type == typeof(Object))
                type = typeof(GameObject);
            string key = type.FullName + ":" + path;
            Object asset;
            if (cache.TryGetValue(key, out asset))
                return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            string lastName = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(GameObject) || type == typeof(TextAsset))
            {
                if (!File.Exists(file))
                    return null;
                string text = File.ReadAllText(file);
                if (type == typeof(TextAsset))
                {
                    TextAsset textAsset = new TextAsset();
                    textAsset.text = text;
                    asset = textAsset;
                }
                else
                {
                    GameObject prefab = Build(text, file, lastName, false);
                    prefab.layoutText = text;
                    prefab.layoutFile = file;
                    asset = prefab;
                }
                asset.name = lastName;
            }
            else if (type == typeof(Sprite) || type == typeof(Material) || type == typeof(Mesh) || type == typeof(AudioClip))
            {
                // These are blank objects made whether or not any asset exists, where Unity gives
                // null for a missing one. Every other type gives null here.
                asset = (Object)Activator.CreateInstance(type, true);
                // The name is the whole path, such as UI/Store_icon_kill, where Unity names an
                // asset after its file alone.
                asset.name = path;
            }
            else
            {
                return null;
            }
            cache[key] = asset;
            return asset;
        }

        // Each line "path: Type Type ..." names an object by its path from the root ("" is the root) and its components.
        internal static GameObject Build(string text, string file, string rootName, bool scene)
        {
            Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
            GameObject root = new GameObject(rootName, scene);
            made[""] = root;
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                if (line.Length == 0 || line[0] == '#')
                    continue;
                // A line without a colon is a bare path: objects with no components.
                int colon = line.IndexOf(':');
                if (colon < 0)
                {
                    colon = line.Length;
                    line += ":";
                }
                GameObject go = MakePath(made, line.Substring(0, colon).Trim(), scene);
                foreach (string typeName in line.Substring(colon + 1).Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Type type = ComponentType(typeName);
                    if (type == null)
                        throw new InvalidDataException(file + ", line " + (i + 1) + ": unknown or ambiguous component type " + typeName);
                    if (!typeof(Transform).IsAssignableFrom(type))
                        go.AddComponent(type);
                }
            }
            return root;
        }

        private static GameObject MakePath(Dictionary<string, GameObject> made, string path, bool scene)
        {
            GameObject go;
            if (made.TryGetValue(path, out go))
                return go;
            int slash = path.LastIndexOf('/');
            GameObject parent = MakePath(made, slash < 0 ? "" : path.Substring(0, slash), scene);
            go = new GameObject(path.Substring(slash + 1), scene);
            go.transform.SetParent(parent.transform);
            made[path] = go;
            return go;
        }

        // By simple name among the Component classes of this assembly (the engine and the game are built together).
        private static Type ComponentType(string name)
        {
            if (componentTypes == null)
            {
                componentTypes = new Dictionary<string, Type>();
                foreach (Type t in typeof(Component).Assembly.GetTypes())
                {
                    if (t.IsSubclassOf(typeof(Component)) && !t.IsAbstract && !t.IsGenericTypeDefinition)
                        componentTypes[t.Name] = componentTypes.ContainsKey(t.Name) ? null : t;
                }
            }
            Type type;
            componentTypes.TryGetValue(name, out type);
            return type;
        }
    }
}
