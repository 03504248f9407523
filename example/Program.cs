/*
 * Boots the "Start" scene, then turns each line read from standard input into a call on the
 * objects that Scenes keeps, until input ends. Time passes only through Wait, which steps the
 * Engine in fixed frames of FrameTime. Every other command acts at once, between frames.
 */
namespace EvnoTra
{
    using System;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;

    // The host: loads "Start", steps frames and turns typed commands into the screen's presses.
    public static class Program
    {
        /// <summary>
        /// 1/32 s is a power of two, so times summed frame by frame stay exact in float; for
        /// example 32 frames give exactly 1 s, which the tests compare with equality.
        /// </summary>
        public const float FrameTime = 1f / 32;

        public static void Main()
        {
            Boot();
            for (string line; (line = Console.ReadLine()) != null;)
            {
                Command(line);
            }
        }

        // The first frame loads "Main", the second starts it.
        public static void Boot()
        {
            Scenes.Register();
            SceneManager.LoadScene("Start");
            Wait(2 * FrameTime);
        }

        public static void Wait(float seconds)
        {
            // The frame count is rounded to the nearest whole number: 0.25 s gives 8 frames, 0.02
            // s gives 1 and 0.01 s gives none.
            for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
            {
                Engine.Step(FrameTime);
            }
        }

        public static void Command(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Looked up for every command, so WorksPanel must already hold a page at index
            // CurrentlyChosenWork even for "wait".
            UIWork page = Page(GameManager.CurrentlyChosenWork);
            switch (words.FirstOrDefault())
            {
                case "wait": Wait(float.Parse(words[1])); break;
                case "open": Scenes.Works.OpenPanel(); break;
                case "close": Scenes.Works.ClosePanel(); break;
                case "right": Scenes.Works.MoveRight(); break;
                case "left": Scenes.Works.MoveLeft(); break;
                case "next": Scenes.Works.NextWork(); break;
                case "prev": Scenes.Works.PreviousWork(); break;
                case "tap": WorkManager.Instance.WorkTapped(); break;
                // When the guard fails, the line falls through to the default message.
                case "work" when page.WorkingButton.activeInHierarchy: page.StartWorking(); break;
                case "stop" when page.StopWorkingButton.activeInHierarchy: page.StopWorking(); break;
                case "burst": Scenes.Burster.BurstIcons(double.Parse(words[1]), int.Parse(words[2]), words.ElementAtOrDefault(3) ?? ""); break;
                case "show":
                    foreach (Graphic shown in Scenes.Canvas.GetComponentsInChildren<Graphic>(false))
                    {
                        // Texts print their text and Images their sprite's name, each with its
                        // alpha; only graphics active in the hierarchy are listed.
                        Console.WriteLine(PathOf(shown.transform) + ": " + ((shown as Text)?.text ?? "sprite " + (shown as Image).sprite?.name) + ", alpha " + shown.color.a);
                    }
                    break;
                default: Console.WriteLine("unknown command, or its button is hidden: " + line); break;
            }
        }

        public static UIWork Page(int index) => Scenes.Works.WorksPanel.GetComponentsInChildren<UIWork>(true)[index];

        private static string PathOf(Transform transform) => (transform.parent is null ? "" : PathOf(transform.parent) + "/") + transform.gameObject.name;
    }
}
