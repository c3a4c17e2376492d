/*
 * Adds an optional currency label to the don't-give-up popup, and the setter does nothing if the
 * label is unassigned.
 */
using UnityEngine;
using TMPro;

namespace Match3Museum
{
	public class DontGiveUpWindowValentine2019 : DontGiveUpWindow
	{
		#region Fields
		[SerializeField] private TextMeshProUGUI _currencyCount;
		#endregion

		#region Public

		public void SetCurrencyText(string text)
        {
			if (_currencyCount != null)
			{
				_currencyCount.text = text;
			}
		}
		#endregion
	}
}
