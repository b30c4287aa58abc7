/*
 * Stands in for the host: it stores a settings string in PlayerPrefs, builds two tagged logsets
 * and then calls each public CDebug method once, including the ones that read the settings back.
 * The stub console prints every line to standard output.
 */
using UnityEngine;

/// <summary>
/// Plays the host's part, then calls CDebug as a game script would.
/// </summary>
public class Program
{
    public static void Main()
    {
        // The first three flags set DebugMenu, SystemTrace and NullEnabled, and each
        // `@name:enable:trace` group adds a tag. Here NET is off but traced, and UI is on but
        // untraced.
        PlayerPrefs.SetString("CoreSystem_CDebugSetting_Data", "1:0:1@NET:0:1@UI:1:0");

        CDebugLogset net = new CDebugLogset("NET", "#00ff00ff");
        CDebugLogset ui = new CDebugLogset("UI", "#ffff00ff", "{0} on {1}");

        CDebug.Log("Log");
        CDebug.Log("Log with context", ScriptableObject.CreateInstance<CDebugSetting>());
        CDebug.LogFormat("LogFormat {0}", 1);
        CDebug.Sys("Sys {0}", "started");
        CDebug.SysError("SysError {0}", "missing");
        CDebug.Logx("Logx {0}", 2);
        CDebug.Logx(ui, "Logx clicked", "Start");
        CDebug.Logx(net, "Logx NET is off");
        CDebug.Logs(ui, "Logs UI");
        CDebug.Logs(ui, "Logs UI with context", ScriptableObject.CreateInstance<CDebugSetting>());
        CDebug.LogsFormat(net, "LogsFormat NET is off {0}", 4);
        CDebug.Monitor("fps", "{0}", 60);
        CDebug.Monitor("fps", "{0}", 59);
        CDebug.Log("Monitors[fps] = " + CDebug.Monitors["fps"]);
        CDebug.Null("Null warning");
        CDebug.Log("NameOf = " + CDebug.NameOf(() => CDebug.Monitors));
        CDebug.Log("GetSetting().NullEnabled = " + CDebug.GetSetting().NullEnabled);
        CDebug.Log("GetSettingLogset(NET).enable = " + CDebug.GetSettingLogset(net).enable);
        CDebug.Log("GetCDebugSettingEditor().Sets.Length = " + CDebug.GetCDebugSettingEditor().Sets.Length);
        CDebug.Log("GetSettingEditor().SystemTrace = " + CDebug.GetSettingEditor().SystemTrace);
        CDebug.Log("GetSettingLogsetEditor(UI).trace = " + CDebug.GetSettingLogsetEditor(ui).trace);
    }
}
