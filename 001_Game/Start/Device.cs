using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Game.Scripts.Clone;
using TMPro;
using Tutorial;
using TutorialPackage.Scripts.Arrow;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    /// <summary>
    /// Stands in for the phone: the joystick, taps on buttons, the passing of time and a look at the screen.
    /// </summary>
    public class Device
    {
        public const string Help = "hold X Y SECONDS | tap NAME | type NAME TEXT | wait SECONDS | look | quit";

        /// <summary>Runs one command; answers what it shows, or null on quit.</summary>
        public string Execute(string line)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (words[0].ToLowerInvariant())
                {
                    case "hold":
                        Hold(Number(words[1]), Number(words[2]), Number(words[3]));
                        return "";
                    case "tap":
                        return Tap(string.Join(' ', words.Skip(1))) ? "" : $"No button to tap on '{string.Join(' ', words.Skip(1))}'.";
                    case "type":
                        return Type(words[1], string.Join(' ', words.Skip(2))) ? "" : $"No input field to type in on '{words[1]}'.";
                    case "wait":
                        Host.Run(Number(words[1]));
                        return "";
                    case "look":
                        return Look();
                    case "quit":
                        return null;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
            }
            return $"Unknown command '{line}'. Commands: {Help}";
        }

        /// <summary>Holds the joystick in a direction (x right, y up, each -1..1) for some seconds, then lets go.</summary>
        public void Hold(float x, float y, float seconds)
        {
            Input.SetAxis("Horizontal", x);
            Input.SetAxis("Vertical", y);
            Host.Run(seconds);
            Input.SetAxis("Horizontal", 0);
            Input.SetAxis("Vertical", 0);
        }

        /// <summary>Taps the button on the active object of that name, and runs the frame the tap lands in.</summary>
        public bool Tap(string name)
        {
            var button = Shown<Button>().FirstOrDefault(b => b.name == name && b.interactable);
            if (button == null) return false;
            button.Tap();
            Host.Step();
            return true;
        }

        /// <summary>Types the text into the shown input field of that name, and runs the frame it lands in.</summary>
        public bool Type(string name, string text)
        {
            var field = Shown<TMP_InputField>().FirstOrDefault(f => f.name == name && f.interactable);
            if (field == null) return false;
            field.text = text;
            Host.Step();
            return true;
        }

        /// <summary>What the screen shows: the shown texts, input fields and buttons; in the world, each unit with its
        /// health, its shown bar and the unit it attacks, the tutorial's arrow and hands, the pick-ups, the camera and the
        /// fog.</summary>
        public string Look()
        {
            var screen = new StringBuilder($"scene {UnityEngine.SceneManagement.SceneManager.GetActiveScene().name}, {Time.time:F1} s");
            foreach (var text in Shown<TMP_Text>().Where(t => t.text.Length > 0))
                screen.Append($"\ntext {text.name}: {text.text}");
            foreach (var field in Shown<TMP_InputField>())
                screen.Append($"\ninput {field.name}: {field.text}");
            foreach (var button in Shown<Button>())
                screen.Append($"\nbutton {button.name}{(button.interactable ? "" : " (disabled)")}");
            var units = Shown<Unit>().Where(u => u.Data != null).ToList();
            foreach (var unit in units)
            {
                screen.Append($"\nunit {unit.name} {unit.Data.CloneSide} {unit.Data.Health.CurrentHp:0.#}/{unit.Data.Health.MaxHp:0.#} at {Place(unit.transform.position)}");
                var bar = unit.Data.Health.HealthBarHolder?.HealthBar;
                if (bar != null && bar.GetComponent<CanvasGroup>() is not { alpha: 0 })
                    screen.Append($" bar {bar.GetComponentInChildren<Image>().fillAmount * 100:0}%");
                if (units.FirstOrDefault(u => u.Data == unit.EnemyData.Enemy) is { } enemy)
                    screen.Append($" attacking {enemy.name}");
            }
            foreach (var arrow in Shown<TutorialArrow>())
                screen.Append($"\narrow at {Place(arrow.transform.position)}");
            foreach (var hand in Shown<TutorialHandUI>())
                screen.Append($"\nhand {hand.name}");
            foreach (var item in Shown<GeneralPackage.Items.Scripts.PickUpItems.AbstractPickUpItem>())
                screen.Append($"\npick-up {item.name} at {Place(item.transform.position)}");
            if (Camera.main is { } camera)
                screen.Append($"\ncamera at {Place(camera.transform.position)}");
            if (RenderSettings.fog)
                screen.Append(string.Create(CultureInfo.InvariantCulture,
                    $"\nfog ({RenderSettings.fogColor.r:F1}, {RenderSettings.fogColor.g:F1}, {RenderSettings.fogColor.b:F1})"));
            return screen.ToString();
        }

        /// <summary>The enabled components on active objects that no disabled canvas above them hides.</summary>
        private static IEnumerable<T> Shown<T>() where T : Behaviour =>
            UnityEngine.Object.FindObjectsOfType<T>().Where(c => c.enabled && !HiddenByCanvas(c.transform));

        private static bool HiddenByCanvas(Transform t)
        {
            for (; t != null; t = t.parent)
                if (t.GetComponent<Canvas>() is { enabled: false }) return true;
            return false;
        }

        private static string Place(Vector3 p) => string.Create(CultureInfo.InvariantCulture, $"({p.x:F1}, {p.y:F1}, {p.z:F1})");

        private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
    }
}
