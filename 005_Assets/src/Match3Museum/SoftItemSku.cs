/*
 * Soft item SKUs with fixed numbers, where None is 0 and so the default.
 */
namespace Match3Museum
{
    public enum SoftItemSku
    {
        None = 0,
        Bombs = 1,
        Lightnings = 2,
        /// <summary>
        /// The enum has no Flags attribute, so 3 is its own value and not Bombs combined with
        /// Lightnings.
        /// </summary>
        BombsAndLightnings = 3, 
        Lives = 4,
        Shovels = 5,
        MovesLevel1 = 6,
        MovesLevel2 = 7,
        MovesLevel3 = 8,
        MovesLevel4 = 9,
        MovesLevel5 = 10,
        InteractiveObject = 20,
        CustomizationDefault = 30,
        CustomizationHalloween = 31,
        CustomizationNewYear2019 = 32,
        GalleryPicture = 40
    }
}
