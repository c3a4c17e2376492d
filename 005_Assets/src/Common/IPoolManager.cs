/*
 * Creates objects or Unity components by generic type or by a runtime Type, passing any extra
 * arguments as a params object array.
 */
using System;
using UnityEngine;

namespace Common
{
    public interface IPoolManager
    {
        T Create<T>(params object[] args);
        object Create(Type concreteType, params object[] args);

        T CreateComponent<T>(params object[] args) where T : Component;

        Component CreateComponent(Type componentType, params object[] args);
    }
}
