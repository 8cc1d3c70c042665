// A stand-in for the Unity engine, not Unity's code.
using System.Collections;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public class Object { public string name; }

public class GameObject : Object
{
    internal static readonly List<GameObject> all = new();
    internal readonly List<Component> components = new();
    public readonly Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        all.Add(this);
    }

    public bool activeSelf { get; private set; } = true;
    /// <summary>
    /// Ignores parents, unlike Unity, where it is false whenever a parent is inactive.
    /// </summary>
    public bool activeInHierarchy => activeSelf;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        // Unity also calls Awake here; this stub never calls Awake.
        if (activeSelf) Enable(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value)
    {
        // Only activation notifies components; Unity also calls OnDisable on deactivation.
        var activating = value && !activeSelf;
        activeSelf = value;
        if (activating) components.ForEach(Enable);
    }

    /// <summary>
    /// A message that no component handles is silently dropped, unlike Unity, which by default logs
    /// an error.
    /// </summary>
    public void SendMessage(string methodName, object value = null) => components.ToList().ForEach(c => c.Call(methodName, value));

    static void Enable(Component component)
    {
        if (component is Behaviour { enabled: true }) component.Call("OnEnable");
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal object Call(string methodName, object value = null)
    {
        var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        return method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
    }
}

public class Behaviour : Component
{
    bool _enabled = true;
    internal bool started;

    public bool enabled
    {
        get => _enabled;
        set
        {
            // Disabling calls nothing, unlike Unity, which calls OnDisable.
            var enabling = value && !_enabled && gameObject.activeSelf;
            _enabled = value;
            if (enabling) Call("OnEnable");
        }
    }
}

public class MonoBehaviour : Behaviour
{
    /// <summary>
    /// Paused while the object is inactive; Unity instead stops coroutines when the GameObject is
    /// deactivated.
    /// </summary>
    internal readonly List<IEnumerator> coroutines = new();

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext()) coroutines.Add(routine);
    }

    public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Call(methodName));
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 forward => rotation * new Vector3(0, 0, 1);
    public void Rotate(Vector3 axis, float angle) => rotation *= Quaternion.AngleAxis(angle, axis);
}

public class Collider : Component { public float radius = 0.5f; }

public class Rigidbody : Component { public Vector3 velocity, angularVelocity; }

public class ParticleSystem : Component
{
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public class Renderer : Component { public Material[] materials = { new() }; }

public class Material
{
    readonly Dictionary<string, Color> colors = new();
    public void SetColor(string name, Color value) => colors[name] = value;
    public Color GetColor(string name) => colors[name];
}

public class Light : Component { public float intensity; }

public class Sprite : Object { }
public class ScriptableObject : Object { }
public class SerializeField : Attribute { }

public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

public enum KeyCode { E, Q, T, N }

public static class Input
{
    internal static KeyCode[] keys;
    public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
}

/// <summary>
/// Fixed at one sixtieth of a second; Unity measures the real frame time.
/// </summary>
public static class Time { public static float deltaTime => 1 / 60f; }

public static class Engine
{
    static readonly HashSet<(Collider, Collider)> touching = new();

    public static void NewScene()
    {
        GameObject.all.Clear();
        touching.Clear();
    }

    public static void Frame(params KeyCode[] keysDown)
    {
        Input.keys = keysDown;
        foreach (var behaviour in Live<Behaviour>().Where(b => b.enabled && b.gameObject.activeSelf))
        {
            if (!behaviour.started) behaviour.Call("Start");
            behaviour.started = true;
            behaviour.Call("Update");
        }
        foreach (var script in Live<MonoBehaviour>())
        {
            script.coroutines.RemoveAll(routine => !routine.MoveNext());
        }
        var colliders = Live<Collider>();
        foreach (var (a, i) in colliders.Select((c, i) => (c, i)))
        {
            // Any two active colliders closer than their summed radii trigger each other, without
            // the Rigidbody or isTrigger Unity needs, and no OnTriggerExit is ever sent.
            foreach (var b in colliders.Skip(i + 1).Where(b => a.gameObject.activeSelf && b.gameObject.activeSelf))
            {
                if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) touching.Remove((a, b));
                else if (touching.Add((a, b)))
                {
                    a.gameObject.SendMessage("OnTriggerEnter", b);
                    b.gameObject.SendMessage("OnTriggerEnter", a);
                }
            }
        }
    }

    static List<T> Live<T>() => GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => default;
    public static Vector3 up => new(0, 1, 0);
    internal N.Vector3 n => new(x, y, z);
    internal static Vector3 From(N.Vector3 v) => new(v.X, v.Y, v.Z);
    public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a.n, b.n);

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        var distance = Distance(current, target);
        return distance <= maxDistanceDelta ? target : From(current.n + (target.n - current.n) * (maxDistanceDelta / distance));
    }

    public static float Angle(Vector3 from, Vector3 to) =>
        MathF.Acos(Math.Clamp(N.Vector3.Dot(N.Vector3.Normalize(from.n), N.Vector3.Normalize(to.n)), -1, 1)) * 180 / MathF.PI;

    public static float SignedAngle(Vector3 from, Vector3 to, Vector3 axis) =>
        Angle(from, to) * Mathf.Sign(N.Vector3.Dot(axis.n, N.Vector3.Cross(from.n, to.n)));
}

public struct Quaternion
{
    N.Quaternion q;
    public static Quaternion identity => new() { q = N.Quaternion.Identity };
    public static Quaternion AngleAxis(float angle, Vector3 axis) =>
        new() { q = N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.n), angle * MathF.PI / 180) };
    public static Quaternion operator *(Quaternion a, Quaternion b) => new() { q = a.q * b.q };
    public static Vector3 operator *(Quaternion a, Vector3 v) => Vector3.From(N.Vector3.Transform(v.n, a.q));
}

public record struct Color(float r, float g, float b, float a = 1)
{
    public static Color Lerp(Color a, Color b, float t) =>
        new(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));
}

public static class Mathf
{
    public static float Sign(float f) => f >= 0 ? 1 : -1;
    public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
}
