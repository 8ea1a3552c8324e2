// A plain stand-in of the engine's services that the scripts call (application, stored settings,
// sign-in and leaderboard, audio device, log, random numbers, URL escaping), not the engine.
// What has no device or service here is written to standard output.
using System;
using System.Collections.Generic;
using System.Net;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;

        // Done at the end of the frame.
        public static void LoadLevel(string name)
        {
            Engine.levelToLoad = name;
        }

        // No browser here.
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    // Sign-in stand-in: nobody is signed in unless a test says so.
    public class LocalUser
    {
        public bool authenticated;
    }

    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine($"Social.ReportScore {score} to {board}");
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("Social.ShowLeaderboardUI");
        }
    }

    // Audio device stand-in.
    public static class AudioSource
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Console.WriteLine($"play {clip.name} at {position}");
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The top is left out.
        public static int Range(int min, int max) => random.Next(min, max);

        // Both ends can come.
        public static float Range(float min, float max) => min + (max - min) * random.Next(0x1000001) / 0x1000000;
    }

    public static class WWW
    {
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }
}
