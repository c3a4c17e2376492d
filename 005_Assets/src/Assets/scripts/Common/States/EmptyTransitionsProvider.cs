/*
 * Transitions provider that supplies none: each CreateTransitions call returns a new, empty list
 * the caller may fill or change.
 */
using System.Collections.Generic;

namespace Assets.scripts.Common.States
{
    public class EmptyTransitionsProvider<T> : ITransitionsProvider<T>
    {
        public EmptyTransitionsProvider()
        {
        }

        public List<IStateTransition<T>> CreateTransitions()
        {
            return new List<IStateTransition<T>>();
        }
    }
}
