// Plays the Unity host: builds the scenes in code, runs the frames and takes typed commands.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Layer number given to both Ground boxes. The player's ground mask is 1 &lt;&lt; 8 = 256, so
    /// OverlapCircleAll's mask test matches only boxes on this layer.
    /// </summary>
    const int GroundLayer = 8;

    /// <summary>
    /// Prints Run's status for each input line and stops at end of input or once
    /// Application.quitting has fired. The flag is tested before the next read, so lines after a
    /// quitting command are never consumed.
    /// </summary>
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Start();
        string line;
        while (!quit && (line = Console.ReadLine()) != null) Console.WriteLine(Run(line));
    }

    /// <summary>
    /// LoadScene only records the index, and Engine.Frame builds that scene at the end of the
    /// frame. After Start the menu objects therefore exist, but their Awake and Start wait for the
    /// next frame.
    /// </summary>
    public static void Start()
    {
        Engine.objects.Clear();
        // Index 0 is the menu, 1 the level, and 2 the same level with the time trial added.
        SceneManager.scenes = new() { Menu, () => Level(false), () => Level(true) };
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    /// <summary>
    /// Applies one command, runs its frames, then builds the status line. For example, "right 25"
    /// holds the horizontal axis at 1 for 25 frames, and "jump" adds a press that Engine.Frame
    /// clears after one frame.
    /// </summary>
    public static string Run(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // n falls back to 1 when the second word is missing or not an integer. For right, left and
        // wait, a zero or negative n runs no frame.
        int n = words.Length > 1 && int.TryParse(words[1], out var number) ? number : 1, frames = 1;
        switch (words.FirstOrDefault())
        {
            case "right": Input.axes["Horizontal"] = 1; frames = n; break;
            case "left": Input.axes["Horizontal"] = -1; frames = n; break;
            case "wait": frames = n; break;
            case "jump": Input.pressed.Add("Jump"); break;
            case "esc": Input.pressed.Add(KeyCode.Escape); break;
            case "play": Object.FindObjectOfType<MenuController>()?.LoadGameLevel(n); break;
            // frames is set to 0, so this command runs no frame before the status is built.
            case "exit": Object.FindObjectOfType<MenuController>()?.ExitGame(); frames = 0; break;
            default: return "commands: right N, left N, wait N, jump, esc, play N, exit";
        }
        for (int i = 0; i < frames; i++) Engine.Frame();
        Input.axes["Horizontal"] = 0;
        var screen = "scene " + SceneManager.current;
        var player = Object.FindObjectOfType<PlayerController>();
        if (player != null)
        {
            var p = player.transform.position;
            screen += $" player {p.x:F2} {p.y:F2} " + (player.isalive ? "alive" : "dead");
        }
        // Only texts on active objects appear, in creation order. The game-over label under the
        // inactive LevelEndPanel stays out until that panel is activated.
        return screen + string.Concat(Object.FindObjectsOfType<Text>().Select(t => " " + t.text));
    }

    static void Menu()
    {
        var fade = new GameObject("FadePanel");
        fade.SetActive(false);
        var menu = new GameObject("Menu").AddComponent<MenuController>();
        menu.finalscene = menu.control = fade;
    }

    /// <summary>
    /// Both Ground boxes have their top at y 0: the first spans x -4 to 8 and the second 9.5 to 31.
    /// Deep, at y -10 to -9, lies in the gap between them, and walls at x -5 to -4 and 30 to 31
    /// close the ends.
    /// </summary>
    static void Level(bool timeTrial)
    {
        var spawn = new GameObject("SpawnPoint");
        spawn.transform.position = new Vector3(0, 0.5f, 0);
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.spawnPoint = spawn.transform;
        manager.livesText = Label("x3");
        manager.coinsText = Label("x0");
        manager.levelEndPanel = new GameObject("LevelEndPanel");
        manager.levelEndPanel.SetActive(false);
        manager.gameOver = Label("", manager.levelEndPanel.transform);

        var player = Box("Player", 0, 0.5f, 1, 1);
        player.AddComponent<Rigidbody2D>();
        var groundCheck = new GameObject("GroundCheck");
        groundCheck.transform.parent = player.transform;
        // Puts GroundCheck at world y 0, the bottom edge of the 1-unit-high player whose centre is
        // at 0.5.
        groundCheck.transform.localPosition = new Vector3(0, -0.5f, 0);
        var movement = player.AddComponent<PlayerMovement>();
        Deserialise(movement, "m_GroundCheck", groundCheck.transform);
        Deserialise(movement, "m_WhatIsGround", (LayerMask)(1 << GroundLayer));
        var controller = manager.player = player.AddComponent<PlayerController>();
        controller.speed = 10;
        controller.manager = manager;
        controller.PlayerMovement = movement;
        controller.levelEndPanel = manager.levelEndPanel;
        controller.animator = player.AddComponent<Animator>();
        controller.AudioSource = player.AddComponent<AudioSource>();
        controller.coinSound = new AudioClip { name = "coin" };
        controller.hurtSound = new AudioClip { name = "hurt" };
        controller.jumpSound = new AudioClip { name = "jump" };
        new GameObject("Camera").AddComponent<CamaraControler>().target = player.transform;

        Box("Wall", -4.5f, 2, 1, 4);
        Box("Ground", 2, -5, 12, 10).layer = GroundLayer;
        Box("Deep", 8.75f, -9.5f, 1.5f, 1);
        Box("Ground", 20.25f, -5, 21.5f, 10).layer = GroundLayer;
        Box("ControlImage", 2, 1, 1, 2, true);
        Box("Cherry", 4, 0.5f, 0.5f, 0.5f, true);
        Box("Cherry", 5.5f, 0.5f, 0.5f, 0.5f, true);
        Box("CheckPoint", 11, 1, 1, 2, true);
        var enemy = Box("Enemy", 16, 0.6f, 1, 1.2f);
        enemy.AddComponent<SpriteRenderer>();
        enemy.AddComponent<EnemyController>();
        // The parent is set before the position, so WeakPoint keeps a local offset of (0, 0.85).
        // It rides on the enemy and covers y 1.2 to 1.7, just above the enemy's top.
        Box("WeakPoint", 16, 1.45f, 1, 0.5f, false, enemy.transform);
        Box("Spikes", 22, 0.25f, 0.5f, 0.5f);
        Box("PoisonCherry", 25, 0.5f, 0.5f, 0.5f, true);
        Box("EndPoint", 28, 1, 1, 2, true);
        Box("Wall", 30.5f, 2, 1, 4);
        if (timeTrial)
        {
            var mode = new GameObject("GameMode").AddComponent<GameModeTimeTrail>();
            mode.manager = manager;
            mode.player = controller;
            mode.timerText = Label("Time: 100");
        }
    }

    static GameObject Box(string tag, float x, float y, float width, float height, bool trigger = false, Transform parent = null)
    {
        var box = new GameObject(tag) { tag = tag };
        box.transform.parent = parent;
        box.transform.position = new Vector3(x, y, 0);
        var collider = box.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = trigger;
        return box;
    }

    static Text Label(string text, Transform parent = null)
    {
        var label = new GameObject("Text");
        label.transform.parent = parent;
        var component = label.AddComponent<Text>();
        component.text = text;
        return component;
    }

    /// <summary>
    /// The name must match a private instance field exactly. GetField gives null for an unknown
    /// name, and SetValue on that null then throws.
    /// </summary>
    static void Deserialise(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
