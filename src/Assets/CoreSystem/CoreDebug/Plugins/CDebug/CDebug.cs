using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

/// <summary>
/// Static wrapper over UnityEngine.Debug. Per-tag enable and trace switches come from one cached
/// CDebugSetting, which is loaded from PlayerPrefs or from a Resources asset.
/// </summary>
public class CDebug
{
    private static CDebugSetting _setting;

    /// <summary>
    /// Logs message to the Unity Console using default type.
    /// </summary>
    /// <property name="message"> String or object to be converted to string representation for display.</property>
    public static void Log(object message)
    {
        UnityEngine.Debug.Log(message);
    }

    /// <summary>
    /// Logs message to the Unity Console using default type.
    /// </summary>
    /// <property name="message"> String or object to be converted to string representation for display.</property>
    /// <property name="context"> Object to which the message applies.</property>
    public static void Log(object message, UnityEngine.Object context)
    {
        UnityEngine.Debug.Log(message, context);
    }

    /// <summary>
    /// Logs a formatted message to the Unity Console.
    /// </summary>
    /// <property name="format"> A composite format string. </property>
    /// <property name="args"> Format arguments. </property>
    public static void LogFormat(string format, params object[] args)
    {
        UnityEngine.Debug.LogFormat(format, args);
    }

    /// <summary>
    /// Logs message to the Unity Console using default type.
    /// </summary>
    /// <property name="exec"> Whether to perform.</property>
    /// <property name="tra"> Use stack-tacking or simple.</property>
    /// <property name="message"> String or object to be converted to string representation for display.</property>
    private static void LogInternal(bool exec, bool tra, object message)
    {
        if (exec)
        {
            if (tra)
            {
                UnityEngine.Debug.Log(message);
            }
            else
            {
                // The stack trace mode is a global Unity setting for LogType.Log. It is switched
                // off only around this one call and then restored, so other logs keep their
                // traces.
                StackTraceLogType stackLogType = UnityEngine.Application.GetStackTraceLogType(LogType.Log);
                // If traces are already off, nothing is changed and nothing needs restoring.
                if (stackLogType != StackTraceLogType.None)
                {
                    UnityEngine.Application.SetStackTraceLogType(LogType.Log, StackTraceLogType.None);
                }

                // 打印日志，不保存调用堆栈
                UnityEngine.Debug.Log(message);

                // 重置日志类型为原始类型
                if (stackLogType != StackTraceLogType.None)
                {
                    UnityEngine.Application.SetStackTraceLogType(LogType.Log, stackLogType);
                }
            }
        }
    }

    /// <summary>
    /// Logs message to the Unity Console using default type.
    /// </summary>
    /// <property name="exec"> Whether to perform.</property>
    /// <property name="tra"> Use stack-tacking or simple.</property>
    /// <property name="message"> String or object to be converted to string representation for display.</property>
    /// <property name="context"> Object to which the message applies.</property>
    private static void LogInternal(bool exec, bool tra, object message, UnityEngine.Object context)
    {
        if (exec)
        {
            if (tra)
            {
                UnityEngine.Debug.Log(message, context);
            }
            else
            {
                StackTraceLogType stackLogType = UnityEngine.Application.GetStackTraceLogType(LogType.Log);
                if (stackLogType != StackTraceLogType.None)
                {
                    UnityEngine.Application.SetStackTraceLogType(LogType.Log, StackTraceLogType.None);
                }

                // 打印日志，不保存调用堆栈
                UnityEngine.Debug.Log(message, context);

                // 重置日志类型为原始类型
                if (stackLogType != StackTraceLogType.None)
                {
                    UnityEngine.Application.SetStackTraceLogType(LogType.Log, stackLogType);
                }
            }
        }
    }

    /// <summary>
    /// Logs a formatted message to the Unity Console.
    /// </summary>
    /// <property name="exec"> Whether to perform.</property>
    /// <property name="tra"> Use stack-tacking or simple.</property>
    /// <property name="format"> A composite format string. </property>
    /// <property name="args"> Format arguments. </property>
    private static void LogFormatInternal(bool exec, bool tra, string format, params object[] args)
    {
        if (exec)
        {
            if (tra)
            {
                UnityEngine.Debug.LogFormat(format, args);
            }
            else
            {
                StackTraceLogType stackLogType = UnityEngine.Application.GetStackTraceLogType(LogType.Log);
                if (stackLogType != StackTraceLogType.None)
                {
                    UnityEngine.Application.SetStackTraceLogType(LogType.Log, StackTraceLogType.None);
                }

                // 打印日志，不保存调用堆栈
                UnityEngine.Debug.LogFormat(format, args);

                // 重置日志类型为原始类型
                if (stackLogType != StackTraceLogType.None)
                {
                    UnityEngine.Application.SetStackTraceLogType(LogType.Log, stackLogType);
                }
            }
        }
    }

    private static void CoreInternal(CDebugLogset dat, string cls, object message)
    {
        // Nothing is printed in non-debug builds. Only the editor and development builds get past
        // this check.
        if (Debug.isDebugBuild && dat.enable)
        {
            string head = "";
            if (!string.IsNullOrEmpty(dat.name))
            {
                head = string.Format("[{0}] ", dat.name);
            }

            string body = "";
            if (!string.IsNullOrEmpty(cls))
            {
                body = string.Format("{0}.", cls);
            }

            // Example: name "SYS", cls "", message "ready" and color "#ffffffff" give
            // "<color=#ffffffff>[SYS] ready</color>".
            string strinfo = string.Format("<color={3}>{0}{1}{2}</color>", head, body, message, dat.color);

            // Enablement was already checked above, so exec is passed as true.
            LogInternal(true, dat.trace, strinfo);
        }
    }


    /// <summary>
    /// Records the latest text per name in Monitors and never prints it.
    /// </summary>
    public static void Monitor(string name, string format, params object[] args)
    {
        GetSettingEditor();
        if (Debug.isDebugBuild)
        {
            string message = format;
            // Formatting is done only when args are given, so a plain message containing braces is
            // kept as-is instead of making string.Format throw.
            if (args.Length > 0)
            {
                message = string.Format(format, args);
            }

            if (Monitors.ContainsKey(name))
            {
                Monitors[name] = message;
            }
            else
            {
                Monitors.Add(name, message);
            }
        }
    }

    /// <summary>
    /// 系统消息
    /// </summary>
    public static void Sys(string format, params object[] args)
    {
        var setting = GetSettingEditor();
        // The tag is built fresh on each call and is not looked up in Sets, so Sys output is
        // always enabled in debug builds. Only its trace follows SystemTrace.
        CDebugLogset tg = new CDebugLogset("SYS", "#ffffffff");
        tg.trace = setting.SystemTrace;
        string message = format;
        if (args.Length > 0)
        {
            message = string.Format(format, args);
        }
        CoreInternal(tg, "", message);
    }

    /// <summary>
    /// 系统缺失
    /// </summary>
    public static void SysError(string format, params object[] args)
    {
        var setting = GetSettingEditor();
        // Same as Sys, but the text is red.
        CDebugLogset tg = new CDebugLogset("SYS", "#ff0000ff");
        tg.trace = setting.SystemTrace;
        string message = format;
        if (args.Length > 0)
        {
            message = string.Format(format, args);
        }
        CoreInternal(tg, "", message);
    }

    /// <summary>
    /// 打印消息
    /// </summary>
    public static void Logx(string format, params object[] args)
    {
        Logx(new CDebugLogset("LOG", "#808080ff"), format, args);
    }

    /// <summary>
    /// 打印消息
    /// </summary>
    public static void Logx(CDebugLogset tag, string format, params object[] args)
    {
        // Works on a copy that has the stored enable and trace applied, so the caller's tag is
        // left unchanged.
        tag = GetSettingLogsetEditor(tag);

        string message = format;
        if (args.Length > 0)
        {
            // tag.format wraps the call: the call's format string becomes {0} and its args become
            // {1} onward. Example: tag.format "{0} = {1}", format "hp" and args [5] give "hp = 5".
            // This applies only when args are given.
            if (!string.IsNullOrEmpty(tag.format))
            {
                object[] formatArgs = new object[args.Length + 1];
                formatArgs[0] = format;
                args.CopyTo(formatArgs, 1);
                message = string.Format(tag.format, formatArgs);
            }
            else
            {
                message = string.Format(format, args);
            }
        }
        CoreInternal(tag, "", message);
    }

    /// <summary>
    /// 打印消息
    /// </summary>
    public static void Logs(CDebugLogset tag, object message)
    {
        tag = GetSettingLogsetEditor(tag);
        // Unlike Logx, this prints the message with no name prefix and no color.
        LogInternal(Debug.isDebugBuild && tag.enable, tag.trace, message);
    }

    /// <summary>
    /// 打印消息
    /// </summary>
    public static void Logs(CDebugLogset tag, object message, UnityEngine.Object context)
    {
        tag = GetSettingLogsetEditor(tag);
        LogInternal(Debug.isDebugBuild && tag.enable, tag.trace, message, context);
    }

    /// <summary>
    /// 打印消息
    /// </summary>
    public static void LogsFormat(CDebugLogset tag, string format, params object[] args)
    {
        tag = GetSettingLogsetEditor(tag);
        LogFormatInternal(Debug.isDebugBuild && tag.enable, tag.trace, format, args);
    }

    /// <summary>
    /// 排除非界面类型打印
    /// </summary>
    public static void Null(object obj)
    {
        // Uses GetSetting, which can fall back to the Resources asset. It is not gated on
        // isDebugBuild and prints as a warning.
        if (GetSetting().NullEnabled)
        {
            Debug.LogWarning(obj);
        }
    }

    /// <summary>
    /// Holds the latest value per name written by Monitor.
    /// </summary>
    public static Dictionary<string, string> Monitors = new Dictionary<string, string>();
    public static string NameOf<T>(Expression<Func<T>> e)
    {
        // Only member-access lambdas work. For example, NameOf(() => hp) returns "hp"; any other
        // body throws InvalidCastException.
        var body = (MemberExpression)e.Body;
        return body.Member.Name;
    }


    public static CDebugSetting GetSetting()
    {
        // The result is cached for the session. GetSettingEditor shares the same cache, so
        // whichever of the two runs first decides the source.
        if (_setting == null)
        {
            string dat = PlayerPrefs.GetString("CoreSystem_CDebugSetting_Data");
            // GetCDebugSettingEditor never returns null, so the empty fallback below is reached
            // only when no PlayerPrefs data exists and no "CDebugSetting" asset is found.
            CDebugSetting setting = string.IsNullOrEmpty(dat) ? Resources.Load<CDebugSetting>("CDebugSetting") : GetCDebugSettingEditor();
            if (setting != null)
            {
                _setting = setting;
            }
            else
            {
                _setting = ScriptableObject.CreateInstance<CDebugSetting>();
            }
        }
        return _setting;
    }

    public static CDebugSetting GetSettingEditor()
    {
        if (_setting == null)
        {
            // Always reads PlayerPrefs and never the Resources asset. With no data stored, the
            // result has default values and empty Sets.
            _setting = GetCDebugSettingEditor();
        }
        return _setting;
    }

    public static CDebugLogset GetSettingLogset(CDebugLogset tag)
    {
        CDebugLogset result;
        // A null tag yields a default tag: empty name, enabled, traced, white. The tag passed in
        // is never modified.
        if (tag != null)
        {
            result = new CDebugLogset(tag);
            GetSetting().SetSets(result);
        }
        else
        {
            result = new CDebugLogset();
        }
        return result;
    }

    public static CDebugLogset GetSettingLogsetEditor(CDebugLogset tag)
    {
        CDebugLogset result;
        if (tag != null)
        {
            result = new CDebugLogset(tag);
            GetSettingEditor().SetSets(result);
        }
        else
        {
            result = new CDebugLogset();
        }
        return result;
    }

    /// <summary>
    /// 从PlayerPref缓存里读取CDebugSetting数据
    /// </summary>
    /// <returns></returns>
    public static CDebugSetting GetCDebugSettingEditor()
    {
        CDebugSetting result = new CDebugSetting();
        string dat = PlayerPrefs.GetString("CoreSystem_CDebugSetting_Data");
        if (!string.IsNullOrEmpty(dat))
        {
            // Layout is "flags@name:enable:trace@...", where flags are
            // "DebugMenu:SystemTrace:NullEnabled" and "1" means true. Example: "1:1:0@UI:1:0"
            // gives SystemTrace on, NullEnabled off, and set "UI" enabled without trace.
            string[] lines = dat.Split("@");
            string[] flags = lines[0].Split(":");
            result.DebugMenu = flags[0] == "1";
            result.SystemTrace = flags[1] == "1";
            result.NullEnabled = flags[2] == "1";

            List<CDebugLogset> logsets = new List<CDebugLogset>();
            CDebugLogset tag;
            string[] fields;
            for (int i = 1; i < lines.Length; i++)
            {
                tag = new CDebugLogset();
                // Each line needs at least three fields. A shorter line throws
                // IndexOutOfRangeException.
                fields = lines[i].Split(":");
                tag.name = fields[0];
                tag.enable = fields[1] == "1";
                tag.trace = fields[2] == "1";

                logsets.Add(tag);
            }
            // Only name, enable and trace are stored. Color and format always come from the tag in
            // code.
            result.Sets = logsets.ToArray();
        }

        // This runs unconditionally on every call, in any build.
        Debug.Log("GetCDebugSettingEditor = " + result);
        return result;
    }
}
