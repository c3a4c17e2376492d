using UnityEngine;

namespace Melteria.AdClient.Consts {
	/// <summary>
	/// Screen orientation rotation
	/// </summary>
	public enum Rotation {
		/// <summary>
		/// Rotation to the right. Example: PORTRAIT_UP and LANDSCAPE_LEFT
		/// </summary>
		Left,
		/// <summary>
		/// Rotation to the left. Example: PORTRAIT_UP and LANDSCAPE_RIGHT 
		/// </summary>
		Right,
		/// <summary>
		/// No rotation. Example: PORTRAIT_UP and PORTRAIT_UPSIDE
		/// </summary>
		None
	}
}
