// The start: builds the game's four scenes on the Unity stand-in, as the engine's scenes would,
// and plays the game from typed lines, a step of ten frames each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Each step runs ten frames of Time.deltaTime 0.02, so a step is 0.2 seconds of game time: the
    /// tests see a run speed of 7 move the viking 1.4 per step.
    /// </summary>
    public const int FramesPerStep = 10;

    public static void Main()
    {
        // This must be set before Load, because Load calls it to fill the scene.
        Engine.buildScene = Build;
        Engine.Load(0);
        Console.WriteLine(Report());
        string line;
        // The loop stops at the end of input or once Application.isPlaying is false. The check
        // comes before each read, so the report after the line that quit is still printed.
        while (Application.isPlaying && (line = Console.ReadLine()) != null)
        {
            Step(line);
            Console.WriteLine(Report());
        }
    }

    // Each word that names a key holds it for the step and presses it in its first frame; each
    // word that names a MainMenu method clicks that button of the scene's menu.
    public static void Step(string line)
    {
        // Keys are held for one step only, so each typed line states the whole set of keys for
        // that step.
        Input.held.Clear();
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            // The match is case-sensitive. A word that names neither a key nor a button is
            // ignored.
            if (Enum.IsDefined(typeof(KeyCode), word))
            {
                Input.held.Add(Enum.Parse<KeyCode>(word));
            }
            else if (typeof(MainMenu).GetMethod(word, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) is MethodInfo button)
            {
                // Buttons run before any frame of the step. Find cannot fail here because Build
                // adds a MainMenu to every scene.
                button.Invoke(Find<MainMenu>(), null);
            }
        }
        // Pressed keys are cleared after the first frame, so GetKeyDown is true for one frame
        // while GetKey stays true for all ten.
        Input.pressed.UnionWith(Input.held);
        for (int frame = 0; frame < FramesPerStep; frame++)
        {
            Engine.Frame();
            Input.pressed.Clear();
        }
    }

    /// <summary>
    /// The parts follow Engine.objects order, so scene 1 reports as "scene 1 | Score: 3 | Time: 4.5
    /// | viking (...) | ...", with the labels' text before the named objects.
    /// </summary>
    public static string Report()
    {
        var parts = new List<string> { "scene " + Engine.sceneIndex };
        foreach (GameObject o in Engine.objects)
        {
            Text text = o.GetComponent<Text>();
            if (text != null)
            {
                parts.Add(text.text);
            }
            if (o.name == "viking" || o.name == "monster" || o.name == "camera")
            {
                parts.Add(o.name + " " + o.transform.position);
            }
        }
        // Instantiate appends copies, so the last "path" object is the newest piece spawned.
        GameObject path = Engine.objects.LastOrDefault(o => o.name == "path");
        if (path != null)
        {
            parts.Add("path " + path.transform.position);
        }
        return string.Join(" | ", parts);
    }

    /// <summary>
    /// First throws when no object in the scene has a T, because GetComponent gives null for each.
    /// </summary>
    public static T Find<T>()
    {
        return Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null);
    }

    // 0 the main menu, 1 the game, 2 the tutorial, 3 game over; each holds the menu's buttons.
    public static void Build(int index)
    {
        // The menu comes first in every scene, so the typed buttons always find a MainMenu. Scene
        // 2 and any unknown index hold only this menu.
        Add("menu").AddComponent<MainMenu>();
        if (index == 0)
        {
            Add("high score").AddComponent<LoadMenu>().highScoreText = Label("high score text");
        }
        else if (index == 1)
        {
            BuildGame();
        }
        else if (index == 3)
        {
            GameOverDisplay display = Add("game over").AddComponent<GameOverDisplay>();
            display.scoreText = Label("score");
            display.timeText = Label("time");
            display.logText = Label("log");
            display.highScoreText = Label("high score text");
        }
    }

    private static void BuildGame()
    {
        // The start's top is 5 + 1/2 = 5.5, and the viking is 2 tall at 6.5, so its bottom is 5.5
        // and it stands on the start.
        GameObject start = Add("start", 0, 5, 0);
        Box<Collider>(start, 7, 1, 7);
        GameObject viking = Add("viking", 0, 6.5f, 0);
        Box<CharacterController>(viking, 1, 2, 1);
        PlayerMovement pm = viking.AddComponent<PlayerMovement>();
        pm.block = Add("block");
        pm.text = Add("text");
        pm.fence = Add("fence");

        GameObject monster = Add("monster", 0, 6.5f, -10);
        // Trigger messages need at least one trigger in the pair, and the viking's controller is
        // solid, so the monster is made a trigger to report catching it.
        Box<CharacterController>(monster, 1, 2, 1).isTrigger = true;
        MonsterMove monsterMove = monster.AddComponent<MonsterMove>();
        monsterMove.player = viking.transform;
        monsterMove.pm = pm;

        ScoringSystem scoring = Add("hud").AddComponent<ScoringSystem>();
        scoring.scoreText = Label("score");
        scoring.timeText = Label("time");

        // The camera starts 5 above and 5 behind the viking.
        Add("camera", 0, 11.5f, -5).AddComponent<CameraTrail>().target = viking.transform;

        SpawnPath spawner = Add("spawner").AddComponent<SpawnPath>();
        spawner.pm = pm;
        spawner.refObj = start;
        // The path, fence and shield are made with new GameObject rather than Add, so they stay
        // out of the scene and serve only as originals for Instantiate.
        spawner.path = new GameObject("path");
        Box<Collider>(spawner.path, 7, 1, 7);
        spawner.fence1 = new GameObject("fence");
        spawner.coin = new GameObject("shield");
        // The shield is a trigger so that touching the viking sends OnTriggerEnter.
        Box<Collider>(spawner.coin, 1, 1, 1).isTrigger = true;
        spawner.coin.AddComponent<CollectSheild>();
    }

    private static GameObject Add(string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        Engine.objects.Add(o);
        return o;
    }

    private static GameObject Label(string name)
    {
        GameObject o = Add(name);
        o.AddComponent<Text>();
        return o;
    }

    private static T Box<T>(GameObject o, float x, float y, float z) where T : Collider, new()
    {
        T box = o.AddComponent<T>();
        box.size = new Vector3(x, y, z);
        return box;
    }
}
