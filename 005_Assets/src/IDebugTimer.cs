/// <summary>
/// Debug timer with start, named steps, stop and a log call.
/// </summary>
public interface IDebugTimer
{
    void DebugLog();

    void Start();

    void Step(string stepName);

    void Stop();
}
