// Stand-in for Unity's Debug (the engine is not on this machine): every message goes to EngineHost.Log.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static string S(object m) => m == null ? "Null" : m.ToString();
        public static void Log(object message) => EngineHost.Write(S(message), false);
        public static void LogError(object message) => EngineHost.Write(S(message), true);
        public static void LogException(Exception exception) => EngineHost.Write(exception.ToString(), true);
    }
}
