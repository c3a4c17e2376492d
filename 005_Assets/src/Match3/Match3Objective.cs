/*
 * Shared base for a level objective. Amount is what is still left to collect out of TotalAmount.
 * Subclasses set both and raise Changed and ObjectiveDone.
 */
using System;
using Common;
using LocalizationSystem;

namespace Match3
{
    public abstract class Match3Objective : IMatch3Objective
    {
        protected readonly ILocalizationManager LocalizationManager;
        protected readonly IResourcesManager ResourcesManager;

        protected Match3Objective(ILocalizationManager localizationManager, IResourcesManager resourcesManager)
        {
            LocalizationManager = localizationManager;
            ResourcesManager = resourcesManager;
        }

        public event EventHandler Changed;
        public event EventHandler ObjectiveDone;

        public ItemType ItemType { get; protected set; }

        public int TotalAmount { get; protected set; }

        public int Amount { get; protected set; }

        /// <summary>
        /// For example, TotalAmount 12 with Amount 5 gives 7 collected.
        /// </summary>
        public virtual int AmountCollected => TotalAmount - Amount;

        /// <summary>
        /// Done only when exactly nothing is left.
        /// </summary>
        public bool IsDone => Amount == 0;

        public abstract TypeObjective TypeObjective { get; }

        public abstract void Run();

        public abstract void Stop();

        protected void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected void OnObjectiveDone()
        {
            ObjectiveDone?.Invoke(this, EventArgs.Empty);
        }
    }
}
