/*
 * Builds the game's one scene in code, wires each script's references into it, turns text commands
 * into script calls, held keys and frames, and reports the state as one line. load registers build
 * and loads it, so each load rebuilds the scene and replaces the static references that command
 * and status read; neither works before load has run.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scene that the Unity editor would hold, built in code, and the player's input to it.
/// </summary>
public static class Game
{
    public static LogicScript logic;
    public static LeafScript leaf;
    public static AudioSource pointSound;
    public static Renderer background;

    // Loads the scene and runs its first frame, where every Start runs.
    public static void load()
    {
        // Registering again replaces the earlier builder, so load can run once per test; the
        // stub's LoadScene would throw for a name that was never registered.
        SceneManager.registerScene("Game", build);
        SceneManager.LoadScene("Game");
        Engine.runFrame();
    }

    // Builds the scene "Game" from the scripts' own defaults.
    public static void build()
    {
        var logicObject = new GameObject("Logic") { tag = "Logic" };
        logic = logicObject.AddComponent<LogicScript>();
        logic.scoreText = text("Score", "0");
        logic.finalScore = text("Final Score", "");
        logic.startScreen = new GameObject("Start Screen");
        logic.gameOverScreen = new GameObject("Game Over Screen");
        logic.backgroundMusic = logicObject.AddComponent<AudioSource>();
        // Both sources sit on one object, so only these fields tell them apart;
        // GetComponent<AudioSource> would return the music source, the first one added.
        logic.gameOverSound = logicObject.AddComponent<AudioSource>();

        // Layer 3 sets the leaf apart from objects left on the default layer 0, such as the stone
        // that NoPointAfterGameOverOrFromOtherLayers sends into a log's trigger.
        var leafObject = new GameObject("Leaf") { tag = "Player", layer = 3 };
        leafObject.AddComponent<Collider2D>();
        leaf = leafObject.AddComponent<LeafScript>();
        leaf.myRigidBody = leafObject.AddComponent<Rigidbody2D>();
        leaf.jumpSound = leafObject.AddComponent<AudioSource>();
        leaf.animator = leafObject.AddComponent<Animator>();
        leaf.flyingParticles = leafObject.AddComponent<ParticleSystem>();
        logic.leafObject = leafObject;

        pointSound = new GameObject("Point Sound") { tag = "Sound" }.AddComponent<AudioSource>();

        // The prefab stays out of play; its clones are the logs.
        var log = new GameObject("Log") { tag = "Log" };
        log.AddComponent<PipeMoveScript>();
        log.AddComponent<PipeMiddleScript>().pointSoundClip = new AudioClip();
        // The stub's tag lookups and frame loop skip inactive objects, so the prefab neither moves
        // nor counts in status; each clone starts active and shares this AudioClip, since
        // components are copied shallowly.
        log.SetActive(false);

        var spawnerObject = new GameObject("Pipe Spawner");
        spawnerObject.transform.position = new Vector3(7.5f, -1, 0);
        var spawner = spawnerObject.AddComponent<PipeSpawnerScript>();
        spawner.Log = log;
        spawner.leafObject = leafObject;

        // The scene loader fills the private [SerializeField] field.
        var backgroundObject = new GameObject("Background");
        var scrolling = backgroundObject.AddComponent<ScrollingBackground>();
        // BackgroundOffsetGrowsWithTime expects 60 frames, one second at the stub's 1/60 s step,
        // to add 0.1 to the offset.
        scrolling.speed = 0.1f;
        background = backgroundObject.AddComponent<Renderer>();
        // The string must match the private field's name exactly; otherwise GetField returns null
        // and SetValue throws.
        typeof(ScrollingBackground).GetField("Renderer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(scrolling, background);
    }

    static Text text(string name, string value)
    {
        var label = new GameObject(name).AddComponent<Text>();
        label.text = value;
        return label;
    }

    // Turns one command into the player's input; false when it is unknown.
    public static bool command(string line)
    {
        // Runs of spaces are dropped, so "  hold   5" parses; an empty line has no first word and
        // falls to default.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "start": logic.startGame(); Engine.runFrame(); break;
            case "restart": logic.restartGame(); Engine.runFrame(); break;
            case "exit": logic.exitGame(); Engine.runFrame(); break;
            // "hold 3" keeps Space down for three frames and "wait 3" runs three with it up; a
            // missing or non-numeric count fails the guard and returns false, and zero or a
            // negative count runs no frame. The release afterwards is needed because the stub
            // keeps a key down until told otherwise.
            case "hold" or "wait" when words.Length == 2 && int.TryParse(words[1], out var frames):
                Input.setKey(KeyCode.Space, words[0] == "hold");
                for (int i = 0; i < frames; i++) Engine.runFrame();
                Input.setKey(KeyCode.Space, false);
                break;
            case "hit": leaf.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D()); break;
            case "pass":
                // The stub returns the first active tagged object in creation order, which is the
                // oldest log clone; the inactive prefab is never found.
                var oldest = GameObject.FindGameObjectWithTag("Log");
                if (oldest == null) Console.WriteLine("No log on screen.");
                else oldest.SendMessage("OnTriggerEnter2D", leaf.gameObject.GetComponent<Collider2D>());
                break;
            default: return false;
        }
        return true;
    }

    /// <summary>
    /// Numbers print to two or three decimals; each log's position follows the count unseparated,
    /// as in logs=2(6.50,0.20)(3.10,-0.40), and quit=True appears only once Application.Quit ran.
    /// </summary>
    public static string status()
    {
        var logs = GameObject.FindGameObjectsWithTag("Log").Select(l => $"({l.transform.position.x:0.00},{l.transform.position.y:0.00})").ToList();
        return $"frame={Time.frameCount} y={leaf.transform.position.y:0.00} vy={leaf.myRigidBody.velocity.y:0.00} lift={leaf.flyUpForce:0.000}"
            + $" alive={leaf.leafAlive} flying={leaf.animator.GetBool("Flying")} jumpSound={leaf.jumpSound.isPlaying} particles={leaf.flyingParticles.isEmitting}"
            + $" startScreen={logic.startScreen.activeSelf} scoreScreen={logic.scoreText.gameObject.activeSelf} gameOverScreen={logic.gameOverScreen.activeSelf}"
            + $" score={logic.scoreText.text} finalScore=\"{logic.finalScore.text}\" music={logic.backgroundMusic.isPlaying}"
            + $" gameOverSound={logic.gameOverSound.isPlaying} pointSound={pointSound.isPlaying} logs={logs.Count}{string.Concat(logs)}"
            + $" offset={background.material.mainTextureOffset.x:0.000}" + (Application.hasQuit ? " quit=True" : "");
    }
}
