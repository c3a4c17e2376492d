/*
 * Read-only base fields of an event package: app, platform, schema id, timestamp, version, user,
 * device and test flag.
 */
namespace Assets.SyleLin.Engine.Interfaces
{
    public interface IUMDEventPackageBaseParameters
	{
		string AppId {get;}
		string PlatformId {get; }
		int SchemaId { get; }
		long Timestamp { get; }
		string AppVersion { get; }
		string UserId { get; }
		string DeviceId { get; }
		bool Test { get; }
	}
}
