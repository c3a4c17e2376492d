namespace Soomla.Traceback
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using UnityEngine;

    using Soomla.Traceback.Singletons;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    /// This class is used for posting traceback events and initializing Traceback in Unity.
    /// </summary>
    public class SoomlaTraceback : CodeGeneratedSingleton
    {
        private const string TAG = "SOOMLA Traceback"; //used for Log messages

        /// <summary>
        /// Each initialize call copies this flag into the native LogUtils.logDebug field before the
        /// plugin starts.
        /// </summary>
        private const bool DEBUG = false; //indicates if debug messages should be posted to LogCat.

        #region UnitySingleton implementation

        protected override bool DontDestroySingleton => true;

        protected override void InitAfterRegisteringAsSingleInstance()
        {
            base.InitAfterRegisteringAsSingleInstance();
        }

        #endregion

        /// <summary>
        /// Initializes Traceback.
        ///
        /// Launches Traceback with the necessary keys and user id
        /// which are found in this class.
        /// Call this in the first scene that launches.
        /// </summary>
        /// <param name="appKey">Your application key</param>
        public static void Initialize(string appKey)
        {
            Initialize(appKey, false);
        }


        /// <summary>
        /// Initializes Traceback.
        ///
        /// Launches Traceback with the necessary keys and user id
        /// which are found in this class.
        /// Call this in the first scene that launches.
        /// </summary>
        /// <param name="appKey">Your application key</param>
        /// <param name="testMode">indicates whether test data should be sent or not</param>
        public static void Initialize(string appKey, bool testMode)
        {
            // Gets the singleton instance before any native call, so it exists for the rest of the
            // session.
            SoomlaTraceback soomlaTraceback = UnitySingleton.GetSynchronousCodeGeneratedInstance<SoomlaTraceback>();

            // The frame makes room for up to 100 JNI local references, and popping it releases
            // every local reference made inside it, including the player class and activity.
            AndroidJNI.PushLocalFrame(100);
            using (var jniLogUtils = new AndroidJavaClass("com.soomla.traceback.LogUtils"))
            {
                // Set before initialize so native logging follows the flag from the first native
                // call.
                jniLogUtils.SetStatic("logDebug", DEBUG);
            }
            // Passing IntPtr.Zero means no reference is carried out of the frame.
            AndroidJNI.PopLocalFrame(IntPtr.Zero);

            // This goes through TracebackUtils and runs after the native debug flag is already
            // set.
            TracebackUtils.LogDebug(TAG, "SOOMLA/UNITY Initializing Traceback");

            AndroidJNI.PushLocalFrame(100);
            using (var jniSoomlaAnalytics = new AndroidJavaClass("com.soomla.traceback.unity.SoomlaTraceback"))
            {
                var jniPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                var jniActivity = jniPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                // The native side receives the current Unity activity as its context.
                jniSoomlaAnalytics.CallStatic("initialize", jniActivity, appKey, testMode);
            }
            AndroidJNI.PopLocalFrame(IntPtr.Zero);
        }


        /// <summary>
        /// Initializes Traceback and adds the given user id.
        ///
        /// If you want to add a customer user id.
        /// </summary>
        /// <param name="appKey">Your application key</param>
        /// <param name="userId">Custom user id</param>
        public static void InitializeWithUserId(string appKey, string userId)
        {
            InitializeWithUserId(appKey, userId, false);
        }


        /// <summary>
        /// Initializes Traceback and adds the given user id.
        ///
        /// If you want to add a customer user id.
        /// </summary>
        /// <param name="appKey">Your application key</param>
        /// <param name="userId">Custom user id</param>
        /// <param name="testMode">indicates whether the data is test data or real data</param>
        public static void InitializeWithUserId(string appKey, string userId, bool testMode)
        {
            // Same sequence as Initialize; the only difference is that the user id is passed on to
            // the native initializeWithUserId.
            SoomlaTraceback soomlaTraceback = UnitySingleton.GetSynchronousCodeGeneratedInstance<SoomlaTraceback>();

            AndroidJNI.PushLocalFrame(100);
            using (var jniLogUtils = new AndroidJavaClass ("com.soomla.traceback.LogUtils"))
            {
                jniLogUtils.SetStatic("logDebug", DEBUG);
            }
            AndroidJNI.PopLocalFrame(IntPtr.Zero);

            TracebackUtils.LogDebug(TAG, "SOOMLA/UNITY Initializing Traceback with user id");

            AndroidJNI.PushLocalFrame(100);
            using (var jniSoomlaAnalytics = new AndroidJavaClass("com.soomla.traceback.unity.SoomlaTraceback"))
            {
                var jniPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                var jniActivity = jniPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                // The user id goes to the native side unchanged, so the same id gives the same
                // user across sessions.
                jniSoomlaAnalytics.CallStatic("initializeWithUserId", jniActivity, appKey, userId, testMode);
            }
            AndroidJNI.PopLocalFrame(IntPtr.Zero);
        }

        /// <summary>
        /// Sets the consent flag according to GDPR.
        ///
        /// Must be called before Initialize. Useful if you don’t want to send any information if the person is from the EU.
        /// By default, if you don’t call this function we assume you have the consent to send the data.
        ///
        /// @param userConsent true if user grants consent, false if not
        /// </summary>
        /// <param name="userConsent">Usre consent flag.</param>
        public static void SetUserConsent(bool userConsent)
        {
            AndroidJNI.PushLocalFrame(100);
            using (var jniSoomlaAnalytics = new AndroidJavaClass("com.soomla.traceback.unity.SoomlaTraceback"))
            {
                jniSoomlaAnalytics.CallStatic("setUserConsent", userConsent);
            }
            AndroidJNI.PopLocalFrame(IntPtr.Zero);
        }


        /// <summary>
        /// Adds a tag to user data tags.
        ///
        /// Adds tags to user data tags.
        /// Useful for custom segmantation.
        /// </summary>
        /// <param name="tags">The tags we want to add.</param>
        public static void AddTags(List<string> tags)
        {
            AndroidJNI.PushLocalFrame(100);
            using (var jniSoomlaAnalytics = new AndroidJavaClass("com.soomla.traceback.unity.SoomlaTraceback"))
            {
                // A null or empty list is sent as an empty string, not as JSON.
                jniSoomlaAnalytics.CallStatic("addTags", jsonStringFromList(tags));
            }
            AndroidJNI.PopLocalFrame(IntPtr.Zero);
        }
        
        /// <summary>
        /// Removes tags from the user's tags
        /// </summary>
        /// <param name="tags">The tags list we want to remove.</param>
        public static void RemoveTags(List<string> tags)
        {
            AndroidJNI.PushLocalFrame(100);
            using (var jniSoomlaAnalytics = new AndroidJavaClass("com.soomla.traceback.unity.SoomlaTraceback"))
            {
                // Uses the same encoding as AddTags, so a tag is removed only if its string
                // matches exactly.
                jniSoomlaAnalytics.CallStatic("removeTags", jsonStringFromList(tags));
            }
            AndroidJNI.PopLocalFrame(IntPtr.Zero);
        }
        
        /// <summary>
        /// Logs an In-App purchase has been completed.
        /// </summary>
        /// <param name="itemId">In-app item id.</param>
        /// <param name="amount">Amount.</param>
        /// <param name="currency">Currency.</param>
        public static void OnInAppPurchaseCompleted(string itemId, double amount, string currency)
        {
            AndroidJNI.PushLocalFrame(100);
            using (var jniSoomlaAnalytics = new AndroidJavaClass("com.soomla.traceback.unity.SoomlaTraceback"))
            {
                // The amount is sent as a double and the currency code as given; neither is
                // checked here.
                jniSoomlaAnalytics.CallStatic("onInAppPurchaseCompleted", itemId, amount, currency);
            }
            AndroidJNI.PopLocalFrame(IntPtr.Zero);
        }


        /// <summary>
        /// Builds the JSON text of the list, adding each string in order and keeping duplicates. A
        /// null or empty list gives an empty string.
        /// </summary>
        private static string jsonStringFromList(List<string> list)
        {
            if (list == null || list.Count == 0) {
                return string.Empty;
            }

            JSONObject listObject = new JSONObject();
            foreach(string s in list) {
                listObject.Add(s);
            }

            return listObject.ToString();
        }
    }
}
