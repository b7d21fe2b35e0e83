// The scenes as the engine would load them from the scene files: each builder makes the objects with
// their components, tags, positions and public field values, and Wire then points every public
// GameObject or component field at the object of that name.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes the way scene files would: it makes objects with their components and set
/// values, and then Wire fills the public fields left empty.
/// </summary>
public static class Scenes
{
    /// <summary>Fields that name their object otherwise.</summary>
    private static readonly Dictionary<string, string> ObjectNames = new()
    {
        ["Kaig"] = "GameManager",
        ["Ziji"] = "Cirno",
        ["Cir"] = "Cirno",
        ["Tri"] = "Pistol",
        ["MC"] = "Canvas",
        ["Paizi"] = "Sign",
        ["signTranform"] = "Sign",
        ["文字组件"] = "Text",
        ["bulletPrefab"] = "Bullet",
        ["expolosionPrefab"] = "Explosion",
        ["zidanPrefab"] = "Zidan",
    };

    public static void Register()
    {
        SceneManager.Register(0, Menu);
        SceneManager.Register(1, Game);
    }

    private static void Menu()
    {
        Make("Canvas").With<Open>().With<Starttt>();
        Make("AOP").With<AudioSource>();
        // Wire goes last so that every object it may look up by name already exists, and Awake
        // runs only after the builder returns, so scripts see wired fields there.
        Wire();
    }

    private static void Game()
    {
        // Make takes only x and y, so the camera's z of -10 is set afterwards, and the MainCamera
        // tag is what Camera.main looks for.
        Make("Main Camera", 0, 0, "MainCamera").With<Camera>()
            .With<CameraController>(c => { c.smoothTime = 0.2f; c.positionOffset = new Vector3(0, 0, -10); })
            .transform.position = new Vector3(0, 0, -10);
        var cirno = Make("Cirno", 0, -2, "Player").With<Rigidbody2D>().With<Animator>().With<Collider2D>()
            .With<Move>(m => m.moveSpeed = 5);
        // The parent setter keeps the world positions given here, so Pistol sits 0.3 to the right
        // of Cirno and Muzzle 0.5 to the right of Pistol.
        var pistol = Make("Pistol", 0.3f, -2, parent: cirno).With<Pistol>(p => p.interval = 0.2f);
        Make("Muzzle", 0.8f, -2, parent: pistol);
        Make("Ice", 0, -2, parent: cirno).With<Ice>();
        var manager = Make("GameManager").With<GameManager>(g => { g.showFairyIntervalSeconds = 0.7f; g.Max = 3; g.Fx = 40; });
        var canvas = Make("Canvas").With<Open>().With<Starty>().With<TextWord>().With<Ques>();
        Make("Text", 0, -3, parent: Make("TextDown", 0, -3)).With<Text>();
        Make("tim", 0, 4, "Timi").With<Text>();
        Make("Baner", 0, 0, "Baner").With<Collider2D>();
        // These objects carry only a Transform, but Wire can still point GameObject fields of
        // these names at them, with x0 to x16 coming from Range(0, 17).
        foreach (var name in "tiaoguo Panel li Bom sancan ercan yican lingcan jican jiesuan shibai Pause Door Heidi bird Shiled Biaoshi"
            .Split(' ').Concat(Enumerable.Range(0, 17).Select(i => "x" + i)))
        {
            Make(name);
        }
        Make("daiBgm").With<AudioSource>(a => a.Play());
        foreach (var name in new[] { "mysBgm", "biu", "Bo" })
        {
            Make(name).With<AudioSource>();
        }
        Make("tog").With<Toggle>().GetComponent<Toggle>().onValueChanged = on =>
        {
            canvas.GetComponent<TextWord>().bgm();
            manager.GetComponent<GameManager>().birdOp();
        };
        Make("Sign", 3, -1).With<Collider2D>().With<Sign>();
        var windows = new (float x, float y)[] { (-8, 4), (0, 4.5f), (8, 4), (-8.5f, 0), (8.5f, 0), (-8, -4), (0, -4.5f), (8, -4) };
        for (var i = 0; i < windows.Length; i++)
        {
            Make("Fari" + (i + 1), windows[i].x, windows[i].y).With<Fairy>(f => f.fireDelaySeconds = 2);
        }
        Make("BlackBo", -5, 2).With<SpriteRenderer>().With<Collider2D>().With<BlackBo>();
        Make("LightBo", 5, 2).With<SpriteRenderer>().With<Collider2D>().With<LightBo>();
        Make("Rolleft", -3, 3).With<Rolleft>();
        Make("Rollight", 3, 3).With<Rollight>();
        Make("Xiaoqiu", 0, 2).With<Xiaoqiu>(x => x.MoveSpeed = 2);
        var prefabs = new[]
        {
            Make("Bullet", 0, 0, "Ice").With<Rigidbody2D>().With<Collider2D>().With<Bullet>(b => b.speed = 15),
            Make("Explosion").With<Animator>(a => a.length = 0.5f).With<Explosion>(),
            Make("Zidan").With<Collider2D>().With<Zidan>(z => z.speed = 4),
        };
        foreach (var prefab in prefabs)
        {
            // A hidden prefab takes no Update, gets no Awake, and is skipped by FindObjectsOfType
            // and by the host's Shown, yet Wire still finds it by name and Instantiate still
            // copies its components.
            prefab.SetActive(false);
        }
        Wire();
    }

    /// <summary>
    /// The position is set before the parent, and the parent setter keeps world positions, so x and
    /// y are always world coordinates.
    /// </summary>
    private static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", GameObject parent = null)
    {
        var obj = new GameObject(name) { tag = tag };
        obj.transform.position = new Vector3(x, y);
        obj.transform.parent = parent?.transform;
        return obj;
    }

    /// <summary>
    /// Returns the object so that calls chain, and set runs before Awake, which a build holds back
    /// until the builder returns.
    /// </summary>
    private static GameObject With<T>(this GameObject obj, Action<T> set = null) where T : Component, new()
    {
        var component = obj.AddComponent<T>();
        set?.Invoke(component);
        return obj;
    }

    /// <summary>
    /// Sets each empty public GameObject or component field from the object of that name, and
    /// makes each empty public List an empty list, as the engine's serializer does.
    /// </summary>
    private static void Wire()
    {
        foreach (var script in Engine.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()))
        {
            // GetFields gives public fields only; a field a builder has already set is left alone,
            // and value-type fields are never null, so they are never touched.
            foreach (var field in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
            {
                // A field named Kaig looks for GameManager, while other fields look for an object
                // with their own name, and the first object of that name is taken.
                var target = Engine.Objects.FirstOrDefault(o => o.name == ObjectNames.GetValueOrDefault(field.Name, field.Name));
                if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    // Lists are handled before the name is checked, so every empty List field gets
                    // an empty list whether or not an object has its name.
                    field.SetValue(script, Activator.CreateInstance(field.FieldType));
                }
                else if (target != null && field.FieldType == typeof(GameObject))
                {
                    field.SetValue(script, target);
                }
                else if (target != null && typeof(Component).IsAssignableFrom(field.FieldType))
                {
                    // A component field gets the target's first component of the field's type, or
                    // stays null if the target has none.
                    field.SetValue(script, target.GetComponent(field.FieldType));
                }
            }
        }
    }
}
