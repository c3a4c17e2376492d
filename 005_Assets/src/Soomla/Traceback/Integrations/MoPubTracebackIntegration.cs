/*
 * Describes a MoPub traceback integration by overriding NativeTracebackIntegration members with
 * fixed values: a name, a display name, a version and the native library paths for iOS and
 * Android.
 */
using System;

namespace Soomla.Traceback.Integrations
{
    public class MoPubTracebackIntegration : NativeTracebackIntegration
    {
        const string TAG = "SoomlaTraceback MoPubIntegration";

		private static MoPubTracebackIntegration instance;
		private MoPubTracebackIntegration() {
			
		}
		/// <summary>
		/// Creates the single instance lazily on first read; the private constructor stops other
		/// classes from making their own.
		/// </summary>
		private static MoPubTracebackIntegration Instance
		{
			get {
				if (instance == null) {
					instance = new MoPubTracebackIntegration();
				}
				return instance;
			}
		}

		public override string GetIntegrationName()
		{
			return "mopub";
		}

		public override string GetIntegrationDisplayName()
		{
			return "MoPub";
		}

		public override string GetIntegrationVersion()
		{
			return "4.0.0";
		}
			
		/// <summary>
		/// Lists one iOS static library and one Android jar, both as relative paths.
		/// </summary>
		public override string[] GetDependencies()
		{
			return new string[] 
			{
				"Plugins/iOS/SoomlaTraceback/libMoPubTracebackIntegration.a",
				"Plugins/Android/SoomlaTraceback/libs/MoPubTracebackIntegration.jar"
			};
		}

		public override String GetiOSClassName()
		{
			return "";
		}

		public override String GetAndroidClassName()
		{
			return "";
		}

	}
}
