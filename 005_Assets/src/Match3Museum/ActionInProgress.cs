/*
 * Saves an offer's product id and its check names into a repository, with the checks joined into
 * one comma-separated string. The shop item is not saved, so after loading it stays null until
 * SetShopItem binds it again.
 */
using System.Collections.Generic;
using Assets.scripts.Common;

namespace Match3Museum
{
    /// <summary>
    /// A running offer: the product it sells and the names of the checks it was started by.
    /// </summary>
    public class ActionInProgress : ISerializableToRepository
    {
        private string _id = string.Empty;
        private List<string> _checks = new List<string>();
        /// <summary>
        /// Set only through SetShopItem, never by DeSerialize.
        /// </summary>
        private IShopItem _shopItem;

        public void Serialize(IDataRepository dic)
        {
            dic.Put("id", _id);
            dic.Put("checks", string.Join(",", _checks));
        }

        public bool DeSerialize(IDataRepository dic)
        {
            _id = dic.Get("id", string.Empty);
            // An empty saved string splits into one empty name, and a name that contained a comma
            // comes back as two names.
            _checks = new List<string>(dic.Get("checks", string.Empty).Split(','));
            return true;
        }

        public string GetID()
        {
            return _id;
        }

        public bool HasCheck(string checkName)
        {
            return _checks.Contains(checkName);
        }

        public IShopItem GetShopItem()
        {
            return _shopItem;
        }

        public void SetShopItem(IShopItem shopItem)
        {
            _shopItem = shopItem;
        }
    }
}
