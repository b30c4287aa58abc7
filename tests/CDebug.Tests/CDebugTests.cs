/*
 * Tests drive CDebug through the UnityEngine stubs and check what reaches standard output. Before
 * each case, reflection clears CDebug's cached `_setting` and the stub's PlayerPrefs dictionary,
 * so no settings carry over. Out then loads the editor settings and redirects Console.Out to
 * capture the action's writes. Parallel runs are turned off because all of this state is static
 * and Console.Out is process-wide.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Calls CDebug as a game script does and reads what reaches the console.
/// </summary>
public class CDebugTests
{
    private const string Key = "CoreSystem_CDebugSetting_Data";

    /// <summary>
    /// Drops CDebug's cached settings and sets the PlayerPrefs entry; null leaves it unset.
    /// </summary>
    private static void Reset(string data)
    {
        // Without this, a setting cached by an earlier case would be reused instead of being
        // parsed from the new entry.
        typeof(CDebug).GetField("_setting", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // The PlayerPrefs stub has no delete method, so its private dictionary is cleared
        // directly.
        IDictionary values = (IDictionary)typeof(PlayerPrefs).GetField("values", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        values.Clear();
        if (data != null)
        {
            PlayerPrefs.SetString(Key, data);
        }
    }

    /// <summary>
    /// Loads the editor settings from data, then returns what the action writes to the console.
    /// </summary>
    private static string Out(string data, Action action)
    {
        Reset(data);
        // This parses the entry before capture starts, so the action runs against these flags and
        // only its own writes are captured.
        CDebug.GetSettingEditor();
        StringWriter console = new StringWriter();
        Console.SetOut(console);
        action();
        return console.ToString();
    }

    [Fact]
    public void LogReachesConsole()
    {
        string output = Out(null, () =>
        {
            CDebug.Log("plain");
            CDebug.Log("with context", ScriptableObject.CreateInstance<CDebugSetting>());
            CDebug.LogFormat("format {0}", 7);
        });
        Assert.Contains("plain", output);
        Assert.Contains("with context", output);
        Assert.Contains("format 7", output);
    }

    [Fact]
    public void SysTracesOnlyWhenSystemTraceIsOn()
    {
        string output = Out("0:0:0", () => CDebug.Sys("up {0}", 1));
        // With SystemTrace off, the exact match shows no stack trace was printed.
        Assert.Equal("<color=#ffffffff>[SYS] up 1</color>" + Environment.NewLine, output);
        // The stub traces Log by default, so Sys must suppress that during the call. This assert
        // checks the type is back at ScriptOnly afterward.
        Assert.Equal(StackTraceLogType.ScriptOnly, Application.GetStackTraceLogType(LogType.Log));

        output = Out("0:1:0", () => CDebug.SysError("lost {0}", "x"));
        Assert.StartsWith("<color=#ff0000ff>[SYS] lost x</color>", output);
        // With SystemTrace on, the stub's trace skips its own two frames and starts at the CDebug
        // caller.
        Assert.Contains("at CDebug.SysError", output);
    }

    [Fact]
    public void LogxWritesHeadColourAndTagFormat()
    {
        // With no entry, an untagged Logx uses the grey head "[LOG]".
        Assert.StartsWith("<color=#808080ff>[LOG] n=3</color>", Out(null, () => CDebug.Logx("n={0}", 3)));
        CDebugLogset ui = new CDebugLogset("UI", "yellow", "{0} on {1}");
        Assert.StartsWith("<color=yellow>[UI] clicked on Start</color>", Out(null, () => CDebug.Logx(ui, "clicked", "Start")));
        // An empty tag name writes only the coloured message, with no bracketed head.
        Assert.StartsWith("<color=blue>bare</color>", Out(null, () => CDebug.Logx(new CDebugLogset("", "blue"), "bare")));
        // A tag disabled in the flags writes nothing at all.
        Assert.Equal("", Out("0:0:0@UI:0:1", () => CDebug.Logx(ui, "clicked", "Start")));
    }

    [Fact]
    public void LogsFollowsTagSwitchAndTrace()
    {
        CDebugLogset net = new CDebugLogset("NET");
        CDebugLogset ui = new CDebugLogset("UI");
        string data = "0:0:0@NET:1:0@UI:0:1";
        // An enabled, untraced tag prints the bare message, with no colour markup and no trace.
        Assert.Equal("sent" + Environment.NewLine, Out(data, () => CDebug.Logs(net, "sent")));
        Assert.Equal("sent 2" + Environment.NewLine, Out(data, () => CDebug.LogsFormat(net, "sent {0}", 2)));
        Assert.Equal("", Out(data, () => CDebug.Logs(ui, "hidden")));
        // Setting trace on for NET adds a stack trace that includes the Logs frame.
        Assert.Contains("at CDebug.Logs", Out("0:0:0@NET:1:1", () => CDebug.Logs(net, "traced", ScriptableObject.CreateInstance<CDebugSetting>())));
    }

    [Fact]
    public void MonitorKeepsLatestText()
    {
        CDebug.Monitor("fps", "{0}", 30);
        CDebug.Monitor("fps", "{0}", 60);
        Assert.Equal("60", CDebug.Monitors["fps"]);
        // With no arguments, the format text is stored as it is, unformatted.
        CDebug.Monitor("raw", "{0}");
        Assert.Equal("{0}", CDebug.Monitors["raw"]);
    }

    [Fact]
    public void NullWarnsOnlyWhenNullEnabled()
    {
        // The third flag, NullEnabled, turns the warning on. The "Warning: " prefix comes from the
        // stub.
        Assert.StartsWith("Warning: missing", Out("0:0:1", () => CDebug.Null("missing")));
        Assert.Equal("", Out("0:0:0", () => CDebug.Null("missing")));
        Reset("0:0:1");
        Assert.True(CDebug.GetSetting().NullEnabled);
    }

    [Fact]
    public void NameOfGivesMemberName()
    {
        Assert.Equal("Monitors", CDebug.NameOf(() => CDebug.Monitors));
    }

    [Fact]
    public void GetSettingLoadsResourcesAsset()
    {
        Directory.CreateDirectory("Resources");
        File.WriteAllText("Resources/CDebugSetting.json", "{\"NullEnabled\":true,\"Sets\":[{\"name\":\"NET\",\"enable\":false,\"trace\":false}]}");
        try
        {
            Reset(null);
            Assert.True(CDebug.GetSetting().NullEnabled);
            // NET's enable flag comes from the asset, but its colour comes from the logset passed
            // in.
            CDebugLogset net = CDebug.GetSettingLogset(new CDebugLogset("NET", "red"));
            Assert.False(net.enable);
            Assert.Equal("red", net.color);
            // A tag that the asset does not list is reported as enabled.
            Assert.True(CDebug.GetSettingLogset(new CDebugLogset("UI")).enable);

            Reset("0:0:0");
            // A PlayerPrefs entry wins over the asset: "0:0:0" turns NullEnabled off even though
            // the file sets it true.
            Assert.False(CDebug.GetSetting().NullEnabled);
        }
        finally
        {
            File.Delete("Resources/CDebugSetting.json");
        }
        Reset(null);
        // With no asset and no entry, NullEnabled defaults to false.
        Assert.False(CDebug.GetSetting().NullEnabled);
    }

    [Fact]
    public void GetSettingEditorParsesPlayerPrefs()
    {
        Reset("1:0:1@NET:0:1@UI:1:0");
        CDebugSetting setting = CDebug.GetCDebugSettingEditor();
        Assert.True(setting.DebugMenu);
        Assert.False(setting.SystemTrace);
        Assert.True(setting.NullEnabled);
        // Two sets, NET and UI, are parsed from the two `@` groups.
        Assert.Equal(2, setting.Sets.Length);
        CDebugLogset ui = CDebug.GetSettingLogsetEditor(new CDebugLogset("UI"));
        Assert.True(ui.enable);
        Assert.False(ui.trace);
        Assert.True(CDebug.GetSettingEditor().IsSets("NET"));

        Reset(null);
        setting = CDebug.GetSettingEditor();
        Assert.True(setting.SystemTrace);
        // Without an entry, the editor defaults are SystemTrace on and no tag sets.
        Assert.Empty(setting.Sets);
    }
}
