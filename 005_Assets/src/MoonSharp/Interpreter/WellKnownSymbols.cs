namespace MoonSharp.Interpreter
{
	/// <summary>
	/// Well-known (and used) Lua symbol names are stored here
	/// </summary>
	public static class WellKnownSymbols
	{
		/// <summary>
		/// The variable arguments symbol ("...")
		/// </summary>
		public const string VARARGS = "...";

		/// <summary>
		/// The environment ("_ENV") symbol
		/// </summary>
		public const string ENV = "_ENV";
	}
}
