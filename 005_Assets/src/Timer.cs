using System;
using Common;
using UnityEngine;

/// <summary>
/// Counts game time on each Tick and raises Elapsed, with the seconds counted, once the duration is
/// reached. With AutoReset it starts the next period; otherwise it expires and stops.
/// </summary>
public class Timer : ITimer
{
    public event EventHandler<EventArgsGeneric<float>> Elapsed;

    private readonly float _duration;
    private float _elapsedTime;

    public Timer(float duration, TimerType type, int id)
    {
        _duration = duration;
        Key = new ComplexKey<TimerType>(type, id);
        Enabled = true;
    }

    public bool AutoReset { get; set; }

    public bool IsExpired { get; set; }

    public bool Enabled { get; set; }

    public ComplexKey<TimerType> Key { get; private set; }

    public void Tick()
    {
        if (!Enabled || IsExpired)
        {
            return;
        }

        _elapsedTime += Time.deltaTime;
        if (_elapsedTime < _duration)
        {
            return;
        }

        var elapsedTime = _elapsedTime;
        if (AutoReset)
        {
            _elapsedTime -= _duration;
        }
        else
        {
            IsExpired = true;
            Enabled = false;
        }

        Elapsed?.Invoke(this, new EventArgsGeneric<float>(elapsedTime));
    }

    public void Start()
    {
        Enabled = true;
    }

    public void Stop()
    {
        Enabled = false;
    }
}
