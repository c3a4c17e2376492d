namespace Common {
	/// <summary>
	/// Shows the web client's connection-lost state on the UI root; it has nothing to call.
	/// </summary>
	public interface IWebClientUi {
	}
}
