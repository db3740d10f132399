// Plays the part of the Unity player: builds the three scenes in code with the fields their Inspectors set,
// runs the frames, and turns typed commands into input, button clicks and collisions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start registers a builder for each of the three scenes and loads MainMenu. Command then turns
/// one typed line into one or more Engine frames, handing each frame a key, a horizontal axis value
/// or an event callback, and answers with Screen, a text dump of the active scene. The builders
/// wire the fields an Inspector would, keeping sounds, shots and waste as prefabs outside the scene
/// for the scripts to Instantiate. kinds and colliderTags are parallel by index. missed holds waste
/// already reported as missed, so that neither catch, miss nor Screen picks it again.
/// </summary>
public static class Game
{
    /// <summary>
    /// Every frame advances 0.1 s before Time.timeScale is applied, so "wait 1" runs ten frames.
    /// </summary>
    const float Step = 0.1f;
    /// <summary>
    /// kinds doubles as the bin tags and the waste prefab names, and Waste assigns them in this
    /// order by index.
    /// </summary>
    static readonly string[] kinds = { "Organic", "Usable", "NotUsable" };
    static readonly string[] colliderTags = { "Org", "Usa", "Not" };
    static readonly HashSet<GameObject> missed = new HashSet<GameObject>();

    public static void Main()
    {
        Console.WriteLine(Start());
        string line;
        // The loop ends at end of input or after a frame in which Application.Quit set
        // Engine.quit.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Command(line));
        }
    }

    /// <summary>Registers the scenes, loads MainMenu and runs its first frame.</summary>
    public static string Start()
    {
        // Floats then parse and print with a dot on any machine, so "slide 0.4" reads as 0.4 and
        // the screen shows "volume slider: 0.4".
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Register("MainMenu", MainMenu);
        Engine.Register("InGame", InGame);
        Engine.Register("GameOver", GameOver);
        Engine.Load("MainMenu");
        // Load only builds the objects and runs Awake; this frame runs their Start and Update
        // before the first screen.
        Engine.Frame(Step);
        return Screen();
    }

    /// <summary>Runs one typed command and returns the screen after it.</summary>
    public static string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing argument becomes "", so the number-guarded cases fail and fall through to the
        // default reply; scene is kept to notice a load during the frame.
        string verb = words.FirstOrDefault(), arg = words.Skip(1).FirstOrDefault() ?? "", scene = Engine.scene;
        bool isNumber = float.TryParse(arg, out float number);
        GameObject item;
        switch (verb)
        {
            case "click":
                // Picks the first behaviour on an active object whose own class declares a public,
                // parameterless instance method of that name, so "click Play" needs no button
                // object; DeclaredOnly keeps inherited members out. The call runs as the frame's
                // event, after Start and before Update.
                var button = Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>())
                    .Select(b => (b, method: b.GetType().GetMethod(arg, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes)))
                    .FirstOrDefault(p => p.method != null);
                if (button.method == null) return "no button calls " + arg;
                Engine.Frame(Step, events: () => button.method.Invoke(button.b, null));
                break;
            // Without a number or a Slider in the scene, "slide" reaches the default reply.
            case "slide" when isNumber && UnityEngine.Object.FindObjectOfType<Slider>() != null:
                Engine.Frame(Step, events: () => UnityEngine.Object.FindObjectOfType<Slider>().value = number);
                break;
            // None is what Frame treats as no key, so it is refused here.
            case "key" when Enum.TryParse(arg, out KeyCode key) && key != KeyCode.None:
                Engine.Frame(Step, key);
                break;
            // The guard applies to both verbs; "right 10" holds the axis at +1 for ten frames, and
            // a count of zero or less runs none.
            case "right" or "left" when int.TryParse(arg, out int frames):
                for (int i = 0; i < frames; i++) Engine.Frame(Step, horizontal: verb == "right" ? 1f : -1f);
                break;
            case "wait" when isNumber:
                // The seconds become a frame count: "wait 0.5" runs five frames.
                for (int i = 0; i < Math.Round(number / Step); i++) Engine.Frame(Step);
                break;
            // The bin collider is found through the tag paired with the shown bin: with NotUsable
            // shown, index 2 gives tag Not.
            case "catch" when (item = Oldest<EnemyBullet>()) != null:
                // The collision's gameObject is the player, which holds the Rigidbody2D; its collider is the bin's.
                var bin = new Collision2D
                {
                    collider = GameObject.FindGameObjectWithTag(colliderTags[Array.IndexOf(kinds, Shown().tag)]).GetComponent<Collider2D>(),
                    gameObject = GameObject.FindGameObjectWithTag("Player"),
                };
                Engine.Frame(Step, events: () => item.SendMessage("OnCollisionEnter2D", bin));
                break;
            case "miss" when (item = Oldest<EnemyBullet>()) != null:
                // Marked before the frame, so the item drops out of the air at once even while it
                // stays in the scene.
                missed.Add(item);
                // FailedCaught's object receives the waste's collider as a trigger entry.
                Engine.Frame(Step, events: () => UnityEngine.Object.FindObjectOfType<FailedCaught>().gameObject.SendMessage("OnTriggerEnter2D", item.GetComponent<Collider2D>()));
                break;
            case "hit" when (item = Oldest<Bullet>()) != null:
                GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
                // The enemy serves as both the collider and the object it belongs to.
                var target = new Collision2D { collider = enemy.GetComponent<Collider2D>(), gameObject = enemy };
                Engine.Frame(Step, events: () => item.SendMessage("OnCollisionEnter2D", target));
                break;
            // Reached only when the guarded cases found nothing in the air.
            case "catch" or "miss":
                return "no waste in the air";
            case "hit":
                return "no shot in the air";
            default:
                return "unknown command: " + line;
        }
        // A scene that has just loaded is shown after its first frame.
        if (Engine.scene != scene) Engine.Frame(Step);
        return Screen();
    }

    /// <summary>The oldest item in the air that holds a T; a missed waste item is out of reach.</summary>
    public static GameObject Oldest<T>() => InTheAir<T>().FirstOrDefault();

    /// <summary>
    /// Prefabs never enter Engine.objects, and objects stay in the order they entered, so the first
    /// match is the oldest copy.
    /// </summary>
    static IEnumerable<GameObject> InTheAir<T>() => Engine.objects.Where(o => o.GetComponent<T>() != null && !missed.Contains(o));

    /// <summary>The bin that is shown.</summary>
    public static GameObject Shown() => kinds.Select(GameObject.FindGameObjectWithTag).FirstOrDefault(bin => bin != null);

    static string Screen()
    {
        var screen = new StringBuilder("[" + Engine.scene + "]\n");
        foreach (GameObject text in Engine.objects.Where(o => o.activeSelf && o.GetComponent<TextMeshProUGUI>() != null))
        {
            screen.AppendLine(text.name + ": " + text.GetComponent<TextMeshProUGUI>().text);
        }
        // Panels are listed whether active or not, found by the " panel" suffix the builders give
        // them.
        foreach (GameObject panel in Engine.objects.Where(o => o.name.EndsWith(" panel"))) screen.AppendLine(panel.name + (panel.activeSelf ? ": shown" : ": hidden"));
        Slider slider = UnityEngine.Object.FindObjectOfType<Slider>();
        if (slider != null) screen.AppendLine("volume slider: " + slider.value + ", AudioListener.volume: " + AudioListener.volume);
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            string air = string.Join(", ", InTheAir<EnemyBullet>().Select(o => o.name));
            // The angle is eulerAngles.z, which Rotate keeps in the range 0 to 360.
            screen.AppendLine("bin: " + Shown().tag + ", angle: " + player.transform.eulerAngles.z + ", waste in the air: " + air);
        }
        GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
        if (enemy != null) screen.AppendLine("enemy at x: " + Math.Round(enemy.transform.position.x, 1) + ", y: " + Math.Round(enemy.transform.position.y, 1));
        // Lists each object in the scene holding an AudioSource, that is, each sound copy not yet
        // destroyed.
        screen.AppendLine("sounds playing: " + string.Join(", ", Engine.objects.Where(o => o.GetComponent<AudioSource>() != null).Select(o => o.name)));
        return screen.ToString().TrimEnd();
    }

    static void MainMenu()
    {
        SceneController();
        var menu = new GameObject("MainMenuController").AddComponent<MainMenuController>();
        menu.optionsMenu = new GameObject("options panel");
        menu.creditsMenu = new GameObject("credits panel");
        menu.howToMenu = new GameObject("how-to panel");
        menu.buton = Sound("buton");
        var volume = new GameObject("VolumenController").AddComponent<VolumenController>();
        volume.slider = new GameObject("Slider").AddComponent<Slider>();
        // Wires the slider as an Inspector's On Value Changed list would; setting the same value
        // again calls no listener.
        volume.slider.onValueChanged.AddListener(volume.ChangeSlider);
    }

    static void InGame()
    {
        // The returned object is handed to the player, enemy and pause controllers.
        GameObject scene = SceneController();
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Rigidbody2D>();
        var collector = player.AddComponent<PlayerController>();
        collector.bulletPrefab = Engine.Prefab("Bullet");
        // Added to the prefab, so no Awake runs now; each Instantiate copies it and runs Awake on
        // the copy.
        collector.bulletPrefab.AddComponent<Bullet>();
        collector.shoot = Sound("shoot");
        collector.caught = Sound("caught");
        collector.damage = Sound("damage");
        collector.shootReady = Sound("shootReady");
        collector.shootNotReady = Sound("shootNotReady");
        collector.scoreSFX = Sound("scoreSFX");
        collector.enemyDefeated = Sound("enemyDefeated");
        collector.sceneController = scene;
        collector.shootText = Text("shootText");
        collector.scoreText = Text("scoreText");
        for (int i = 0; i < kinds.Length; i++)
        {
            // Each kind gets a bin tagged with its name, found by Shown, and a separate collider
            // object tagged with its short tag, found by catch.
            new GameObject(kinds[i] + " bin") { tag = kinds[i] };
            new GameObject(kinds[i] + " bin collider") { tag = colliderTags[i] }.AddComponent<Collider2D>();
        }
        var enemy = new GameObject("Enemy") { tag = "Enemy" };
        // Screen rounds the position to one decimal, so the enemy first shows at x: 0, y: 4.
        enemy.transform.position = new Vector3(0f, 4f, 0f);
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<Collider2D>();
        var controller = enemy.AddComponent<EnemyController>();
        controller.horizontal = true;
        // Fifteen waste prefabs, five of each kind.
        controller.bullets = Enumerable.Range(0, 15).Select(Waste).ToArray();
        controller.damage = Sound("enemyDamage");
        controller.shoot = Sound("enemyShoot");
        controller.sceneController = scene;
        new GameObject("FailedCaught").AddComponent<FailedCaught>().failed = Sound("failed");
        var pause = new GameObject("PauseController").AddComponent<PauseController>();
        pause.optionsMenu = new GameObject("pause panel");
        pause.scene = scene;
        pause.buton = Sound("buton");
    }

    static void GameOver()
    {
        var board = new GameObject("LeaderboardController").AddComponent<LeaderboardController>();
        board.lastScoreText = Text("last score");
        board.highScoreText = Text("high score");
        board.buton = Sound("buton");
        var player = new GameObject("Player").AddComponent<PlayerController>();
        // Disabled, so Frame runs neither its Start nor its Update; its Awake already ran when it
        // was added, before scorePrefsName is set.
        player.enabled = false;
        player.scorePrefsName = "Score";
    }

    static GameObject SceneController()
    {
        var controller = new GameObject("SceneController").AddComponent<SceneController>();
        controller.buton = Sound("buton");
        return controller.gameObject;
    }

    /// <summary>
    /// A TextMeshProUGUI in the scene; Screen prints it while its object is active.
    /// </summary>
    static TextMeshProUGUI Text(string name) => new GameObject(name).AddComponent<TextMeshProUGUI>();

    /// <summary>A sound prefab: its AudioSource, and an SfxLifeTime of 1 s.</summary>
    static AudioSource Sound(string name)
    {
        GameObject sound = Engine.Prefab(name);
        sound.AddComponent<SfxLifeTime>().lifeTime = 1f;
        // The field holds the AudioSource, and Instantiate of a component copies its whole object,
        // SfxLifeTime included, returning the copied AudioSource.
        return sound.AddComponent<AudioSource>();
    }

    /// <summary>A waste prefab named after its kind: organic, reusable and non-reusable in turn.</summary>
    static GameObject Waste(int i)
    {
        // i % 3 picks the kind: 0, 3, 6 … are Organic, 1, 4 … Usable, 2, 5 … NotUsable.
        GameObject waste = Engine.Prefab(kinds[i % 3]);
        waste.AddComponent<Collider2D>();
        waste.AddComponent<EnemyBullet>().stickHit = Sound("stickHit");
        if (i % 3 == 0) waste.AddComponent<OrganicCan>();
        else if (i % 3 == 1) waste.AddComponent<UsableCan>();
        else waste.AddComponent<NotUsableCan>();
        return waste;
    }
}
