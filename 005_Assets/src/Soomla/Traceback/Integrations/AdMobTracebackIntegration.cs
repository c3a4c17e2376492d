/*
 * Describes the AdMob integration to the native traceback layer with a fixed name, display name,
 * version and per-platform library paths, and keeps one lazily created instance.
 */
namespace Soomla.Traceback.Integrations {
	public class AdMobTracebackIntegration : NativeTracebackIntegration {
		private const string TAG = "SoomlaTraceback AdMobIntegration"; 
		
		private static AdMobTracebackIntegration instance;

		private AdMobTracebackIntegration() { }

		/// <summary>
		/// Builds the instance on first read and returns that same object on later reads; the
		/// constructor is private, so no other instance can be created outside this class.
		/// </summary>
		private static AdMobTracebackIntegration Instance {
			get {
				if (instance == null) {
					instance = new AdMobTracebackIntegration();
				}
				return instance;
			}
		}

		public override string GetIntegrationName() {
			return "admob";
		}

		public override string GetIntegrationDisplayName() {
			return "AdMob";
		}

		public override string GetIntegrationVersion() {
			return "4.0.2";
		}

		/// <summary>
		/// One entry per platform: the iOS static library, then the Android jar.
		/// </summary>
		public override string[] GetDependencies() {
			return new string[] { 
			    "Plugins/iOS/SoomlaTraceback/libAdMobTracebackIntegration.a",
			    "Plugins/Android/SoomlaTraceback/libs/AdMobTracebackIntegration.jar",
			};
		}

	    public override string GetiOSClassName() {
			return "";
		}

		public override string GetAndroidClassName() {
			return "";
		}
	}
}
