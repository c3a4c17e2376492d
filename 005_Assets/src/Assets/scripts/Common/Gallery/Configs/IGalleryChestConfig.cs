/*
 * Maps a currency item type to gallery chest info through one lookup.
 */
using Common;

namespace Assets.scripts.Common.Gallery.Configs
{
    public interface IGalleryChestConfig
    {
        CurrencyToGalleryChestInfo GetChestTypeByCurrency(CurrencyItemType currencyItemType);
    }
}
