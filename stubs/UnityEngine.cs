// Stand-in for the Unity engine: the members the scripts call, a frame loop and a little 2D physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public enum KeyCode { A, D, Space }

public record struct Vector2(float x, float y)
{
    public static readonly Vector2 up = new(0, 1), zero;
    public static Vector2 operator *(Vector2 v, float f) => new(v.x * f, v.y * f);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public record struct Vector3(float x, float y, float z);

public struct LayerMask
{
    public int value;
    public static implicit operator int(LayerMask mask) => mask.value;
}

public class Object
{
    public static implicit operator bool(Object o) => o is not null;
    public static T FindObjectOfType<T>(bool includeInactive = false) => SceneManager.Find<T>(includeInactive).FirstOrDefault();
    /// <summary>
    /// Only a GameObject may be passed, and t runs down by 0.1 times Time.timeScale per
    /// Engine.Frame; Unity also destroys components.
    /// </summary>
    public static void Destroy(Object obj, float t) => ((GameObject)obj).life = t;
}

public class GameObject : Object
{
    public string name, tag;
    public int layer;
    public bool activeSelf = true;
    public Transform transform = new();
    internal List<Component> components = new();
    internal float life = float.PositiveInfinity;

    public GameObject(string name)
    {
        this.name = name;
        SceneManager.objects.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject[] FindGameObjectsWithTag(string tag) => SceneManager.objects.Where(g => g.activeSelf && g.tag == tag).ToArray();

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string name => gameObject.name;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    /// <summary>
    /// Only non-public instance methods are found, so a public Update or Start never runs here,
    /// unlike Unity.
    /// </summary>
    internal void Send(string message, params object[] args) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class Transform
{
    public Vector3 position, eulerAngles, localScale = new(1, 1, 1);
    public void Rotate(float x, float y, float z) => eulerAngles = new(eulerAngles.x + x, eulerAngles.y + y, eulerAngles.z + z);
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    internal List<Collider2D> touching = new();
}

public class Collider2D : Component
{
    public bool isTrigger;
    public Vector2 size = new(1, 1);

    internal bool Overlaps(Vector2 center, Vector2 box) => Math.Abs(center.x - transform.position.x) * 2 < size.x + box.x
        && Math.Abs(center.y - transform.position.y) * 2 < size.y + box.y;
}

public class Animator : Component
{
    Dictionary<string, bool> bools = new();
    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

public class AudioSource : Component
{
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public static class Input
{
    static KeyCode[] held = { }, last = held;
    internal static void Hold(KeyCode[] keys) => (last, held) = (held, keys);
    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);
    /// <summary>
    /// The axis name is ignored and the value jumps straight to -1, 0 or 1, without Unity's
    /// smoothing.
    /// </summary>
    public static float GetAxis(string axis) => (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0);
}

public static class Time
{
    public static float timeScale = 1;
}

public static class Application
{
    public static bool quit;
    public static void Quit() => quit = true;
}

public static class Physics2D
{
    /// <summary>
    /// A square of side 2 × radius is tested, not a circle as in Unity.
    /// </summary>
    public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => SceneManager.Find<Collider2D>()
        .FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.Overlaps(point, new(radius * 2, radius * 2)));
}

public static class Engine
{
    public static void Frame(params KeyCode[] keys)
    {
        Input.Hold(keys);
        SceneManager.Find<MonoBehaviour>().ToList().ForEach(s => s.Send("Update"));
        float dt = 0.1f * Time.timeScale;
        SceneManager.objects.RemoveAll(g => (g.life -= dt) < 0.001f);
        foreach (var rb in SceneManager.Find<Rigidbody2D>().ToList())
        {
            var t = rb.transform;
            var box = rb.GetComponent<Collider2D>();
            rb.velocity.y -= 9.81f * dt;
            t.position = new(t.position.x + rb.velocity.x * dt, t.position.y + rb.velocity.y * dt, 0);
            var hits = SceneManager.Find<Collider2D>().Where(c => c != box && c.Overlaps(t.position, box.size)).ToList();
            foreach (var c in hits.Where(c => !c.isTrigger && rb.velocity.y <= 0))
            {
                t.position.y = c.transform.position.y + (c.size.y + box.size.y) / 2;
                rb.velocity.y = 0;
            }
            var triggers = hits.Where(c => c.isTrigger).ToList();
            var script = rb.GetComponent<MonoBehaviour>();
            // Trigger messages go only to the moving body's script, whereas Unity also sends them
            // to the scripts on the trigger's object.
            triggers.Except(rb.touching).ToList().ForEach(c => script.Send("OnTriggerEnter2D", c));
            rb.touching.Except(triggers).ToList().ForEach(c => script.Send("OnTriggerExit2D", c));
            rb.touching = triggers;
        }
    }
}
