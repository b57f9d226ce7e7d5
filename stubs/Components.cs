// Stand-in for the game engine's built-in components, settings store and waits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine;

public class Animator : Behaviour
{
    Dictionary<string, bool> Bools = new();
    public void SetBool(string Name, bool Value) { Bools[Name] = Value; }
    internal override string Describe() => string.Concat(Bools.Select(Pair => " " + Pair.Key + "=" + Pair.Value));
}

// The speaker: Play prints what plays and how loud.
public class AudioSource : Behaviour
{
    public float volume = 1;
    public bool isPlaying;
    public void Play()
    {
        // isPlaying is set here and never cleared, unlike Unity, where it turns false once the
        // clip finishes.
        isPlaying = true;
        Console.WriteLine("play " + gameObject.name + " at " + volume);
    }
}

public class Rigidbody2D : Component { public Vector2 velocity; }
public class Collider2D : Behaviour { public bool isTrigger; }
public class BoxCollider2D : Collider2D { public Vector2 size; }
public class Collision2D { public Collider2D collider; }
public class SpriteRenderer : Behaviour { public Sprite sprite; }
public class Sprite : Object { }
public class Canvas : Behaviour { }
public class WaitForSeconds
{
    internal float Seconds;
    public WaitForSeconds(float Seconds) { this.Seconds = Seconds; }
}

// An orthographic camera of size 5 over a 1920x1080 screen.
public class Camera : Behaviour
{
    public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(Item => Item.GetComponent<Camera>()).FirstOrDefault();
    public Vector3 ScreenToWorldPoint(Vector3 Point) => transform.position + new Vector3((Point.x - 960) / 108, (Point.y - 540) / 108, Point.z);
}

// Floats kept in a text file, one "key value" a line; read on first use, written by Save.
public static class PlayerPrefs
{
    static string FilePath = "PlayerPrefs.txt";
    static Dictionary<string, float> Values;
    /// <summary>
    /// Path has no counterpart in Unity's PlayerPrefs; setting it drops the cache so the next call
    /// rereads the new file.
    /// </summary>
    public static string Path { get => FilePath; set { FilePath = value; Values = null; } }
    static Dictionary<string, float> Read() => Values ??= !File.Exists(FilePath) ? new() : File.ReadAllLines(FilePath).Select(Line => Line.Split(' '))
        .ToDictionary(Pair => Pair[0], Pair => float.Parse(Pair[1], CultureInfo.InvariantCulture));
    public static bool HasKey(string Key) => Read().ContainsKey(Key);
    public static float GetFloat(string Key) => Read().GetValueOrDefault(Key);
    public static void SetFloat(string Key, float Value) { Read()[Key] = Value; }
    public static void Save() { File.WriteAllLines(FilePath, Read().Select(Pair => Pair.Key + " " + Pair.Value.ToString(CultureInfo.InvariantCulture))); }
}
