// Stand-in for the Unity engine's services that the game calls: the console log, application
// settings, frame time, random numbers, player preferences (kept in memory), JSON, and the Android
// bridge, which does not exist here.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild => Application.isEditor;

        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// The game runs as in the editor's play mode.
        /// </summary>
        public static bool isEditor => true;

        public static int targetFrameRate { get; set; } = -1;
    }

    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        /// <summary>
        /// The maximum is excluded; an empty range gives min.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max > min ? _random.Next(min, max) : min;
        }

        /// <summary>
        /// Both ends are included.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)(_random.Next() / (double)(int.MaxValue - 1)) * (max - min);
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public static bool HasKey(string key)
        {
            return _values.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            return _values.TryGetValue(key, out object value) && value is string text ? text : "";
        }

        public static void SetString(string key, string value)
        {
            _values[key] = value;
        }

        public static int GetInt(string key)
        {
            return _values.TryGetValue(key, out object value) && value is int number ? number : 0;
        }

        public static void DeleteAll()
        {
            _values.Clear();
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), _options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, _options);
        }
    }

    /// <summary>
    /// There is no Android Java VM here: making one of these throws, as calling into a missing VM does.
    /// </summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className)
        {
            throw NoJavaVM(className);
        }

        public T GetStatic<T>(string fieldName)
        {
            throw NoJavaVM(fieldName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            throw NoJavaVM(methodName);
        }

        public void Call(string methodName, params object[] args)
        {
            throw NoJavaVM(methodName);
        }

        private static Exception NoJavaVM(string name)
        {
            return new InvalidOperationException("No Android Java VM to reach " + name);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
