/*
 * Describes the Inneractive integration to the traceback system by overriding the base class's
 * metadata methods: a lower-case key, a display name, a version string and the native library
 * paths. A single instance is created lazily through a private property.
 */
using UnityEngine;
using Soomla.Traceback;

namespace Soomla.Traceback.Integrations {
	public class InneractiveTracebackIntegration : NativeTracebackIntegration {

		private const string TAG = "SoomlaTraceback InneractiveIntegration";

		private static InneractiveTracebackIntegration instance = null;

		private InneractiveTracebackIntegration() {}

		/// <summary>
		/// Builds the instance on first read and returns that same object afterwards; the private
		/// constructor stops other code from creating more.
		/// </summary>
		private static InneractiveTracebackIntegration Instance {
			get {
				if(instance == null) {
					instance = new InneractiveTracebackIntegration();
				}
				return instance;
			}
		}

		public override string GetIntegrationName() {
			return "inneractive";
		}

		public override string GetIntegrationDisplayName() {
			return "Inneractive";
		}

		public override string GetIntegrationVersion() {
			return "3.0.4";
		}

		/// <summary>
		/// One path per platform, listed iOS static library first, then the Android jar.
		/// </summary>
		public override string[] GetDependencies() {
			return new string[] { 
		        "Plugins/iOS/SoomlaTraceback/libInneractiveTracebackIntegration.a",
		        "Plugins/Android/SoomlaTraceback/libs/InneractiveTracebackIntegration.jar",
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
