/*
 * A registry of timers keyed by ComplexKey<TimerType>, which can add, look up and remove timers
 * and pause or resume them either by key or without a key, and clear its contents.
 */
using UnityEngine;

public interface ITimersManager 
{

    void RemoveTimer(ComplexKey<TimerType> tk);
    void AddTimer(ITimer timer);

    ITimer GetTimer(ComplexKey<TimerType> key);

    void Pause(ComplexKey<TimerType> key);
    void Resume(ComplexKey<TimerType> key);
    void Pause();
    void Resume();
    void Clear();
}
