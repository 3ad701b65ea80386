// Stand-in for the Unity engine: application, screen, input, log, JSON, attributes, the phone's Java bridge, scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor
    }

    public enum NetworkReachability
    {
        NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// A fixed value here, unlike Unity, which returns the bundle identifier from the player
        /// settings.
        /// </summary>
        public static string identifier { get { return "com.company.game"; } }

        /// <summary>
        /// Unity gives a per-platform user data folder; this one comes from an environment variable
        /// or a folder under the working directory, created on each read.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;

        public static int height { get; set; } = 1920;
    }

    // SetMouseButton and SetAxis are the host's, not Unity's.
    public static class Input
    {
        private static readonly HashSet<int> buttons = new HashSet<int>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButton(int button)
        {
            return buttons.Contains(button);
        }

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static void SetMouseButton(int button, bool down)
        {
            if (down)
                buttons.Add(button);
            else
                buttons.Remove(button);
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void Reset()
        {
            buttons.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions compact = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// System.Text.Json writes public fields and public properties here, unlike Unity's
        /// JsonUtility, which writes public fields and [SerializeField] private fields but no
        /// properties.
        /// </summary>
        public static string ToJson(object obj)
        {
            return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), compact);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, compact);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    // The phone is a device: no Java here, each call made on it is only printed. As in Unity, the
    // bridge is there on Android alone: elsewhere making a Java object fails.
    public class AndroidJavaObject
    {
        internal string m_Description;

        internal AndroidJavaObject()
        {
        }

        public AndroidJavaObject(string className, params object[] args)
        {
            RequireAndroid();
            m_Description = className;
            Debug.Log("[phone] new " + className + "(" + Join(args) + ")");
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("[phone] " + m_Description + "." + methodName + "(" + Join(args) + ")");
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return Result<ReturnType>(m_Description + "." + methodName + "(" + Join(args) + ")");
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return Call<ReturnType>(methodName, args);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return Result<FieldType>(m_Description + "." + fieldName);
        }

        public override string ToString()
        {
            return m_Description;
        }

        internal static void RequireAndroid()
        {
            if (Application.platform != RuntimePlatform.Android)
                throw new Exception("JNI: no Java VM on " + Application.platform);
        }

        private static string Join(object[] args)
        {
            return args == null ? "" : string.Join(", ", args);
        }

        // A Java object result is a new stand-in described by the call that gave it.
        private static T Result<T>(string call)
        {
            Debug.Log("[phone] " + call);
            if (!typeof(T).IsAssignableFrom(typeof(AndroidJavaObject)))
                return default(T);
            AndroidJavaObject result = new AndroidJavaObject();
            result.m_Description = call;
            return (T)(object)result;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            RequireAndroid();
            m_Description = className;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single, Additive
    }

    public struct Scene
    {
        private readonly string sceneName;

        internal Scene(string sceneName)
        {
            this.sceneName = sceneName;
        }

        public string name { get { return sceneName; } }
    }

    public static class SceneManager
    {
        private static string activeName = "Start";
        private static string pendingName;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return new Scene(activeName);
        }

        // Carried out at the start of the next frame (EngineHost.RunFrame).
        public static void LoadScene(string sceneName)
        {
            // Any name is accepted here, unlike Unity, which logs an error and loads nothing for a
            // scene that is not in the build.
            pendingName = sceneName;
        }

        internal static void LoadPending()
        {
            if (pendingName == null)
                return;
            activeName = pendingName;
            pendingName = null;
            foreach (GameObject root in EngineHost.Roots)
            {
                if (!root.kept)
                    EngineHost.DestroyNow(root);
            }
            UnityAction<Scene, LoadSceneMode> handler = sceneLoaded;
            if (handler != null)
                handler(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            activeName = "Start";
            pendingName = null;
            sceneLoaded = null;
        }
    }
}
