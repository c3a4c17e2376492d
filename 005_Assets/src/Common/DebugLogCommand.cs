/*
 * Writes a fixed text to the Unity log through Debug.LogError when run, then completes at once.
 */
using UnityEngine;

using Common;

namespace Common
{
public class DebugLogCommand : Command
{
    private readonly string _textToLog;

    public DebugLogCommand(string textToLog)
    {
        _textToLog = textToLog;
    }

    public override void Do()
    {
        Debug.LogError(_textToLog);
        OnDone();
    }
}
}
