// Stand-in for the Soomla SDK's singleton base classes (vendor SDK, not rebuilt): one live
// component per type, made on a new scene object on first use.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Traceback.Singletons
{
    public abstract class UnitySingleton : MonoBehaviour
    {
        private static readonly Dictionary<Type, UnitySingleton> Instances = new Dictionary<Type, UnitySingleton>();

        static UnitySingleton()
        {
            TracebackNative.Register();
        }

        protected virtual bool DontDestroySingleton => false;

        public static T GetSynchronousCodeGeneratedInstance<T>() where T : CodeGeneratedSingleton
        {
            UnitySingleton instance;
            if (!Instances.TryGetValue(typeof(T), out instance) || instance == null)
            {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
                Instances[typeof(T)] = instance;
                if (instance.DontDestroySingleton)
                {
                    DontDestroyOnLoad(instance.gameObject);
                }
                instance.InitAfterRegisteringAsSingleInstance();
            }
            return (T) instance;
        }

        protected virtual void InitAfterRegisteringAsSingleInstance()
        {
        }
    }

    public abstract class CodeGeneratedSingleton : UnitySingleton
    {
    }
}
