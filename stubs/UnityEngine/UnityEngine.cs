// Stand-in for the Unity engine: Unity can't run here. Only what the game's scripts call,
// with a player loop (Engine.Run) and a text view of the screen (Engine.Show) in place of a renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    string objectName;
    public virtual string name { get { return objectName; } set { objectName = value; } }

    public static Object Instantiate(Object original)
    {
        // Only a Prefab can be instantiated here, and its build function makes a new object,
        // whereas Unity clones any Object; any other argument fails this cast with an
        // InvalidCastException.
        return ((Prefab)original).build();
    }

    public static void Destroy(Object obj)
    {
        // Only GameObjects are destroyed here, and at once, together with their children; Unity
        // also destroys components and waits until the end of the frame.
        GameObject go = obj as GameObject;
        if (go == null || go.destroyed) return;
        go.transform.parent = null;
        go.destroy();
    }
}

// A prefab is kept as the function that builds it.
public class Prefab : Object
{
    public Func<GameObject> build;
    public Prefab(Func<GameObject> build) { this.build = build; }
}

public class GameObject : Object
{
    internal static List<GameObject> scene = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    internal bool destroyed;
    public string tag = "Untagged";
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        scene.Add(this);
    }

    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy { get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
    /// <summary>
    /// This only sets the flag; Unity also calls OnEnable and OnDisable, which this stub never
    /// calls.
    /// </summary>
    public void SetActive(bool value) { activeSelf = value; }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component
    {
        return components.OfType<T>().FirstOrDefault();
    }

    internal void destroy()
    {
        destroyed = true;
        scene.Remove(this);
        foreach (Transform child in transform) child.gameObject.destroy();
    }

    public static GameObject Find(string name)
    {
        return scene.FirstOrDefault(go => go.activeInHierarchy && go.name == name);
    }

    public static GameObject FindGameObjectWithTag(string tag)
    {
        return scene.FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
    public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    internal virtual string shows { get { return null; } }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    internal object call(string method)
    {
        MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        return m == null ? null : m.Invoke(this, null);
    }

    public void StartCoroutine(string methodName)
    {
        Engine.resume(new Engine.Coroutine { owner = gameObject, routine = (IEnumerator)call(methodName) });
    }
}

public class WaitForSeconds
{
    public float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class Transform : Component, IEnumerable
{
    Transform parentTransform;
    List<Transform> children = new List<Transform>();
    public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
    public Quaternion localRotation;

    public Transform parent
    {
        get { return parentTransform; }
        set
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null) value.children.Add(this);
        }
    }

    public Transform root { get { return parent == null ? this : parent.root; } }
    public int childCount { get { return children.Count; } }
    public Transform GetChild(int index) { return children[index]; }

    public void SetSiblingIndex(int index)
    {
        parent.children.Remove(this);
        parent.children.Insert(index, this);
    }

    public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
}

public struct Quaternion
{
    public Vector3 eulerAngles;
    public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
}

public static class Time
{
    /// <summary>
    /// Each frame lasts a fixed sixtieth of a second here, whereas Unity measures deltaTime anew
    /// every frame.
    /// </summary>
    public static float deltaTime = 1f / 60;
    public static float time;
}

public static class Random
{
    static System.Random random = new System.Random();
    public static int Range(int min, int max) { return random.Next(min, max); }
}

public static class Debug
{
    public static void Log(object message) { Console.WriteLine(message); }
}

// Saved as key=value lines in PlayerPrefs.txt in the working folder.
public static class PlayerPrefs
{
    const string file = "PlayerPrefs.txt";
    static Dictionary<string, string> prefs;

    static Dictionary<string, string> load()
    {
        if (prefs == null)
            prefs = (File.Exists(file) ? File.ReadAllLines(file) : new string[0]).Where(l => l.Contains('='))
                .Select(l => l.Split('=', 2)).ToDictionary(kv => kv[0].Trim(), kv => kv[1].Trim());
        return prefs;
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        string value;
        return load().TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
    }

    public static void SetInt(string key, int value)
    {
        load()[key] = value.ToString();
        // Each SetInt rewrites the whole file at once, whereas Unity keeps changes in memory until
        // PlayerPrefs.Save is called or the application quits.
        File.WriteAllLines(file, prefs.Select(kv => kv.Key + "=" + kv.Value));
    }

    public static void DeleteAll()
    {
        prefs = new Dictionary<string, string>();
        File.Delete(file);
    }
}

public static class Resources
{
    static Dictionary<string, Object> assets = new Dictionary<string, Object>();
    /// <summary>
    /// A path that was never added throws a KeyNotFoundException here, whereas Unity's
    /// Resources.Load returns null.
    /// </summary>
    public static Object Load(string path) { return assets[path]; }
    public static void Add(string path, Object asset) { assets[path] = asset; }
}

public class Asset : Object
{
    public Asset(string name) { this.name = name; }
}

public class AnimationClip : Asset { public AnimationClip(string name) : base(name) { } }
public class AudioClip : Asset { public AudioClip(string name) : base(name) { } }
public class Sprite : Asset { public Sprite(string name) : base(name) { } }
public class RuntimeAnimatorController : Asset { public RuntimeAnimatorController(string name) : base(name) { } }

public class AnimatorOverrideController : RuntimeAnimatorController
{
    Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
    public AnimatorOverrideController(RuntimeAnimatorController controller) : base(controller.name) { }

    public AnimationClip this[string state]
    {
        get { AnimationClip clip; return clips.TryGetValue(state, out clip) ? clip : null; }
        set { clips[state] = value; }
    }
}

public class Animator : Behaviour
{
    public RuntimeAnimatorController runtimeAnimatorController;
    public string state;
    public void Play(string state) { this.state = state; }

    internal override string shows
    {
        get
        {
            AnimatorOverrideController o = runtimeAnimatorController as AnimatorOverrideController;
            AnimationClip clip = o == null ? null : o[state];
            return "plays " + (clip != null ? clip.name : state);
        }
    }
}

public class AudioSource : Behaviour
{
    public void PlayOneShot(AudioClip clip) { Console.WriteLine("AudioSource plays " + clip.name); }
}

// The player loop, and the screen as text.
public static class Engine
{
    internal class Coroutine
    {
        public GameObject owner;
        public IEnumerator routine;
        public float due;
        public int frame;
    }

    static List<Coroutine> coroutines = new List<Coroutine>();
    static int frame;

    internal static void resume(Coroutine c)
    {
        if (!c.routine.MoveNext()) return;
        WaitForSeconds wait = c.routine.Current as WaitForSeconds;
        c.due = Time.time + (wait == null ? 0 : wait.seconds) - 0.0001f;
        c.frame = frame;
        coroutines.Add(c);
    }

    public static void Run(int frames)
    {
        for (int n = 0; n < frames; n++)
        {
            frame++;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> behaviours = GameObject.scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            // Awake runs at the start of the next Run frame here, whereas Unity calls Awake inside
            // Instantiate for an active object.
            List<MonoBehaviour> fresh = behaviours.Where(b => !b.awoken).ToList();
            foreach (MonoBehaviour b in fresh)
            {
                b.awoken = true;
                b.call("Awake");
            }
            foreach (MonoBehaviour b in fresh.Where(b => b.enabled))
            {
                b.started = true;
                b.call("Start");
            }
            foreach (MonoBehaviour b in behaviours)
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) b.call("Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.destroyed) coroutines.Remove(c);
                else if (c.frame < frame && Time.time >= c.due)
                {
                    coroutines.Remove(c);
                    resume(c);
                }
            }
        }
    }

    public static void Clear()
    {
        foreach (GameObject go in GameObject.scene.ToList()) Object.Destroy(go);
        coroutines.Clear();
    }

    public static string Show()
    {
        StringWriter text = new StringWriter();
        foreach (GameObject go in GameObject.scene.Where(go => go.transform.parent == null && go.activeInHierarchy)) show(go.transform, "", text);
        return text.ToString();
    }

    static void show(Transform t, string indent, StringWriter text)
    {
        text.WriteLine(indent + t.name + string.Concat(t.gameObject.components.Select(c => c.shows).Where(s => s != null).Select(s => " [" + s + "]")));
        foreach (Transform child in t)
            if (child.gameObject.activeSelf) show(child, indent + "  ", text);
    }
}
