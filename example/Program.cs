// The host's part, in place of the Unity editor and player: builds the scenes in code, wired as the
// inspector would, turns typed lines into held keys and button clicks, runs frames and prints what
// the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds the last-built component of each kind, so that Play, Status and the tests can reach them.
/// Each Level call reassigns every field except those of carried-over objects.
/// </summary>
public static class Program
{
    public static buttonFunction menu;
    public static Link hero;
    public static followPlayer cam;
    public static countRubis counter;
    public static healthBarre bar;
    public static goombaMove enemy;
    public static upRubis[] gems;
    public static colisionDeathZone deathZone;
    public static MenuPause pause;
    public static GameOverManager over;
    public static functionButton retry;
    public static endZone end;
    public static fondu fade;

    public static void Main()
    {
        // Start only queues the menu scene and runs one frame to build it; the loop then ends when
        // a button quits or input runs out.
        Start("Main Menu");
        Console.WriteLine(Status());
        for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Play(line));
        }
    }

    /// <summary>
    /// Registers each scene's builder by name. Level 01 gets an end zone leading to level 02, and
    /// level 02 gets none. LoadScene only queues the scene, so the following frame runs the builder
    /// and then the first Update.
    /// </summary>
    public static void Start(string scene)
    {
        SceneManager.builders["Main Menu"] = () => menu = Add<buttonFunction>(0, 0, 0);
        SceneManager.builders["level 01"] = () => Level("level 02");
        SceneManager.builders["level 02"] = () => Level(null);
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>
    /// The collider is a square of side size, added only when size is above zero. If the object
    /// already has a T, that one is returned instead of a new one. For example,
    /// Add&lt;Transform&gt;(-2, 4, 0) gives back the object's own transform, so the result serves
    /// as a bare position.
    /// </summary>
    static T Add<T>(float x, float y, float size, string tag = "Untagged") where T : Component, new()
    {
        GameObject g = new GameObject(tag);
        g.transform.position = new Vector3(x, y, 0);
        if (size > 0)
        {
            g.AddComponent<Collider2D>().size = size;
        }
        return g.GetComponent<T>() ?? g.AddComponent<T>();
    }

    /// <summary>
    /// An inactive object stands in for a panel: Engine.Live reports it as off until something
    /// calls SetActive(true).
    /// </summary>
    static GameObject Hidden()
    {
        GameObject g = new GameObject();
        g.SetActive(false);
        return g;
    }

    // The hero, camera and HUD that an end zone carried over are kept; the rest is made anew.
    static void Level(string next)
    {
        // On the first load hero is null, and Contains(null) is false. On a retry, the old scene's
        // objects were removed, so the hero is built again. Only objects that are still listed, as
        // after an end zone, are kept.
        if (!Engine.objects.Contains(hero?.gameObject))
        {
            hero = Add<Link>(0, 0, 1, "Player");
            hero.moveSpeed = 5;
            hero.animator = hero.gameObject.AddComponent<Animator>();
            hero.sprite = hero.gameObject.AddComponent<SpriteRenderer>();
            hero.body = hero.gameObject.AddComponent<Rigidbody2D>();
            cam = Add<followPlayer>(0, 0, 0);
            cam.player = hero.gameObject;
            counter = Add<countRubis>(0, 0, 0);
            counter.nbrRubisText = counter.gameObject.AddComponent<Text>();
            bar = Add<healthBarre>(0, 0, 0);
            bar.player = hero;
            bar.slider = bar.gameObject.AddComponent<Slider>();
            bar.slider.maxValue = 100;
            bar.barre = bar.gameObject.AddComponent<Image>();
            bar.gradient = new Gradient { start = new Color(1, 0, 0, 1), end = new Color(0, 1, 0, 1) };
            // The same array is later handed to the end zone, so both work on one list of objects
            // to carry over.
            cam.gameObject.AddComponent<DontDestroyOnLoad>().objects = new[] { hero.gameObject, cam.gameObject, counter.gameObject, bar.gameObject };
        }
        enemy = Add<goombaMove>(0, 5, 1);
        enemy.moveSpeed = 2;
        enemy.animator = enemy.gameObject.AddComponent<Animator>();
        enemy.objectToDestroy = enemy.gameObject;
        enemy.player = hero;
        // The patrol runs through (-2, 4), (2, 4) and (0, 6), starting from (0, 5).
        enemy.wayPoints = new[] { Add<Transform>(-2, 4, 0), Add<Transform>(2, 4, 0), Add<Transform>(0, 6, 0) };
        // A gem of side 0.5 and the hero of side 1 overlap once their x values are less than 0.75
        // apart.
        gems = new[] { Add<upRubis>(2, 0, 0.5f), Add<upRubis>(4, 0, 0.5f) };
        foreach (upRubis gem in gems)
        {
            gem.rubis = counter;
            gem.objectToDestroy = gem.gameObject;
        }
        // The zone of side 1.5 at y = -4 catches the hero once the hero drops below y = -2.75.
        deathZone = Add<colisionDeathZone>(0, -4, 1.5f);
        deathZone.target = Add<Transform>(-2, 0, 0);
        pause = Add<MenuPause>(0, 0, 0);
        pause.pauseMenuUI = Hidden();
        over = Add<GameOverManager>(0, 0, 0);
        over.link = hero;
        over.GameOver = Hidden();
        // These HUD objects are what game over turns off.
        over.objects = new[] { counter.gameObject, bar.gameObject };
        retry = over.GameOver.AddComponent<functionButton>();
        retry.gameOver = over.GameOver;
        retry.objetLink = hero.gameObject;
        retry.link = hero;
        // The fade script goes on the same object as the Image it changes.
        fade = Add<Image>(0, 0, 0).gameObject.AddComponent<fondu>();
        if (next != null)
        {
            // The zone at x = 8 is reached once the hero passes x = 6.75.
            end = Add<endZone>(8, 0, 1.5f);
            end.sceneName = next;
            end.instance = cam.GetComponent<DontDestroyOnLoad>();
            end.objects = end.instance.objects;
        }
    }

    /// <summary>
    /// Refuses buttons whose screen object is not live. Otherwise it runs the handler and then one
    /// frame, so that queued scene loads and time-scale changes show in the returned status.
    /// </summary>
    static string Click(GameObject screen, Action click)
    {
        if (!Engine.Live(screen))
        {
            return "that button is not on the screen";
        }
        click();
        return Frames(1);
    }

    /// <summary>
    /// Stops early if a frame quits. Held keys are cleared afterwards, so a line's keys never carry
    /// into the next line.
    /// </summary>
    static string Frames(int n)
    {
        for (int i = 0; i < n && !Application.hasQuit; i++)
        {
            Engine.Frame();
        }
        Input.held.Clear();
        return Status();
    }

    // A line: keys held together for a number of frames (D 30, Z D 10), Escape, wait N, or a button.
    public static string Play(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case "play": return Click(menu?.gameObject, () => menu.play());
            // The menu's quit is used while the main menu is live; otherwise the game-over quit is
            // used.
            case "quit": return Engine.Live(menu?.gameObject) ? Click(menu.gameObject, () => menu.quit()) : Click(retry?.gameObject, () => retry.quit());
            case "retry": return Click(retry?.gameObject, () => retry.retry());
            case "resume": return Click(pause?.pauseMenuUI, () => pause.Resume());
            case "menu": return Click(pause?.pauseMenuUI, () => pause.returnMainMenu());
            case "Escape":
                // The engine clears pressed at the end of the frame, so Escape counts as pressed
                // for exactly one frame.
                Input.pressed.Add(KeyCode.Escape);
                return Frames(1);
        }
        // Every word but the last is a key, with "wait" dropped. "Z D 10" holds Z and D for 10
        // frames, while "wait 5" runs 5 frames with nothing held.
        string[] keys = w.SkipLast(1).Where(k => k != "wait").ToArray();
        if (w.Length < 2 || !int.TryParse(w[^1], out int frames) || keys.Any(k => k.Length != 1 || !"ZQSD".Contains(k)))
        {
            return "lines: keys and frames (D 30, Z D 10), Escape, wait N, play, quit, retry, resume, menu";
        }
        // Each key letter matches a KeyCode name, which lets Enum.Parse turn it into the key.
        Input.held.UnionWith(keys.Select(Enum.Parse<KeyCode>));
        return Frames(frames);
    }

    static string P(Component c) => $"({c.transform.position.x:0.00}, {c.transform.position.y:0.00}, {c.transform.position.z:0.00})";

    /// <summary>
    /// Quit is checked first. Without a live hero (the main menu), only the scene name is shown;
    /// otherwise a single line gives the state that the tests also check.
    /// </summary>
    public static string Status()
    {
        string scene = SceneManager.GetActiveScene().name;
        if (Application.hasQuit)
        {
            return "quit";
        }
        if (!Engine.objects.Contains(hero?.gameObject))
        {
            return scene;
        }
        Color c = bar.barre.color;
        return $"{scene} | hero {P(hero)} hp {hero.hp} {(hero.sprite.enabled ? "visible" : "hidden")} | bar {bar.slider.value} ({c.r:0.00}, {c.g:0.00}, {c.b:0.00})"
            + $" | gems {counter.nbrRubisText.text} | enemy {P(enemy)} | camera {P(cam)} | pause {(Engine.Live(pause.pauseMenuUI) ? "shown" : "hidden")}"
            + $" | game over {(Engine.Live(over.GameOver) ? "shown" : "hidden")} | time {Time.timeScale} | fade {fade.GetComponent<Image>().color.a:0.000}";
    }
}
