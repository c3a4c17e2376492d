namespace MoonSharp.Interpreter
{
	/// <summary>
	/// Enumeration of states for a MoonSharp Coroutine
	/// </summary>
	public enum CoroutineState
	{
		/// <summary>
		/// The coroutine is the main coroutine
		/// </summary>
		Main,
		/// <summary>
		/// The coroutine hasn't been started yet
		/// </summary>
		NotStarted,
		/// <summary>
		/// The coroutine is suspended
		/// </summary>
		Suspended,
		/// <summary>
		/// The coroutine has been force-suspended (will be resumed in a different way, used for yield - do not use for other strange purposes :|))
		/// </summary>
		ForceSuspended,
		/// <summary>
		/// The coroutine is running (not to be confused with ".net" running
		/// </summary>
		Running,
		/// <summary>
		/// The coroutine has terminated.
		/// </summary>
		Dead
	};
}
