// Stand-in for Zenject's PlaceholderFactory (outside library): builds the type bound for TValue with the factory arguments.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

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

        // A binding of the matching IFactory<..., TValue> (e.g. a hand-written sub-factory) takes over the creation.
        protected TValue CreateInternal(List<TypeValuePair> args)
        {
            if (_container == null)
            {
                throw new ZenjectException($"Factory '{GetType().Name}' was not injected by a DiContainer");
            }
            var types = ParamTypes.Concat(new[] { typeof(TValue) }).ToArray();
            if (types.Length <= 3)
            {
                var generic = types.Length == 1 ? typeof(IFactory<>) : types.Length == 2 ? typeof(IFactory<,>) : typeof(IFactory<,,>);
                var subType = generic.MakeGenericType(types);
                var sub = _container.HasBinding(subType) ? _container.Resolve(subType) : null;
                if (sub != null && !(sub is PlaceholderFactory<TValue>))
                {
                    var values = args.Select(a => a.Value).ToArray();
                    return (TValue)subType.GetMethod("Create").Invoke(sub, BindingFlags.DoNotWrapExceptions, null, values, null);
                }
            }
            return (TValue)_container.InstantiateBound(typeof(TValue), args);
        }
    }
}
