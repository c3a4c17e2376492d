/*
 * Contract to write an object into, and read it back from, an IDataRepository; DeSerialize returns
 * a bool.
 */
using Match3Museum;

namespace Assets.scripts.Common
{
    public interface ISerializableToRepository
    {
        void Serialize(IDataRepository dic);

        bool DeSerialize(IDataRepository dic);
    }
}
