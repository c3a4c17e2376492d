using System;

namespace Common {
	/// <summary>
	/// The application's lifecycle. ApplicationPause carries true when the app goes to the
	/// background and false when it comes back.
	/// </summary>
	public interface IApplication {
		event EventHandler<EventArgsGeneric<bool>> ApplicationPause;
		event EventHandler ApplicationQuit;
	}
}
