using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.States;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// An event's HUD button as the HUD's update commands add and remove it.
    /// </summary>
    public interface ICelebrationButtonController
    {
        CelebrationType CelebrationType { get; }

        void SetCelebration(IImprovedCelebration celebration);
        void AttachView(IEventUI view);
        void DetachView();
        void ShowButton();
        void HideButton();
        void PostBindActions(UIBinder<EventSources> binder, Dictionary<EventSources, int> dictionary);
        void UnbindActions(UIBinder<EventSources> binder);
    }
}
