/*
 * Declares a manager that runs a named block, with an optional finish callback that defaults to
 * null.
 */
namespace Assets.scripts.Common.Flow
{
    using System;

    public interface IGlobalFlowManager
    {
        void ExecuteBlock(string blockName, Action finishAction = null);
    }
}
