/*
 * Stand-in for the Unity engine (UnityEngine): vectors, logging, JSON, random numbers, the application's
 * folders and network state, pointer input and picking, scene loading, and the native Android activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    // Rotation is kept as Euler angles only; nothing is rotated.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    // Hands on to System.Text.Json, public fields included.
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        // Set by the host: the folder the app keeps its files in.
        public static string persistentDataPath = ".";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public class HideInInspector : Attribute { }

    // The pointer, set by the host; the button counts as down in the first frame it is held.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        private static bool heldBefore;
        public static bool GetMouseButton(int button) { return mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return mouseHeld && !heldBefore; }
        internal static void EndFrame() { heldBefore = mouseHeld; }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { GameObject o = GameObject.FindGameObjectWithTag("MainCamera"); return o == null ? null : o.GetComponent<Camera>(); }
        }

        // A ray along +z from the screen point, one screen unit per world unit.
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = new Vector3(position.x, position.y, float.MinValue), direction = new Vector3(0, 0, 1) };
        }
    }

    public static class Physics
    {
        // The nearest enabled box collider of an active object whose box (position ± size/2 in x and y) holds the ray.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            BoxCollider nearest = Loop.objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<BoxCollider>())
                .Where(c => c.enabled && Holds(c, ray.origin))
                .OrderBy(c => c.transform.position.z)
                .FirstOrDefault();
            hit = new RaycastHit { collider = nearest };
            return nearest != null;
        }

        private static bool Holds(BoxCollider c, Vector3 point)
        {
            Vector3 p = c.transform.position;
            return Math.Abs(point.x - p.x) <= c.size.x / 2 && Math.Abs(point.y - p.y) <= c.size.y / 2;
        }
    }

    // The native activity: each call is printed and kept.
    public class AndroidJavaObject
    {
        public static readonly List<string> calls = new List<string>();
        internal static readonly AndroidJavaObject activity = new AndroidJavaObject();

        public void Call(string methodName, params object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args) + ")";
            calls.Add(call);
            Console.WriteLine("[activity] " + call);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) { return (T)(object)activity; }
    }
}

namespace UnityEngine.SceneManagement
{
    // The other scenes are not part of this code: loading one records and prints its name.
    public static class SceneManager
    {
        public static string loadedScene;

        public static void LoadScene(string sceneName)
        {
            loadedScene = sceneName;
            Console.WriteLine("[scene] " + sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation { isDone = true };
        }
    }
}
