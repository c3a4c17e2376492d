/*
 * One scenario step, run through Execute, that raises Finished.
 */
using System;

namespace Assets.scripts.Common.Scenarios.Global
{
    public interface IScenarioCommand
    {
        event EventHandler Finished;
        void Execute();
    }
}
