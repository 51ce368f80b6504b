// Stand-in for the Unity engine, which is not rebuilt: the values and components that the game's
// scripts use, with only the members they call.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 up => new(0, 1, 0);
    public static Vector3 down => new(0, -1, 0);
    public static Vector3 left => new(-1, 0, 0);
    public static Vector3 right => new(1, 0, 0);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

    float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();

    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
}

public enum Space { World, Self }

// Nothing rotates here, so Self and World move alike.
public class Transform : Component
{
    public Vector3 position;

    public void Translate(Vector3 translation, Space relativeTo = Space.Self) => position = position + translation;
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }
}

// Two keys, at times 0 and 1.
public class Gradient
{
    public Color start, end;

    static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

    public Color Evaluate(float t) => new(Lerp(start.r, end.r, t), Lerp(start.g, end.g, t), Lerp(start.b, end.b, t), Lerp(start.a, end.a, t));
}

// Keeps the parameters it is given, so they can be read back.
public class Animator : Component
{
    public Dictionary<string, object> parameters = new();

    public void SetBool(string name, bool value) => parameters[name] = value;

    public void SetInteger(string name, int value) => parameters[name] = value;
}

public class SpriteRenderer : Component
{
    public Color color = new(1, 1, 1, 1);
    public bool enabled = true;
}

public class Rigidbody2D : Component
{
}

// A square of side size around the object's position.
public class Collider2D : Component
{
    public float size;

    internal bool Overlaps(Collider2D o) =>
        MathF.Abs(transform.position.x - o.transform.position.x) < (size + o.size) / 2
        && MathF.Abs(transform.position.y - o.transform.position.y) < (size + o.size) / 2;
}

public class WaitForSeconds
{
    public float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}
