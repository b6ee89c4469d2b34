// The host's part, which the Unity editor and player play for the real game: builds the game's
// scene in code, wires the scripts' fields as the editor's scene would, runs frames of a fixed
// 1/60 s and feeds each command's input and contacts, on the engine stand-in in stubs/UnityEngine.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// Do returns this list for an unknown first word and for the three exception types that its
    /// catch filter names. A missing word gives IndexOutOfRangeException, a word that is not a
    /// number gives FormatException, and a tag that Meet finds no collider for gives
    /// InvalidOperationException.
    /// </summary>
    public const string Commands = "commands: left N | right N | touch X N | tap X Y | r | wait N | car TAG | lane TAG | load N";
    public readonly GameObject car, body, traffic, camera, lane;
    public readonly WorldRotate world;
    public readonly Text score;
    readonly LoadScene menu;

    /// <summary>
    /// Screen size and frame time are set before any object exists or gets Start. The old flag
    /// picks which car script is attached, and only the new one is given a crash particle.
    /// </summary>
    public Host(bool old)
    {
        Screen.width = 800;
        Screen.height = 600;
        Time.deltaTime = 1f / 60;
        car = Make("Car", "Player", null, Vector3.zero, true);
        body = Make("Body", "Untagged", car.transform, Vector3.zero);
        if (old)
        {
            car.AddComponent<carRemoteOld>().carRotTrans = body.transform;
        }
        else
        {
            var remote = car.AddComponent<CarRemote>();
            remote.carRotTrans = body.transform;
            remote.crashParticle = Make("CrashParticle", "Untagged", null, new Vector3(0, -100, 0));
        }
        world = Make("World", "Untagged", null, new Vector3(0, -50, 0)).AddComponent<WorldRotate>();
        world.xRot = 1;
        // Make takes world coordinates. Here the local position becomes (2,0,30) minus World's
        // (0,-50,0), which is (2,50,30), so Traffic reads back at (2,0,30).
        traffic = Make("Traffic", "Untagged", world.transform, new Vector3(2, 0, 30));
        Make("TrafficBody", "OtherCars", traffic.transform, Vector3.zero, true);
        Make("ScoreGate", "AddScore", world.transform, new Vector3(0, 0, 60), true);
        lane = Make("Lane", "Untagged", null, new Vector3(0, 0, 90), true);
        lane.AddComponent<Randomizer>();

        // The camera is only placed at the follow point's position and is not parented to it, so
        // it stays put until a script moves it.
        var follow = Make("PlayerCameraPos", "Untagged", car.transform, new Vector3(0, 3, -6));
        camera = Make("Camera", "MainCamera", null, follow.transform.position);
        camera.AddComponent<Camera>();
        var view = camera.AddComponent<CameraScript>();
        view.cameraTarget = car.transform;
        view.playerCameraPos = follow.transform;
        view.deadCameraPosition = Make("DeadCameraPosition", "Untagged", null, new Vector3(12, 8, -10)).transform;
        // Straight ahead of the dead view, so a tap at the screen's centre hits it from there.
        Make("Restart", "Untagged", null, new Vector3(12, 8, 0), true);

        var ui = Make("ScoreText", "Untagged", null, Vector3.zero);
        score = ui.AddComponent<Text>();
        ui.AddComponent<UIManager>().ScoreOutput = score;
        menu = Make("Menu", "Untagged", null, Vector3.zero).AddComponent<LoadScene>();

        // The loop runs over a snapshot because a Start may add objects to GameObject.all, and
        // changing a List while enumerating it throws. Start goes to every object in the order it
        // was made.
        foreach (var o in GameObject.all.ToArray())
        {
            o.SendMessage("Start");
        }
    }

    /// <summary>
    /// The parent is assigned before the position because the Transform setter subtracts the
    /// parent's current position. Reversing the two would store the world position as a local
    /// offset.
    /// </summary>
    static GameObject Make(string name, string tag, Transform parent, Vector3 position, bool collider = false)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent;
        o.transform.position = position;
        if (collider)
        {
            o.AddComponent<Collider>();
        }
        return o;
    }

    /// <summary>
    /// Input.Set runs before the Updates, so GetKeyDown compares this frame's keys with the
    /// previous frame's. In "left 3" only the first frame sees LeftArrow as down.
    /// </summary>
    static void Frame(KeyCode[] keys, params Touch[] touches)
    {
        Input.Set(keys, touches);
        foreach (var o in GameObject.all.ToArray())
        {
            o.SendMessage("Update");
        }
    }

    /// <summary>
    /// Only a touch's first frame is Began; the frames after it are Stationary.
    /// </summary>
    static Touch TouchAt(int x, int y, bool first) =>
        new Touch { position = new Vector3(x, y, 0), phase = first ? TouchPhase.Began : TouchPhase.Stationary };

    /// <summary>Both meet, as the engine tells both sides of a contact, then one frame runs.</summary>
    static void Meet(GameObject a, string tag)
    {
        // First throws when no object with this tag has a collider, and Do turns that into the
        // command list. Both OnTriggerEnter calls happen before the frame runs, and that frame
        // holds no keys.
        var b = GameObject.all.First(o => o.tag == tag && o.GetComponent<Collider>() != null);
        a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
        b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
        Frame(new KeyCode[0]);
    }

    /// <summary>Runs one command and returns the line of state after it, or the commands' list.</summary>
    public string Do(string line)
    {
        // Runs of spaces are ignored. An empty line leaves no words, so words[0] throws and the
        // command list is returned.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Number parses on every loop test, so a count of zero or a negative count runs no frames.
        // A value too large for int throws OverflowException, which the catch filter does not
        // name, so it leaves Do.
        int Number(int i) => int.Parse(words[i], CultureInfo.InvariantCulture);
        try
        {
            switch (words[0])
            {
                case "left":
                case "right":
                    var arrow = words[0] == "left" ? KeyCode.LeftArrow : KeyCode.RightArrow;
                    for (int i = 0; i < Number(1); i++) Frame(new[] { arrow });
                    break;
                case "touch":
                    // Y is the screen's middle. With an 800-wide screen, X=100 gives a ray
                    // direction x of (100-400)/600, which is -0.5.
                    for (int i = 0; i < Number(2); i++) Frame(new KeyCode[0], TouchAt(Number(1), Screen.height / 2, i == 0));
                    break;
                case "tap":
                    Frame(new KeyCode[0], TouchAt(Number(1), Number(2), true));
                    break;
                case "r":
                    // R counts as down only if the frame before did not hold it. Two "r" commands
                    // in a row therefore give a key-down only on the first.
                    Frame(new[] { KeyCode.R });
                    break;
                case "wait":
                    for (int i = 0; i < Number(1); i++) Frame(new KeyCode[0]);
                    break;
                case "car":
                    Meet(car, words[1]);
                    break;
                case "lane":
                    Meet(lane, words[1]);
                    break;
                case "load":
                    // No frame runs for load.
                    menu.LoadLevel(Number(1));
                    break;
                default:
                    return Commands;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is InvalidOperationException)
        {
            return Commands;
        }
        // Tilt is wrapped into [0,360), so a turn of -5 degrees prints as 355.
        return string.Format(CultureInfo.InvariantCulture, "x={0:F2} tilt={1:F2} dead={2} score={3} camera={4} speed={5:F2} traffic={6}",
            car.transform.position.x, body.transform.eulerAngles.z, CarRemote.isDead, score.text,
            camera.transform.position, world.rotateSpeed, traffic.transform.position);
    }

    static void Main(string[] args)
    {
        // "old" anywhere in the arguments selects the old car.
        var host = new Host(args.Contains("old"));
        // One state line is written for each input line until input ends.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(host.Do(line));
        }
    }
}
