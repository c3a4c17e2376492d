/*
 * Builds league descriptions from a league id and place, with a second form that also takes
 * points.
 */
using UnityEngine;

namespace Assets.scripts.Common.Leaderboards
{
    public interface IGalleryLeagueHelper
    {
        GalleryLeagueDescription GetLeagueDescription(int leagueId, int place);
        GalleryLeagueWithPointsDescription GetLeagueWithPointsDescription(int leagueId, int place, int points);
    }
}
