/*
 * Builds objects on request through a Zenject container, or builds a Component by adding it to a
 * new GameObject named after its type. The plain Create overloads pass the type and arguments to
 * the container and turn a null result into a UnityException. The component overloads do not use
 * the container.
 */
using System;
using UnityEngine;

namespace Common
{
    public class PoolManager : IPoolManager
    {
        private readonly Zenject.DiContainer _container;

        public PoolManager(Zenject.DiContainer container)
        {
            _container = container;
        }

        public object Create(Type concreteType, params object[] args)
        {
            // The args are handed to the container as extra values for the new object's injection.
            var instance = _container.Instantiate(concreteType, args);
            if (instance == null) {
                throw new UnityException($"Missing Factory<{concreteType}>");
            }
            return instance;
        }

        public T Create<T>(params object[] args)
        {
            var instance = _container.Instantiate<T>(args);
            if (instance == null) {
                throw new UnityException($"Missing Factory<{typeof(T)}>");
            }
            return instance;
        }

        public T CreateComponent<T>(params object[] args) where T : Component
        {
            var type = typeof(T);
            // Each call makes a separate GameObject, so typeof(Rigidbody) twice gives two objects
            // both named "Rigidbody".
            var go = new GameObject(type.Name);
            var instance = go.AddComponent<T>();
            return instance;
        }
        
        public Component CreateComponent(Type componentType, params object[] args)
        {
            var go = new GameObject(componentType.Name);
            var instance = go.AddComponent(componentType);
            return instance;
        }
        
    }
}
