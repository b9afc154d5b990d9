// The start: this program plays Unity's part, which no machine here has. It builds the game's scene
// in code as the scene file would (blank placeholder sprites and clips, named), wires each
// script's public fields, runs frames of 1/60 s, and turns commands read one a line from standard
// input into the waits, taps and collisions a device would deliver. After each command it prints
// one status line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Firebase.Messaging;
using UnityEngine;
using UnityEngine.UI;

public class GameScene
{
    /// <summary>
    /// One simulated frame in seconds; "wait S" runs Math.Round(S / FrameTime) frames, so "wait 2"
    /// runs 120 frames, "wait 0.01" rounds 0.6 up to one frame, and a zero or negative wait runs
    /// none.
    /// </summary>
    const float FrameTime = 1f / 60;
    /// <summary>
    /// Printed for an unknown or empty command, a missing argument or a number that does not parse.
    /// </summary>
    const string Usage = "commands: wait S | click NAME | tap NAME | hit A B | part A B | net on|off | show NAME | message KEY=VALUE...";
    /// <summary>
    /// Children of the "Panels" object in the order they are created, and that order is the index
    /// Status prints: MainMenu 0, LevelSelect 1, GameOver 2, Panel3 3, Panel4 4, Scene1 to Scene15
    /// at 5 to 19, Review1 20, NoInternet 21, Review2 22.
    /// </summary>
    readonly Transform panels;
    readonly LevelTransaction transaction;

    /// <summary>
    /// Prints the status once before reading any input, then one status line per input line until
    /// standard input ends.
    /// </summary>
    public static void Main()
    {
        GameScene game = new GameScene();
        Console.WriteLine(game.Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(game.Run(line));
        }
    }

    /// <summary>Builds a fresh scene and runs its first frame, as loading it would.</summary>
    public GameScene()
    {
        // Ends any earlier scene so this one starts with no objects, routines or chosen network
        // state; PlayerPrefs are not cleared there, so saved progress and the sound setting carry
        // over to a new GameScene in the same process.
        Engine.Clear();
        // Until the Engine.Frame at the end of the constructor the engine is not loaded, so no
        // Awake or OnEnable runs while the fields below are wired; scripts see them filled in when
        // they wake.
        GameObject manager = new GameObject("Manager");
        transaction = manager.AddComponent<LevelTransaction>();
        SoundMAnagement sound = manager.AddComponent<SoundMAnagement>();
        sound.EffectSource = manager.AddComponent<AudioSource>();
        sound.Thunder = new AudioClip("Thunder");
        sound.SoundOnSprite = new Sprite("soundOn");
        sound.SoundOffSprite = new Sprite("soundOff");
        admobdemo ads = manager.AddComponent<admobdemo>();
        ads.bannerID = "banner-unit";
        ads.interstitialID = "interstitial-unit";
        manager.AddComponent<UIHandler>();
        // A root object, not under Panels, built inactive and fully transparent.
        transaction.fadeObject = Make<Image>("Fade", null, false);
        transaction.fadeObject.color = new Color(0, 0, 0, 0);
        transaction.Rows = new GameObject[0];
        // Every panel is a child of this object, so Status and the level numbering both depend on
        // the order of the Panel calls below.
        transaction.panel = new GameObject("Panels");
        transaction.panel.AddComponent<PanelManger>();
        panels = transaction.panel.transform;

        // MainMenu is the only panel built active, so the first status line reads "panel 0
        // MainMenu".
        BuildMainMenu(Panel("MainMenu", true));
        BuildLevelSelect(Panel("LevelSelect"));
        GameObject gameOver = Panel("GameOver");
        gameOver.AddComponent<Ads>();
        Button(gameOver, "Retry", transaction.RedirectOnLevel_ResetTime);
        Button(gameOver, "Menu", transaction.RedirectOnLevel1_playarea);
        Panel("Panel3");
        Panel("Panel4");
        // Range(1, 15) builds Scene1 to Scene15 in order, which puts level n at child index n + 4
        // of Panels, the same number BuildLevel stores in CurrentLevel.
        ResetAndTime[] levels = Enumerable.Range(1, 15).Select(BuildLevel).ToArray();
        // Only BuildLevel(6) makes an object of this name, so exactly one exists here and First
        // does not throw; all fifteen levels get that same object.
        GameObject character = Engine.Objects.First(o => o.name == "CharactrScene6");
        foreach (ResetAndTime level in levels) level.CharactrScene6 = character;
        // Prop("skull") is the first Prop call in every BuildLevel, so LevelObject[0] is each
        // level's skull.
        transaction.FrezzObject = levels.Select(level => level.LevelObject[0]).ToArray();
        // Built after the levels, so these panels sit at indices 20, 21 and 22.
        Panel("Review1");
        Panel("NoInternet");
        Panel("Review2");
        Engine.Frame(FrameTime);
    }

    void BuildMainMenu(GameObject menu)
    {
        mainscreenanimation intro = menu.AddComponent<mainscreenanimation>();
        // Three particle systems named Thunder1, Thunder2 and Thunder3, all under the menu.
        intro.Thunder = Enumerable.Range(1, 3).Select(i => Make<ParticleSystem>("Thunder" + i, menu)).ToArray();
        intro.LightImage = Make<Image>("Light", menu);
        intro.LightImage.color = new Color(1, 1, 1, 0);
        // Built inactive at y = 3; whatever activates it later starts from there.
        intro.Titile = Make("Title", menu, false);
        intro.Titile.transform.position = new Vector3(0, 3, 0);
        intro.Titile.AddComponent<ObjectShake>();
        // Built inactive, so "click Play" answers "no active object Play" until something
        // activates this parent, because Active only finds objects active in the hierarchy.
        intro.PlayButtonParent = Make("PlayButtonParent", menu, false);
        EventScript events = menu.AddComponent<EventScript>();
        events.ScriptObject = Make("ScriptObject", menu);
        // PlayLight sits under the inactive play-button parent and starts at alpha 0;
        // animationscript on ScriptObject holds the reference it raises.
        Image light = Make<Image>("PlayLight", intro.PlayButtonParent);
        light.color = new Color(1, 1, 1, 0);
        events.ScriptObject.AddComponent<animationscript>().PlayLight = light;
        events.SoundOnParrent = Make("SoundOnParrent", menu);
        events.SoundOn = Make<Image>("SoundOn", events.SoundOnParrent);
        events.SoundOff = Make<Image>("SoundOff", menu, false);
        Button(intro.PlayButtonParent, "Play", events.PlayButtonEvent);
        Button(menu, "Sound", events.SoundProcess);
        // Skips level select and opens level 5, which is panel Scene1.
        Button(menu, "QuickPlay", () => transaction.RedirectOnLevel_fromMain(5));
        // Sprites("bird1_", 4) gives frames named bird1_1 to bird1_4.
        Make<Image>("Bird1", menu).gameObject.AddComponent<BirdAnimation>().frames = Sprites("bird1_", 4);
        Make<Image>("Bird2", menu).gameObject.AddComponent<bird2>().frames = Sprites("bird2_", 4);
    }

    void BuildLevelSelect(GameObject panel)
    {
        LevelScreenManaged select = panel.AddComponent<LevelScreenManaged>();
        select.TotalLevel = 15;
        select.sprites = new[] { new Sprite("locked"), new Sprite("current"), new Sprite("played") };
        select.TotalScreen = new[] { Make("Page1", panel), Make("Page2", panel, false) };
        select.SoundOnParrent = Make("SelectSoundOn", panel);
        select.SoundOff = Make("SelectSoundOff", panel, false);
        select.allLevel = new Image[15];
        select.ActiveNumber = new GameObject[15];
        select.CurrentNumber = new GameObject[15];
        // Slots 1 to 12 go on Page1 and 13 to 15 on Page2; slot k opens level k + 4, so slot 13
        // calls RedirectOnLevel(17), panel Scene13.
        for (int slot = 1; slot <= 15; slot++)
        {
            // A per-iteration copy: the lambda would otherwise capture the shared loop variable
            // and every button would get 16 + 4 once the loop ended.
            int level = slot + 4;
            GameObject button = Button(select.TotalScreen[slot <= 12 ? 0 : 1], "Level" + slot, () => transaction.RedirectOnLevel(level)).gameObject;
            // The Image goes on the button's own object, so Click refuses the tap whenever this
            // Image has raycastTarget off.
            select.allLevel[slot - 1] = button.AddComponent<Image>();
            select.ActiveNumber[slot - 1] = Make("Played" + slot, button);
            select.CurrentNumber[slot - 1] = Make("Current" + slot, button);
        }
        Button(panel, "Next", transaction.leftButton).gameObject.AddComponent<Text>().text = "Next";
        Button(panel, "Prev", transaction.rightButton).gameObject.AddComponent<Text>().text = "Prev";
    }

    /// <summary>Level n is panel n + 4: its countdown, props with start markers and buttons.</summary>
    ResetAndTime BuildLevel(int n)
    {
        GameObject panel = Panel("Scene" + n);
        ResetAndTime level = panel.AddComponent<ResetAndTime>();
        // Every level panel gets DefultSmokeOff, not only some.
        panel.AddComponent<DefultSmokeOff>();
        level.CurrentLevel = n + 4;
        level.timetxt = Make<Text>("Timer", panel);
        // Shown as "timer 30" in the status until the level's script writes the text.
        level.timetxt.text = "30";
        level.Doit = new AudioClip("Doit");
        level.HelpMe = new AudioClip("HelpMe");
        // "hit skull Body" on a shown level makes CheckWinPosition see a collider whose name
        // starts with "skull".
        Make<BoxCollider2D>("Body", panel).gameObject.AddComponent<CheckWinPosition>();
        // Parallel lists filled by Prop: index i of LevelObject and of LevelObjectRef belong to
        // the same body.
        List<GameObject> props = new List<GameObject>(), markers = new List<GameObject>();
        Prop("skull", panel, props, markers).AddComponent<Rigidbody2D>();
        // Kept so the tutorial branches below can add their own listeners to these same buttons.
        Button reset = Button(panel, "Reset", transaction.ResetLevel1_playarea);
        Button back = Button(panel, "Back", transaction.RedirectOnLevel_playarea);
        Button(panel, "NextLevel", transaction.RedirectOnNextLevel_playarea);
        level.SoundImage = Button(panel, "LevelSound", level.SoundProcess).gameObject.AddComponent<Image>();
        if (n == 1)
        {
            tUTORIALSCREEN tutorial = panel.AddComponent<tUTORIALSCREEN>();
            tutorial.Skull_Arrow = Make("SkullArrow", panel);
            tutorial.Arrow1 = Make("Arrow1", panel);
            tutorial.Arrow2 = Make("Arrow2", panel);
            tutorial.SkullText = Make<Text>("SkullText", panel);
            tutorial.Text1 = Make<Text>("Text1", panel);
            tutorial.Text2 = Make<Text>("Text2", panel);
            // Added after the transaction's listener, so on a click the level reset runs first and
            // the tutorial reset second.
            reset.onClick.Add(tutorial.reset);
            back.onClick.Add(tutorial.reset1);
            GameObject stone = Make("Stone", panel);
            // FreezeAll is X, Y and rotation together (1 + 2 + 4).
            stone.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            // One tap runs FrezzallPosition(stone) and then PlayerSuggest, in that order.
            Button(panel, "TapTarget", () => transaction.FrezzallPosition(stone), tutorial.PlayerSuggest);
            // Three clips named Character1 to Character3.
            Make<BoxCollider2D>("Character", panel).gameObject.AddComponent<CharecterDetect>().ac =
                Enumerable.Range(1, 3).Select(i => new AudioClip("Character" + i)).ToArray();
        }
        if (n == 2)
        {
            TutorialScreen1 hint = panel.AddComponent<TutorialScreen1>();
            // Level 2 is the only level with this hint component.
            hint.CurrentNumber = 1;
            hint.Arrow_Scene2 = Make("HintArrow", panel);
            hint.Text_scene2 = Make<Text>("HintText", panel);
            hint.String1 = "Drop me on the body!";
            reset.onClick.Add(hint.Reset1);
            back.onClick.Add(hint.Reset);
        }
        if (n == 5)
        {
            // Props after the skull are spaced by Prop: Hand at x = 2, Dummyscene5 at 4 and Boom
            // at 6, all at y = 4.
            GameObject hand = Prop("Hand", panel, props, markers);
            HandDetect detect = hand.AddComponent<HandDetect>();
            detect.EvilLaugh = new AudioClip("EvilLaugh");
            detect.Scream = new AudioClip("Scream");
            hand.AddComponent<Animator>();
            Prop("Dummyscene5", panel, props, markers);
            Prop("Boom", panel, props, markers).AddComponent<DestroyObject>();
        }
        if (n == 6)
        {
            // Created on level 6 only; the constructor hands this object to every level as
            // CharactrScene6.
            BoxCollider2D box = Make<BoxCollider2D>("CharactrScene6", panel);
            box.size = new Vector2(6.363794f, 0.25f);
            box.offset = new Vector2(1.150656f, -0.15f);
            box.gameObject.AddComponent<Increasecallidersize>();
            Prop("ball", panel, props, markers);
        }
        if (n == 15)
        {
            // Level 15 (CurrentLevel 19) is the only level with a Review button.
            Button(panel, "Review", transaction.Redirect_onReviewPage_after15Level);
        }
        level.LevelObject = props.ToArray();
        level.LevelObjectRef = markers.ToArray();
        return level;
    }

    /// <summary>Runs one command and returns the status line.</summary>
    public string Run(string line)
    {
        // Runs of spaces count as one, and an empty line gives no words, so FirstOrDefault is null
        // and the default case prints the usage.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case "wait":
                    // Parsed with the invariant culture, so "0.5" works whatever the machine's
                    // locale; each frame is a full Engine.Frame, with its Starts, Updates and due
                    // coroutines.
                    for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime); i > 0; i--)
                    {
                        Engine.Frame(FrameTime);
                    }
                    break;
                case "click":
                    // Active throws for a name with no active object, and the catch below prints
                    // that message.
                    Click(Active(words[1]));
                    break;
                case "tap":
                    // A tap reaches the object's live scripts directly, with none of the Button
                    // checks Click makes.
                    Engine.Send(Active(words[1]), "OnMouseDown");
                    break;
                case "hit":
                case "part":
                    // Both bodies get the message, a first and then b, each with a Collision2D
                    // naming the other; "hit skull Body" thus also tells the skull about the Body.
                    string message = words[0] == "hit" ? "OnCollisionEnter2D" : "OnCollisionExit2D";
                    GameObject a = Active(words[1]), b = Active(words[2]);
                    Engine.Send(a, message, new Collision2D(b));
                    Engine.Send(b, message, new Collision2D(a));
                    break;
                case "net":
                    // Only the word "on" gives a reachable network; any other word sets
                    // NotReachable, and the choice overrides the machine's own state until the
                    // next Engine.Clear.
                    Application.internetReachability = words[1] == "on"
                        ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                    break;
                case "show":
                    // The object line is printed on its own line before the status line.
                    Console.WriteLine(Show(words[1]));
                    break;
                case "message":
                    // Each word is split at its first '=', so "k=a=b" gives key k and value "a=b";
                    // a word with no '=' makes kv[1] throw IndexOutOfRangeException, and a
                    // repeated key makes ToDictionary throw ArgumentException.
                    Push(words.Skip(1).Select(pair => pair.Split('=', 2)).ToDictionary(kv => kv[0], kv => kv[1]));
                    break;
                default:
                    Console.WriteLine(Usage);
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // ArgumentException covers a missing object and duplicate message keys, whose messages
            // say what went wrong; a missing argument or a bad number gets the usage text.
            Console.WriteLine(e is ArgumentException ? e.Message : Usage);
        }
        // Returned after every command, even one that failed.
        return Status();
    }

    /// <summary>The shown panel, the shown level's timer and the saved progress and sound setting.</summary>
    public string Status()
    {
        // The first active child of Panels by index, or -1 when none is active; if two panels are
        // active, the lower index is reported.
        int shown = Enumerable.Range(0, panels.childCount).Where(i => panels.GetChild(i).gameObject.activeSelf).DefaultIfEmpty(-1).First();
        Transform panel = shown < 0 ? null : panels.GetChild(shown);
        // Null for panels without ResetAndTime, so those print "timer -".
        ResetAndTime level = panel?.GetComponent<ResetAndTime>();
        // Keys never set read as 0.
        return $"panel {shown} {panel?.name ?? "none"} | timer {level?.timetxt.text ?? "-"} | cLevel {PlayerPrefs.GetInt("cLevel")}"
            + $" CurrentLevel {PlayerPrefs.GetInt("CurrentLevel")} AudioStatus {PlayerPrefs.GetInt("AudioStatus")}";
    }

    /// <summary>A tap on a button: ignored unless it is interactable and its Image takes raycasts.</summary>
    static void Click(GameObject target)
    {
        Button button = target.GetComponent<Button>();
        Image image = target.GetComponent<Image>();
        // Checked in this order: no Button, Button not interactable, or an Image on the same
        // object with raycastTarget off.
        if (button == null || !button.interactable || (image != null && !image.raycastTarget))
        {
            Console.WriteLine(target.name + " does not take the tap");
            return;
        }
        // The listener list is copied first so a listener may change onClick, and each runs
        // through Engine.Run, so one that throws is logged and the rest still run.
        foreach (Action listener in button.onClick.ToList()) Engine.Run(listener);
    }

    /// <summary>A push message to the topic UIHandler subscribes to; title and body make its notification.</summary>
    static void Push(Dictionary<string, string> pairs)
    {
        FirebaseMessage message = new FirebaseMessage();
        // The notification is made only when a title or a body is given; a message with neither
        // arrives as data only.
        if (pairs.ContainsKey("title") || pairs.ContainsKey("body"))
        {
            message.Notification = new FirebaseNotification { Title = pairs.GetValueOrDefault("title"), Body = pairs.GetValueOrDefault("body") };
        }
        // Every other pair becomes a data entry.
        foreach (var pair in pairs.Where(p => p.Key != "title" && p.Key != "body")) message.Data[pair.Key] = pair.Value;
        // Deliver returns false unless something has subscribed to "TestTopic", and then no
        // handler runs.
        if (!FirebaseMessaging.Deliver("TestTopic", message)) Console.WriteLine("TestTopic has no subscriber");
    }

    static string Show(string name)
    {
        // Active objects are tried first, then any object, so "show" also reports inactive ones.
        GameObject o = GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(x => x.name == name);
        if (o == null) return "no object " + name;
        Transform t = o.transform;
        // Angle about z from the quaternion: for a pure z rotation z = sin(θ/2) and w = cos(θ/2),
        // so Atan2 gives θ/2 in radians and × 360/π turns it into degrees; at 90° z = w ≈ 0.7071,
        // Atan2 = π/4 and the result is 90.
        double z = Math.Atan2(t.rotation.z, t.rotation.w) * 360 / Math.PI;
        string s = $"{name}: active {o.activeInHierarchy}, position {t.position}, z {z:0.0}, scale {t.localScale}";
        Image image = o.GetComponent<Image>();
        Text text = o.GetComponent<Text>();
        BoxCollider2D box = o.GetComponent<BoxCollider2D>();
        if (image != null) s += $", sprite {image.sprite?.name ?? "none"} alpha {image.color.a:0.00}";
        // Newlines are written as \n so the object stays on one output line.
        if (text != null) s += $", text \"{text.text.Replace("\n", "\\n")}\"";
        if (box != null) s += $", collider {box.size}";
        return s;
    }

    /// <summary>
    /// The ArgumentException it throws is caught in Run and its message printed.
    /// </summary>
    static GameObject Active(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    /// <summary>
    /// Panels are built inactive unless asked otherwise.
    /// </summary>
    GameObject Panel(string name, bool active = false) => Make(name, panels.gameObject, active);

    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject o = new GameObject(name, parent);
        // Before the first frame this only records the flag, because the engine is not loaded yet;
        // no OnEnable or OnDisable runs.
        o.SetActive(active);
        return o;
    }

    static T Make<T>(string name, GameObject parent, bool active = true) where T : Component, new() => Make(name, parent, active).AddComponent<T>();

    /// <summary>
    /// The listeners run in the order given.
    /// </summary>
    static Button Button(GameObject parent, string name, params Action[] listeners)
    {
        Button button = Make<Button>(name, parent);
        button.onClick.AddRange(listeners);
        return button;
    }

    /// <summary>A body in a level, with a start marker where reset puts it back.</summary>
    static GameObject Prop(string name, GameObject panel, List<GameObject> props, List<GameObject> markers)
    {
        // Each new prop starts 2 units to the right of the one before: the first at (0, 4, 0), the
        // second at (2, 4, 0), and so on.
        Vector3 start = new Vector3(props.Count * 2, 4, 0);
        GameObject prop = Make<BoxCollider2D>(name, panel).gameObject;
        prop.transform.position = start;
        GameObject marker = Make(name + "Start", panel);
        marker.transform.position = start;
        props.Add(prop);
        markers.Add(marker);
        return prop;
    }

    /// <summary>
    /// Names are numbered from 1: name1 up to name + count.
    /// </summary>
    static Sprite[] Sprites(string name, int count) => Enumerable.Range(1, count).Select(i => new Sprite(name + i)).ToArray();
}
