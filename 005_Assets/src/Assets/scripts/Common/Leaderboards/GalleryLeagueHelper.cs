/*
 * Builds display descriptions of gallery leagues. Each method looks up the league's config by ID,
 * loads the config's sprite through the resources manager and localizes its name key. It then
 * wraps these with the player's place and, in the second method, the points.
 */
using Assets.scripts.Common.Gallery.Configs;
using LocalizationSystem;

namespace Assets.scripts.Common.Leaderboards
{
    public class GalleryLeagueHelper : IGalleryLeagueHelper
    {
        private readonly IGalleryLeaderboardConfig _galleryLeaderboardConfig;
        private readonly ILocalizationManager _localizationManager;
        private readonly global::Common.IResourcesManager _resourcesManager;

        public GalleryLeagueHelper(IGalleryLeaderboardConfig galleryLeaderboardConfig, ILocalizationManager localizationManager, global::Common.IResourcesManager resourcesManager)
        {
            _galleryLeaderboardConfig = galleryLeaderboardConfig;
            _localizationManager = localizationManager;
            _resourcesManager = resourcesManager;
        }

        public GalleryLeagueDescription GetLeagueDescription(int leagueId, int place)
        {
            var config = _galleryLeaderboardConfig.GetLeagueById(leagueId);
            // An unknown league ID yields null rather than a description, so callers must handle a
            // null result.
            if (config == null)
            {
                return null;
            }

            var description = new GalleryLeagueDescription(place, _resourcesManager.LoadResource<UnityEngine.Sprite>(config.ImageName), _localizationManager.GetValue(config.LocalizationKey));
            return description;
        }

        public GalleryLeagueWithPointsDescription GetLeagueWithPointsDescription(int leagueId, int place, int points)
        {
            // Same lookup as GetLeagueDescription, with the points added to the result; an unknown
            // league again gives null.
            var config = _galleryLeaderboardConfig.GetLeagueById(leagueId);
            if (config == null)
            {
                return null;
            }

            var description = new GalleryLeagueWithPointsDescription(place, _resourcesManager.LoadResource<UnityEngine.Sprite>(config.ImageName), _localizationManager.GetValue(config.LocalizationKey), points);
            return description;
        }
    }
}
