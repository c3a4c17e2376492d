/*
 * Groups the platform ad client, callback listener and delayed-action scheduler that one platform
 * setup supplies.
 */
namespace Melteria.AdClient.Bootstrapping {
	internal interface IPlatformBootstrapper {
	    Melteria.AdClient.Platforms.IPlatformAdClient PlatformAdClient { get; }
	    Melteria.AdClient.Callbacks.IAdClientCallbackListener CallbackListener { get; }
	    Melteria.AdClient.Async.IDelayedActionScheduler Scheduler { get; }
	}
}
