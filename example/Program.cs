// The start: does the engine's part, no more. It builds the game's two scenes in code, runs the frames
// as the Android player at 60 a second, feeds them typed input and prints what a person sees and hears.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    public const int FramesPerSecond = 60;

    private static string sceneName;

    public static void Main()
    {
        Boot();
        string line;
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Play(line) ? Describe() : "type: hold X Y SECONDS, wait SECONDS or esc");
        }
    }

    /// <summary>
    /// Registers the scenes and loads the title scene in a first frame.
    /// </summary>
    public static void Boot()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        SceneManager.Scenes["TitleScene"] = BuildTitleScene;
        SceneManager.Scenes["GameScene"] = BuildGameScene;
        Application.platform = RuntimePlatform.Android;
        Application.QuitRequested = false;
        Time.deltaTime = 1f / FramesPerSecond;
        SceneManager.LoadScene("TitleScene");
        Engine.RunFrame();
    }

    /// <summary>
    /// Runs one typed command: hold X Y S (the finger down at screen pixel X,Y for S seconds, its
    /// first frame the touch), wait S (no finger), esc (Escape for one frame). False if not understood.
    /// </summary>
    public static bool Play(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var numbers = words.Skip(1).Select(word => float.TryParse(word, out float number) ? number : float.NaN).ToArray();
        switch (numbers.Any(float.IsNaN) ? "" : words.FirstOrDefault() + numbers.Length)
        {
            case "hold3":
                Input.mousePosition = new Vector3(numbers[0], numbers[1]);
                Input.ButtonHeld = true;
                Input.ButtonPressed = true;
                Run(numbers[2]);
                Input.ButtonHeld = false;
                return true;
            case "wait1":
                Run(numbers[0]);
                return true;
            case "esc0":
                Input.KeyPressed = KeyCode.Escape;
                Engine.RunFrame();
                return true;
            default:
                return false;
        }
    }

    private static void Run(float seconds)
    {
        for (int frame = 0; frame < Math.Max(1, Math.Round(seconds * FramesPerSecond)) && !Application.QuitRequested; frame++)
        {
            Engine.RunFrame();
        }
    }

    public static string Describe()
    {
        var background = Camera.main.backgroundColor;
        var seen = $"{sceneName}: background #{Channel(background.r)}{Channel(background.g)}{Channel(background.b)}, {Object.FindObjectsOfType<Wave>().Length} waves";
        var text = Object.FindObjectOfType<RectTransform>();
        if (text != null)
        {
            seen += $", title offset {text.anchoredPosition.y:0.00}";
        }

        var tone = Object.FindObjectOfType<AudioSource>();
        if (tone != null)
        {
            seen += tone.isPlaying ? $", tone at pitch {tone.pitch:0.000} pan {tone.panStereo:0.00} volume {tone.volume:0.00}" : ", no tone";
        }

        return Application.QuitRequested ? "quit" : seen;
    }

    private static string Channel(float value) => ((int) MathF.Round(value * 255)).ToString("X2");

    private static void BuildTitleScene()
    {
        sceneName = "TitleScene";
        AddCamera();
        var text = new GameObject().AddComponent<RectTransform>();
        var waveGenerator = AddWaveGenerator();
        var title = new GameObject().AddComponent<TitleScreenLogic>();
        title.TitleAnimationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.25f, 50), new Keyframe(0.75f, -50), new Keyframe(1, 0));
        title.TitleAnimationCurve.postWrapMode = WrapMode.Loop;
        title.TextTransform = text;
        title.WaveGen = waveGenerator;
    }

    /// <summary>
    /// GameLogic comes last: its Start uses the audio source that the ToneGenerator's Start fetches.
    /// </summary>
    private static void BuildGameScene()
    {
        sceneName = "GameScene";
        AddCamera();
        var waveGenerator = AddWaveGenerator();
        var toneGenerator = new GameObject().AddComponent<ToneGenerator>();
        toneGenerator.AudioClips = new[] { new AudioClip(), new AudioClip() };
        toneGenerator.PlayingCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(toneGenerator.PlayingDuration, 0));
        var vibrator = new GameObject().AddComponent<Vibrator>();
        var game = new GameObject().AddComponent<GameLogic>();
        game.ToneGen = toneGenerator;
        game.WaveGen = waveGenerator;
        game.Vibrator = vibrator;
    }

    private static void AddCamera() => new GameObject().AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

    /// <summary>
    /// The wave prefab is an asset, not live in the scene.
    /// </summary>
    private static WaveGenerator AddWaveGenerator()
    {
        var waveGenerator = new GameObject().AddComponent<WaveGenerator>();
        waveGenerator.WavePrefab = new GameObject(false).AddComponent<Wave>();
        waveGenerator.WavePrefab.gameObject.AddComponent<SpriteRenderer>();
        return waveGenerator;
    }
}
