/*
 * Publishes progress as events for a text value, a float with a flag, and the end; SetProgress
 * takes the float and a force flag that defaults to false.
 */
using System;

namespace Common
{
    public interface IProgress
    {
        event EventHandler<EventArgsGeneric<string>> TextProgressChanged;

        event EventHandler<EventArgsGeneric<float, bool>> ProgressChanged;

        event EventHandler ProgressEnded;

        void SetProgress(float progress, bool force = false);

        void EndProgress();
    }
}
