using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Pilgrimage.Player
{
    /// <summary>
    /// Loads the Start scene and runs frames: headless (-nographics) until the game quits by itself,
    /// otherwise one command a line from standard input until quit or the end of the input.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            SystemInfo.HasGraphicsDevice = !args.Contains("-nographics");
            Scenes.RegisterAll();
            SceneManager.LoadScene("Start");
            Engine.RunFrames(2);
            if (!SystemInfo.HasGraphicsDevice)
            {
                while (!Engine.QuitRequested) Engine.Frame();
                return 0;
            }
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
                Run(line.Trim());
            if (!Engine.QuitRequested) Application.Quit();
            return 0;
        }

        /// <summary>key KEYCODE [seconds], click PATH (name#n: the n-th child of that name), drag PATH PATH,
        /// swipe up|down|left|right, scroll NOTCHES, turn PIXELS, wait SECONDS, screen (texts, images and controls,
        /// the destination and the map markers' places, particles, lights and the sky), quit.</summary>
        public static void Run(string command)
        {
            string[] parts = command.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return;
            string argument = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            switch (parts[0])
            {
                case "key":
                    string[] key = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    if (key.Length == 0 || !Enum.TryParse(key[0], true, out KeyCode code))
                    {
                        Console.WriteLine("unknown key: " + argument);
                        return;
                    }
                    float held = key.Length > 1 ? Seconds(key[1]) : 0f;
                    int frames = Math.Max(1, Mathf.CeilToInt(held / Time.step));
                    Input.PressKey(code, frames);
                    Engine.RunFrames(frames + 1);
                    break;
                case "click":
                    GameObject target = Find(argument);
                    if (target == null)
                    {
                        Console.WriteLine("no active object at: " + argument);
                        return;
                    }
                    EventSystem.Click(target);
                    Engine.Frame();
                    break;
                case "drag":
                    GameObject[] ends = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Find).ToArray();
                    if (ends.Length != 2 || ends.Contains(null))
                    {
                        Console.WriteLine("drag needs two active objects: " + argument);
                        return;
                    }
                    EventSystem.Drag(ends[0], ends[0].transform.position, ends[1].transform.position);
                    Engine.Frame();
                    break;
                case "swipe":
                    if (!Enum.TryParse("Swipe" + argument, true, out GestureType swipe))
                    {
                        Console.WriteLine("swipe up, down, left or right");
                        return;
                    }
                    // A press in the middle of the screen, moved that way and released, as a finger's flick.
                    var middle = new Vector2(Screen.width / 2f, Screen.height / 2f);
                    Vector2 way = new[] { Vector2.up, Vector2.down, Vector2.left, Vector2.right }[(int)swipe];
                    Input.QueueMouse(middle, true);
                    Input.QueueMouse(middle + way * 100f, true);
                    Input.QueueMouse(middle + way * 200f, false);
                    Engine.RunFrames(4);
                    break;
                case "scroll":
                    Input.Scroll(Seconds(argument));
                    Engine.Frame();
                    break;
                case "wait":
                    Engine.RunSeconds(Seconds(argument));
                    break;
                case "turn":
                    // A drag across the middle of the screen with the right button held, over ten frames, held
                    // still a frame before the release: the camera's rotation stick reads it.
                    var from = new Vector2(Screen.width / 2f, Screen.height / 2f);
                    Vector2 by = Vector2.right * Seconds(argument);
                    for (int i = 0; i <= 10; i++)
                        Input.QueueMouse(from + by * (i / 10f), true, 1);
                    Input.QueueMouse(from + by, true, 1);
                    Input.QueueMouse(from + by, false, 1);
                    Engine.RunFrames(13);
                    break;
                case "screen":
                    // The world points that map markers stand for, while a character is controlled: a minimap
                    // icon's marker and a world-view location's target.
                    var marked = new Dictionary<GameObject, Vector3>();
                    bool controlling = MoveManager.instance != null && MoveManager.IsControlling;
                    if (controlling)
                    {
                        Transform map = UnityEngine.Object.FindObjectOfType<MapCanvasController>()?.transform;
                        foreach (MapMarker marker in UnityEngine.Object.FindObjectsOfType<MapMarker>())
                        {
                            Transform icon = map?.Find(marker.name + " icon");
                            if (icon != null) marked[icon.gameObject] = marker.transform.position;
                        }
                        foreach (WorldViewLocationUI location in UnityEngine.Object.FindObjectsOfType<WorldViewLocationUI>())
                            marked[location.image.gameObject] = location.target.position;
                    }
                    foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled && t.text.Length > 0))
                        Console.WriteLine(Path(text.transform) + ": " + text.text);
                    // Images by their sprite's name, raw images by their texture's, and every control even
                    // without one: a toggle says whether it is on, a bar how full it is.
                    foreach (GameObject shown in UnityEngine.Object.FindObjectsOfType<Graphic>().Where(g => g.enabled && !(g is Text)).Select(g => g.gameObject)
                        .Concat(UnityEngine.Object.FindObjectsOfType<Selectable>().Where(s => s.enabled).Select(s => s.gameObject)).Distinct())
                    {
                        string name = shown.GetComponent<Image>()?.sprite?.name ?? shown.GetComponent<RawImage>()?.texture?.name;
                        Toggle toggle = shown.GetComponent<Toggle>();
                        BarUI bar = shown.GetComponent<BarUI>();
                        if (string.IsNullOrEmpty(name) && shown.GetComponent<RawImage>() == null && shown.GetComponent<Selectable>() == null && bar == null) continue;
                        Console.WriteLine(Path(shown.transform) + ": [" + name + "]" + (toggle == null ? "" : toggle.isOn ? " on" : " off")
                            + (bar == null ? "" : " " + bar.fillAmout.ToString("0%", CultureInfo.InvariantCulture))
                            + (marked.TryGetValue(shown, out Vector3 point) ? " " + FromCharacter(point) : ""));
                    }
                    // The controlled character's destination.
                    if (controlling && MoveManager.instance.moveDestinationArea.gameObject.activeInHierarchy)
                        Console.WriteLine("destination: " + FromCharacter(MoveManager.instance.moveDestinationArea.transform.position));
                    // The weather and effects: particles playing, lights on and the sky.
                    foreach (ParticleSystem particles in UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Where(p => p.isPlaying))
                        Console.WriteLine(Path(particles.transform) + ": (particles)");
                    foreach (Light light in UnityEngine.Object.FindObjectsOfType<Light>().Where(l => l.enabled))
                        Console.WriteLine(Path(light.transform) + ": (light)");
                    if (RenderSettings.skybox != null) Console.WriteLine("sky: " + RenderSettings.skybox.name);
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Console.WriteLine("commands: key <KeyCode> [seconds], click <object path>, drag <object path> <object path>, swipe <up|down|left|right>, scroll <notches>, turn <pixels>, wait <seconds>, screen, quit");
                    break;
            }
        }

        /// <summary>Where a world point lies from the controlled character, in whole metres along the ways W and D walk it.</summary>
        static string FromCharacter(Vector3 point)
        {
            Vector3 to = point - MoveManager.GetCurrentCharacterPos;
            return Mathf.RoundToInt(Vector3.Dot(to, CameraManager.CalculateMove(Vector2.up))) + " ahead, "
                + Mathf.RoundToInt(Vector3.Dot(to, CameraManager.CalculateMove(Vector2.right))) + " right";
        }

        static float Seconds(string s) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f;

        /// <summary>The path of an object; among children of the same name, the n-th is written name#n.</summary>
        static string Path(Transform t)
        {
            if (t.parent == null) return t.name;
            var same = t.parent.Cast<Transform>().Where(c => c.name == t.name).ToList();
            return Path(t.parent) + "/" + t.name + (same.Count > 1 ? "#" + (same.IndexOf(t) + 1) : string.Empty);
        }

        /// <summary>The active object at a path as <see cref="Path"/> writes it.</summary>
        static GameObject Find(string path)
        {
            if (!path.Contains('#')) return GameObject.Find(path);
            string[] names = path.Split('/');
            GameObject found = GameObject.Find(names[0]);
            for (int i = 1; i < names.Length && found != null; i++)
            {
                string[] name = names[i].Split('#');
                int n = name.Length > 1 && int.TryParse(name[1], out int k) ? k : 1;
                found = found.transform.Cast<Transform>().Where(c => c.name == name[0]).Skip(n - 1).FirstOrDefault()?.gameObject;
            }
            return found != null && found.activeInHierarchy ? found : null;
        }
    }
}
