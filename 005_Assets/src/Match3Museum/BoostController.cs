/*
 * Switches a boost button between display states by toggling its child objects: selected, which
 * shows the sun and the check; normal, which shows the count; the add-boost prompt; and locked.
 * Each state method sets the sun, check, count and add-boost objects itself, so the last call
 * decides the result and no reset is needed between calls. Only ShowLocker changes the locker,
 * icon and background objects; the other methods leave them as they are.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class BoostController : MonoBehaviour, IBoostController
    {
        [SerializeField] private Transform _sun;
        [SerializeField] private Transform _check;
        [SerializeField] private Text _countBoosts;
        [SerializeField] private GameObject _boostsCountObject;
        [SerializeField] private Transform _addBoosts;
        [SerializeField] private Transform _locker;
        [SerializeField] private Transform _boostIcon;
        [SerializeField] private Transform _bgButton;

        public void SelectBoost()
        {
            _sun.gameObject.SetActive(true);
            _check.gameObject.SetActive(true);
            _boostsCountObject.SetActive(false);
            _addBoosts.gameObject.SetActive(false);
        }

        /// <summary>
        /// DeSelectBoost and HideAddBoost set the same state: the count is visible and the sun,
        /// check and add-boost objects are hidden.
        /// </summary>
        public void DeSelectBoost()
        {
            _sun.gameObject.SetActive(false);
            _check.gameObject.SetActive(false);
            _boostsCountObject.SetActive(true);
            _addBoosts.gameObject.SetActive(false);
        }

        /// <summary>
        /// The count arrives as preformatted text and is shown unchanged; whether it is visible
        /// depends on the state methods.
        /// </summary>
        public void SetCountBoosts(string count)
        {
            _countBoosts.text = count;
        }

        public void ShowAddBoost()
        {
            _sun.gameObject.SetActive(false);
            _check.gameObject.SetActive(false);
            _boostsCountObject.SetActive(false);
            _addBoosts.gameObject.SetActive(true);
        }

        public void HideAddBoost()
        {
            _sun.gameObject.SetActive(false);
            _check.gameObject.SetActive(false);
            _boostsCountObject.SetActive(true);
            _addBoosts.gameObject.SetActive(false);
        }

        public void ShowLocker()
        {
            _sun.gameObject.SetActive(false);
            _check.gameObject.SetActive(false);
            _boostsCountObject.SetActive(false);
            _addBoosts.gameObject.SetActive(false);
            _locker.gameObject.SetActive(true);
            _boostIcon.gameObject.SetActive(false);
            _bgButton.gameObject.SetActive(false);
        }
    }
}
