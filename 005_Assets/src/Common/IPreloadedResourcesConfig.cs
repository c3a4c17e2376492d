/*
 * Contract for looking up a preloaded GameObject by its string identifier.
 */
using UnityEngine;

namespace Common
{
    public interface IPreloadedResourcesConfig
    {
        #region Methods:Public
        GameObject GetResource(string id);
        #endregion Methods:Public
    }
}
