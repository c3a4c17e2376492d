/*
 * Keeps named debug timers in one static table shared by all callers. Start creates or replaces
 * the timer under a name and starts it. Step and Stop act on that timer only if it exists, StepAll
 * steps every timer, and DebugLog asks one timer to write its log.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DebugTimers
{
    private static Dictionary<string, IDebugTimer> _debugTimers = new Dictionary<string, IDebugTimer>();
    public static void Start(string name) 
    {
        // Calling Start again with the same name discards the earlier timer object.
        _debugTimers[name] = new DebugTimer(name);
        _debugTimers[name].Start();
    }
    public static void Stop(string name) 
    {
        if (_debugTimers.ContainsKey(name))
        {
            _debugTimers[name].Stop();
        }
    }
    public static void Step(string name, string stepName)
    {
        if (_debugTimers.ContainsKey(name))
        {
            _debugTimers[name].Step(stepName);
        }
    }
    public static void StepAll(string stepName)
    {
        foreach (KeyValuePair<string, IDebugTimer> kvp in _debugTimers)
        {
            kvp.Value.Step(stepName);
        }
    }
    public static void DebugLog(string name)
    {
        if (_debugTimers.ContainsKey(name))
        {
            _debugTimers[name].DebugLog();
        }
        else
        {
            // Unlike Stop and Step, which ignore a missing name, this logs an error.
            Debug.LogError("There is no timer with key " + name);
        }
    }
}
