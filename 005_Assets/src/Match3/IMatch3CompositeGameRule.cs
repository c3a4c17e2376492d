/*
 * Declares a game rule made of other rules, which can be added or all removed.
 */
namespace Match3
{
    public interface IMatch3CompositeGameRule : IGameRule
    {
        void AddRule(IGameRule rule);
        void RemoveAllRules();
    }
}
