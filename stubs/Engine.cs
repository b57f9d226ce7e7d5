// Stand-in for the game engine: its objects, components and frame loop, as far as the game's
// scripts call them. Messages reach the scripts by name, as the engine sends them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool Destroyed;
    internal virtual bool Gone => Destroyed;
    // A destroyed object compares equal to null.
    public static bool operator ==(Object A, Object B) => A is null || A.Gone ? B is null || B.Gone : ReferenceEquals(A, B);
    public static bool operator !=(Object A, Object B) => !(A == B);
    public static void Destroy(GameObject Target) { Engine.Doomed.Add(Target); }
    public static void DontDestroyOnLoad(GameObject Target) { Target.Kept = true; }
    public static GameObject Instantiate(GameObject Original, Vector3 Position, Quaternion Rotation) => Engine.Copy(Original, Position, Rotation);
}

public class GameObject : Object
{
    /// <summary>
    /// Any string is accepted as a tag in this stub, while Unity throws when a tag is not defined
    /// in the project.
    /// </summary>
    public string tag = "Untagged";
    public Transform transform;
    internal List<Component> Components = new List<Component>();
    internal bool Active = true, Kept;

    public GameObject(string Name)
    {
        name = Name;
        Engine.Objects.Add(this);
        Components.Add(transform = new Transform { gameObject = this });
    }
    public bool activeInHierarchy => Active && !Destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
    public bool CompareTag(string Tag) => tag == Tag;
    public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// Inactive children count in this stub, while Unity's GetComponentInChildren without
    /// includeInactive skips inactive objects.
    /// </summary>
    public T GetComponentInChildren<T>() => Engine.Subtree(this).SelectMany(Child => Child.Components.OfType<T>()).FirstOrDefault();
    /// <summary>
    /// An undefined tag gives an empty array in this stub, unlike Unity, which throws.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string Tag) => Engine.Objects.Where(Item => Item.activeInHierarchy && Item.tag == Tag).ToArray();
    public T AddComponent<T>() where T : Component, new()
    {
        T Added = new T { gameObject = this };
        Components.Add(Added);
        if (activeInHierarchy)
            Engine.Wake(Added);
        return Added;
    }
    // Wakes or disables the scripts of every object whose state really changes.
    public void SetActive(bool Value)
    {
        List<GameObject> Before = Engine.Subtree(this).Where(Item => Item.activeInHierarchy).ToList();
        Active = Value;
        List<GameObject> After = Engine.Subtree(this).Where(Item => Item.activeInHierarchy).ToList();
        After.Except(Before).SelectMany(Item => Item.Components).ToList().ForEach(Engine.Wake);
        Before.Except(After).ToList().ForEach(Engine.Disable);
    }
}

public class Component : Object
{
    public GameObject gameObject;
    internal override bool Gone => gameObject.Destroyed;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    internal virtual string Describe() => "";
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion localRotation;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Vector3 position
    {
        // Only the parents' positions add up here; the parents' rotation and scale are ignored,
        // while Unity applies them to the child's local position.
        get => parent is null ? localPosition : parent.position + localPosition;
        set => localPosition = parent is null ? value : value - parent.position;
    }
    // Takes a child's name or a path of names split by '/'.
    public Transform Find(string Path)
    {
        Transform Found = this;
        foreach (string Name in Path.Split('/'))
            Found = Engine.Objects.FirstOrDefault(Item => Found is not null && ReferenceEquals(Item.transform.parent, Found) && Item.name == Name)?.transform;
        return Found;
    }
}

public class Behaviour : Component
{
    bool Enabled = true;
    public bool enabled
    {
        get => Enabled;
        set
        {
            if (Enabled != value && this is MonoBehaviour Script && Script.Awoken && gameObject.activeInHierarchy)
                Engine.Send(Script, value ? "OnEnable" : "OnDisable");
            Enabled = value;
        }
    }
}

public class MonoBehaviour : Behaviour
{
    internal bool Awoken, Started;
    public void StartCoroutine(IEnumerator Routine) { Engine.Resume(this, Routine); }
}

/// <summary>
/// The engine's loop: the loaded scene's objects, frames, contacts and a printout of the scene.
/// </summary>
public static class Engine
{
    internal static List<GameObject> Objects = new List<GameObject>(), Doomed = new List<GameObject>();
    static List<(MonoBehaviour Owner, IEnumerator Routine, float At, int Frame)> Waiting = new();
    const BindingFlags Own = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    static bool Building;
    static int Frame;

    internal static List<GameObject> Subtree(GameObject Root) => Objects.Where(Item => Under(Item, Root)).ToList();
    static bool Under(GameObject Item, GameObject Root) => ReferenceEquals(Item, Root) || (Item.transform.parent is Transform Parent && Under(Parent.gameObject, Root));
    static string Path(GameObject Item) => (Item.transform.parent is Transform Parent ? Path(Parent.gameObject) + "/" : "") + Item.name;
    static List<MonoBehaviour> Scripts() => Objects.SelectMany(Item => Item.Components.OfType<MonoBehaviour>()).ToList();
    static bool Live(MonoBehaviour Script) => Script.Awoken && Script.enabled && Script.gameObject.activeInHierarchy;

    // Calls the named method of the script or of its base classes, private ones included; an
    // error is printed and the frame goes on.
    internal static void Send(MonoBehaviour Script, string Message, params object[] Arguments)
    {
        for (Type Kind = Script.GetType(); Kind != typeof(MonoBehaviour); Kind = Kind.BaseType)
        {
            MethodInfo Method = Kind.GetMethod(Message, Own);
            if (Method == null)
                continue;
            try { Method.Invoke(Script, Method.GetParameters().Length == 0 ? null : Arguments); }
            catch (TargetInvocationException Error) { Console.WriteLine("error in " + Kind.Name + "." + Message + ": " + Error.InnerException.Message); }
            return;
        }
    }
    internal static void Wake(Component Part)
    {
        if (Building || Part is not MonoBehaviour Script)
            return;
        if (!Script.Awoken)
            Send(Script, "Awake");
        Script.Awoken = true;
        if (Script.enabled)
            Send(Script, "OnEnable");
    }
    internal static void Disable(GameObject Item)
    {
        foreach (MonoBehaviour Script in Item.Components.OfType<MonoBehaviour>().Where(Script => Script.Awoken && Script.enabled))
            Send(Script, "OnDisable");
    }
    internal static void Resume(MonoBehaviour Owner, IEnumerator Routine)
    {
        if (Routine.MoveNext())
            Waiting.Add((Owner, Routine, Time.time + ((Routine.Current as WaitForSeconds)?.Seconds ?? 0), Frame));
    }
    static void Remove(GameObject Target)
    {
        List<GameObject> Parts = Subtree(Target);
        Parts.Where(Part => Part.activeInHierarchy).ToList().ForEach(Disable);
        Parts.ForEach(Part => Objects.Remove(Part));
        Parts.ForEach(Part => Part.Destroyed = true);
    }

    // Copies the object with its children and components; fields that pointed into the original
    // point at the copy's counterparts.
    internal static GameObject Copy(GameObject Original, Vector3 Position, Quaternion Rotation)
    {
        Dictionary<object, object> Map = new();
        foreach (GameObject Source in Subtree(Original))
        {
            GameObject Made = new GameObject(Source.name) { tag = Source.tag, Active = Source.Active };
            Made.Components = Source.Components.Select(Part => (Component)(Map[Part] = Activator.CreateInstance(Part.GetType()))).ToList();
            Made.transform = (Transform)Map[Source.transform];
            Map[Source] = Made;
        }
        foreach (Component Part in Map.Keys.OfType<Component>())
            for (Type Kind = Part.GetType(); Kind != typeof(Object); Kind = Kind.BaseType)
                foreach (FieldInfo Field in Kind.GetFields(Own))
                    Field.SetValue(Map[Part], Field.GetValue(Part) is object Value && Map.TryGetValue(Value, out object Twin) ? Twin : Field.GetValue(Part));
        GameObject Copied = (GameObject)Map[Original];
        Copied.name += "(Clone)";
        Copied.transform.parent = null;
        Copied.transform.localPosition = Position;
        Copied.transform.localRotation = Rotation;
        Subtree(Copied).Where(Made => Made.activeInHierarchy).SelectMany(Made => Made.Components).ToList().ForEach(Wake);
        return Copied;
    }

    /// <summary>
    /// One frame of 0.02 s: a pending scene load, Start, FixedUpdate and the bodies' movement
    /// (skipped while time stands still), Update, coroutines, then the destroyed objects.
    /// </summary>
    public static void Step()
    {
        if (SceneManager.Pending != null)
            Load();
        Frame++;
        Time.time += Time.deltaTime;
        foreach (MonoBehaviour Script in Scripts().Where(Script => !Script.Started && Live(Script)))
        {
            Script.Started = true;
            Send(Script, "Start");
        }
        if (Time.timeScale != 0)
        {
            Each("FixedUpdate");
            // Bodies only move by their velocity, with no gravity and no collisions, unlike
            // Unity's 2D physics, which applies gravity by default and stops bodies at colliders.
            foreach (Rigidbody2D Body in Objects.Where(Item => Item.activeInHierarchy).SelectMany(Item => Item.Components.OfType<Rigidbody2D>()).ToList())
                Body.transform.position += (Vector3)(Body.velocity * Time.fixedDeltaTime);
        }
        Each("Update");
        foreach (var Paused in Waiting.Where(Paused => Paused.Frame < Frame && Time.time >= Paused.At).ToList())
        {
            Waiting.Remove(Paused);
            if (Paused.Owner.gameObject.activeInHierarchy)
                Resume(Paused.Owner, Paused.Routine);
        }
        for (; Doomed.Count > 0; Doomed.RemoveAt(0))
            Remove(Doomed[0]);
    }
    static void Each(string Message)
    {
        foreach (MonoBehaviour Script in Scripts().Where(Script => Script.Started))
            if (Live(Script))
                Send(Script, Message);
    }
    // Unloads every object not kept by DontDestroyOnLoad, builds the next scene through the
    // loader and wakes its objects once all their fields are set.
    static void Load()
    {
        Objects.Where(Item => Item.transform.parent is null && !Item.Kept).ToList().ForEach(Remove);
        SceneManager.Active = SceneManager.Pending;
        SceneManager.Pending = null;
        Console.WriteLine("scene " + SceneManager.Active.name);
        int First = Objects.Count;
        Building = true;
        SceneManager.Loader(SceneManager.Active.name);
        Building = false;
        Objects.Skip(First).Where(Made => Made.activeInHierarchy).SelectMany(Made => Made.Components).ToList().ForEach(Wake);
    }

    // A contact as physics reports it: a trigger message on both when either collider is a
    // trigger, else a collision message on both.
    public static void Touch(GameObject A, GameObject B)
    {
        Collider2D First = A.GetComponent<Collider2D>(), Second = B.GetComponent<Collider2D>();
        // No Rigidbody2D is needed here, while Unity sends contact messages only when at least one
        // of the two objects has one.
        bool Trigger = First.isTrigger || Second.isTrigger;
        Tell(A, Trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", Trigger ? Second : new Collision2D { collider = Second });
        Tell(B, Trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", Trigger ? First : new Collision2D { collider = First });
    }
    /// <summary>
    /// OnMouseDown is sent directly, with no camera, raycast or collider as Unity requires.
    /// </summary>
    public static void Click(GameObject Target) { Tell(Target, "OnMouseDown", null); }
    static void Tell(GameObject Target, string Message, object Argument) { Target.Components.OfType<MonoBehaviour>().ToList().ForEach(Script => Send(Script, Message, Argument)); }

    // The first active object whose name or path ends with Name, skipping disabled colliders.
    public static GameObject Find(string Name) => Objects.FirstOrDefault(Item => Item.activeInHierarchy && ("/" + Path(Item)).EndsWith("/" + Name) && Item.GetComponent<Collider2D>()?.enabled != false);

    public static void Show()
    {
        foreach (GameObject Item in Objects)
        {
            Console.WriteLine(Path(Item) + " [" + Item.tag + "] at " + Item.transform.position + " turned " + Item.transform.localRotation.eulerAngles.z + " scale " + Item.transform.localScale.x + (Item.activeInHierarchy ? "" : " inactive"));
            foreach (Component Part in Item.Components.Skip(1))
            {
                string Line = "    " + Part.GetType().Name + (Part is Behaviour { enabled: false } ? " (disabled)" : "");
                foreach (FieldInfo Field in Part.GetType().GetFields().Where(Field => Field.DeclaringType != typeof(Object) && (Field.FieldType.IsValueType || Field.FieldType == typeof(string) || Field.FieldType == typeof(Sprite))))
                    Line += " " + Field.Name + "=" + (Field.GetValue(Part) is Sprite Picture ? Picture.name : Field.GetValue(Part));
                Console.WriteLine(Line + Part.Describe());
            }
        }
    }
}
