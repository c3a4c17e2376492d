/*
 * Declares a promotion window initialised from a GalleryLeagueWithPointsDescription.
 */
using Assets.scripts.Common.Leaderboards;

namespace Match3Museum
{
    public interface IGalleryPromotionWindow { 
        void Init(GalleryLeagueWithPointsDescription info);
    }
}
