/*
 * IIngaCollector implementation whose Init does nothing.
 */
namespace Common
{
    public class EmptyIngaCollector : IIngaCollector
    {
        public void Init()
        {
        }
    }
}
