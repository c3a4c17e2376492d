/*
 * Declares a serializable action with Accept overloads for four different managers; C# picks the
 * overload from the argument's compile-time type.
 */
namespace Match3
{
    using Assets.scripts.Common;
    using UnityEngine;

    public interface IRecordAction : IDataSerializable
    {
        void Accept(IFlowNavigation flow);
        void Accept(IMatch3LevelManager match3LevelManager);
        void Accept(ISlotsManager slotsManager);
        void Accept(ISwapItemsManager swapItemsManager);
    }
}
