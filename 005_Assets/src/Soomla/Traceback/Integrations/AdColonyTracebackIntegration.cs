/*
 * Supplies the native traceback base class with AdColony's identifying strings and the iOS and
 * Android library paths it depends on, through a lazily created single instance.
 */
using Soomla;
using Soomla.Traceback;

namespace Soomla.Traceback.Integrations
{
	public class AdColonyTracebackIntegration : NativeTracebackIntegration
	{
		
		private const string TAG = "SoomlaTraceback AdColonyIntegration";
		private static AdColonyTracebackIntegration instance = null;

		private AdColonyTracebackIntegration()
		{

		}

		/// <summary>
		/// Hides the base Instance with new; the object is built on first access and reused
		/// afterwards.
		/// </summary>
		private new static AdColonyTracebackIntegration Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new AdColonyTracebackIntegration();
				}
				return instance;
			}
		}

		public override string GetIntegrationName()
		{
			return "adcolony";
		}
		
		public override string GetIntegrationDisplayName()
		{
			return "AdColony";
		}

		public override string GetIntegrationVersion()
		{			
			return "5.0.0";
		}

		
		public override string[] GetDependencies()
		{
			// One iOS static library and one Android jar, in that order.
			return new string[]{"Plugins/iOS/SoomlaTraceback/libAdColonyTracebackIntegration.a", "Plugins/Android/SoomlaTraceback/libs/AdColonyTracebackIntegration.jar"};
		}
				
		public override string GetiOSClassName() {
			return "";
		}		
		
		public override string GetAndroidClassName() {
			return "";
		}
	}
}
