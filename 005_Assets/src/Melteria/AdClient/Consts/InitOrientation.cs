namespace Melteria.AdClient.Consts {
	/// <summary>
	/// Start-up orientation; OrientationNone is the default value, so an unset field means
	/// unspecified.
	/// </summary>
	public enum InitOrientation {
		/// <summary>
		/// The unspecified orientation.
		/// </summary>
		OrientationNone,
		/// <summary>
		/// Orientation for portrait mode with header at the top side of screen
		/// </summary>
		PortraitUp,
		/// <summary>
		/// Full screen orientation for portrait mode with header at the top side of screen
		/// </summary>
		PortraitUpFull,
		/// <summary>
		/// Orientation for portrait mode with header at the bottom side of screen
		/// </summary>
		PortraitDown,
		/// <summary>
		/// Full screen orientation for portrait mode with header at the bottom side of screen
		/// </summary>
		PortraitDownFull,
		/// <summary>
		/// Orientation for landscape mode with header at the left side of screen
		/// </summary>
		LandscapeUp,
		/// <summary>
		/// Full screen orientation for landscape mode with header at the left side of screen
		/// </summary>
		LandscapeUpFull,
		/// <summary>
		/// Orientation for landscape mode with header at the right side of screen
		/// </summary>
		LandscapeDown,
		/// <summary>
		/// Full screen orientation for landscape mode with header at the right side of screen
		/// </summary>
		LandscapeDownFull,
	}
}
