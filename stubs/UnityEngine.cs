// Stand-in for the Unity engine: the objects, components, scenes and frame loop that the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object o) => o != null && !(o is Component c ? c.gameObject : o).destroyed;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = original.Copy(null);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        foreach (GameObject part in copy.Tree()) part.SendMessage("Awake");
        return copy;
    }

    public static void Destroy(GameObject obj, float t = 0f) => Engine.destroys.Add((obj, Engine.clock + t));

    public static void DontDestroyOnLoad(GameObject obj) => obj.kept = true;
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public Transform transform;
    internal List<Component> components = new List<Component>();
    internal bool live, kept;

    // a prefab is not live: it is never updated nor found, and Instantiate makes live copies of it
    public GameObject(string name, bool live = true)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        this.live = live;
        if (live) Engine.live.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        if (live) (component as MonoBehaviour)?.Call("Awake", null);
        return component;
    }

    public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

    public static GameObject Find(string name) => Engine.live.Find(g => g.name == name);

    public static GameObject FindGameObjectWithTag(string tag) => Engine.live.Find(g => g.tag == tag);

    public void SendMessage(string methodName, object value = null)
    {
        // A method that no script has is skipped in silence, whereas Unity's SendMessage by
        // default logs an error when nothing receives it.
        foreach (Component c in components.ToArray()) (c as MonoBehaviour)?.Call(methodName, value);
    }

    internal GameObject Copy(Transform parent)
    {
        GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, layer = layer };
        copy.transform.parent = parent;
        copy.transform.localPosition = transform.localPosition;
        copy.transform.rotation = transform.rotation;
        copy.transform.localScale = transform.localScale;
        // Components are shallow copies, so a field that refers to an object inside the prefab
        // still refers to the prefab's object. Unity's Instantiate redirects such references to
        // the copies.
        foreach (Component c in components)
            if (c != transform) copy.components.Add(c.CopyTo(copy));
        foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
        return copy;
    }

    internal IEnumerable<GameObject> Tree()
    {
        yield return this;
        foreach (Transform child in transform.children.ToArray())
            foreach (GameObject part in child.gameObject.Tree()) yield return part;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    public bool CompareTag(string tag) => gameObject.tag == tag;

    internal Component CopyTo(GameObject owner)
    {
        Component copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        return copy;
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

    // as in Unity, an exception in a script is printed and the frame goes on
    internal void Call(string method, object arg)
    {
        MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        try { m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }); }
        catch (TargetInvocationException e) { Console.WriteLine(GetType().Name + "." + method + ": " + e.InnerException.Message); }
    }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

// The frame loop that the host calls: one call runs one frame of 0.02 s.
public static class Engine
{
    public static List<GameObject> live = new List<GameObject>();
    internal static List<(GameObject obj, double due)> destroys = new List<(GameObject, double)>();
    static List<(MonoBehaviour owner, IEnumerator routine, double due)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
    internal static double clock;
    public static List<Action> contacts = new List<Action>();   // the host's contacts, told in the next physics step

    public static void Frame()
    {
        clock += Time.deltaTime;
        Each("Start");
        if (Time.timeScale > 0f)
        {
            Each("FixedUpdate");
            foreach (GameObject g in live) g.GetComponent<Rigidbody2D>()?.Step(Time.deltaTime);
            foreach (Action contact in contacts) contact();
        }
        contacts.Clear();   // a paused game steps no physics, so it has no contacts
        Each("Update");
        foreach (var r in Take(routines, r => r.due <= clock)) if (r.owner) Resume(r.owner, r.routine);
        foreach (var d in Take(destroys, d => d.due <= clock)) DestroyNow(d.obj);
        Input.touches.Clear();
    }

    static List<T> Take<T>(List<T> list, Predicate<T> due)
    {
        List<T> taken = list.FindAll(due);
        list.RemoveAll(due);
        return taken;
    }

    // Start goes to the scripts not yet started, also those made on the way; the rest to the started ones
    static void Each(string method)
    {
        for (int i = 0; i < live.Count; i++)
            foreach (Component c in live[i].components.ToArray())
                if (c is MonoBehaviour b && b.started != (method == "Start"))
                {
                    b.started = true;
                    b.Call(method, null);
                }
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        bool more = false;
        try { more = routine.MoveNext(); }
        catch (Exception e) { Console.WriteLine(owner.GetType().Name + ": " + e.Message); }
        if (more) routines.Add((owner, routine, clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
    }

    internal static void DestroyNow(GameObject obj)
    {
        foreach (GameObject part in obj.Tree())
        {
            if (part.destroyed) continue;
            part.destroyed = true;
            live.Remove(part);
            part.SendMessage("OnDestroy");
        }
    }
}

public class Transform : Component
{
    public Vector3 localPosition, localScale = new Vector3(1f, 1f, 1f);
    public Quaternion rotation = Quaternion.identity;
    internal List<Transform> children = new List<Transform>();
    Transform parentTransform;

    public Transform parent
    {
        get => parentTransform;
        set
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }

    public Vector3 position
    {
        // Adds only the parent's position and ignores its rotation and scale, whereas Unity
        // composes the whole parent transform.
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public Vector3 forward => rotation * Vector3.forward;

    public Transform GetChild(int index) => children[index];

    public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);

    public void Translate(Vector3 translation) => position += rotation * translation;

    public void Translate(float x, float y, float z, Transform relativeTo) => position += relativeTo.rotation * new Vector3(x, y, z);
}

public class Camera : Component
{
    public float orthographicSize = 5f, nearClipPlane = 0.3f, farClipPlane = 1000f;

    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

    // orthographic: z is the distance from the camera
    public Vector3 ScreenToWorldPoint(Vector3 p)
    {
        float halfWidth = orthographicSize * Screen.width / Screen.height;
        return transform.position + transform.rotation * new Vector3((p.x / Screen.width * 2f - 1f) * halfWidth, (p.y / Screen.height * 2f - 1f) * orthographicSize, p.z);
    }
}

public static class Screen
{
    public static int width, height;
}

public static class Time
{
    public static float timeScale = 1f;
    /// <summary>
    /// A fixed 0.02 s per frame times timeScale, whereas Unity's deltaTime is the measured time of
    /// the last frame, scaled the same way.
    /// </summary>
    public static float deltaTime => 0.02f * timeScale;
}

public static class Mathf
{
    public const float Rad2Deg = 57.29578f, Deg2Rad = 0.01745329f;

    public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);

    public static float Round(float f) => (float)Math.Round(f);
}

public static class Random
{
    static System.Random random = new System.Random();

    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public enum TouchPhase { Began }

public struct Touch
{
    public TouchPhase phase;
    public Vector2 position;
}

public static class Input
{
    public static List<Touch> touches = new List<Touch>();   // the touches of the next frame, given by the host

    public static int touchCount => touches.Count;

    public static Touch GetTouch(int index) => touches[index];
}

public static class PlayerPrefs
{
    static Dictionary<string, string> values = new Dictionary<string, string>();
    static string file;

    // the host names the file that keeps them
    public static void Load(string path)
    {
        file = path;
        values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
    }

    public static bool HasKey(string key) => values.ContainsKey(key);

    public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;

    public static string GetString(string key) => values.TryGetValue(key, out string v) ? v : "";

    public static void SetInt(string key, int value) => SetString(key, value.ToString());

    public static void SetString(string key, string value)
    {
        values[key] = value;
        // Each change is written to the file at once, whereas Unity keeps changes in memory until
        // PlayerPrefs.Save or the application quits.
        if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values));
    }
}
