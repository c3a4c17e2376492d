namespace MoonSharp.Interpreter
{
	/// <summary>
	/// A delegate containing a MoonSharp script function. Calling this delegate will call the MoonSharp function.
	/// </summary>
	/// <param name="args">The arguments.</param>
	public delegate object ScriptFunctionDelegate(params object[] args);

	/// <summary>
	/// A delegate containing a MoonSharp script function. Calling this delegate will call the MoonSharp function. Any return value is not converted
	/// using standard C#-to-Lua conversions, but using .As() to the specified type.
	/// </summary>
	/// <param name="args">The arguments.</param>
	public delegate T ScriptFunctionDelegate<T>(params object[] args);
}
