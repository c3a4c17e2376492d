/*
 * Base for scenario commands. A subclass implements Execute and calls Finish when its work ends,
 * which raises Finished and then Done, so Done handlers run only after all Finished handlers
 * return. Do simply forwards to Execute.
 */
using Common;
using System;

namespace Assets.scripts.Common.Scenarios.Global
{
    /// <summary>
    /// Defines a model that represents one scenario command.
    /// </summary>
    public abstract class AbstractBaseScenarioCommand:  IScenarioCommand
    {
        #region Events

        public event EventHandler Finished;
        public event EventHandler Done;

        #endregion

        #region Methods

        public abstract void Execute();

        protected virtual void Finish()
        {
            OnFinished();
        }

        private void OnFinished()
        {
            if (Finished != null)
            {
                Finished(this, EventArgs.Empty);
            }
            // Done is raised after Finished; subclasses can override OnDone to change how it is
            // raised.
            OnDone();
        }

        protected virtual void OnDone()
        {
            if (Done != null)
            {
                Done(this, EventArgs.Empty);
            }
        }

        public void Do()
        {
            Execute();
        }
        #endregion

    }
}
