// A plain stand-in for the Unity engine: what the scripts call, and what the example and tests drive.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
}

public struct Quaternion { public static Quaternion identity; }
public struct Color { public float r, g, b, a; public static Color blue = new Color { b = 1, a = 1 }; }
public enum Space { Self }
public class SerializeField : Attribute { }

public struct LayerMask
{
    public int value;
    public static implicit operator int(LayerMask m) => m.value;
    public static implicit operator LayerMask(int v) => new LayerMask { value = v };
}

public static class Mathf { public static float Abs(float f) => Math.Abs(f); }
/// <summary>
/// Seeded with 0, so every run draws the same numbers, unlike Unity, which seeds differently on
/// each start.
/// </summary>
public static class Random { static System.Random random = new(0); public static int Range(int min, int max) => random.Next(min, max); }
public static class Time { public static float deltaTime, timeScale = 1; }

public class Object
{
    public string name;
    public static implicit operator bool(Object o) => o is GameObject g ? !g.gone : o is Component c && c.gameObject;

    /// <summary>
    /// The clone is always active and its fields are shallow copies, whereas Unity keeps the
    /// original's active state and remaps references inside the copied hierarchy.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var g = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
        g.components = original.components.Select(c => c.CopyTo(g)).ToList();
        g.transform.position = position;
        return g;
    }

    /// <summary>
    /// Takes effect at once and accepts only GameObjects; Unity delays destruction until after the
    /// current Update loop and can also destroy components.
    /// </summary>
    public static void Destroy(Object o)
    {
        var g = (GameObject)o;
        g.gone = true;
        GameObject.all.Remove(g);
    }
}

public class GameObject : Object
{
    internal static List<GameObject> all = new();
    internal List<Component> components = new();
    internal bool gone;
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf { get; private set; } = true;
    public Transform transform => (Transform)components[0];

    public GameObject(string name)
    {
        this.name = name;
        all.Add(this);
        AddComponent<Transform>();
    }

    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        if (c is RectTransform) components[0] = c; else components.Add(c);
        return c;
    }

    public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeSelf && g.name == name);
    public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.activeSelf && g.tag == tag).ToArray();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component CopyTo(GameObject g)
    {
        var c = (Component)MemberwiseClone();
        c.gameObject = g;
        return c;
    }
}

public class MonoBehaviour : Component { }
public class Rigidbody2D : Component { public Vector2 velocity; }

public class Transform : Component
{
    public Vector3 position, eulerAngles, localScale = new Vector3(1, 1, 1);
    /// <summary>
    /// The Space argument is ignored here; Unity honours it.
    /// </summary>
    public void Rotate(float x, float y, float z, Space relativeTo) => eulerAngles += new Vector3(x, y, z);
}

public class RectTransform : Transform { }

public class Collider2D : Component
{
    public Vector2 size = new Vector2(1, 1);
    internal Vector2 Size => new Vector2(size.x * Math.Abs(transform.localScale.x), size.y * Math.Abs(transform.localScale.y));

    internal bool Overlaps(Vector2 center, Vector2 other) =>
        Math.Abs(center.x - transform.position.x) * 2 < Size.x + other.x && Math.Abs(center.y - transform.position.y) * 2 < Size.y + other.y;
}

public static class Physics2D
{
    static HashSet<(Collider2D, Collider2D)> ignored = new();

    /// <summary>
    /// The angle is ignored, unlike Unity, which rotates the box by it.
    /// </summary>
    public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask) =>
        PlayerLoop.Colliders(GameObject.all).FirstOrDefault(c => (layerMask >> c.gameObject.layer & 1) == 1 && c.Overlaps(point, size));

    public static void IgnoreCollision(Collider2D a, Collider2D b) => ignored.Add((a, b));
    public static bool GetIgnoreCollision(Collider2D a, Collider2D b) => ignored.Contains((a, b)) || ignored.Contains((b, a));
}

public class Animator : Component
{
    Dictionary<string, object> values = new();
    public void SetFloat(string name, float value) => values[name] = value;
    public void SetBool(string name, bool value) => values[name] = value;
    public float GetFloat(string name) => (float)values.GetValueOrDefault(name, 0f);
    public bool GetBool(string name) => (bool)values.GetValueOrDefault(name, false);
}

public static class Input
{
    public static Dictionary<string, float> axes = new();
    public static HashSet<string> down = new(), up = new();
    /// <summary>
    /// An unknown axis gives 0 here; Unity throws an ArgumentException.
    /// </summary>
    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
    public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);
}

public static class Gizmos
{
    public static Color color;
    public static List<(Color, Vector3, Vector3)> wireCubes = new();
    public static void DrawWireCube(Vector3 center, Vector3 size) => wireCubes.Add((color, center, size));
}

public static class Application
{
    public static event Action quitting;
    public static void Quit() => quitting?.Invoke();
}

public static class PlayerLoop
{
    static HashSet<(Collider2D, Collider2D)> touching = new();
    static HashSet<MonoBehaviour> started = new();

    internal static Collider2D[] Colliders(IEnumerable<GameObject> objects) =>
        objects.Where(g => g.activeSelf && !g.gone).Select(g => g.GetComponent<Collider2D>()).Where(c => c != null).ToArray();

    /// <summary>
    /// Any two overlapping active colliders get trigger messages here, without the Rigidbody2D that
    /// Unity requires.
    /// </summary>
    public static void Frame(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        var objects = GameObject.all.ToArray();
        Send(objects, "Start");
        if (Time.timeScale > 0)
        {
            Send(objects, "FixedUpdate");
            var colliders = Colliders(objects);
            var now = (from a in colliders from b in colliders where a != b && a.Overlaps(b.transform.position, b.Size) select (a, b)).ToHashSet();
            foreach (var (a, b) in now.Union(touching).ToArray())
                Send(new[] { a.gameObject }, !now.Contains((a, b)) ? "OnTriggerExit2D" : touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D", b);
            touching = now;
        }
        Send(objects, "Update");
        Gizmos.wireCubes.Clear();
        Send(objects, "OnDrawGizmos");
        Input.down.Clear();
        Input.up.Clear();
    }

    static void Send(GameObject[] objects, string message, params object[] args)
    {
        foreach (var g in objects)
            foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
                if (g.activeSelf && !g.gone && (message != "Start" || started.Add(b)))
                    b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
    }
}
