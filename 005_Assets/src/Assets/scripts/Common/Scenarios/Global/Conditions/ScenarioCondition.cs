/*
 * Base for scenario conditions: subclasses compute the flag in CheckExecuteStatus and assign
 * CanExecute, whose setter raises ExecuteFlagChanged only when the value actually flips.
 */
using System;
using Common;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public abstract class ScenarioCondition : IScenarioCondition
    {
        public event EventHandler<EventArgsGeneric<bool>> ExecuteFlagChanged;


        /// <summary>
        /// Overrides attach their sources before calling this, so the first check sees the current
        /// state.
        /// </summary>
        public virtual void StartListen()
        {
            CheckExecuteStatus();
        }


        protected abstract void CheckExecuteStatus();


        public virtual void StopListen()
        {
        }


        /// <summary>
        /// Starts false, so a first check that also gives false raises no event.
        /// </summary>
        private bool _canExecute;

        public bool CanExecute
        {
            get
            {
                return _canExecute;
            }
            protected set
            {
                if (_canExecute != value)
                {
                    _canExecute = value;
                    OnExecuteFlagChanged();
                }
            }
        }

        /// <summary>
        /// Re-checks on demand; if the result is unchanged, no event fires.
        /// </summary>
        public virtual void Validate()
        {
            CheckExecuteStatus();
        }

        private void OnExecuteFlagChanged()
        {
            if (ExecuteFlagChanged != null)
            {
                ExecuteFlagChanged(this, new EventArgsGeneric<bool>(CanExecute));
            }
        }
    }
}
