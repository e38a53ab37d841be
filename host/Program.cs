// The start: does the part of the host (the engine's player) that loads this code. It registers
// one builder per scene, each making the scene's objects from the game's own classes and setting
// what the scene would hold (arrays, numbers, what a button or a tween's end calls); it loads the
// Splash scene and then reads commands, one per line, from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Scenes.Register();
            SceneManager.LoadScene("Splash");
            string line;
            while ((line = Console.ReadLine()) != null && !Application.quitRequested)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                if (line == "quit") break;
                try { Run(line); }
                catch (Exception e) { Console.WriteLine("Error: " + (e is TargetInvocationException ? e.InnerException : e).Message); }
            }
            GameLoop.Quit();
            return 0;
        }

        private static void Run(string line)
        {
            string[] words = line.Split(' ', 2);
            string rest = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "wait": GameLoop.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
                case "click": Click(rest); break;
                case "input":
                    string[] parts = rest.Split(' ', 2);
                    GameObject.Find(parts[0]).GetComponent<UIInput>().value = parts.Length > 1 ? parts[1] : "";
                    break;
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest)); break;
                case "touch":
                    string[] xy = rest.Split(' ');
                    Input.Tap(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture),
                        xy.Length > 2 ? float.Parse(xy[2], CultureInfo.InvariantCulture) : 0f);
                    break;
                case "show": Show.Scene(); break;
                default: Console.WriteLine("Error: unknown command " + words[0]); break;
            }
        }

        /// <summary>click [Object:]Type.Method [arg]: calls the public method on the active component of
        /// that type (on the named object, when one is named), as the button wired to it does.</summary>
        private static void Click(string rest)
        {
            // The object's name runs up to the colon and may hold spaces ("Speed Boots:UIButton.OnClick").
            string objectName = null;
            int colon = rest.IndexOf(':');
            if (colon >= 0) { objectName = rest.Substring(0, colon); rest = rest.Substring(colon + 1); }
            string[] words = rest.Split(' ', 2);
            string target = words[0];
            int dot = target.LastIndexOf('.');
            string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
            Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .First(t => t.Name == typeName || t.FullName == typeName);
            Component component = Object.FindObjectsOfType(type).Cast<Component>()
                .FirstOrDefault(c => objectName == null || c.name == objectName);
            if (component == null) throw new InvalidOperationException("no active " + typeName + (objectName != null ? " on " + objectName : ""));
            MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .First(m => m.Name == methodName && m.GetParameters().Length == (words.Length > 1 ? 1 : 0));
            object[] arguments = words.Length > 1 ? new[] { Convert(words[1], method.GetParameters()[0].ParameterType) } : null;
            method.Invoke(component, arguments);
        }

        private static object Convert(string text, Type type)
        {
            if (type.IsEnum) return Enum.Parse(type, text);
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
