// Stand-in for the game engine's vectors, rotations, random numbers and game time.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero => new Vector2(0, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y);
    public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : zero;
    public static Vector2 operator +(Vector2 A, Vector2 B) => new Vector2(A.x + B.x, A.y + B.y);
    public static Vector2 operator -(Vector2 A, Vector2 B) => new Vector2(A.x - B.x, A.y - B.y);
    public static Vector2 operator *(Vector2 A, float B) => new Vector2(A.x * B, A.y * B);
    public static Vector2 operator /(Vector2 A, float B) => new Vector2(A.x / B, A.y / B);
    /// <summary>
    /// Exact comparison, unlike Unity, which counts nearly equal vectors as equal.
    /// </summary>
    public static bool operator ==(Vector2 A, Vector2 B) => A.x == B.x && A.y == B.y;
    public static bool operator !=(Vector2 A, Vector2 B) => !(A == B);
    public static implicit operator Vector3(Vector2 Flat) => new Vector3(Flat.x, Flat.y);
    public static implicit operator Vector2(Vector3 Full) => new Vector2(Full.x, Full.y);
    public override string ToString() => "(" + x + ", " + y + ")";
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 A, Vector3 B) => new Vector3(A.x + B.x, A.y + B.y, A.z + B.z);
    public static Vector3 operator -(Vector3 A, Vector3 B) => new Vector3(A.x - B.x, A.y - B.y, A.z - B.z);
    public static Vector3 operator *(Vector3 A, float B) => new Vector3(A.x * B, A.y * B, A.z * B);
    public static Vector3 Lerp(Vector3 A, Vector3 B, float T) => A + (B - A) * Math.Clamp(T, 0, 1);
    public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
}

// Keeps a rotation as its angles in degrees.
public struct Quaternion
{
    /// <summary>
    /// Kept as given, so -45 stays -45; Unity reports these angles in the range 0 to 360.
    /// </summary>
    public Vector3 eulerAngles;
    public static Quaternion identity => new Quaternion();
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
}

public static class Mathf
{
    public const float PI = MathF.PI;
    public static float Atan(float Value) => MathF.Atan(Value);
    public static float Round(float Value) => MathF.Round(Value);
}

public static class Random
{
    static readonly System.Random Source = new System.Random();
    public static float value => (float)Source.NextDouble();
}

public static class Time
{
    public static float timeScale = 1, fixedDeltaTime = 0.02f;
    /// <summary>
    /// A fixed step times timeScale; in Unity it is the measured frame time.
    /// </summary>
    public static float deltaTime => fixedDeltaTime * timeScale;
    // Game time in seconds; it stands still while timeScale is 0.
    public static float time;
}
