// Does the engine's part for the game's scripts on the stand-in in stubs/UnityEngine: registers the
// two scene builders, loads the menu, and runs the commands read from standard input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Pins the culture so that float.Parse reads "0.5" and the show output prints 0.5 with a dot,
// whatever the machine's locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// The builders must be registered first, because LoadScene looks the index up in a dictionary and
// throws for an index that has no builder.
Scenes.Register();
UnityEngine.SceneManagement.SceneManager.LoadScene(0);
string line;
// Stops when a script has called Application.Quit, when input ends, or on a line that reads quit
// apart from surrounding spaces.
while (!Application.quitCalled && (line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    // Runs of spaces give no empty words, and a blank line gives an empty array, which Run takes
    // as the null case and skips.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        Run(words);
    }
    catch (Exception e)
    {
        // A failing command, such as one with a missing word or a bad number, is reported, and
        // reading goes on with the next line.
        Console.WriteLine($"error: {line.Trim()}: {e.Message}");
    }
}

static void Run(string[] words)
{
    switch (words.FirstOrDefault())
    {
        case null:
            break;
        case "frames":
            // Each frame is a sixtieth of a second before timeScale, so "frames 60" runs one
            // second of game time at timeScale 1.
            for (var i = int.Parse(words[1]); i > 0; i--)
            {
                Engine.RunFrame(1f / 60);
            }
            break;
        case "axis":
            Input.SetAxis("Horizontal", float.Parse(words[1]));
            Input.SetAxis("Vertical", float.Parse(words[2]));
            break;
        case "key":
            Input.PressKey(Enum.Parse<KeyCode>(words[1]));
            break;
        case "mouse":
            Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
            break;
        case "down":
        case "up":
            // Only a change of state counts, so two "down" lines in a row register one press, and
            // the press is seen in the next frame.
            Input.SetMouseButton(words[0] == "down");
            break;
        case "click":
            // Takes the first component that has a public parameterless method of that name,
            // searching objects in creation order and then components in the order they were
            // added.
            var button = Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>())
                .Select(b => (b, method: b.GetType().GetMethod(words[1], Type.EmptyTypes)))
                .FirstOrDefault(m => m.method != null);
            if (button.method == null)
            {
                throw new ArgumentException($"no shown object has a method {words[1]}");
            }
            button.method.Invoke(button.b, null);
            break;
        case "toggle":
            var toggle = Shown(words[1]).GetComponent<Toggle>();
            toggle.isOn = !toggle.isOn;
            break;
        case "touch":
        case "leave":
            var (a, b) = (Shown(words[1]), Shown(words[2]));
            var message = words[0] == "touch" ? "OnTriggerEnter2D" : "OnTriggerExit2D";
            var (colliderA, colliderB) = (a.GetComponent<Collider2D>(), b.GetComponent<Collider2D>());
            if (colliderA == null || colliderB == null)
            {
                throw new ArgumentException("both need a Collider2D");
            }
            // Each side is told about the other's collider, b first, and SendMessage reaches every
            // component on the object, private handlers too.
            b.SendMessage(message, colliderA);
            a.SendMessage(message, colliderB);
            break;
        case "bump":
            Shown(words[1]).SendMessage("OnCollisionEnter2D", new Collision2D(new Vector2(float.Parse(words[2]), float.Parse(words[3]))));
            break;
        case "show":
            Console.WriteLine($"timeScale {Time.timeScale}");
            foreach (var obj in Engine.Objects.Where(o => o.activeInHierarchy))
            {
                var p = obj.transform.position;
                var text = obj.GetComponent<Text>();
                var check = obj.GetComponent<Toggle>();
                var audio = obj.GetComponent<AudioSource>();
                Console.WriteLine($"{obj.name} ({p.x:0.##}, {p.y:0.##})"
                    + (text != null ? $" text \"{text.text}\"" : "")
                    + (check != null ? $" isOn {check.isOn}" : "")
                    + (audio != null ? (audio.isPlaying ? " playing" : " stopped") : ""));
            }
            break;
        default:
            throw new ArgumentException("unknown command");
    }
}

// Hidden objects, such as the prefabs, can't be named, and when two shown objects share a name the
// one made first wins.
static GameObject Shown(string name) =>
    Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name)
    ?? throw new ArgumentException($"no shown object named {name}");
