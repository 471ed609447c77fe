// The start: plays the engine's part for the game's scripts. It builds the scenes, runs frames on
// the stand-in's loop, and takes a player's commands from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Registers the scene builders before the first load, since LoadScene picks a builder by
    /// index. The optional first argument is that index and defaults to 0. int.Parse runs outside
    /// the try below, so a non-numeric argument ends the program. One frame runs before the quality
    /// line and the first Show.
    /// </summary>
    public static void Main(string[] args)
    {
        Scenes.Register();
        SceneManager.LoadScene(args.Length > 0 ? int.Parse(args[0]) : 0);
        Engine.Frame();
        Console.WriteLine("quality: shadow cascades " + QualitySettings.shadowCascades + ", shadow distance " + QualitySettings.shadowDistance
            + ", texture limit " + QualitySettings.masterTextureLimit);
        Show();
        string line;
        // Quit is checked before reading, so no further line is consumed once a command requests
        // quit; end of input also ends the loop.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            string said;
            // Only bad numbers and missing words become a reply: "wait" alone fails on words[1]
            // and prints "bad command: wait". Any other exception still propagates.
            try
            {
                said = Run(line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                said = "bad command: " + line;
            }
            // An empty reply means the command went through; Show still prints the state after
            // every command.
            if (said != "")
            {
                Console.WriteLine(said);
            }
            Show();
        }
        if (Application.quitRequested)
        {
            Console.WriteLine("quit");
        }
    }

    /// <summary>
    /// Runs one command and returns a line for the player: empty when it went through.
    /// </summary>
    public static string Run(string line)
    {
        // Empty entries are dropped, so repeated spaces collapse and "click  Play" still finds
        // "Play". A blank line gives no words, so FirstOrDefault yields null and the switch falls
        // to default.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = string.Join(" ", words.Skip(1));
        switch (words.FirstOrDefault())
        {
            case "wait":
                Wait(Number(words[1]));
                return "";
            case "click":
                Button button = GameObject.Find(rest)?.GetComponent<Button>();
                if (button == null)
                {
                    return "no button " + rest;
                }
                button.onClick.Invoke();
                return "";
            case "slide":
                // The words between the command and the last one form the name, and the last word
                // is the value: "slide MusicSlider 0.5" sets MusicSlider to 0.5.
                Slider slider = GameObject.Find(string.Join(" ", words.Skip(1).SkipLast(1)))?.GetComponent<Slider>();
                if (slider == null)
                {
                    return "no slider in " + line;
                }
                slider.value = Number(words.Last());
                return "";
            case "hold":
                // Takes x, y and seconds: the mouse is held at that position for every frame Wait
                // runs, then released.
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                Input.mouseHeld = true;
                Wait(Number(words[3]));
                Input.mouseHeld = false;
                return "";
            case "enter":
            case "exit":
                // Names may hold spaces: the first split that names two active objects is taken.
                for (int i = 2; i < words.Length; i++)
                {
                    // For "enter Barrier 2 Player", i = 2 tries "Barrier" with "2 Player", then i
                    // = 3 tries "Barrier 2" with "Player". Starting i at 2 gives each side at
                    // least one word; with fewer than three words the loop never runs.
                    GameObject a = GameObject.Find(string.Join(" ", words.Skip(1).Take(i - 1)));
                    GameObject b = GameObject.Find(string.Join(" ", words.Skip(i)));
                    if (a != null && b != null)
                    {
                        // The trigger message goes to a's scripts, with b's Collider as the other
                        // party.
                        a.SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", b.GetComponent<Collider>());
                        return "";
                    }
                }
                return "no objects in " + line;
            case "look":
                // Unlike Find, this lists every active object with that exact name, one line each.
                GameObject[] seen = Engine.Objects.Where(o => o.name == rest && o.activeInHierarchy).ToArray();
                return seen.Length == 0 ? "no object " + rest : string.Join("\n", seen.Select(Look));
            default:
                return "unknown command: " + line;
        }
    }

    public static void Wait(float seconds)
    {
        // The frame count is seconds / Engine.step rounded with Math.Round's default, which sends
        // halves to the even number. Zero or negative seconds run no frames, and a quit request
        // stops the loop early.
        for (int i = 0; i < Math.Round(seconds / Engine.step) && !Application.quitRequested; i++)
        {
            Engine.Frame();
        }
    }

    static float Number(string word)
    {
        // Invariant culture makes '.' the decimal point on any machine; a malformed word throws
        // FormatException, which Main reports as a bad command.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    // One object: where it is, and what its renderer, image, slider, audio source, animator and body show.
    static string Look(GameObject go)
    {
        string seen = go.name + ": position " + go.transform.position + " angles " + go.transform.eulerAngles;
        MeshRenderer renderer = go.GetComponent<MeshRenderer>();
        if (renderer != null)
        {
            // The ?. chains print an empty name when the material or texture is missing, instead
            // of throwing.
            seen += ", material " + renderer.material?.name + " texture " + renderer.material?.mainTexture?.name;
        }
        if (go.GetComponent<Image>() != null)
        {
            seen += ", sprite " + go.GetComponent<Image>().sprite?.name;
        }
        if (go.GetComponent<Slider>() != null)
        {
            seen += ", value " + go.GetComponent<Slider>().value;
        }
        if (go.GetComponent<AudioSource>() != null)
        {
            seen += ", volume " + go.GetComponent<AudioSource>().volume;
        }
        if (go.GetComponent<Animator>() != null)
        {
            seen += ", animator " + string.Join(" ", go.GetComponent<Animator>().parameters.Select(p => p.Key + " " + p.Value));
        }
        if (go.GetComponent<Rigidbody>() != null)
        {
            seen += ", velocity " + go.GetComponent<Rigidbody>().velocity;
        }
        return seen;
    }

    // What a player would see: the scene, the labels and buttons on screen, and the camera.
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
        // Only objects active in the hierarchy count, so labels and buttons on hidden panels stay
        // out of the output.
        GameObject[] shown = Engine.Objects.Where(o => o.activeInHierarchy).ToArray();
        foreach (GameObject go in shown.Where(o => o.GetComponent<Text>() != null))
        {
            Console.WriteLine(go.name + ": " + go.GetComponent<Text>().text);
        }
        Console.WriteLine("buttons: " + string.Join(", ", shown.Where(o => o.GetComponent<Button>() != null).Select(o => o.name)));
        // Only the first active camera is printed; in the menu scene LoadingCamera starts
        // inactive, so MenuCamera is the one shown.
        GameObject camera = shown.FirstOrDefault(o => o.GetComponent<Camera>() != null);
        if (camera != null)
        {
            Console.WriteLine("camera " + camera.transform.position + " " + camera.transform.eulerAngles);
        }
    }
}
