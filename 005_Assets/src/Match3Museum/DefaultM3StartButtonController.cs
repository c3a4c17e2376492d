/*
 * Start button controller that adds nothing to its base and only passes its four dependencies
 * through. The Valentine 2019 celebration creates it through its pool manager.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.States;
using LocalizationSystem;

namespace Match3Museum
{
	public class DefaultM3StartButtonController : BaseM3StartButtonController
	{
        public DefaultM3StartButtonController(IPlayerProgress playerData, ILevelInfoHolder levelInfoHolder, ILocalizationManager localizationManager,
            IMetaGameStartController startMatch3) : base(playerData, levelInfoHolder, localizationManager, startMatch3)
		{
		}
	}
}
