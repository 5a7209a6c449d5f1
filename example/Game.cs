/*
 * Drives the game without a screen from text commands. Main reads lines from standard input, Run
 * turns each into a tap, drag, key, wait, hit or show, and after each accepted command Describe
 * prints what is visible. Start sets Application's data paths and the Resources folder, builds the
 * scene through GameScene and runs one frame. Taps and drags are not called at once: Deliver
 * stores them on the input module and runs a frame, so they act inside that frame. Time moves only
 * in whole frames of FrameTime.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The Unity player's part: it runs frames at 60 a second and passes on what a player does, then
/// tells what the player sees.
/// </summary>
public class Game
{
    /// <summary>
    /// One frame is about 0.0167 seconds; Wait turns seconds into a count of these.
    /// </summary>
    public const float FrameTime = 1f / 60f;

    public readonly NewGameCtrl Ctrl;
    public readonly Transform Canvas;
    readonly GameScene.InputModule m_Input;

    public Game(NewGameCtrl ctrl, Transform canvas, GameScene.InputModule input)
    {
        Ctrl = ctrl;
        Canvas = canvas;
        m_Input = input;
    }

    /// <summary>
    /// The Resources folder of this checkout, found above the running program.
    /// </summary>
    public static string FindResources()
    {
        // Checks each folder from the program's own folder up to the root. The first one holding
        // Resources/Config wins; for /a/b/bin it tries /a/b/bin/Resources, then /a/b/Resources,
        // and so on.
        for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            string path = Path.Combine(dir.FullName, "Resources");
            if (Directory.Exists(Path.Combine(path, "Config")))
                return path;
        }
        throw new DirectoryNotFoundException("no Resources folder above " + AppContext.BaseDirectory);
    }

    /// <summary>
    /// Starts the game with its save in dataFolder and runs the first frame.
    /// </summary>
    public static Game Start(string dataFolder)
    {
        // The data paths and the Resources folder are set ahead of GameScene.Build, so the scene
        // is built against them.
        Application.persistentDataPath = dataFolder;
        Application.streamingAssetsPath = Path.Combine(dataFolder, "StreamingAssets");
        Resources.folder = FindResources();
        Game game = GameScene.Build();
        // The first frame runs before any command is read.
        game.Frames(1);
        return game;
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame(FrameTime);
    }

    public void Wait(float seconds)
    {
        // Seconds are rounded to whole frames. 0.3 gives 18 frames; anything under half a frame,
        // or a negative value, runs none.
        Frames((int)Math.Round(seconds / FrameTime));
    }

    /// <summary>
    /// Runs a frame in which the input is handed on.
    /// </summary>
    void Deliver(Action input)
    {
        // The action waits on the input module and is handed on during the single frame that
        // follows.
        m_Input.Pending = input;
        Frames(1);
    }

    public static void Key(KeyCode key)
    {
        // The key is held for exactly one frame. Unlike taps and drags, this goes through Input
        // directly and not the input module.
        Input.SetKey(key, true);
        Engine.Frame(FrameTime);
        Input.SetKey(key, false);
    }

    /// <summary>
    /// Clicks a button given by name or by the end of its path, if a player could click it now.
    /// </summary>
    public void Tap(string name)
    {
        Deliver(() =>
        {
            // A button matches by its exact name or by the end of its path, with "(Clone)" removed
            // at every level. "Shop/btn_close" matches Canvas/Shop(Clone)/btn_close, but "close"
            // does not match btn_close.
            List<Button> named = Engine.Objects.Select(go => go.GetComponent<Button>())
                .Where(b => b != null && (b.name == name || PathOf(b.transform).EndsWith("/" + name))).ToList();
            // Only the first clickable match is pressed. Matches that exist but can't be clicked
            // give the second message, not the first.
            Button button = named.FirstOrDefault(Clickable);
            if (button == null)
                Console.WriteLine(named.Count == 0 ? "There is no button " + name + "." : name + " can't be tapped now.");
            else
                button.onClick.Invoke();
        });
    }

    /// <summary>
    /// Presses at (x1, y1) on the touch area, moves to (x2, y2) over ten frames, lets go, and waits a
    /// moment for the protector to follow.
    /// </summary>
    public void Drag(float x1, float y1, float x2, float y2)
    {
        // One PointerEventData is shared by the down, drag and up events. area is set only when
        // the first delivered action runs.
        PointerEventData data = new PointerEventData();
        GameObject area = null;
        Deliver(() =>
        {
            // The down, drag and up events all go to this one object, so it must implement all
            // three handler interfaces.
            area = Engine.Objects.FirstOrDefault(go => go.GetComponent<IDragHandler>() != null && Usable(go.transform));
            if (area == null)
                Console.WriteLine("There is nothing to drag on now.");
            Input.mousePosition = new Vector3(x1, y1, 0);
            if (area != null)
                area.GetComponent<IPointerDownHandler>().OnPointerDown(data);
        });
        // If the first action found nothing, or did not run, no drag or release follows.
        if (area == null)
            return;
        for (int i = 1; i <= 10; i++)
        {
            // Ten steps cover 10% to 100% of the way, one frame each. From (0,0) to (100,50) the
            // first step is (10,5) and the last is (100,50). at is declared inside the loop, so
            // each action keeps its own point.
            Vector3 at = new Vector3(x1 + (x2 - x1) * i / 10f, y1 + (y2 - y1) * i / 10f, 0);
            Deliver(() =>
            {
                Input.mousePosition = at;
                area.GetComponent<IDragHandler>().OnDrag(data);
            });
        }
        Deliver(() => area.GetComponent<IPointerUpHandler>().OnPointerUp(data));
        // 0.3 seconds is 18 frames.
        Wait(0.3f);
    }

    /// <summary>
    /// A block of the current level strikes the brain, as the physics would report it: only while
    /// the brain's collider is enabled and in play.
    /// </summary>
    public void Hit()
    {
        Collider2D collider = Ctrl.BrainSp.GetComponent<Collider2D>();
        // The level is the last child of BlockRoot, and the first child of that level is sent as
        // the object that collides, so that level needs at least one child.
        Transform level = Ctrl.BlockRoot.childCount > 0 ? Ctrl.BlockRoot.GetChild(Ctrl.BlockRoot.childCount - 1) : null;
        if (collider.enabled && collider.gameObject.activeInHierarchy && level != null && level.gameObject.activeSelf)
            Ctrl.BrainSp.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(level.GetChild(0).gameObject));
        else
            Console.WriteLine("Nothing strikes the brain now.");
        // A frame runs whether or not anything struck.
        Frames(1);
    }

    static string PathOf(Transform t)
    {
        // Removing "(Clone)" lets paths of instantiated prefabs match their prefab names.
        string name = t.name.Replace("(Clone)", "");
        return t.parent == null ? name : PathOf(t.parent) + "/" + name;
    }

    static bool Usable(Transform t)
    {
        // Any CanvasGroup with interactable off, on the object itself or any parent, makes it
        // unusable before activity is even checked.
        for (Transform p = t; p != null; p = p.parent)
        {
            CanvasGroup group = p.GetComponent<CanvasGroup>();
            if (group != null && !group.interactable)
                return false;
        }
        return t.gameObject.activeInHierarchy;
    }

    static bool Clickable(Button button)
    {
        return button.interactable && Usable(button.transform);
    }

    /// <summary>
    /// Each panel and popup on screen, a line each, with its pictures, texts and buttons; then the
    /// protector during a round.
    /// </summary>
    public string Describe()
    {
        StringBuilder text = new StringBuilder();
        for (int i = 0; i < Canvas.childCount; i++)
        {
            Transform panel = Canvas.GetChild(i);
            // Only direct children of the canvas that have no Image and are usable get a line. One
            // with an Image is skipped, whatever it holds.
            if (panel.GetComponent<Image>() == null && Usable(panel))
            {
                text.Append("[" + panel.name.Replace("(Clone)", "") + "]");
                Describe(panel, text);
                text.AppendLine();
            }
        }
        // The protector line appears only while GameRoot is active and the protector is active in
        // the hierarchy.
        if (Ctrl.GameRoot.activeSelf && Ctrl.PlayerSp.gameObject.activeInHierarchy)
            text.AppendLine("protector at " + Ctrl.PlayerSp.transform.position);
        return text.ToString();
    }

    static void Describe(Transform t, StringBuilder text)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            // An inactive child is skipped along with everything under it.
            if (!child.gameObject.activeSelf)
                continue;
            ItemInfo item = child.GetComponent<ItemInfo>();
            Button button = child.GetComponent<Button>();
            Image image = child.GetComponent<Image>();
            Text label = child.GetComponent<Text>();
            // An item is written as its name plus "#" when lock_img is active and "*" when
            // btn_choice is active, for example skin3#*. Its children are not walked, and both of
            // those children must exist.
            if (item != null)
            {
                bool locked = child.Find("lock_img").gameObject.activeSelf;
                bool chosen = child.Find("btn_choice").gameObject.activeSelf;
                text.Append(" " + child.name + (locked ? "#" : "") + (chosen ? "*" : ""));
                continue;
            }
            // Only one of button, text or sprite is written, in that order. The walk still goes
            // down into the children below.
            if (button != null)
                text.Append(" [" + child.name + (Clickable(button) ? "]" : " (off)]"));
            else if (label != null)
                text.Append(" " + child.name + " \"" + label.text + "\"");
            else if (image != null && image.sprite != null)
                text.Append(" " + child.name + "=" + image.sprite.name.Replace("(Clone)", ""));
            Describe(child, text);
        }
    }

    /// <summary>
    /// Reads commands from standard input and answers each with what the player sees.
    /// </summary>
    public static int Main(string[] args)
    {
        // The save goes in the first argument's folder, or else in unity-player under the local
        // application data folder.
        string data = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-player");
        Directory.CreateDirectory(data);
        // Player.log is overwritten on each run.
        using (StreamWriter log = new StreamWriter(Path.Combine(data, "Player.log")))
        {
            Application.logMessageReceived += (message, stack, type) =>
            {
                log.WriteLine(type + ": " + message);
                // Exceptions also go to standard error with their stack.
                if (type == LogType.Exception)
                    Console.Error.WriteLine(message + Environment.NewLine + stack);
            };
            Game game = Start(data);
            Console.Write(game.Describe());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Blank lines are ignored. quit, or the end of input, stops the loop.
                string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                if (words[0] == "quit")
                    break;
                // A rejected command prints the usage and no description; show only prints the
                // description again.
                if (!game.Run(words))
                {
                    Console.WriteLine("Commands: tap NAME, drag X1 Y1 X2 Y2, key KEY, wait SECONDS, hit, show, quit");
                    continue;
                }
                Console.Write(game.Describe());
            }
        }
        return 0;
    }

    bool Run(string[] words)
    {
        // n has one slot per argument, parsed with the invariant culture so that "1.5" works in
        // any locale. With no arguments numbers is true, and All stops at the first failure.
        float[] n = new float[words.Length - 1];
        bool numbers = words.Skip(1).Select((w, i) => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out n[i])).All(ok => ok);
        KeyCode key;
        switch (words[0])
        {
            // Each case checks its argument count in its when clause. Any other count falls
            // through to false.
            case "tap" when words.Length == 2:
                Tap(words[1]);
                return true;
            case "drag" when words.Length == 5 && numbers:
                Drag(n[0], n[1], n[2], n[3]);
                return true;
            // The key name is matched without regard to case, and Enum.TryParse also accepts a
            // number.
            case "key" when words.Length == 2 && Enum.TryParse(words[1], true, out key):
                Key(key);
                return true;
            case "wait" when words.Length == 2 && numbers:
                Wait(n[0]);
                return true;
            case "hit" when words.Length == 1:
                Hit();
                return true;
            case "show" when words.Length == 1:
                return true;
        }
        return false;
    }
}
