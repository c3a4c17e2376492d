/*
 * Gallery plank kinds: Common (0), or Your, which is implicitly 1.
 */
namespace Match3Museum
{
	public enum GalleryPlankType
	{
		Common = 0,
		Your
	}
}
