/*
 * Stores one celebration tag with its guid string in a data repository under the keys "guid" and
 * "tag"; on load, missing keys become empty strings.
 */
using System;
using Match3Museum;
using Assets.scripts.Common;
namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    public class CelebrationGuid : ISerializableToRepository
    {
        public CelebrationGuid()
        {
        }

        public String Guid { get; set; }

        public Common.Tag Tag { get; set; }

        public void Serialize(IDataRepository dic)
        {
            dic.Put("guid", Guid);
            dic.Put("tag", (string)Tag);
        }

        public bool DeSerialize(IDataRepository dic)
        {
            Guid = dic.Get("guid", String.Empty);
            Tag = new Common.Tag(dic.Get("tag", String.Empty));
            // Always reports success, even when neither key was present.
            return true;
        }

    }
}
