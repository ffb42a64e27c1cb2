// The host: it does Unity's part for the game's scripts. It loads the scenes, runs the frames and turns
// typed lines into the player's input and the physics contacts, then prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using GooglePlayGames;
using Interfaces;
using Players;
using UIs;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Host
    {
        private const string Help = "Commands: tap, key NAME, click TEXT, menu METHOD [true|false], touch TAG, miss, scroll, wait SECONDS, quit.";

        public static void Main(string[] args)
        {
            int player = Array.IndexOf(args, "--player");
            Console.Write(Start(args.Contains("--android"), player >= 0 && player + 1 < args.Length ? args[player + 1] : null));
            string line;
            while (!Application.quitting && (line = Console.ReadLine()) != null)
            {
                Console.Write(Run(line));
            }
        }

        /// <summary>Starts afresh on the menu, for the given platform and Play Games player.</summary>
        public static string Start(bool android, string player)
        {
            Engine.Reset();
            PlayerPrefs.DeleteAll();
            PlayGamesPlatform.Boards.Clear();
            PlayGamesPlatform.Achievements.Clear();
            PlayGamesPlatform.PlayerName = player;
            Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
            Application.quitting = false;
            Scenes.RegisterAssets();
            Engine.BuildScene = Scenes.Build;
            return Capture(() =>
            {
                Engine.LoadScene(1);
                Engine.Frame();
            });
        }

        /// <summary>Runs one typed line and returns what was printed and what the screen shows.</summary>
        public static string Run(string line)
        {
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            int loads = Engine.Loads;
            return Capture(() =>
            {
                Console.Write(Do(words.FirstOrDefault() ?? "", words.Length > 1 ? words[1] : ""));
                // A scene that has just loaded draws itself in one more frame.
                if (Engine.Loads != loads)
                {
                    Engine.Frame();
                }
            });
        }

        /// <summary>Runs a command; a mistake gets a short message and runs no frame.</summary>
        private static string Do(string command, string argument)
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            switch (command)
            {
                case "tap":
                    Engine.Frame(click: new Vector2(-1f, -1f));
                    return "";
                case "key":
                    if (!Enum.TryParse(argument, true, out KeyCode key) || key == KeyCode.None)
                    {
                        return "Unknown key '" + argument + "'. Keys: Space, Escape, P, Menu.\n";
                    }
                    Engine.Frame(key);
                    return "";
                case "click":
                    var button = GUI.Drawn.FirstOrDefault(d => d.kind == "button" && d.text.Equals(argument, StringComparison.OrdinalIgnoreCase));
                    if (button.text == null)
                    {
                        return "No button '" + argument + "' on the screen.\n";
                    }
                    Engine.Frame(click: new Vector2(button.rect.x + button.rect.width / 2f, button.rect.y + button.rect.height / 2f));
                    return "";
                case "menu":
                    return Menu(argument.Split(' '));
                case "touch":
                    GameObject target = player == null ? null : Engine.Objects.Where(o => o.tag == argument)
                        .OrderBy(o => Math.Abs(o.transform.position.x - player.transform.position.x)).FirstOrDefault();
                    return player == null ? "There is no player.\n" : target == null ? "Nothing tagged '" + argument + "'.\n" : Contact(player, target);
                case "miss":
                    // The next flame is the leftmost one that was neither put out nor missed.
                    GameObject flame = Engine.Objects.Where(o => o.tag == "CandleFlame" && o.transform.parent.GetComponent<DestroySelf>() == null)
                        .OrderBy(o => o.transform.position.x).FirstOrDefault();
                    return player == null ? "There is no player.\n" : flame == null ? "No flame ahead.\n" : Contact(player.transform.children[0].gameObject, flame);
                case "scroll":
                    GameObject tile = Engine.Objects.Where(o => o.tag == "Background").OrderBy(o => o.transform.position.x).FirstOrDefault();
                    GameObject mover = Engine.Objects.FirstOrDefault(o => o.GetComponent<BackgroundMover>() != null);
                    return mover == null ? "There is no background here.\n" : Contact(mover, tile);
                case "wait":
                    if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                    {
                        return "Wait how long? For example: wait 1.5\n";
                    }
                    for (int i = 0; i < Math.Round(seconds / Engine.Step); i++)
                    {
                        Engine.Frame();
                    }
                    return "";
                case "quit":
                    Application.Quit();
                    return "";
                default:
                    return "Unknown command '" + command + "'. " + Help + "\n";
            }
        }

        /// <summary>A uGUI button or toggle of the menu calls its MenuUI method, unless it is disabled.</summary>
        private static string Menu(string[] words)
        {
            MenuUI menu = Engine.Objects.Select(o => o.GetComponent<MenuUI>()).FirstOrDefault(m => m != null);
            MethodInfo method = typeof(MenuUI).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            GameObject control = Engine.Objects.FirstOrDefault(o => o.name == words[0]);
            if (menu == null || method == null)
            {
                return "No menu button '" + words[0] + "' on the screen.\n";
            }
            if (control?.GetComponent<Button>()?.interactable == false)
            {
                return words[0] + " is disabled.\n";
            }
            object[] args = null;
            if (method.GetParameters().Length == 1)
            {
                if (words.Length < 2 || !bool.TryParse(words[1], out bool on))
                {
                    return words[0] + " needs true or false.\n";
                }
                control.GetComponent<Toggle>().isOn = on;
                args = new object[] { on };
            }
            Engine.Frame(events: () => method.Invoke(menu, args));
            return "";
        }

        /// <summary>Both sides of a contact get OnTriggerEnter2D with the other's collider.</summary>
        private static string Contact(GameObject a, GameObject b)
        {
            Engine.Frame(events: () =>
            {
                a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>());
                b.SendMessage("OnTriggerEnter2D", a.GetComponent<Collider2D>());
            });
            return "";
        }

        private static string Capture(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output + Screen();
        }

        /// <summary>What the screen shows: what OnGUI drew, the menu's texts and toggles, the world.</summary>
        private static string Screen()
        {
            StringBuilder screen = new StringBuilder("---\n");
            if (GUI.Drawn.Count > 0)
            {
                screen.AppendLine("GUI: " + string.Join(" ", GUI.Drawn.Where(d => d.kind != "box").Select(d => d.kind == "button" ? "[" + d.text + "]" : d.text)));
            }
            foreach (GameObject o in Engine.Objects.ToList())
            {
                if (o.GetComponent<Text>() != null)
                {
                    screen.AppendLine(o.GetComponent<Text>().text + (o.GetComponent<Button>().interactable ? "" : "   (disabled)"));
                }
                if (o.GetComponent<Toggle>() != null)
                {
                    screen.AppendLine(o.name + ": " + (o.GetComponent<Toggle>().isOn ? "on" : "off"));
                }
                if (o.GetComponent<RectTransform>() != null)
                {
                    Quaternion turn = o.transform.rotation;
                    screen.AppendFormat(CultureInfo.InvariantCulture, "Loading indicator at {0:0}°; main colour {1}, player colour {2}\n",
                        2 * Math.Atan2(turn.z, turn.w) * 180 / Math.PI, Engine.Objects.First(m => m.name == "Logo").GetComponent<SpriteRenderer>().color,
                        Engine.Objects.First(m => m.name == "Drop").GetComponent<ParticleSystem>().startColor);
                }
            }
            if (Engine.Scene == 2)
            {
                GameObject player = GameObject.FindGameObjectWithTag("Player");
                screen.AppendFormat(CultureInfo.InvariantCulture, "{0}; camera x {1:0.0}; trigger x {2:0}; sets {3}, flames {4}; time scale {5:0.000}\n",
                    player == null ? "player gone" : $"player at ({player.transform.position.x:0.0}, {player.transform.position.y:0.0})",
                    Camera.main.transform.position.x, GameObject.FindGameObjectWithTag("ModeController").transform.position.x,
                    GameObject.FindGameObjectWithTag("Interface").transform.children.Count, Engine.Objects.Count(o => o.tag == "CandleFlame"), Time.timeScale);
            }
            return screen.ToString();
        }
    }
}
