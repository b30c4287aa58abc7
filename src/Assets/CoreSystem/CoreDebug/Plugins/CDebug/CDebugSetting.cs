/*
 * Stores debug flags and named per-tag overrides; SetSets copies enable and trace from the
 * matching entry onto a log tag and leaves its color and format unchanged.
 */
using UnityEngine;
using System;

/// <summary>
/// 调试设定
/// </summary>
[Serializable]
public class CDebugSetting : ScriptableObject
{
    /// <summary>
    /// 调试菜单
    /// </summary>
    public bool DebugMenu;

    /// <summary>
    /// 系统追踪
    /// </summary>
    public bool SystemTrace = true;

    /// <summary>
    /// 空类打印
    /// </summary>
    public bool NullEnabled;

    public CDebugLogs[] Sets = new CDebugLogs[0];

    public CDebugLogs GetSets(string tag)
    {
        // Array.Find returns the first match, so with duplicate names only the earliest entry
        // counts; it returns null when none matches.
        return Array.Find(Sets, a => a.name == tag);
    }

    public void SetSets(CDebugLogset tag)
    {
        CDebugLogs logs = GetSets(tag.name);
        if (logs != null)
        {
            tag.enable = logs.enable;
            tag.trace = logs.trace;
        }
    }

    public bool IsSets(string tag)
    {
        return GetSets(tag) != null;
    }
}
