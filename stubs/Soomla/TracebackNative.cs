// Stand-in for the Soomla Traceback SDK's native side (vendor SDK, not rebuilt): it plays the Java
// class com.soomla.traceback.unity.SoomlaTraceback. Initializing keeps the user id and starts every
// traceback integration built into the game (each NativeTracebackIntegration), as the native SDK
// starts the integrations shipped with the app. Nothing is sent anywhere.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla.Traceback
{
    public static class TracebackNative
    {
        public static string UserId { get; private set; }
        public static List<NativeTracebackIntegration> Integrations { get; } = new List<NativeTracebackIntegration>();

        internal static void Register()
        {
            AndroidJavaObject.NativeClasses["com.soomla.traceback.unity.SoomlaTraceback"] = Call;
        }

        private static void Call(string method, object[] args)
        {
            if (method == "initialize" || method == "initializeWithUserId")
            {
                UserId = method == "initialize" ? null : (string)args[2];
                Integrations.Clear();
                foreach (var type in typeof(NativeTracebackIntegration).Assembly.GetTypes()
                    .Where(t => t.IsSubclassOf(typeof(NativeTracebackIntegration)) && !t.IsAbstract))
                {
                    var integration = (NativeTracebackIntegration)Activator.CreateInstance(type, true);
                    Integrations.Add(integration);
                    Debug.Log("SOOMLA Traceback integration " + integration.GetIntegrationDisplayName() + " " + integration.GetIntegrationVersion() + " started");
                }
            }
        }
    }
}
