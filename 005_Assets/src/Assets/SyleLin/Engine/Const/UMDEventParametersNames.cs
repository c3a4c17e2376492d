/*
 * Snake_case string keys for the base event parameters: event type, schema id, timestamp, app id,
 * version, platform, user id, device id and a test flag.
 */
namespace Assets.SyleLin.Engine.Const
	{
		public static class UMDEventParametersNames {
			public const string EventType = "event_type";
			public const string SchemaId = "schema_id";
			public const string Timestamp = "timestamp";
			public const string AppId = "app_id";
			public const string Version = "version";
			public const string Platform = "platform";
			public const string UserId = "user_id";
			public const string DeviceId = "device_id";
			public const string Test = "test";
		}
		
	}
