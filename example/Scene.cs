// The start: plays the engine's part. It starts the high-score stand-in on loopback, builds the
// game's scene and reads the player's actions from standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene {

    // Drops the scene that was loaded, builds it again as the game's scene holds it, and runs the
    // frame in which its scripts start.
    public static GameObject Load(string highScoreAddress)
    {
        // UnloadScene clears the object list, the coroutines, the repeating invokes and the set of
        // started scripts, so each Load gives every new script its Start again. PlayerPrefs live
        // outside the scene and carry over, which is what makes a reload act as the game's next
        // start.
        EngineLoop.UnloadScene();
        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<AudioSource>();
        // Camera.main finds the first Camera component in the scene list, which is this one, so
        // the AudioSource and script_CameraFollow that tests reach through Camera.main are the
        // ones added here.
        mainCamera.AddComponent<script_CameraFollow>();

        script_HSController hsController = new GameObject("HSController").AddComponent<script_HSController>();
        hsController.addScoreURL = highScoreAddress + "addscore?";
        script_dotChooser dotChooser = new GameObject("DotChooser").AddComponent<script_dotChooser>();
        // Indexed by the saved "selectedDot": index 2 gives 2f.
        dotChooser.dotsConfig = new float[] { 1f, 1.5f, 2f, 3f };

        GameObject game = new GameObject("GameControl");
        script_scoreControl scoreControl = game.AddComponent<script_scoreControl>();
        script_soundControl soundControl = game.AddComponent<script_soundControl>();
        game.AddComponent<script_socialShare>();
        scoreControl.hsController = hsController;
        scoreControl.dotChooser = dotChooser;
        scoreControl.NameInputPanel = new GameObject("NameInputPanel");
        scoreControl.NameInputPanel.SetActive(false);
        scoreControl.NameInputField = scoreControl.NameInputPanel.AddComponent<InputField>();
        // Every public Text field of script_scoreControl gets its own object named after the
        // field, so "show" prints each one under that field's name.
        foreach (FieldInfo field in typeof(script_scoreControl).GetFields().Where(f => f.FieldType == typeof(Text)))
            field.SetValue(scoreControl, new GameObject(field.Name).AddComponent<Text>());
        // Blank clips of a third of a second.
        foreach (FieldInfo field in typeof(script_soundControl).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            field.SetValue(soundControl, new AudioClip { name = field.Name, length = 0.3f });
        // This first frame runs every script's Start and then one Update, so the scene is ready
        // before the first action is read.
        EngineLoop.RunFrame();
        return game;
    }

    // Runs frames for that many seconds of play, 60 a second.
    public static void Wait(float seconds)
    {
        // Runs the frames whose index stays below seconds × 60: 4.75 s gives 285 frames, and each
        // frame advances Time.time by timeScale/60.
        for (int frame = 0; frame < seconds * 60; frame++)
            EngineLoop.RunFrame();
    }

    public static void Main()
    {
        HighScoreServer server = new HighScoreServer();
        Load(server.address);
        string line;
        // Reading stops at the end of input, and that ends the program.
        while ((line = Console.ReadLine()) != null) {
            // Splits at the first space only: "type Ann Lee" gives "type" and "Ann Lee".
            string[] words = line.Trim().Split(' ', 2);
            Type script = typeof(script_scoreControl).Assembly.GetType(words[0]);
            UnityEngine.Object component = script == null ? null : UnityEngine.Object.FindObjectOfType(script);
            // DeclaredOnly keeps to the methods that the script itself declares, so inherited ones
            // such as StartCoroutine can't be called. For example, "script_scoreControl
            // useRestart" calls that method with no arguments on the first such component.
            MethodInfo method = component == null || words.Length < 2 ? null : script.GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            float seconds;
            // Parses with the invariant culture, so "0.5" is read the same under any locale.
            if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                Wait(seconds);
            else if (words[0] == "type" && words.Length == 2)
                ((InputField)UnityEngine.Object.FindObjectOfType(typeof(InputField))).text = words[1];
            else if (words[0] == "show")
                foreach (GameObject shown in GameObject.scene) {
                    Text text = shown.GetComponent<Text>();
                    InputField input = shown.GetComponent<InputField>();
                    // An object counts as hidden if it is inactive or its Text is disabled, and
                    // newlines are flattened so that each object prints on one line.
                    if (text != null || input != null)
                        Console.WriteLine("[" + shown.name + "] " + (text != null ? text.text : input.text).Replace("\n", " ") + (shown.activeSelf && (text == null || text.enabled) ? "" : " (hidden)"));
                }
            else if (words[0] == "reload")
                Load(server.address);
            else if (method != null)
                method.Invoke(component, null);
            else
                Console.WriteLine("unknown action, or no such script or method in the scene: " + line);
        }
    }
}
