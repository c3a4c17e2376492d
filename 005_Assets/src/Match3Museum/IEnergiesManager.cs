/*
 * Declares a set of IEnergyManager instances with a Current member, a lookup by CurrencyItemType,
 * and reward handling from IRewardHandler.
 */
using System.Collections.Generic;
using Common;

namespace Match3Museum
{
    public interface IEnergiesManager : IRewardHandler
    {
        IEnergyManager Current { get; }
        IEnumerable<IEnergyManager> EnergyManagers { get; }

        IEnergyManager GetEnergyManager(CurrencyItemType itemType);
    }
}
