/*
 * Declares two-way conversion between an object and a string-keyed dictionary of values.
 */
namespace Assets.scripts.Common
{
    using System.Collections.Generic;

    public interface IDataSerializable
    {
        Dictionary<string, object> Serialize();

        void DeSerialize(Dictionary<string, object> dic);
    }
}
