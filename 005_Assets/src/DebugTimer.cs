/*
 * Records elapsed milliseconds at named checkpoints and writes them to the Unity log as errors.
 * Start must run before Step or Stop, since both read the stopwatch, which stays null until Start.
 * Stop adds a final "stop" step. DebugLog prints, for each step, the time since the previous step
 * and the total since Start.
 */
using System.Diagnostics;
using System.Text;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class DebugTimer : IDebugTimer
{
    private struct DebugTimerStep
    {
        public string Name { get; set; }

        public long Time { get; set; }
    }

    private readonly string _name;
    private Stopwatch _stopwatch;
    private System.DateTime _startTime;

    private System.Collections.Generic.List<DebugTimerStep> _steps = new System.Collections.Generic.List<DebugTimerStep>();

    public DebugTimer(string name)
    {
        _name = name;
    }

    public void DebugLog()
    {
        var stringBuilder = new StringBuilder();

        stringBuilder.AppendLine("Timer " + _name + ": ");

        long previousTime = 0;
        var index = 0;
        foreach (var step in _steps)
        {
            index = index + 1;
            // D5 pads to five digits, e.g. steps at 120 and 450 ms give "00330 last - 00450 total"
            // for the second.
            stringBuilder.AppendLine(string.Format("{0} last - {1} total - {2}", (step.Time - previousTime).ToString("D5"), step.Time.ToString("D5"), step.Name));
            previousTime = step.Time;
            // Output is split into log calls of 200 steps each, with the header repeated.
            if (index == 200)
            {
                Debug.LogError(stringBuilder);
                index = 0;
                stringBuilder = new StringBuilder();
                stringBuilder.AppendLine("Timer " + _name + ": ");
            }
        }

        // Logs what remains, which is just the header when the step count is a multiple of 200,
        // including zero.
        Debug.LogError(stringBuilder);
    }

    public void Start()
    {
        _stopwatch = Stopwatch.StartNew();
        _startTime = System.DateTime.UtcNow;
    }

    public void Step(string stepName)
    {
        // Time is the total since Start, not since the previous step.
        _steps.Add(new DebugTimerStep { Name = stepName, Time = _stopwatch.ElapsedMilliseconds });
    }

    public void Stop()
    {
        Step("stop");
        _stopwatch.Stop();
    }
}
