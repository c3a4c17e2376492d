/*
 * Keeps timers in a dictionary by their type-and-id key and ticks each one on every game-loop
 * tick. Adding a timer whose key is already present replaces the old one. Pause and Resume, for
 * one key or for all timers, only toggle Enabled on timers that have not expired, so an expired
 * timer stays stopped; an unknown key is ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;

/// <summary>
/// Ticks the added timers on the game loop; a paused timer stops counting until it is resumed.
/// </summary>
public class TimersManager : ITimersManager
{
    private readonly Dictionary<ComplexKey<TimerType>, ITimer> _timers = new Dictionary<ComplexKey<TimerType>, ITimer>();

    public TimersManager(IGameLoop gameLoop)
    {
        gameLoop.Tick += HandleTick;
    }

    public void RemoveTimer(ComplexKey<TimerType> tk)
    {
        _timers.Remove(tk);
    }

    public void AddTimer(ITimer timer)
    {
        _timers[timer.Key] = timer;
    }

    public ITimer GetTimer(ComplexKey<TimerType> key)
    {
        ITimer timer;
        return _timers.TryGetValue(key, out timer) ? timer : null;
    }

    public void Pause(ComplexKey<TimerType> key)
    {
        SetEnabled(GetTimer(key), false);
    }

    public void Resume(ComplexKey<TimerType> key)
    {
        SetEnabled(GetTimer(key), true);
    }

    public void Pause()
    {
        _timers.Values.ToList().ForEach(t => SetEnabled(t, false));
    }

    public void Resume()
    {
        _timers.Values.ToList().ForEach(t => SetEnabled(t, true));
    }

    public void Clear()
    {
        _timers.Clear();
    }

    private static void SetEnabled(ITimer timer, bool enabled)
    {
        if (timer != null && !timer.IsExpired)
        {
            timer.Enabled = enabled;
        }
    }

    private void HandleTick(object sender, EventArgs e)
    {
        // The loop runs over a copy, so an Elapsed handler may add or remove timers during the
        // tick without breaking it.
        foreach (var timer in _timers.Values.ToList())
        {
            timer.Tick();
        }
    }
}
