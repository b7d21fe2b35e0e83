// Stand-in for the Unity engine: the UI components that the game's scripts use.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public int fontSize;
    }

    public class Toggle : Component
    {
        private bool on;

        /// <summary>What the scene wires to a change of isOn.</summary>
        public Action<bool> onValueChanged;

        public bool isOn
        {
            get => on;
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged?.Invoke(value);
                }
            }
        }
    }
}
