/*
 * Declares a popup source that returns the first available GalleryFinishedPopupData and consumes a
 * given popup.
 */
namespace Match3Museum
{
    public interface IGalleryPopupsController
    {
        GalleryFinishedPopupData GetFirstAvailablePopup();
        
        void ConsumePopup(GalleryFinishedPopupData popup);
    }
}
