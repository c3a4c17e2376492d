/*
 * Helpers that build a fresh DataRepository, either filled by an object's own Serialize or
 * wrapping a raw dictionary.
 */
namespace Match3Museum
{
    using System.Collections.Generic;
    using Assets.scripts.Common;

    public static class DataRepositoryUtils
    {
        public static IDataRepository Serialize(this ISerializableToRepository serializable)
        {
            // ComplexTimersStorage uses this to copy a stored timer's fields into a live one.
            var dic = new DataRepository();
            serializable.Serialize(dic);
            return dic;
        }

        public static IDataRepository ToRepository(this Dictionary<string, object> dict)
        {
            IDataRepository repo = new DataRepository();
            repo.SetRawDictionary(dict);
            return repo;
        }
    }
}
