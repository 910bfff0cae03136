// Stand-in for Unity's Application, Time, Input, Screen, Debug and JsonUtility, not the engine:
// only the members that src/ calls, plus the settings the host gives them.
using System;
using System.Net.NetworkInformation;
using System.Text.Json;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static string persistentDataPath = "";
        public static string identifier = "";
        public static bool quit_called;

        /// <summary>
        /// The host's override of the network; when null, this machine's network interfaces tell.
        /// </summary>
        public static NetworkReachability? network;

        public static NetworkReachability internetReachability => network ?? (NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);

        public static void OpenURL(string url)
        {
            Console.WriteLine("open url: " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("quit");
            quit_called = true;
        }
    }

    public static class Time
    {
        public static float time;

        public static float deltaTime => 0.02f;
    }

    public enum KeyCode
    {
        A,
        D,
        S,
        W
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Player.keys.Contains(key);
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Public fields by name, as Unity's JsonUtility writes and reads them.
    /// </summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}
