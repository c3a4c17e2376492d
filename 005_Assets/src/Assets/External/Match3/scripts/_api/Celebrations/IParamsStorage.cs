/*
 * Serializable store of per-tag parameter repositories: server values can be overridden per tag
 * and the override removed separately, while HasParams and GetParams query by tag.
 */
using Assets.scripts.Common;
using Common;
using Match3Museum;

namespace Assets.External.Match3.scripts._api.Celebrations
{
    public interface IParamsStorage : ISerializableToRepository
    {
        void UpdateParamsFromServer(Tag tag, IDataRepository prms);
        void SetParamsOverride(Tag tag, IDataRepository prms);
        void RemoveParamsOverride(Tag tag);

        bool HasParams(Tag tag);
        IDataRepository GetParams(Tag tag);
    }
}
