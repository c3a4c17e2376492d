/*
 * Grants the current gallery picture on the current floor when a currency reward counts as a
 * gallery picture. AddReward requires both the configured check type GalleryPicture and the item's
 * own type GalleryPicture. It adds the picture only when its number is a valid room index on that
 * floor and the picture cannot be obtained for free.
 */
namespace Match3Museum
{
    using Assets.scripts.Common.Gallery;
    using Assets.scripts.Common.Gallery.Configs;
    using Common;

    public class PlayerGalleryPicturesRewardHandler : IPlayerGalleryPicturesRewardHandler
    {
        private readonly ICurrencyConfig _currencyConfig;
        private readonly IGalleryPictureModel _galleryPictureModel;
        private readonly IPlayerGalleryPicturesController _picturesController;
        private readonly IGalleryFloorHolder _floorHolder;

        public PlayerGalleryPicturesRewardHandler(ICurrencyConfig currencyConfig, IGalleryPictureModel galleryPictureModel, IPlayerGalleryPicturesController picturesController, IGalleryFloorHolder floorHolder)
        {
            this._currencyConfig = currencyConfig;
            this._galleryPictureModel = galleryPictureModel;
            this._picturesController = picturesController;
            this._floorHolder = floorHolder;
        }

        public bool CanAddReward(CurrencyItem currencyItem)
        {
            var description = this._currencyConfig.GetCurrencyDescription(currencyItem.CurrencyType.Type);
            return description.CheckType == CurrencyCheckType.GalleryPicture;
        }

        public void AddReward(CurrencyItem currencyItem, string source = "")
        {
            if (!CanAddReward(currencyItem))
            {
                return;
            }

            // The config check alone is not enough; the item type itself must be exactly
            // GalleryPicture.
            if (currencyItem.CurrencyType != CurrencyItemType.GalleryPicture)
            {
                return;
            }

            var pictureNumber = this._galleryPictureModel.CurrentPictureNumber;
            var floor = this._floorHolder.CurrentFloor;
            // The picture number must lie in 0 to rooms-1. For example, with 5 rooms, numbers 0–4
            // pass, while 5 or -1 are skipped. Pictures that can be obtained for free are never
            // added here.
            if (this._picturesController.GetRoomsCount(floor) > pictureNumber && pictureNumber >= 0 && !this._picturesController.CanBeObtainedForFree(floor, pictureNumber))
            {
                this._picturesController.AddPicture(floor, pictureNumber);
            }
        }
    }
}
