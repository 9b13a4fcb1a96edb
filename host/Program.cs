using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Song.Doodle;
using Song.Unity.UI;
using SpeedCar.FingerInput;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Plays the Unity player: loads the first scene, runs frames, and reads one command a line
    /// from standard input (click NAME or click FORM/NAME, back, drag DX, wait SECONDS,
    /// servertime UNIXSECONDS, video, quit). After each command it prints the shown forms and the
    /// text of their visible labels.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Launch();
            Console.WriteLine(Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0)
                    continue;
                if (line == "quit")
                    break;
                Console.WriteLine("> " + line);
                Console.WriteLine(Command(line) ?? Screen());
            }
        }

        /// <summary>
        /// Loads the first scene, delivers the machine's time as the platform's server time once
        /// the launch scene holds its receiver, and runs frames until the main page shows.
        /// </summary>
        public static void Launch()
        {
            HostSetup.Start();
            UnityPlayer.RunFrames(2);
            ServerTime(DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            UnityPlayer.RunSeconds(3);
        }

        /// <summary>Runs one command and half a second of frames; returns an error text or null.</summary>
        public static string Command(string line)
        {
            var parts = line.Split(new[] { ' ' }, 2);
            var arg = parts.Length > 1 ? parts[1].Trim() : "";
            float seconds = 0.5f;
            switch (parts[0])
            {
                case "click":
                    if (!Click(arg))
                        return "no shown element to click " + arg + " on";
                    break;
                case "back":
                    UnityPlayer.PressKey(KeyCode.Escape);
                    break;
                case "drag":
                    var input = SpeedCarFingerInput.Instance;
                    if (input == null)
                        return "nothing takes a drag here";
                    input.gameObject.SendMessage("OnDrag", new Vector2(float.Parse(arg, CultureInfo.InvariantCulture), 0), SendMessageOptions.DontRequireReceiver);
                    break;
                case "wait":
                    seconds = float.Parse(arg, CultureInfo.InvariantCulture);
                    break;
                case "servertime":
                    ServerTime(long.Parse(arg));
                    break;
                case "video":
                    Handler().SendMessage("VideoClosed", "", SendMessageOptions.DontRequireReceiver);
                    break;
                default:
                    return "commands: click NAME, back, drag DX, wait SECONDS, servertime UNIXSECONDS, video, quit";
            }
            UnityPlayer.RunSeconds(seconds);
            return null;
        }

        static GameObject Handler()
        {
            return GameObject.Find("_UnityHandler");
        }

        /// <summary>The platform's server time message.</summary>
        static void ServerTime(long unixSeconds)
        {
            var handler = Handler();
            if (handler != null)
                handler.SendMessage("GetServerTime", unixSeconds.ToString(), SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>The shown forms, dialogs and overlays last, topmost first.</summary>
        public static List<BaseUIForm> ShownForms()
        {
            var root = GameObject.FindGameObjectWithTag("UIRoot");
            if (root == null)
                return new List<BaseUIForm>();
            var layers = new[] { "TopCamera", "PopUp", "Fixed", "Normal" };
            return root.GetComponentsInChildren<BaseUIForm>()
                .OrderBy(f => Array.IndexOf(layers, f.transform.parent.name))
                .ThenByDescending(f => f.transform.GetSiblingIndex()).ToList();
        }

        /// <summary>
        /// A tap on NAME, as NGUI delivers it: the OnClick message to the element. An element that
        /// the code never looked up stands for an authored button of the topmost shown form (or of
        /// FORM in FORM/NAME): its NGUIClick is wired to the form, as the form's InitButtons wires
        /// the authored buttons. As in NGUI, an element that is inactive or whose collider is off
        /// takes no tap.
        /// </summary>
        public static bool Click(string name)
        {
            var forms = ShownForms();
            var slash = name.IndexOf('/');
            if (slash > 0)
            {
                forms = forms.Where(f => f.name == name.Substring(0, slash)).ToList();
                name = name.Substring(slash + 1);
            }
            if (forms.Count == 0)
                return false;
            var button = forms.SelectMany(f => f.GetComponentsInChildren<Transform>()).FirstOrDefault(t => t.name == name);
            var form = button != null ? button.GetComponentInParent<BaseUIForm>() : forms[0];
            if (button == null)
                button = form.transform.Find(name);
            var go = button.gameObject;
            if (!go.activeInHierarchy || go.GetComponents<Collider>().Any(c => !c.enabled))
                return false;
            if (go.GetComponents<UIEventListener>().Length == 0 && go.GetComponents<UIButton>().Length == 0)
            {
                var click = go.GetComponents<NGUIClick>().FirstOrDefault() ?? go.AddComponent<NGUIClick>();
                if (click.onOriginClick == null && click.onClick == null)
                    click.onOriginClick += form.OnClick;
            }
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            return true;
        }

        /// <summary>The shown forms with the text of their visible labels, one form a line.</summary>
        public static string Screen()
        {
            var lines = ShownForms().Select(f => "[" + f.name + "] " + string.Join(" | ",
                f.GetComponentsInChildren<UILabel>().Where(l => l.enabled && !string.IsNullOrEmpty(l.text)).Select(l => l.name + ": " + l.text)));
            return string.Join(Environment.NewLine, lines);
        }
    }
}
