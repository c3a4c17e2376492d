/*
 * Declares a selector that picks one campaign description from a list, given a placement (Before
 * or After) and a level number.
 */
namespace Assets.Melteria.CrossPromo.Shared.Interfaces
{
    using Assets.IxdeDex.Shared.Helpers;
    using Assets.IxdeDex.Shared.Interfaces;
    using System.Collections.Generic;

    public interface UCP_IShowBannerManager
    {
        UCP_IAdCampaignDescription GetCampaignDescription(List<UCP_IAdCampaignDescription> descriptions, UCP_AdCampaignLocationTypeEnum locationType, int levelNumber);
    }
}
