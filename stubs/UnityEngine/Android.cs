// Stand-in for UnityEngine's Android bridge (Unity engine, not rebuilt): plain objects that call nothing, since native Android SDKs are not rebuilt here,
// except a static call to a Java class that a stand-in SDK plays (NativeClasses).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class AndroidJNI
    {
        public static int PushLocalFrame(int capacity) => 0;
        public static IntPtr PopLocalFrame(IntPtr ptr) => IntPtr.Zero;
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) => this.className = className;

        public string className { get; }
        public T Call<T>(string methodName, params object[] args) => Default<T>();
        public T CallStatic<T>(string methodName, params object[] args) => Default<T>();
        public T Get<T>(string fieldName) => Default<T>();
        public T GetStatic<T>(string fieldName) => Default<T>();
        private static T Default<T>() => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(null) : default(T);

        public void Call(string methodName, params object[] args)
        {
        }

        /// <summary>The Java classes that stand-in SDKs play, by class name: static calls go to them.</summary>
        public static readonly Dictionary<string, Action<string, object[]>> NativeClasses = new Dictionary<string, Action<string, object[]>>();

        public void CallStatic(string methodName, params object[] args)
        {
            if (className != null && NativeClasses.TryGetValue(className, out var native))
            {
                native(methodName, args);
            }
        }

        public void Set<T>(string fieldName, T val)
        {
        }

        public void SetStatic<T>(string fieldName, T val)
        {
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
