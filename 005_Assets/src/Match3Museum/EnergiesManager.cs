/*
 * Holds one energy manager per life currency, both made through the pool manager at construction,
 * and sends lookups and rewards on to them. Current picks the manager whose currency matches the
 * one the currency bindings report for the energy group.
 */
using Common;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common.Bindings;

namespace Match3Museum {
  public class EnergiesManager : IEnergiesManager, IRewardHandler {
    private readonly IPoolManager _poolManager;
    private readonly ICurrencyBindings _currencyBindings;
    /// <summary>
    /// Filled in constructor order, lives first and gallery lives second; lookups return the first
    /// match in this order.
    /// </summary>
    private List<IEnergyManager> _managers = new List<IEnergyManager>();

    public EnergiesManager(IPoolManager poolManager, ICurrencyBindings currencyBindings) {
      _poolManager = poolManager;
      _currencyBindings = currencyBindings;
      _managers.Add((IEnergyManager)_poolManager.Create<EnergyManager>(
        CurrencyItemType.Lives,
        "lives_manager_timer",
        "unlimited_lives_status",
        CurrencyItemType.UnlimitedLivesSeconds));
      _managers.Add((IEnergyManager)_poolManager.Create<EnergyManager>(
        CurrencyItemType.GalleryLives,
        "gallery_lives_manager_timer",
        "unlimited_gallery_lives_status",
        CurrencyItemType.UnlimitedGalleryLivesSeconds));
    }

    public IEnergyManager Current {
      get {
        // Gives null when the bound energy currency matches no manager's currency.
        return GetEnergyManager(_currencyBindings.GetCurrencyByGroup(CurrencyGroups.Energy));
      }
    }

    public IEnumerable<IEnergyManager> EnergyManagers {
      get {
        return _managers;
      }
    }

    public IEnergyManager GetEnergyManager(CurrencyItemType itemType) {
      return _managers.FirstOrDefault(m => {
        return m.Currency == itemType;
      });
    }

    public bool CanAddReward(CurrencyItem currencyItem) {
      // True when at least one manager accepts the item.
      return _managers.Any(m => m.CanAddReward(currencyItem));
    }

    public void AddReward(CurrencyItem currencyItem, string source = "") {
      foreach (IEnergyManager em in _managers) {
        // Every accepting manager gets the item, so one reward can land twice; each receives an
        // empty source rather than the caller's.
        if (em.CanAddReward(currencyItem)) {
          ((IRewardHandler)em).AddReward(currencyItem, string.Empty);
        }
      }
    }
  }

}
