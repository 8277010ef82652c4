// Stand-in for the Unity engine (UnityEngine): time, screen, input and the application. What the
// scripts ask of them is kept where a host can read it, and the host sets time and input.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
        public static bool fullScreen;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public enum RuntimePlatform { WindowsPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static bool quitRequested;
        public static string levelRequested;

        public static void Quit()
        {
            // Only sets a flag the host reads, where Unity closes the player.
            quitRequested = true;
        }

        public static void LoadLevelAsync(string name)
        {
            // Only records the name: no scene loads, and unlike Unity no AsyncOperation is
            // returned.
            levelRequested = name;
        }
    }

    public static class Handheld
    {
        public static string moviePlayed;

        /// <summary>Plays a video from StreamingAssets full screen.</summary>
        public static void PlayFullScreenMovie(string path)
        {
            // Only records the path; nothing plays.
            moviePlayed = path;
        }
    }

    public enum KeyCode { A, D, LeftArrow, RightArrow, Space }

    public enum TouchPhase { Began }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static readonly HashSet<int> buttons = new HashSet<int>();
        private static readonly HashSet<int> buttonsLastFrame = new HashSet<int>();

        /// <summary>Set by the host.</summary>
        public static Vector3 mousePosition;
        /// <summary>Set by the host.</summary>
        public static readonly List<Touch> touches = new List<Touch>();

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetMouseButton(int button) { return buttons.Contains(button); }

        /// <summary>True in the first frame the button is held.</summary>
        public static bool GetMouseButtonDown(int button)
        {
            return buttons.Contains(button) && !buttonsLastFrame.Contains(button);
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held) keys.Add(key); else keys.Remove(key);
        }

        public static void SetMouseButton(int button, bool held)
        {
            if (held) buttons.Add(button); else buttons.Remove(button);
        }

        internal static void EndFrame()
        {
            buttonsLastFrame.Clear();
            buttonsLastFrame.UnionWith(buttons);
        }

        internal static void Clear()
        {
            keys.Clear();
            buttons.Clear();
            buttonsLastFrame.Clear();
            touches.Clear();
            mousePosition = new Vector3();
        }
    }
}
