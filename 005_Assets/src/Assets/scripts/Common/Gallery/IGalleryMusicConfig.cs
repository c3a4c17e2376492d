/*
 * Exposes one BackgroundMusicInfo as the gallery music setting.
 */
using Assets.scripts._ipml.Audio.Music;

namespace Assets.scripts.Common.Gallery
{
    public interface IGalleryMusicConfig
    {
        BackgroundMusicInfo Music { get; }
    }
}
