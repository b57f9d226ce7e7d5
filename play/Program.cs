// The start: does the engine's part of running the game. It loads the scenes that Scenes.cs
// builds, runs one frame after each typed line and turns the lines into input, clicks and contacts.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Step();
        for (string Line; (Line = Console.ReadLine()) != null; Engine.Step())
        {
            try
            {
                Run(Line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception Error)
            {
                Console.WriteLine(Error.Message);
            }
        }
    }

    static float Number(string[] Words, int Index) => float.Parse(Words[Index], CultureInfo.InvariantCulture);
    static GameObject Named(string Name) => Engine.Find(Name) ?? throw new Exception("no object " + Name);

    static void Run(string[] Words)
    {
        switch (Words.Length == 0 ? "" : Words[0])
        {
            case "press":
                InputAction.Perform(Words[1], Words.Length == 2 ? null : Words.Length == 3 ? Number(Words, 2) : new Vector2(Number(Words, 2), Number(Words, 3)));
                break;
            case "release":
                InputAction.Cancel(Words[1]);
                break;
            case "click":
                Engine.Click(Named(Words[1]));
                break;
            case "touch":
                Engine.Touch(Named(Words[1]), Named(Words[2]));
                break;
            case "slide":
                Named(Words[1]).GetComponent<Slider>().value = Number(Words, 2);
                break;
            case "wait":
                // the frame after the line is the last one
                for (int Frame = 1; Frame < MathF.Round(Number(Words, 1) / Time.fixedDeltaTime); Frame++)
                    Engine.Step();
                break;
            case "show":
                Engine.Show();
                break;
            default:
                Console.WriteLine("unknown command: " + string.Join(' ', Words));
                break;
        }
    }
}
