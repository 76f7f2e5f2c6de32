// Stand-in for UnityEngine.Debug and JsonUtility, and the LogType enum. Each log prints one line
// to standard output and raises Application.logMessageReceived.
using System;
using System.Text.Json;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        /// <summary>The stand-in is a development player.</summary>
        public static bool isDebugBuild => true;

        public static void Log(object message) => Write(LogType.Log, "Log", message, Environment.StackTrace);
        public static void LogWarning(object message) => Write(LogType.Warning, "Warning", message, Environment.StackTrace);
        public static void LogError(object message) => Write(LogType.Error, "Error", message, Environment.StackTrace);

        public static void LogException(Exception exception) =>
            Write(LogType.Exception, "Exception", exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");

        static void Write(LogType type, string tag, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine("[" + tag + "] " + text);
            Application.RaiseLog(text, stackTrace, type);
        }
    }

    /// <summary>Hands on to System.Text.Json, with fields.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, s_Options);

        public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), s_Options);
    }
}
