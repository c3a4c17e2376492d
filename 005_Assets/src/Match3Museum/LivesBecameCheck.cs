/*
 * Passes according to the player's current lives count, which is given to the base class's
 * PassedWith. A change is reported only when the lives energy manager signals a decrement, so a
 * gain in lives raises no notification from this check.
 */
using Assets.scripts.Common;

namespace Match3Museum
{
    public class LivesBecameCheck : CheckBase
    {
        private readonly IEnergyManager _energyManager;
        private readonly IPlayerWallet _playerWallet;

        public LivesBecameCheck(IEnergiesManager energyManager, IPlayerWallet playerWallet, CheckData checkData) : base(checkData)
        {
            // The general energies manager is narrowed at construction to the one for the Lives
            // currency.
            _energyManager = energyManager.GetEnergyManager(Common.CurrencyItemType.Lives);
            _playerWallet = playerWallet;
        }
        
        private void EnergyManagerOnEnergyDecremented(object sender, Common.EventArgsGeneric<int> eventArgsGeneric)
        {
            OnChanged();
        }

        public override bool Passed()
        {
            return PassedWith(_playerWallet.GetLivesAmount());
        }

        public override void Subscribe()
        {
            _energyManager.EnergyDecremented += EnergyManagerOnEnergyDecremented;
        }

        public override void Unsubscribe()
        {
            _energyManager.EnergyDecremented -= EnergyManagerOnEnergyDecremented;
        }
    }
}
