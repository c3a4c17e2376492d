/*
 * Picks clip names from one BackgroundMusicInfo's ClipNames and keeps the last chosen index, so a
 * later call can step on to the next entry.
 */
using UnityEngine;

namespace Assets.scripts._ipml.Audio.Music
{
    public class BackgroundMusic : IBackgroundMusic
    {
        public BackgroundMusicInfo Description { get; private set; }
        private int _index;

        public BackgroundMusic(BackgroundMusicInfo description)
        {
	        Description = description;
        }

		public string GenerateClip(bool continuePlaying)
		{
			if (continuePlaying)
			{
				_index++;
				// Wraps around: with three clips, index 2 becomes 3, then 3 % 3 gives 0.
				_index %= Description.ClipNames.Length;
			}
			else
			{
				_index = Random.Range(0, Description.ClipNames.Length);
			}
			return Description.ClipNames[_index];
        }
    }
}
