/*
 * Holds the level-range rules for forced ads and rebuilds them from server variables on each load.
 * The Android- or iOS-specific variable is used when it exists on the running platform; otherwise
 * the generic one is used. Its JSON array is parsed into AdConfigItem entries, and
 * GetAppropriateItem picks the first entry whose range contains a given level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;
using UnityEngine.Purchasing.MiniJSON;

namespace Match3Museum
{
    public class ForcedAdConfig : IForcedAdConfig
    {
        #region const

        private const string ForcedAdConfigName = "forced_ad_config";
        private const string ForcedAdConfigIos = "forced_ad_config_ios";
        private const string ForcedAdConfigAndroid = "forced_ad_config_android";

        #endregion

        #region fields

        private readonly IServerVariablesLoader _serverVariablesLoader;

        private List<AdConfigItem> _configItems = new List<AdConfigItem>();

        #endregion

        public ForcedAdConfig(IServerVariablesLoader serverVariablesLoader)
        {
            this._serverVariablesLoader = serverVariablesLoader;

            this._serverVariablesLoader.VariablesLoaded += HandleVariablesLoaded;
        }

        public AdConfigItem GetAppropriateItem(int levelNumber)
        {
            // Ranges are half-open: Min 5 and Max 10 match levels 5 to 9. Overlapping entries
            // resolve by list order, and no match gives null.
            return this._configItems.FirstOrDefault(c => levelNumber >= c.MinLevelInclusive && levelNumber < c.MaxLevelExclusive);
        }

        private void HandleVariablesLoaded(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // The list is cleared first, so if parsing throws, no items remain and every lookup
            // returns null.
            this._configItems.Clear();

            var configName = ForcedAdConfigName;

            if (Application.platform == RuntimePlatform.Android && e.SomeObject.HasKey(ForcedAdConfigAndroid))
            {
                configName = ForcedAdConfigAndroid;
            }

            if (Application.platform == RuntimePlatform.IPhonePlayer && e.SomeObject.HasKey(ForcedAdConfigIos))
            {
                configName = ForcedAdConfigIos;
            }

            try
            {
                // A value that is not a JSON array becomes null through the as cast before it is
                // parsed into items.
                var parsedList = Json.Deserialize(e.SomeObject.Get(configName, string.Empty)) as List<object>;
                this._configItems = ParseUtils.ParseRepositoriesList<AdConfigItem>(parsedList);
            }
            catch (Exception ex)
            {
                Debug.LogError("Error during parsing forced ad config" + ex.Message);
            }
        }
    }
}
