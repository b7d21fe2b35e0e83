// Stand-in for the Unity engine: input, time and the application, with the setters that a host
// uses to drive the game.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        R,
        Escape,
    }

    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new();
        private static readonly HashSet<KeyCode> pressed = new();
        private static bool held;
        private static bool down;
        private static bool up;

        /// <summary>The cursor in screen pixels.</summary>
        public static Vector3 mousePosition { get; set; }

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        /// <summary>Holds an axis ("Horizontal" or "Vertical") at a value until it is set again.</summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        /// <summary>The key counts as pressed down in the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        /// <summary>Presses or releases the left button; the change counts in the next frame.</summary>
        public static void SetMouseButton(bool isHeld)
        {
            if (isHeld != held)
            {
                down |= isHeld;
                up |= !isHeld;
            }
            held = isHeld;
        }

        internal static void EndFrame()
        {
            pressed.Clear();
            down = up = false;
        }
    }

    public static class Time
    {
        /// <summary>The fixed step inside FixedUpdate, else the frame's time times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
    }

    public static class Application
    {
        /// <summary>Set once Quit is called.</summary>
        public static bool quitCalled { get; private set; }

        public static void Quit()
        {
            quitCalled = true;
        }
    }
}
