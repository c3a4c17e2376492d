/*
 * Shop item view contract: initialize it from an item, a binder, a list index and a sprite, then
 * reparent it.
 */
using Common;
using UnityEngine;

namespace Match3Museum
{
    public interface IShopItemUI
    {
        void Init(IVisualShopItem visualShopItem, IUIBinder<EventSources> binder, int numberInList, Sprite sprite);
        void SetParent(Transform parentTransform);
    }
}
