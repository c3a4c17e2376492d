/*
 * Maps a level number to a background id string.
 */
namespace Common.M3Backgrounds
{
	public interface IStoryM3BackgroundImpactConfig
	{
		string GetBackgroundId(int level);
	}
}
