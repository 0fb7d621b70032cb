using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part: registers the game's scenes, loads the first one and runs frames from a
/// player's input, one command a line:
///   frames N | touch 1 | touch 0 | tilt X | key Escape | click NAME | show
/// Settings: --version-url URL (where the newest version's text is), --save FILE (the save file),
/// --screen WxH (the screen's size in pixels, 1080x1920 if not given).
/// </summary>
public static class Game
{
    public static void Main(string[] args)
    {
        string url = null, save = "playerprefs.txt";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--version-url") url = args[i + 1];
            else if (args[i] == "--save") save = args[i + 1];
            else if (args[i] == "--screen")
            {
                string[] size = args[i + 1].Split('x');
                Screen.width = int.Parse(size[0]);
                Screen.height = int.Parse(size[1]);
            }
        }
        Start(save, url);
        Show(Console.Out);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Do(line, Console.Out);
    }

    /// <summary>Starts afresh on a phone, from the Splash scene, or from the one named.</summary>
    public static void Start(string saveFile, string versionUrl, string scene = "Splash")
    {
        Engine.Reset();
        Engine.prefsFile = saveFile;
        Scenes.versionUrl = versionUrl;
        Application.platform = RuntimePlatform.Android;
        Engine.AddScene("Splash", Scenes.Splash);
        Engine.AddScene("Untitled", Scenes.Garage);
        Engine.LoadScene(scene);
    }

    public static void Do(string command, TextWriter output)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "frames":
                for (int n = int.Parse(argument); n > 0 && !Engine.quit; n--) Engine.Frame();
                break;
            case "touch":
                Input.touchCount = int.Parse(argument);
                break;
            case "tilt":
                Input.acceleration = new Vector3(float.Parse(argument), 0, 0);
                break;
            case "key":
                Engine.KeyUp(Enum.Parse<KeyCode>(argument));
                break;
            case "click":
                Click(argument, output);
                break;
            case "show":
                Show(output);
                break;
            default:
                output.WriteLine("commands: frames N, touch 1|0, tilt X, key Escape, click NAME, show");
                break;
        }
    }

    /// <summary>
    /// A tap at the button's place: the topmost button there with an enabled box gets it. Only buttons on
    /// panels that show (alpha above 0) take taps.
    /// </summary>
    static void Click(string name, TextWriter output)
    {
        UIButton[] buttons = UnityEngine.Object.FindObjectsOfType<UIPanel>().Where(p => p.alpha > 0)
            .SelectMany(p => p.GetComponentsInChildren<UIButton>()).ToArray();
        UIButton named = buttons.FirstOrDefault(b => b.name == name);
        if (named == null)
        {
            output.WriteLine("no button " + name + " on the screen");
            return;
        }
        Vector3 place = named.transform.position;
        UIButton hit = buttons.Where(b => b.GetComponent<BoxCollider>() is BoxCollider box && box.enabled
                && box.bounds.min.x <= place.x && place.x <= box.bounds.max.x
                && box.bounds.min.y <= place.y && place.y <= box.bounds.max.y)
            .OrderBy(b => b.transform.position.z).FirstOrDefault();
        hit?.SendMessage("OnClick");
    }

    /// <summary>
    /// Prints the screen: the view, the road sections, the sounds playing, active panels and their widgets,
    /// the driven car with its body and effects, and the traffic ahead.
    /// </summary>
    static void Show(TextWriter output)
    {
        output.WriteLine($"frame {Engine.frameCount} scene {Engine.scene} timeScale {Time.timeScale}");
        if (loadobj.myloadobj != null)
            output.WriteLine("view " + (informationsave.MyinformationSave.isGameStart ? loadobj.myloadobj._maincamera : loadobj.myloadobj.transform).position);
        if (roadcreate.myroadcreate != null && roadcreate.myroadcreate.roadArrvy[0] != null)
            output.WriteLine($"road sections at z {roadcreate.myroadcreate.roadArrvy[0].position.z} and {roadcreate.myroadcreate.roadArrvy[1].position.z}");
        output.WriteLine("sounds: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip.name)));
        foreach (UIPanel panel in UnityEngine.Object.FindObjectsOfType<UIPanel>())
        {
            output.WriteLine($"panel {panel.name} alpha {panel.alpha:F2} scale {panel.transform.localScale.x:F2}");
            foreach (Transform t in panel.GetComponentsInChildren<Transform>().Skip(1))
            {
                if (t.GetComponent<UIButton>() != null) output.WriteLine($"  button {t.name}");
                else if (t.GetComponent<UILabel>() is UILabel label) output.WriteLine($"  label {t.name} \"{label.text}\" alpha {label.alpha:F2}");
                else if (t.GetComponent<UISprite>() is UISprite sprite) output.WriteLine($"  sprite {t.name} {sprite.spriteName} fill {sprite.fillAmount:F2} alpha {sprite.alpha:F2}");
                else if (t.GetComponent<UITexture>() is UITexture texture) output.WriteLine($"  texture {t.name} alpha {texture.alpha:F2}");
                else if (t.GetComponent<UIProgressBar>() is UIProgressBar bar) output.WriteLine($"  bar {t.name} {bar.value:F2}");
            }
        }
        Transform car = loadobj.myloadobj != null ? loadobj.myloadobj.selectCar : null;
        if (car == null) return;
        CarControl control = car.GetComponent<CarControl>();
        output.WriteLine($"car {car.name} at {car.position} body {(control._Carbody.gameObject.activeSelf ? "shown" : "hidden")}"
            + (control._effect_n2o.activeSelf ? " N2O" : "")
            + (control._effect_speedline.activeSelf ? $" speedline offset {control._effect_speedline.GetComponent<Renderer>().material.mainTextureOffset.x:F2}" : ""));
        foreach (GameObject ai in GameObject.FindGameObjectsWithTag("AI").Where(a => a.transform.position.z > car.position.z)
                     .OrderBy(a => a.transform.position.z).Take(10))
            output.WriteLine($"  ahead {ai.name} at {ai.transform.position}");
    }
}
