/*
 * Extends IDataSerializable with a Reset method alongside Serialize and DeSerialize.
 */
namespace Assets.scripts.Common
{
    public interface IDataSerializableExtended : IDataSerializable
    {
        void Reset();
    }
}
