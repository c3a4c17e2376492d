/*
 * A pending operation that itself collects other pending operations, with a Check call.
 */
namespace Match3Museum
{
	public interface IPendingOperationsContainer : IPendingOperation
    {
        void Add(IPendingOperation op);

        void Check();
    }
}
