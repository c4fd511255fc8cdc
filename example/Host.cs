// The example host: plays Unity's part and no more. It makes the installer and the two scene objects that the
// scripts find only by name, loads the settings file into the installer, runs the SceneContext, steps frames
// and turns typed lines into what Unity would hand the game: time, mouse, button clicks, contacts, the ads
// SDK's event and the debug triggers.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using QuickGolf;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class Host
{
    /// <summary>
    /// Each Step advances the game by this many seconds, so "wait 0.05" runs Math.Ceiling(0.05 /
    /// 0.02) = 3 frames, rounding a part frame up.
    /// </summary>
    public const float FrameTime = 0.02f;
    const string Commands = "commands: wait SECONDS | play | press X Y | release X Y | click OBJECT.METHOD | hit NAME | land"
                          + " | video | test CLASS.EVENT [ARG] | show";

    /// <summary>
    /// The "play" command stands in for the Play button by deactivating this object.
    /// </summary>
    readonly GameObject mainMenu = new GameObject("MainMenu");
    /// <summary>
    /// The menu state last printed; it starts null, so the first stepped frame always prints the
    /// state.
    /// </summary>
    MenuStates? shownState;

    /// <summary>
    /// Every Unity object the scripts need must exist before Context.Run resolves and injects them.
    /// The one Step afterwards lets the first frame's Start and Update run and prints the opening
    /// menu state.
    /// </summary>
    public Host(string settingsPath)
    {
        new GameObject("TxtCoinsQTY1").AddComponent<Text>();
        var installer = new GameObject("GameInstaller").AddComponent<GameInstaller>();
        // Besides reading values, this creates a named scene object for every Unity reference in
        // the installer, including references the file leaves out.
        JsonUtility.FromJsonOverwrite(File.ReadAllText(settingsPath), installer);
        Context = new GameObject("SceneContext").AddComponent<SceneContext>();
        Context.Installers.Add(installer);
        Context.Run();
        Step(1);
    }

    public SceneContext Context { get; }

    public static void Main(string[] args)
    {
        // The settings path is the first argument, or else GameSettings.json next to the
        // executable.
        var host = new Host(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "GameSettings.json"));
        Console.WriteLine(Commands);
        // Lines are read until input ends, and then the context is disposed.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try { host.Do(line); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
        host.Context.Dispose();
    }

    public void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // For click and test, "A.B" splits into names[0] = "A" (an object or class) and names[1] =
        // "B" (a method or event field).
        string[] names = words.Length > 1 ? words[1].Split('.') : null;
        switch (words[0])
        {
            case "wait":
                // Wait returns here, so it does not get the extra frame that the input commands
                // get.
                Step((int)Math.Ceiling(Number(words[1]) / FrameTime));
                return;
            case "play":
                // The main menu's Play button.
                mainMenu.SetActive(false);
                break;
            case "press":
            case "release":
                Engine.Mouse(words[0] == "press", Number(words[1]), Number(words[2]));
                break;
            case "click":
                (GameObject.Find(names[0]) ?? SceneObject(names[0])).SendMessage(names[1]);
                break;
            case "hit":
                Contact("OnTriggerEnter2D", Trigger(words[1]));
                break;
            case "land":
                Contact("OnCollisionEnter2D", new Collision2D());
                break;
            case "video":
                AdsCtrl.OnRewVideoFinished();
                break;
            case "test":
                // The remaining words become a single argument, converted to each parameter type,
                // e.g. "test GameTestEvent.LevelComplete True" invokes it with true. A
                // parameterless event ignores it.
                var trigger = typeof(GameController).Assembly.GetType("QuickGolf." + names[0]).GetField(names[1]);
                string arg = string.Join(" ", words.Skip(2));
                ((Delegate)trigger.GetValue(null)).DynamicInvoke(trigger.FieldType.GetMethod("Invoke").GetParameters()
                    .Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
                break;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine(Commands);
                return;
        }
        // One frame is run so the game reacts to the input before the next line.
        Step(1);
    }

    public void Step(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(FrameTime);
            var state = Context.Container.Resolve<MenuHandler>().State;
            // A state is printed only when it differs from the last printed one.
            if (state != shownState) Console.WriteLine("menu: " + state);
            shownState = state;
        }
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The scene object that carries a button's script, such as MenuEvent or MenuEventGameOver.
    /// </summary>
    static GameObject SceneObject(string scriptName)
    {
        // Passing true makes an unknown script name throw, and Main reports that as an error.
        return new GameObject(scriptName).AddComponent(typeof(GameController).Assembly.GetType("QuickGolf." + scriptName, true)).gameObject;
    }

    /// <summary>
    /// The scene's trigger of that name; the host tags an untagged one with its name.
    /// </summary>
    static Collider2D Trigger(string name)
    {
        GameObject other = GameObject.Find(name) ?? new GameObject(name);
        // The tag lets Ball's tag checks match, so "hit Coin" on a new object counts as a coin.
        if (other.tag == "Untagged") other.tag = name;
        return other.GetComponent<Collider2D>() ?? other.AddComponent<Collider2D>();
    }

    static void Contact(string message, object value)
    {
        GameObject ball = GameObject.Find("Ball");
        // Contacts go only to an object found under the name Ball.
        if (ball) ball.SendMessage(message, value);
        else Console.WriteLine("the ball is not in play");
    }

    void Show()
    {
        Console.WriteLine("menu: " + Context.Container.Resolve<MenuHandler>().State);
        GameObject ball = GameObject.Find("Ball");
        if (ball) Console.WriteLine("ball: at " + ball.transform.position + ", velocity " + ball.GetComponent<Rigidbody2D>().velocity);
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            Console.WriteLine(text.name + ": " + text.text);
    }
}
