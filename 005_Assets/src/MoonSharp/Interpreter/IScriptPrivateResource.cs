namespace MoonSharp.Interpreter
{
	/// <summary>
	/// Interface implemented by all objects which are bound to a specific script instance.
	/// Use of this is usually relatively rare outside of the interpreter.
	/// </summary>
	public interface IScriptPrivateResource
	{
		/// <summary>
		/// Gets the owner script.
		/// </summary>
		Script OwnerScript { get; }
	}
}
