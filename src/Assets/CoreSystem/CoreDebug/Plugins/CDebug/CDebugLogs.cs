using System;
using UnityEngine;

/// <summary>
/// 输出类型
/// </summary>
[Serializable]
public class CDebugLogs
{
    /// <summary>
    /// 名称
    /// </summary>
    public string name = "";

    /// <summary>
    /// 是否允许输出
    /// </summary>
    public bool enable = true;

    /// <summary>
    /// 是否使用堆栈追踪
    /// </summary>
    public bool trace = true;

    /// <summary>
    /// 初始化
    /// </summary>
    public CDebugLogs()
    {
        name = "";
        enable = true;
        trace = true;
    }
}

/// <summary>
/// 输出设定
/// </summary>
public class CDebugLogset : CDebugLogs
{
    /// <summary>
    /// 颜色设定
    /// </summary>
    public string color = "white";

    /// <summary>
    /// 文本格式
    /// </summary>
    public string format = "";

    /// <summary>
    /// 初始化
    /// </summary>
    public CDebugLogset()
    {
        name = "";
        enable = true;
        trace = true;

        color = "white";
        format = "";
    }

    /// <summary>
    /// 设定 Name 值
    /// </summary>
    /// <param name="nm">Name值</param>
    public CDebugLogset(string nm)
    {
        name = nm;
        enable = true;
        trace = true;

        color = "white";
        format = "";
    }

    /// <summary>
    /// 设定 Name Color 值
    /// </summary>
    /// <param name="nm">Name值</param>
    /// <param name="co">Color值</param>
    public CDebugLogset(string nm, string co)
    {
        name = nm;
        enable = true;
        trace = true;

        // Goes inside a rich-text color tag, so it must be a Unity color name or #RRGGBBAA.
        color = co;
        format = "";
    }

    /// <summary>
    /// 设定 Name Color Format 值
    /// </summary>
    /// <param name="nm">Name值</param>
    /// <param name="co">Color值</param>
    /// <param name="fm">Format值</param>
    public CDebugLogset(string nm, string co, string fm)
    {
        name = nm;
        enable = true;
        trace = true;

        color = co;
        // Used by Logx as an outer composite format: {0} is the call's format string, and the
        // call's args follow.
        format = fm;
    }

    /// <summary>
    /// 赋值
    /// </summary>
    /// <param name="d">示例</param>
    public CDebugLogset(CDebugLogset d)
    {
        // Copies all five fields so that SetSets can apply overrides without altering a tag shared
        // by callers.
        name = d.name;
        enable = d.enable;
        trace = d.trace;

        color = d.color;
        format = d.format;
    }
}
