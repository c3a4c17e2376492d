/*
 * Adds a multiplier badge to the don't-give-up popup that shows only for multipliers above one.
 */
using UnityEngine;
using TMPro;

namespace Match3Museum
{
	public class DontGiveUpWithMultiplierWindow : DontGiveUpWindow
	{
		#region Fields
		[SerializeField] GameObject _multiplierParent;
		[SerializeField] private TextMeshProUGUI _multiplierText;
		#endregion

		#region Public

		public void Init(int multiplier) 
		{			
			// Hiding first means a reused window drops any earlier badge. A value of 3 shows "x3",
			// while 1 or 0 keeps it hidden.
			_multiplierParent.SetActive(false);
			if (multiplier > 1)
			{
				_multiplierParent.SetActive(true);
				_multiplierText.text = "x" + multiplier;
			}
		}
		#endregion
	}
}
