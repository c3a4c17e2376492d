/*
 * One-time condition whose IsValid calls the given delegate on every read, so its result is never
 * cached.
 */
using System;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class FuncOneTimeCondition : IOneTimeCondition
    {
        private readonly Func<bool> _isValidFunc;

        public FuncOneTimeCondition(Func<bool> isValidFunc)
        {
            _isValidFunc = isValidFunc;
        }
        public bool IsValid => _isValidFunc.Invoke();
    }
}
