// A stand-in for the Unity engine: application, input, time, random numbers and the log.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>For the host: set by Quit, it ends the host's loop.</summary>
        public static bool quitRequested { get; internal set; }

        /// <summary>The scene is replaced at the start of the next frame.</summary>
        public static void LoadLevel(int index)
        {
            SceneManager.pendingLevel = index;
        }

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    /// <summary>Buttons by name, held or not as the host sets them; down and up last one frame.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<string> down = new HashSet<string>();
        static readonly HashSet<string> up = new HashSet<string>();

        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);

        /// <summary>For the host: presses or lets go of a button.</summary>
        public static void SetButton(string buttonName, bool isHeld)
        {
            if (isHeld ? held.Add(buttonName) : held.Remove(buttonName))
            {
                (isHeld ? down : up).Add(buttonName);
            }
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
        }
    }

    public static class Time
    {
        internal static double now;

        /// <summary>Game time in seconds, advanced by each frame the host runs.</summary>
        public static float time => (float)now;
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }
}
