/*
 * Tracks restoration progress toward a target and mirrors every change into an integer variable of
 * a Fungus flowchart. Each change raises Changed, and Completed is raised whenever progress has
 * reached the target. Progress is saved under the supplied key. During a state update it is only
 * loaded silently; the flowchart and listeners are notified afterwards, in the after-overwrite
 * handler. The target is not saved and is set only through SetTarget.
 */
using System;
using Match3Museum;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    public class RestorationCounter : IRestorationCounter
    {
        public event EventHandler<Common.EventArgsGeneric<int>> Changed;
        public event EventHandler Completed;

        private readonly global::Fungus.IFlowchart _flowchart;
        private readonly string _progressKey;
        private readonly string _flowchartVariableKey;

        public RestorationCounter(ISaveManager saveManager, IGameInitializator gameInitializator, global::Fungus.IFlowchart flowchart, string progressKey, string flowchartVariableKey)
        {
            _flowchart = flowchart;
            _progressKey = progressKey;
            _flowchartVariableKey = flowchartVariableKey;
            saveManager.BeforeSavingToRepository += HandleBeforeSaving;
            gameInitializator.UpdateGameStateFromRepository += HandleUpdateGameState;
            gameInitializator.AfterOverwriteGameState += HandleAfterOvewriteGameState;

        }

        public int Target { get; private set; }
        public int CurrentProgress { get; private set; }
        /// <summary>
        /// While Target is still its default of 0, any progress of 0 or more counts as reached.
        /// </summary>
        public bool IsTargetReached => CurrentProgress >= Target;

        /// <summary>
        /// Resetting notifies listeners but never checks for completion, so it cannot raise
        /// Completed.
        /// </summary>
        public void Reset()
        {
            CurrentProgress = 0;

            InternalChange();
        }

        public void Increase()
        {
            // Completed is raised on every increase at or past the target. Example: with target 5,
            // the increases to 5 and then to 6 each raise it.
            CurrentProgress++;

            InternalChange();

            CheckForFinish();
        }

        public void SetTarget(int target)
        {
            Target = target;
        }

        private void CheckForFinish()
        {
            if (IsTargetReached)
            {
                OnCompleted();
            }
        }

        private void HandleBeforeSaving(object sender, Common.EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put(_progressKey, CurrentProgress);
        }

        private void HandleUpdateGameState(object sender, Common.EventArgsGeneric<IDataRepository> e)
        {
            // A missing key loads as 0. Nothing is notified here until
            // HandleAfterOvewriteGameState runs.
            CurrentProgress = e.SomeObject.Get(_progressKey, 0);
        }

        private void HandleAfterOvewriteGameState(object sender, Common.EventArgsGeneric<bool> e)
        {
            InternalChange();

            CheckForFinish();
        }

        private void InternalChange()
        {
            // The flowchart variable is written before Changed is raised, so handlers that read
            // the flowchart see the new value.
            _flowchart.SetIntVariable(_flowchartVariableKey, CurrentProgress);

            OnChanged(CurrentProgress);
        }

        protected virtual void OnChanged(int e)
        {
            Changed?.Invoke(this, new Common.EventArgsGeneric<int>(e));
        }
        protected virtual void OnCompleted()
        {
            Completed?.Invoke(this, EventArgs.Empty);
        }
    }
}
