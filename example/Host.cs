// The host's part: starts the game from a scene, as the player does, and runs the commands that a
// player's keys, pad and clicks would give.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Host
    {
        public static bool quit;

        /// <summary>Forgets any earlier run, registers the assets and scenes and loads the scene.</summary>
        public static void Start(string scene)
        {
            Engine.Reset();
            Assets.Build();
            Scenes.Register();
            quit = false;
            Engine.Start(scene);
        }

        /// <summary>Runs one command: KEY [frames], axis NAME VALUE, wait N, click NAME, show [NAME], quit.</summary>
        public static void Do(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            switch (words[0])
            {
                case "wait": Engine.Frames(int.Parse(words[1])); break;
                case "axis": Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); break;
                case "click": Click(words[1]); break;
                case "show": Console.Write(Inspector.Show(words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : null)); break;
                case "quit": quit = true; break;
                default: Hold(words[0].Split('+'), words.Length > 1 ? int.Parse(words[1]) : 1); break;
            }
        }

        static void Hold(string[] keys, int frames)
        {
            Press(keys, true);
            Engine.Frames(frames);
            Press(keys, false);
        }

        static void Press(string[] keys, bool pressed)
        {
            foreach (string key in keys)
            {
                if (Enum.TryParse(key, out KeyCode code)) Input.SetKey(code, pressed);
                else Input.SetButton(key, pressed);
            }
        }

        static void Click(string name)
        {
            Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name);
            if (button) button.onClick.Invoke();
            else Debug.Log("No button " + name);
        }
    }
}
