/*
 * Passes clicks on its two buttons on as ContinueClick and CloseClick. It also lets a caller set
 * the price, the snowflakes text and whether the don't-give-up state object is active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    /// <summary>
    /// Offers more moves when a level's turns are spent: continue buys them, close gives the level up.
    /// </summary>
    public class DontGiveUpWindow : MonoBehaviour, IDontGiveUpWindow
    {
        [SerializeField] private Button _continueButton;
        [SerializeField] private Button _closeButton;
        [SerializeField] private Text _price;
        [SerializeField] private Text _snowflakes;
        [SerializeField] private GameObject _dontGiveUpState;

        public event EventHandler ContinueClick;
        public event EventHandler CloseClick;

        private void Awake()
        {
            // Listeners are added once, in Awake. The null-conditional invoke means a click with
            // no subscriber does nothing.
            _continueButton.onClick.AddListener(() => ContinueClick?.Invoke(this, EventArgs.Empty));
            _closeButton.onClick.AddListener(() => CloseClick?.Invoke(this, EventArgs.Empty));
        }

        public void SetPrice(int price)
        {
            _price.text = price.ToString();
        }

        public void SetSnowflakesText(string text)
        {
            _snowflakes.text = text;
        }

        public void SetShowDontGiveUpState(bool state)
        {
            _dontGiveUpState.SetActive(state);
        }
    }
}
