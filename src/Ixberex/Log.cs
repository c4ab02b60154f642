/*
 * Thin logging facade over Unity's console, with one method per severity, each sharing one
 * formatting step.
 */
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Log lines onto UnityEngine.Debug; with args the message is a string.Format pattern.
    /// </summary>
    public static class Log
    {
        public static void i(object msg, params object[] args)
        {
            Debug.Log(Format(msg, args));
        }

        public static void w(object msg, params object[] args)
        {
            Debug.LogWarning(Format(msg, args));
        }

        public static void e(object msg, params object[] args)
        {
            Debug.LogError(Format(msg, args));
        }

        private static string Format(object msg, object[] args)
        {
            // A null message logs "null" instead of throwing.
            string text = msg == null ? "null" : msg.ToString();
            // Without args, the text is not formatted, so braces stay literal: Log.i("{0}") logs
            // "{0}".
            return args == null || args.Length == 0 ? text : string.Format(text, args);
        }
    }
}
