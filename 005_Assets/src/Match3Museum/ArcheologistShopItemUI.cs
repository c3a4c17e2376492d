/*
 * Fills one shop entry from a visual shop item: title, price, coin amount, one icon per non-coin
 * reward, the image and the optional badges. It then binds the buy button under the entry's list
 * index. Init can run again on the same object because it first destroys the icons from the
 * previous call. ShowLoadingPrice replaces the price with a loading bar and disables the button
 * until the next Init.
 */
using System.Collections.Generic;
using Common;
using GameAnalyticsSDK.MiniJSON;
using SimpleAssets;
using SimpleAssets.Gameplay;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace Match3Museum
{
    public class ArcheologistShopItemUI : MonoBehaviour, IShopItemUI
    {
        [SerializeField] 
        private Button _buyButton;
        [SerializeField] 
        private TextMeshProUGUI _titleText;
        [SerializeField] 
        private TextMeshProUGUI _moneyText;
        [SerializeField] 
        private RewardItem _rewardItemPrototype;
        [SerializeField] 
        private GameObject _rewardItemParent;
        [SerializeField] 
        private TextMeshProUGUI _priceText;
        [SerializeField] 
        private Image _itemImage;
        [SerializeField]
        private GameObject _mostPopularParent;
        [SerializeField]
        private GameObject _bestPriceParent;
        [SerializeField]
        private GameObject _loadingBar;

        private IVisualShopItem _visualShopItem;
        /// <summary>
        /// Icons created by the last Init, kept so the next Init can destroy them.
        /// </summary>
        private List<RewardItem> _itemsList = new List<RewardItem>();

        public void Init(IVisualShopItem visualShopItem, IUIBinder<EventSources> binder, int numberInList, Sprite sprite)
        {
            gameObject.SetActive(true);
            _visualShopItem = visualShopItem;
            // Undoes the state set by ShowLoadingPrice, so a reused entry can be bought again.
            _loadingBar.SetActive(false);
            _buyButton.enabled = true;
            _rewardItemPrototype.gameObject.SetActive(false);
            _titleText.text = _visualShopItem.ShopItem.GetLocalizedName();
            _priceText.text = _visualShopItem.ShopItem.GetPriceString();
            // Coins appear only in this text, because the reward loop below skips them.
            _moneyText.text = _visualShopItem.ShopItem.GetFullModifiedRewards().GetItem(CurrencyItemType.Coins).Amount.ToString();
            
            foreach (var item in _itemsList)
            {
                Destroy(item.gameObject);
            }
            _itemsList.Clear();
            
            foreach (var reward in visualShopItem.ShopItem.GetFullModifiedRewards())
            {
                if (reward.CurrencyType == CurrencyItemType.Coins) continue;
                // Each icon is cloned from the hidden prototype, shown, and reset to zero local
                // position and unit scale under the reward parent; an amount of 5 is labelled x5.
                var rewardItem = Instantiate(_rewardItemPrototype);
                rewardItem.gameObject.SetActive(true);
                rewardItem.transform.SetParent(_rewardItemParent.transform);
                rewardItem.transform.localPosition = Vector3.zero;
                rewardItem.transform.localScale = Vector3.one;
                rewardItem.Init(visualShopItem.GetSpriteByCurrencyItemType(reward.CurrencyType), "x" + reward.Amount);
                _itemsList.Add(rewardItem);
            }
            _itemImage.sprite = sprite;
            
            // Either badge object may be left unassigned, in which case it is skipped.
            if (_mostPopularParent != null)
            {
                _mostPopularParent.SetActive(visualShopItem.ShopItem.IsMostPopular);
            }

            if (_bestPriceParent != null)
            {
                _bestPriceParent.SetActive(visualShopItem.ShopItem.IsBestValue);
            }
          
            // Every call to Init binds the button again.
            binder.BindSource(EventSources.SHOP_WND_BUY_ITEM_BUTTON, new ButtonEventSource(_buyButton), numberInList);
        }
        public void SetParent(Transform parentTransform)
        {
            transform.SetParent(parentTransform);
        }

        public void ShowLoadingPrice()
        {
            _priceText.text = string.Empty;
            _buyButton.enabled = false;
            _loadingBar.SetActive(true);
        }
    }
}
