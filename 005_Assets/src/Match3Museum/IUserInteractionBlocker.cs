/*
 * A readable and writable IsBlocked flag for blocking user interaction.
 */
namespace Match3Museum
{
	public interface IUserInteractionBlocker
	{
		bool IsBlocked { get; set; }
	}
}
