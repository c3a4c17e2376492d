/*
 * Tracks the enabled state of string-named interactives per floor. InteractiveStatusChanged
 * carries an int, a string and a bool, matching the floor and id parameters plus a flag.
 */
using System;
using Common;

namespace Assets.scripts.Common.Gallery.Flow
{
    public interface IGalleryInteractivesController
    {
        event EventHandler<EventArgsGeneric<int, string, bool>> InteractiveStatusChanged;
        
        void Initialize();
        bool IsEnabled(int floor, string interactiveId);
        void Enable(int floor, string interactiveId);
        void Disable(int floor, string interactiveId);
    }
}
