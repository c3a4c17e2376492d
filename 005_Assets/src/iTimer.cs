/*
 * A timer contract with expired and enabled flags, a fixed key, an Elapsed event that carries a
 * float, and Tick and Stop calls.
 */
using System;


public interface ITimer
{
	event EventHandler<Common.EventArgsGeneric<float>> Elapsed;
	bool IsExpired { get; set; }
	bool Enabled { get; set; }
	
	ComplexKey<TimerType> Key { get;}

	void Tick();
	void Stop();
}
