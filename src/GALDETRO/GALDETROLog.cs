/*
 * The framework's log: writes messages and warnings to Unity's log.
 */
using UnityEngine;

namespace GALDETRO
{
    public static class GALDETROLog
    {
        public static void Log(string message)
        {
            Debug.Log(message);
        }

        public static void LogWarning(string message)
        {
            Debug.LogWarning(message);
        }

        public static void LogWarning(string message, Object context)
        {
            Debug.LogWarning(message, context);
        }
    }
}
