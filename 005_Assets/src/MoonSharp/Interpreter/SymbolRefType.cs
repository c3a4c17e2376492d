namespace MoonSharp.Interpreter
{
	/// <summary>
	/// Type of a symbol reference
	/// </summary>
	public enum SymbolRefType
	{
		/// <summary>
		/// Reference to locals
		/// </summary>
		Local,
		/// <summary>
		/// Reference to upvalues
		/// </summary>
		Upvalue,
		/// <summary>
		/// Reference to globals
		/// </summary>
		Global,
		/// <summary>
		/// Reference to default _ENV 
		/// </summary>
		DefaultEnv,
	}
}
