/*
 * Build settings: the environment, the bundle id, and switches for the tutorial and the server.
 */
namespace Common {
	public interface IBuildConfig {
		EEnvironment Environment { get; }

		bool UseTutorial { get; }
		string BundleID { get; }
		bool UseServer { get; }
	}
}
