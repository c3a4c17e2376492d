using System;

namespace MoonSharp.Interpreter
{

	/// <summary>
	/// Flags used at the various type checkups
	/// </summary>
	[Flags]
	public enum TypeValidationFlags
	{
		/// <summary>
		/// No flag
		/// </summary>
		None = 0,
		/// <summary>
		/// This flag turns off type validation and allows the caller to receive a nil value greefully
		/// </summary>
		AllowNil = 0x1,

		/// <summary>
		/// This flag enables auto-conversion between types (i.e. Tuple to Scalar or nil to Void)
		/// </summary>
		AutoConvert = 0x2,

		/// <summary>
		/// Default flags (<code>AutoConvert</code>)
		/// </summary>
		Default = AutoConvert
	}
}
