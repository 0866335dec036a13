// The start: builds in code the scene that Unity would load, registers it as scene 0 and plays it
// from lines typed or piped in, printing the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each pass of the loop reads one typed line, plays it, then prints the screen, until input ends.
/// </summary>
public static class Play
{
    /// <summary>
    /// Seconds per played frame. A typed duration is split into frames of this length, so 1.5
    /// seconds plays as 75 frames.
    /// </summary>
    const float FrameTime = 0.02f;
    /// <summary>
    /// Given to frames that play with every key up.
    /// </summary>
    static readonly string[] NoKeys = new string[0];

    public static void Main()
    {
        // Float parsing and the 0.00 formats then use a dot whatever the machine's culture, so
        // "1.5" reads as one and a half.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Scene 0 is BuildScene. LoadScene clears what is in play, runs it and sends Awake to each
        // object it made.
        SceneManager.ScenesInBuild = new Action[] { BuildScene };
        SceneManager.LoadScene(0);
        // One keyless frame runs each behaviour's Start and first Update before the first screen
        // is printed.
        Engine.Frame(FrameTime, NoKeys);
        PrintScreen();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float seconds;
            // A leading number is a duration, and the words after it name the keys held for all of
            // it. A duration alone, such as "5", plays with every key up.
            if (words.Length > 0 && float.TryParse(words[0], out seconds))
            {
                var keys = new HashSet<string>(words.Skip(1));
                // A duration under half a frame plays no frame, and a negative one plays none
                // either.
                for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
                {
                    Engine.Frame(FrameTime, keys);
                }
            }
            else if (words.Length == 2 && (words[0] == "enter" || words[0] == "exit"))
            {
                // Sends the object the message that physics would send when furniture crosses its
                // trigger.
                Trigger(words[0] == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D", words[1]);
            }
            else if (words.Length == 1 && words[0] == "restart")
            {
                Restart();
            }
            else
            {
                // The screen is still printed after this notice, unchanged.
                Console.WriteLine("Type SECONDS [KEY ...], enter OBJECT, exit OBJECT or restart.");
            }
            PrintScreen();
        }
    }

    /// <summary>
    /// Makes every object the scripts look for, with their components and links: a tagged
    /// controller holding seven packers, the panels with their texts, a spawner with three
    /// furniture templates, the target and the kill zone. LoadScene sends Awake only after this
    /// returns, so every object already exists by then.
    /// </summary>
    static void BuildScene()
    {
        var controller = new GameObject("GameController") { tag = "GameController" };
        var game = controller.AddComponent<GameScript>();
        controller.AddComponent<AudioSource>();
        game.DwarfSounds = new[] { new AudioClip { name = "Dwarf1" }, new AudioClip { name = "Dwarf2" } };
        game.Packers = new List<GameObject>();
        var low = new Sprite { name = "PackerLow" };
        var mid = new Sprite { name = "PackerMid" };
        var high = new Sprite { name = "PackerHigh" };
        for (int i = 1; i <= 7; i++)
        {
            var packer = new GameObject("Packer" + i);
            packer.AddComponent<SpriteRenderer>().sprite = low;
            packer.AddComponent<EdgeCollider2D>();
            packer.AddComponent<PolygonCollider2D>();
            var laola = packer.AddComponent<LaolaScript>();
            laola.PackerLow = low;
            laola.PackerMid = mid;
            laola.PackerHigh = high;
            game.Packers.Add(packer);
        }
        // Each text sits under its panel, so a panel switched off leaves its text out of
        // PrintScreen's activeInHierarchy filter.
        Child(new GameObject("Start Panel"), "Keys Text").AddComponent<Text>();
        Child(new GameObject("Score Panel"), "TextScore").AddComponent<Text>();
        Child(new GameObject("Time Panel"), "TextTime").AddComponent<Text>();
        var gameOverPanel = new GameObject("Game Over Panel");
        // The game over panel carries the script and, on a child, the final score text that the
        // script writes to.
        gameOverPanel.AddComponent<GameOverScript>().ScoreText = Child(gameOverPanel, "Final Score").AddComponent<Text>();
        var spawner = new GameObject("SpawnPoint").AddComponent<Spawner>();
        foreach (var name in new[] { "Chair", "Table", "Wardrobe" })
        {
            var prefab = new GameObject(name);
            // A prefab is a template, never in play.
            GameObject.InPlay.Remove(prefab);
            prefab.AddComponent<Rigidbody2D>();
            prefab.AddComponent<PolygonCollider2D>();
            prefab.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
            spawner.FurniturePrefabs.Add(prefab);
        }
        new GameObject("Target").AddComponent<Target>();
        new GameObject("BadSpawnKiller").AddComponent<BadSpawnKiller>();
    }

    /// <summary>
    /// Returns the child so that a caller can add a component to it in the same expression.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>The oldest piece of furniture in play enters or leaves the named object's trigger, then one frame plays.</summary>
    static void Trigger(string message, string objectName)
    {
        var trigger = GameObject.Find(objectName);
        // Anything with a Rigidbody2D counts as furniture. InPlay.Find takes the first match in
        // list order, and the templates never match because they are out of InPlay.
        var furniture = GameObject.InPlay.Find(o => o.GetComponent<Rigidbody2D>() != null);
        if (trigger == null)
        {
            Console.WriteLine("There is no " + objectName + " in play.");
        }
        else if (furniture == null)
        {
            Console.WriteLine("There is no furniture in play.");
        }
        else
        {
            // The furniture's collider goes as the message argument, which the trigger methods
            // take as their one parameter.
            trigger.SendMessage(message, furniture.GetComponent<Collider2D>());
            Engine.Frame(FrameTime, NoKeys);
        }
    }

    /// <summary>Clicks the restart button of the game over panel, then one frame plays.</summary>
    static void Restart()
    {
        // Null before game over, so a restart typed early only prints a notice and plays no frame.
        var gameOverPanel = GameObject.Find("Game Over Panel");
        if (gameOverPanel == null)
        {
            Console.WriteLine("There is no game over panel on screen.");
            return;
        }
        gameOverPanel.GetComponent<GameOverScript>().RestartGame();
        // The frame after runs Start on any behaviour not yet started, so whatever RestartGame set
        // up is shown running on the next screen.
        Engine.Frame(FrameTime, NoKeys);
    }

    /// <summary>Prints each visible text, packer and piece of furniture on a line of its own, then an empty line.</summary>
    static void PrintScreen()
    {
        // Only active objects print, in InPlay order. Kinds are tried text first, then packer,
        // then body, and an object with none of these prints nothing. A packer line gives its
        // sprite and vertical scale, as in "Packer1: PackerMid 1.04".
        foreach (var shown in GameObject.InPlay.Where(o => o.activeInHierarchy))
        {
            var text = shown.GetComponent<Text>();
            var body = shown.GetComponent<Rigidbody2D>();
            if (text != null)
            {
                Console.WriteLine("{0}: {1}", shown.name, text.text);
            }
            else if (shown.GetComponent<LaolaScript>() != null)
            {
                Console.WriteLine("{0}: {1} {2:0.00}", shown.name, shown.GetComponent<SpriteRenderer>().sprite.name, shown.transform.localScale.y);
            }
            else if (body != null)
            {
                Console.WriteLine("{0}: gravity {1}, velocity ({2:0.00}, {3:0.00})", shown.name, body.gravityScale, body.velocity.x, body.velocity.y);
            }
        }
        // The empty line closes a screen, and the tests split the output on it.
        Console.WriteLine();
    }
}
