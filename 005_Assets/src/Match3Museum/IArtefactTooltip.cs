/*
 * Declares a tooltip view with Show, which takes a flag to leave out the price, and Hide, plus
 * setters for parent, description and price text, and on and off toggles for the purchased and
 * price groups.
 */
using UnityEngine;

namespace Match3Museum
{
    public interface IArtefactTooltip
    {
        void Show(bool withoutPrice);
        void Hide();
        void SetParent(Transform parent);
        void SetDescription(string text);
        void SetPrice(string text);
        void ActivateGroupPurchased();
        void DeActivateGroupPurchased();
        void ActivateGroupPrice();
        void DeActivateGroupPrice();
    }
}
