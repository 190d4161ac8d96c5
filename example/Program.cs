using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the one scene, runs its frames and takes clicks at the console.
/// Each line typed is one frame; a tile's name (a1..d4) or "restart" clicks that button first.
/// </summary>
public static class Program
{
    public static Combiner combiner;
    public static Dictionary<string, ButtonClass> tiles;
    public static Dictionary<string, TMP_Text> texts;
    private static Button restartbutton;
    private static List<MonoBehaviour> behaviours;
    private static Stopwatch clock = new Stopwatch();
    private const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    static Program()
    {
        SceneManager.scenes.Add(Build);
    }

    static void Main()
    {
        Build();
        for (string line = ""; line != null; line = Console.ReadLine())
        {
            Click(line.Trim());
            Frame();
            foreach (char row in "abcd")
                Console.WriteLine(string.Join("   ", tiles.Values.Where(tile => tile.name[0] == row).Select(tile => tile.name + " " + tile.text.text + " " + Name(tile.colordisplay.color))));
            Console.WriteLine("Time " + texts["timetext"].text + "   Points " + texts["pointstext"].text + "   Streak " + texts["streaktext"].text + "   " + texts["highscoretext"].text + "   " + texts["selectiontext"].text);
            if (combiner.gameovertext.enabled)
                Console.WriteLine("Game over: type restart to play again.");
        }
    }

    // Builds the scene as the engine loads it: fills the serialized fields, then calls Awake and Start on all.
    public static void Build()
    {
        combiner = new GameObject("Combiner").AddComponent<Combiner>();
        behaviours = new List<MonoBehaviour> { combiner };
        tiles = new Dictionary<string, ButtonClass>();
        texts = new[] { "pointstext", "timetext", "selectiontext", "highscoretext", "streaktext" }.ToDictionary(field => field, field => new TMP_Text());
        foreach (KeyValuePair<string, TMP_Text> text in texts)
            Fill(text.Key, text.Value);
        Fill("gameovertext", new Canvas());
        Fill("restartbutton", restartbutton = new Button());
        foreach (char row in "abcd")
            for (int column = 1; column <= 4; column++)
            {
                ButtonClass tile = new GameObject(row.ToString() + column).AddComponent<ButtonClass>();
                tile.button = new Button();
                tile.colordisplay = new Image();
                tile.text = new TMP_Text();
                tile.controller = combiner;
                Fill(tile.name, tile);
                tiles[tile.name] = tile;
                behaviours.Add(tile);
            }
        Call("Awake");
        Call("Start");
        clock.Restart();
    }

    // Clicks the tile or restart button of that name; a disabled button takes no click.
    public static void Click(string name)
    {
        Button button = name == "restart" ? restartbutton : tiles.TryGetValue(name, out ButtonClass tile) ? tile.button : null;
        if (button != null && button.enabled)
            button.onClick.Invoke();
    }

    // Runs one frame: deltaTime is the real time since the last one, then Update on all, Combiner first.
    public static void Frame()
    {
        Time.deltaTime = (float)clock.Elapsed.TotalSeconds;
        clock.Restart();
        Call("Update");
    }

    private static void Fill(string field, object value) => typeof(Combiner).GetField(field, members).SetValue(combiner, value);

    private static void Call(string message)
    {
        foreach (MonoBehaviour behaviour in behaviours)
            behaviour.GetType().GetMethod(message, members)?.Invoke(behaviour, null);
    }

    private static string Name(Color color) => color == Color.red ? "red" : color == Color.green ? "green" : color == Color.blue ? "blue" : "none";
}
