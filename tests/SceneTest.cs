// Loads the scenes through the example's builders, as the start does, and drives them with the
// stand-in's input and frames.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest()
    {
        Time.timeScale = 1;
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Input.SetMouseButton(false);
        Input.mousePosition = new Vector3(640, 360);
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.RunFrame(0);
    }

    protected static GameManager Manager => Get<GameManager>("GameManager");

    protected static void Frames(int count)
    {
        for (; count > 0; count--)
        {
            Engine.RunFrame(1f / 60);
        }
    }

    /// <summary>The object of that name, shown or hidden.</summary>
    protected static GameObject Get(string name) => Engine.Objects.First(o => o.name == name);

    protected static T Get<T>(string name) => Get(name).GetComponent<T>();

    protected static GameObject Shown(string name) => Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

    protected static GameObject WaitFor(string name)
    {
        for (var frame = 0; Shown(name) == null && frame < 600; frame++)
        {
            Frames(1);
        }
        return Shown(name);
    }

    protected static void Click()
    {
        Input.SetMouseButton(true);
        Frames(1);
        Input.SetMouseButton(false);
        Frames(1);
    }

    /// <summary>a enters (or leaves) b's trigger: both are told, each with the other's collider.</summary>
    protected static void Touch(string a, string b, string message = "OnTriggerEnter2D")
    {
        Get(b).SendMessage(message, Get<Collider2D>(a));
        Get(a).SendMessage(message, Get<Collider2D>(b));
    }

    protected static void EnterGame()
    {
        Get<Open>("Canvas").PlayGame();
        Frames(1);
        Get<TextWord>("Canvas").Tiaoguo();
        Frames(1);
    }

    protected static void StartEasyRound()
    {
        EnterGame();
        Get<Starty>("Canvas").EasyKaishi();
    }
}
