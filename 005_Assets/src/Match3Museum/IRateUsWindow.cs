/*
 * Rate-us window contract toggling button interactivity and animating a star by number.
 */
namespace Match3Museum
{
	public interface IRateUsWindow
    {
        void SetButtonsInteractable(bool interactable);

        void PlayStarAnimation(int starNumber);
    }
}
