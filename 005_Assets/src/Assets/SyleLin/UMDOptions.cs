/*
 * Holds one settings object for the analytics pipeline and exposes it through several narrow
 * interfaces for packaging, sending, logging and session control. The constructor applies default
 * URL, logging, schema and platform values and takes the shared update manager as coroutine
 * helper. The session id and log directory are computed lazily on first read and cached. Reading
 * the EventId property has a side effect: each read returns the current counter and advances it.
 */
using System;
using Assets.SyleLin.Engine.DebugTools;
using Assets.SyleLin.Engine.Interfaces;
using Assets.SyleLin.Engine.Protocol;
using Assets.SyleLin.Infrastructure;
using Assets.SyleLin.Interfaces;
using Assets.SyleLin.Tools;

namespace Assets.SyleLin
{
	public class UMDOptions : IUMDEventPackageOptions, IUMDEventPackageBaseParameters,
		IUMDEventPackesQueryManagerOptions, IUMDSendEventPacketRequestOptions, IUMDLoggerOptions,
		IUMDSessionIdControlOptions
	{
		#region IUMDSessionIdControlOptions
		private uint? _sessionId;
		
		/// <summary>
		/// On first read, fixes the session to the current Unix time in seconds; later reads return
		/// that cached value.
		/// </summary>
		private uint SessionId
		{
			get
			{
				if (!_sessionId.HasValue)
				{
					_sessionId = (uint) UMDTools.FromUnixEra(DateTime.UtcNow).TotalSeconds;
				}
				return _sessionId.Value;
			}

		}
		
		private uint EventsPerSession { get; set; }

		/// <summary>
		/// Setting this to null makes the next SessionId read start a fresh session from the
		/// current time. The event counter is not reset here.
		/// </summary>
		uint? IUMDSessionIdControlOptions.SessionId
		{
			get { return _sessionId; }
			set { _sessionId = value; }
		}
		
		/// <summary>
		/// Post-increment counter: reads return 0, 1, 2, … across the object's lifetime.
		/// </summary>
		private uint GetEventId()
		{
			var ret = EventsPerSession;
			EventsPerSession++;
			return ret;
		}
		#endregion
		
		#region IUMDEvenPackageOptions

		string IUMDEventPackageOptions.AppId
		{
			get { return AppId; }
		}
		string IUMDEventPackageOptions.Platform
		{
			get { return PlatformId; }
		}
		uint IUMDEventPackageOptions.SessionId
		{
			get { return SessionId; }
		}
		uint IUMDEventPackageOptions.UserHash
		{
			// Uses the first four hash bytes as a uint in machine byte order; a missing or shorter
			// hash gives 0.
			get { return (UserHash == null || UserHash.Length < 4) ? 0 : BitConverter.ToUInt32(UserHash, 0); }
		}
		uint IUMDEventPackageOptions.DeviceHash
		{
			get { return (DeviceHash == null || DeviceHash.Length < 4) ? 0 : BitConverter.ToUInt32(DeviceHash, 0); }
		}
		uint IUMDEventPackageOptions.EventId
		{
			get { return GetEventId(); }
		}

		long IUMDEventPackageBaseParameters.Timestamp
		{
			// Milliseconds since the Unix epoch, read fresh on each access.
			get { return (long) UMDTools.FromUnixEra(DateTime.UtcNow).TotalMilliseconds; }
		}

		/// <summary>
		/// An explicitly set id wins; otherwise falls back to the hex form of UserHash, or empty
		/// when the hash is missing or under 4 bytes.
		/// </summary>
		public string UserId
		{
			get
			{
				if (!string.IsNullOrEmpty(_userId))
				{
					return _userId;
				}
				return (UserHash == null || UserHash.Length < 4) ? string.Empty : UMDTools.HashToString(UserHash);
			}
			set
			{
				_userId = value;
			}
		}
		string IUMDEventPackageBaseParameters.DeviceId
		{
			get { return (DeviceHash == null || DeviceHash.Length < 4) ? string.Empty : UMDTools.HashToString(DeviceHash); }
		}
		bool IUMDEventPackageBaseParameters.Test
		{
			get { return DebugBuild; }
		}

		#endregion
		
		#region IUMDSendEventPackesRequestOptions

		internal IUMDEventPackageSerializer EventPackageSerializer;
        
		IUMDCoroutine IUMDSendEventPacketRequestOptions.UnityHelper { get { return _unityHelper; } }
		IUMDEventPackageSerializer IUMDSendEventPacketRequestOptions.EventPackageSerializer { get { return EventPackageSerializer; } }
		#endregion

		#region Members

		private string _logsDir;
		private IUMDCoroutine _unityHelper;
		private bool _debugBuild;
		private string _userId;
		#endregion

		public UMDOptions()
		{
			Initialize();
		}
		/// <summary>
		/// Built from the template and IOPath on first read and then cached, so IOPath must be set
		/// before the first read.
		/// </summary>
		public string LogsDir
		{
			get
			{
				if (string.IsNullOrEmpty(_logsDir))
				{
					_logsDir = string.Format(Engine.Const.UMDConstant.PathLogsTemplate, IOPath);
				}
				return _logsDir;
			}
			set { _logsDir = value; } 
		}
		public string ServerUrl { get; set; }
		public bool DebugBuild
		{
			get { return _debugBuild; }
			set { _debugBuild = value; }
		}
		public string AppId { get; set; }
		/// <summary>
		/// Instance platform value, separate from the static UMDTools.PlatformId; the constructor
		/// sets it from the constant default.
		/// </summary>
		public string PlatformId { get; set; }
		public byte[] UserHash { get; set; }
		public byte[] DeviceHash { get; set; }
		public int SchemaId { get; set; }
		public string AppVersion { get; set; }
		public string IOPath { get; set; }
		public IUMDClientIO ClientIO { get; set; }
		public UMDLoggingLevel LoggingLevel { get; set; }
		public bool AlwaysAppendLogFiles { get; set; }
		public bool LogFileEnabled { get; set; }
		public bool DetailedLogOfEventPackageBeforeSend { get; set; }

        void Initialize()
		{
			if(_unityHelper == null)
				_unityHelper = UMDUpdateManager.Instance; 

			ServerUrl = Engine.Const.UMDConstant.DefaultServerUrl;
			LoggingLevel = Engine.Const.UMDConstant.DefaultLoggingLevel;
			LogFileEnabled = Engine.Const.UMDConstant.DefaultLogFileEnabled;
			SchemaId = Engine.Const.UMDConstant.DefaultSchemaId;
			PlatformId = Engine.Const.UMDConstant.DefaultPlatformId;
		}	
	}
}
