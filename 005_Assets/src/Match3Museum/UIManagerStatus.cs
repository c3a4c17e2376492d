/*
 * UI manager status, where Unknown is 0, so a status that was never set reads as Unknown.
 */
namespace Match3Museum
{
	public enum UIManagerStatus
    {
        Unknown, Initialized
    }
}
