/*
 * Provides a single shared event-logging service: the private constructor checks the options, sets
 * up the logger and serializer, builds the package list, starts a sender that shares that list,
 * and subscribes to session changes. Every LogEvent overload checks its input and ends in
 * LogEvent(string, dictionary), which builds a package and adds it to the list. LogEtalonEvent
 * adds a package straight to the list. Instance throws until InitInstance has been called once.
 * Later InitInstance calls return the existing object and ignore the options passed in.
 */
using System;
using System.Collections.Generic;
using Assets.SyleLin.Const;
using Assets.SyleLin.Engine;
using Assets.SyleLin.Engine.DebugTools;
using Assets.SyleLin.Engine.Protocol;
using Assets.SyleLin.Infrastructure;
using Assets.SyleLin.Infrastructure.Shared;
using Assets.SyleLin.Interfaces;
using Assets.SyleLin.Tools;
using UnityEngine;

namespace Assets.SyleLin
{
    public sealed class UMD : IUMD
    {
        public static IUMD Instance
        {
            get
            {
                if (_instance == null)
                    throw new UnityException(
                        UMDErrorMessages.ErrorInitInstanceNotCalled);

                return _instance;
            }
        }

        /// <summary>
        /// Reads the list manager's Count, or 0 when the manager is null.
        /// </summary>
        public int QueryCount => _eventPackesListManager == null 
            ? 0 
            : _eventPackesListManager.Count;

        public event EventHandler SessionChanged;

        private static IUMD _instance = null;

        private readonly UMDOptions _umdOptions;
        private readonly UMDEventPackesListManager _eventPackesListManager;

        public static IUMD InitInstance(UMDOptions umdOptions)
        {
            // If the constructor throws, _instance stays null, so the next InitInstance call tries
            // again with the options it is given.
            var tmp = _instance ?? new UMD(umdOptions);
            _instance = tmp;

            return tmp;
        }

        /// <summary>
        /// The checks run in the order shown and the first one that fails throws, so no logger,
        /// list or sender is created for rejected options.
        /// </summary>
        private UMD(UMDOptions umdOptions)
        {
            if (umdOptions == null)
                throw new ArgumentNullException("umdOptions");

            if (string.IsNullOrEmpty(umdOptions.AppId))
                throw new ArgumentException("UMDOptions.AppId is incorrect");

            if (string.IsNullOrEmpty(umdOptions.ServerUrl))
                throw new ArgumentException("UMDOptions.ServerUrl is incorrect");

            // DeviceHash must be non-null and have a Length above zero; the other string fields
            // only need to be non-empty.
            if (umdOptions.DeviceHash == null || umdOptions.DeviceHash.Length <= 0)
                throw new ArgumentException("UMDOptions.DeviceHash is incorrect");

            if (string.IsNullOrEmpty(umdOptions.AppVersion))
                throw new ArgumentException("UMDOptions.AppVersion is incorrect");

            if (string.IsNullOrEmpty(umdOptions.PlatformId))
                throw new ArgumentException("UMDOptions.PlatformId is incorrect");

            _umdOptions = umdOptions;

            UMDLogger.InitInstance(_umdOptions);
            // The serializer is stored on the options object before the list manager and sender
            // are built, so the options they receive already carry it.
            var protocolSerializer = UMDEventPackageMD20Serializer.InitInstance(_umdOptions.DetailedLogOfEventPackageBeforeSend);
            _umdOptions.EventPackageSerializer = protocolSerializer;

            _eventPackesListManager = new UMDEventPackesListManager(_umdOptions);

            // The sender gets the same list manager instance that LogEvent adds to, and it starts
            // processing inside the constructor.
            var umdPacketSender = new UMDEventPacketsSender(_umdOptions, _eventPackesListManager);
            umdPacketSender.StartProcessing();

            var sessionControl = new UMDSessionControl(umdOptions);
            // Session changes from this control are re-raised to outside subscribers by
            // onSessionChanged.
            sessionControl.SessionChanged += onSessionChanged;

            UMDLogger.Log($"UMD Initialized (Appid: {umdOptions.AppId} version {umdOptions.AppVersion}; Platform: {umdOptions.PlatformId})");
        }

        /// <summary>
        /// Forwards with null parameters, so an event without data goes through the same package
        /// path as one with data.
        /// </summary>
        public void LogEvent(string eventType)
        {
            if (string.IsNullOrEmpty(eventType))
                throw new ArgumentNullException("eventType");

            LogEvent(eventType, null);
        }

        public void LogEvent(UMDDefaultEventTypes eventType)
        {
            // NotSet is rejected. Every other value is sent under its enum name.
            if (eventType == UMDDefaultEventTypes.NotSet)
                throw new ArgumentException("eventType");

            LogEvent(eventType.ToString());
        }

        /// <summary>
        /// This is the overload that every other LogEvent overload ends in. The log line is written
        /// before the package is created and queued.
        /// </summary>
        public void LogEvent(string eventType, Dictionary<string,object> parameters)
        {
            if (string.IsNullOrEmpty(eventType))
                throw new ArgumentNullException("eventType");

            UMDLogger.Log($"UMD event \"{eventType}\" Registered");

            // The same options object is passed for both option arguments.
            var eventPackage = UMDEventPacketService.CreateEventPackage(eventType, parameters, _umdOptions, _umdOptions);
            _eventPackesListManager.Add(eventPackage);
        }

        public void LogEvent(UMDDefaultEventTypes eventType, Dictionary<string, object> parameters)
        {
            if (eventType == UMDDefaultEventTypes.NotSet)
                throw new ArgumentException("eventType");

            LogEvent(eventType.ToString(), parameters);
        }

        /// <summary>
        /// The extracted parameters go through the dictionary overload, which checks NotSet again
        /// before sending under the enum name.
        /// </summary>
        public void LogEvent(UMDDefaultEventTypes eventType, IUMDBaseEventArgs mdEventArgs)
        {
            // The arguments are checked before the event type, so null arguments together with
            // NotSet report the null.
            if (mdEventArgs == null)
                throw new ArgumentNullException("mdEventArgs");

            if (eventType == UMDDefaultEventTypes.NotSet)
                throw new ArgumentException("eventType");

            LogEvent(eventType, UMDEventParametersExtractorService.ExtractParameters(eventType, mdEventArgs));
        }

        /// <summary>
        /// The event supplies both its own type and, through the extractor, its parameters.
        /// </summary>
        public void LogEvent(IUMDBaseEvent mdEvent)
        {
            if (mdEvent == null)
                throw new ArgumentNullException("mdEvent");

            if (mdEvent.EventType == UMDDefaultEventTypes.NotSet)
                throw new ArgumentException("mdEvent");

            LogEvent(mdEvent.EventType, UMDEventParametersExtractorService.ExtractParameters(mdEvent));
        }

        /// <summary>
        /// Skips the event-type checks and CreateEventPackage. It logs after adding the package,
        /// whereas LogEvent logs before adding.
        /// </summary>
        public void LogEtalonEvent()
        {
            _eventPackesListManager.Add(UMDEtalonEventPackageHelper.CreateEventPackageWithEtalonOptions());

            UMDLogger.Log("UMD Etalon Event Registered");
        }

        /// <summary>
        /// Re-raises the change with this instance as the sender and a new EventArgs. When there
        /// are no subscribers, it only logs.
        /// </summary>
        private void onSessionChanged(object sender, EventArgs e)
        {
            UMDLogger.Log("UMD SessionId Changed");

            if (SessionChanged != null)
                SessionChanged(this, new EventArgs());
        }
    }
}
