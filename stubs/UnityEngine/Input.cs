// Stand-in for the Unity engine: the keys held in this frame and the last, and the buttons of the input settings.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Input
    {
        internal static ICollection<string> Held = new string[0];
        internal static ICollection<string> HeldBefore = new string[0];
        static readonly Dictionary<string, string> _buttons = ReadButtons();

        public static bool GetKeyDown(string name)
        {
            // An unknown key name just gives false here, where Unity throws.
            return Held.Contains(name) && !HeldBefore.Contains(name);
        }

        public static bool GetButton(string buttonName)
        {
            // Only each button's positive key counts here; Unity also checks its alternative key.
            return Held.Contains(_buttons[buttonName]);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return GetKeyDown(_buttons[buttonName]);
        }

        /// <summary>Reads each button's name and key from ProjectSettings/InputManager.asset.</summary>
        static Dictionary<string, string> ReadButtons()
        {
            var buttons = new Dictionary<string, string>();
            string name = null;
            foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "InputManager.asset")))
            {
                var pair = line.Trim(' ', '-').Split(": ");
                if (pair[0] == "m_Name")
                {
                    name = pair[1];
                }
                else if (pair[0] == "positiveButton")
                {
                    buttons[name] = pair[1];
                }
            }
            return buttons;
        }
    }
}
