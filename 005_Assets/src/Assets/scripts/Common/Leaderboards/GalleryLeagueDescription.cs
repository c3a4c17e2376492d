using UnityEngine;

namespace Assets.scripts.Common.Leaderboards
{
    /// <summary>
    /// A league badge for a place: the place, the league image and its localized name.
    /// </summary>
    public class GalleryLeagueDescription
    {
        public GalleryLeagueDescription(int place, Sprite image, string name)
        {
            Place = place;
            Image = image;
            Name = name;
        }

        public int Place { get; private set; }

        public Sprite Image { get; private set; }

        public string Name { get; private set; }
    }
}
