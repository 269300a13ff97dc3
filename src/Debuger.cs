/*
 * Wrappers over UnityEngine.Debug that log only while the static EnableLog is true. It starts
 * true, and setting it false silences every method here at once. Callers still evaluate their
 * arguments when logging is off. The format variants pass arguments straight through, so a
 * placeholder index past the end of args throws FormatException.
 */
using UnityEngine;

public class Debuger
{
    /// <summary>
    /// Shared by all callers. A change affects every log call made after it.
    /// </summary>
    public static bool EnableLog = true;
    /// <summary>
    /// 打印log
    /// </summary>
    /// <param name="message"></param>
    public static void Log(object message)
    {
        if (EnableLog)
        {
            UnityEngine.Debug.Log(message);
        }
    }

    /// <summary>
    /// 打印error
    /// </summary>
    /// <param name="message"></param>
    public static void LogError(object message)
    {
        if (EnableLog)
        {
            UnityEngine.Debug.LogError(message);
        }
    }

    /// <summary>
    /// 打印warning
    /// </summary>
    /// <param name="message"></param>
    public static void LogWarning(object message)
    {
        if (EnableLog)
        {
            UnityEngine.Debug.LogWarning(message);
        }
    }

    /// <summary>
    /// 格式化打印log
    /// </summary>
    /// <param name="format"></param>
    /// <param name="args"></param>
    public static void LogFormat(string format, params object[] args)
    {
        if (EnableLog)
        {
            UnityEngine.Debug.LogFormat(format, args);
        }
    }

    /// <summary>
    /// 格式化打印warning
    /// </summary>
    /// <param name="format"></param>
    /// <param name="args"></param>
    public static void LogWarningFormat(string format, params object[] args)
    {
        if (EnableLog)
        {
            UnityEngine.Debug.LogWarningFormat(format, args);
        }
    }
}
