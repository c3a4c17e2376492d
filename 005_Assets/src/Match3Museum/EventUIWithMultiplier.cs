/*
 * Extends the event UI with a snowflake multiplier badge that is hidden every time the UI is shown
 * and revealed only by ShowMultiplierInfo, so Show must come first.
 */
using TMPro;
using UnityEngine;

namespace Match3Museum
{
    public class EventUIWithMultiplier : EventUI, IEventUIWithMultiplier
    {
        [SerializeField] private GameObject _snowflakesMultiplier;
        [SerializeField] private TextMeshProUGUI _snowflakesMultiplierText;

        public override void Show()
        {
            base.Show();
            _snowflakesMultiplier.SetActive(false);
        }

        public void ShowMultiplierInfo(int multiplier)
        {
            SetText(multiplier);
            _snowflakesMultiplier.SetActive(true);
        }

        private void SetText(int multiplier)
        {
            // For example, a multiplier of 3 displays "X3".
            _snowflakesMultiplierText.text = "X" + multiplier;
        }
    }
}
