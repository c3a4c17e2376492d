/*
 * Keeps rules in the order they were added and forwards Start and Stop to each one in that order.
 * A rule added twice receives each call twice, and RemoveAllRules empties the list without calling
 * Stop on the rules it drops.
 */
using System.Collections.Generic;
using Common;

namespace Match3
{
    public class Match3CompositeGameRule : IMatch3CompositeGameRule
    {
        private IPoolManager _poolManager;
        private readonly List<IGameRule> _rules = new List<IGameRule>();

        public Match3CompositeGameRule(IPoolManager poolManager)
        {
            _poolManager = poolManager;
        }


        public void Start()
        {
            foreach (var rule in _rules)
            {
                rule.Start();
            }
        }

        public void Stop()
        {
            foreach (var rule in _rules)
            {
                rule.Stop();
            }
        }

        public void AddRule(IGameRule rule)
        {
            _rules.Add(rule);
        }

        public void RemoveAllRules()
        {
            _rules.Clear();
        }


    }
}
