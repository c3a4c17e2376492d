/*
 * Adds and removes background ids as strings, with events carrying the id added or removed.
 */
using System;

namespace Common.M3Backgrounds
{
    public interface ICelebrationBackgroundsHolder
    {
        event EventHandler<EventArgsGeneric<string>> BackgroundAdded;
        
        event EventHandler<EventArgsGeneric<string>> BackgroundRemoved;
        
        void AddBackground(string background);

        void RemoveBackground(string background);
    }
}
