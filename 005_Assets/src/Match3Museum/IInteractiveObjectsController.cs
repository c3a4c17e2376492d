using System;
using System.Collections.Generic;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// The improvements of interactive objects the player has bought, and the objects hidden.
    /// </summary>
    public interface IInteractiveObjectsController
    {
        /// <summary>
        /// The object and the index of the improvement bought.
        /// </summary>
        event EventHandler<EventArgsGeneric<InteractiveObjectsNames, int>> Bought;

        event EventHandler<EventArgsGeneric<InteractiveObjectsNames>> Hidden;

        void Buy(InteractiveObjectsNames name, int improvementIndex, bool isSaveNeeded);

        bool IsAnyLevelBought(InteractiveObjectsNames name);

        /// <summary>
        /// The interactives config knows the object.
        /// </summary>
        bool HasInteractive(InteractiveObjectsNames name);

        /// <summary>
        /// Not hidden, and the improvement is bought when the object has improvements to buy.
        /// </summary>
        bool IsVisible(InteractiveObjectsNames name, int improvementIndex = 0);

        void SetVisible(InteractiveObjectsNames name, bool visible, bool isSaveNeeded);

        void ResetAll();

        void ResetInteractives(InteractiveObjectsNames[] names);

        List<InteractiveObjectOptionInfo> GetDefaultOptionsForInteractive(InteractiveObjectsNames name);
    }
}
