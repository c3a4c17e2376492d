using UnityEngine;

namespace Assets.scripts.Common.Leaderboards
{
    /// <summary>
    /// A league badge with the player's points.
    /// </summary>
    public class GalleryLeagueWithPointsDescription : GalleryLeagueDescription
    {
        public GalleryLeagueWithPointsDescription(int place, Sprite image, string name, int points)
            : base(place, image, name)
        {
            Points = points;
        }

        public int Points { get; private set; }
    }
}
