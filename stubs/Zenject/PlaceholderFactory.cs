// Stand-in for Zenject's PlaceholderFactory (outside library): builds the type bound for TValue with the factory arguments.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenject
{
    public class PlaceholderFactory<TValue> : IFactory<TValue>
    {
        [Inject]
        private DiContainer _container = null;

        protected virtual IEnumerable<Type> ParamTypes => Type.EmptyTypes;

        public virtual TValue Create()
        {
            if (ParamTypes.Any())
            {
                throw new ZenjectException($"Factory '{GetType().Name}' needs arguments: call Create with them");
            }
            return CreateInternal(new List<TypeValuePair>());
        }

        protected TValue CreateInternal(List<TypeValuePair> args)
        {
            if (_container == null)
            {
                throw new ZenjectException($"Factory '{GetType().Name}' was not injected by a DiContainer");
            }
            return (TValue)_container.InstantiateBound(typeof(TValue), args);
        }
    }
}
