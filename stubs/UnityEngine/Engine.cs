// Stand-in for the Unity engine, which is not rebuilt: objects, components and a plain frame loop,
// holding only what the game's scripts call and what the host part needs to drive them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    // Takes effect at the end of the frame.
    public static void Destroy(GameObject g) => Engine.doomed.Add(g);

    public static void DontDestroyOnLoad(GameObject g) => g.scene = SceneManager.dontDestroyOnLoad;
}

public class GameObject : Object
{
    public string tag;
    public bool activeSelf = true;
    public Scene scene = SceneManager.GetActiveScene();
    public List<Component> components = new();
    public Transform transform;

    public GameObject(string tag = "Untagged")
    {
        this.tag = tag;
        Engine.objects.Add(this);
        transform = AddComponent<Transform>();
    }

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T { gameObject = this };
        components.Add(c);
        Engine.Send(c, "Awake");
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public bool CompareTag(string tag) => gameObject.tag == tag;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine)
    {
        Engine.Routine r = new Engine.Routine { owner = this, steps = routine };
        if (r.Step())
        {
            Engine.routines.Add(r);
        }
    }
}

public static class Engine
{
    public static List<GameObject> objects = new();
    internal static List<GameObject> doomed = new();
    internal static List<Routine> routines = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();

    internal class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator steps;
        public float wait;

        public bool Step()
        {
            if (!steps.MoveNext())
            {
                return false;
            }
            wait = steps.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }
    }

    // Message methods are private, found and called by name as Unity does.
    internal static void Send(Component c, string message, params object[] args) =>
        c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);

    // Whether the object is in a loaded scene and active.
    public static bool Live(GameObject g) => objects.Contains(g) && g.activeSelf;

    static void SendAll(IEnumerable<GameObject> to, string message, params object[] args)
    {
        foreach (MonoBehaviour b in to.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()))
        {
            if (Live(b.gameObject))
            {
                if (!b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
                Send(b, message, args);
            }
        }
    }

    public static void Frame()
    {
        SceneManager.LoadPending();
        // Each frame lasts one fixed step scaled by timeScale, and Update and FixedUpdate run once
        // per frame. In Unity, deltaTime is the measured frame time and FixedUpdate keeps its own
        // fixed clock.
        Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
        SendAll(objects, "Update");
        foreach (Routine r in routines.ToList())
        {
            if (!Live(r.owner.gameObject) || ((r.wait -= Time.deltaTime) <= 0 && !r.Step()))
            {
                routines.Remove(r);
            }
        }
        if (Time.timeScale > 0)
        {
            SendAll(objects, "FixedUpdate");
            List<Collider2D> cs = objects.Where(Live).SelectMany(g => g.components.OfType<Collider2D>()).ToList();
            HashSet<(Collider2D, Collider2D)> now = new();
            for (int i = 0; i < cs.Count; i++)
            {
                for (int j = i + 1; j < cs.Count; j++)
                {
                    // Any two overlapping live colliders send OnTriggerEnter2D to both objects,
                    // whereas Unity also requires a trigger collider and a Rigidbody2D.
                    if (cs[i].Overlaps(cs[j]) && now.Add((cs[i], cs[j])) && !touching.Contains((cs[i], cs[j])))
                    {
                        SendAll(new[] { cs[i].gameObject }, "OnTriggerEnter2D", cs[j]);
                        SendAll(new[] { cs[j].gameObject }, "OnTriggerEnter2D", cs[i]);
                    }
                }
            }
            touching = now;
        }
        objects.RemoveAll(doomed.Contains);
        doomed.Clear();
        Input.pressed.Clear();
    }
}

public static class Time
{
    public static float timeScale = 1f, deltaTime, fixedDeltaTime = 0.02f;
}

public enum KeyCode { Z, Q, S, D, Escape }

public static class Input
{
    public static HashSet<KeyCode> held = new(), pressed = new();

    public static bool GetKey(KeyCode key) => held.Contains(key);

    public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
}

public static class Application
{
    public static bool hasQuit;

    /// <summary>
    /// This only sets hasQuit, which Program checks; Unity's Application.Quit closes the player.
    /// </summary>
    public static void Quit() => hasQuit = true;
}
