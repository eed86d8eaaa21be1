// Stands in for Unity's engine: Application, Screen, Debug and Random.
using System;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string identifier => "com.example.game";
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string persistentDataPath => Host.PlayerPrefsFolder;
        /// <summary>The address that OpenURL was last given (nothing is opened).</summary>
        public static string LastOpenedURL { get; internal set; }
        public static void OpenURL(string url) => LastOpenedURL = url;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static Logger unityLogger { get; } = new Logger();

        public static void Log(object message)
        {
            if (unityLogger.logEnabled) Console.WriteLine(message);
        }

        // Errors of the engine and exceptions of scripts always show, on standard error.
        internal static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        internal static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);
    }

    public static class Random
    {
        const int Seed = 12345;
        static System.Random random = new System.Random(Seed);

        internal static void Reset() => random = new System.Random(Seed);

        /// <summary>min to max - 1.</summary>
        public static int Range(int min, int max) => max > min ? min + random.Next(max - min) : min;
        /// <summary>min to max, both included.</summary>
        public static float Range(float min, float max) => min + (max - min) * (random.Next(0, (1 << 24) + 1) / (float)(1 << 24));
    }
}
