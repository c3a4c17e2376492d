/*
 * Minimal contract for an operation that reports whether it is still in progress.
 */
namespace Match3Museum
{
	public interface IPendingOperation
    {
        bool IsInProgress { get; }
    }
}
