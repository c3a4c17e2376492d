/*
 * Controls an artefact tooltip. Show chooses between a layout with a price and one without, then
 * makes the tooltip visible. The setters fill the texts and switch the price group and the
 * purchased group separately, so the caller decides which combination appears.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class ArtefactTooltip : MonoBehaviour, IArtefactTooltip
    {
        [SerializeField]
        private GameObject _gameObjectWithPrice;

        [SerializeField]
        private GameObject _gameObjectWithoutPrice;

        [SerializeField]
        private Transform _groupPrice;

        [SerializeField]
        private Transform _groupPurchased;

        [SerializeField]
        private Text _price;

        [SerializeField]
        private Text _description;

        [SerializeField]
        private Text _fullDescription;

        public void Show(bool withoutPrice)
        {
            // Exactly one layout is active afterwards; passing true shows the layout without a
            // price.
            _gameObjectWithoutPrice.SetActive(withoutPrice);
            _gameObjectWithPrice.SetActive(!withoutPrice);
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
        
        public void SetParent(Transform parent)
        {
            transform.SetParent(parent);
            // Places the tooltip at the new parent's origin.
            transform.localPosition = Vector3.zero;
        }  
        
        public void SetDescription(string text)
        {
            // The same text fills both the short and the full description.
            _description.text = text;
            _fullDescription.text = text;
        }  
        
        public void SetPrice(string text)
        {
            _price.text = text;
        }

        public void ActivateGroupPurchased()
        {
            _groupPurchased.gameObject.SetActive(true);
        }
        
        public void DeActivateGroupPurchased()
        {
            _groupPurchased.gameObject.SetActive(false);
        }

        public void ActivateGroupPrice()
        {
            _groupPrice.gameObject.SetActive(true);
        }
        
        public void DeActivateGroupPrice()
        {
            _groupPrice.gameObject.SetActive(false);
        }
    }
}
