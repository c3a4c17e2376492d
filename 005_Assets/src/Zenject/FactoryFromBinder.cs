/*
 * A fluent factory binder for a factory that takes two parameters, saying where created objects
 * come from. FromMethod and FromFactory each store a function that builds the provider once it is
 * given a container. FromSubContainerResolve hands off instead to a separate binder that resolves
 * from a sub-container.
 */
using System;
using System.Collections.Generic;

namespace Zenject
{
    public class FactoryFromBinder<TParam1, TParam2, TContract> : FactoryFromBinderBase<TContract>
    {
        public FactoryFromBinder(BindInfo bindInfo, FactoryBindInfo factoryBindInfo)
            : base(bindInfo, factoryBindInfo)
        {
        }

        public ConditionCopyNonLazyBinder FromMethod(Func<DiContainer, TParam1, TParam2, TContract> method)
        {
            // The method receives the container along with the factory's two arguments for each
            // object it creates.
            ProviderFunc = (container) => new MethodProviderWithContainer<TParam1, TParam2, TContract>(method);
            return this;
        }

        public ConditionCopyNonLazyBinder FromFactory<TSubFactory>()
            where TSubFactory : IFactory<TParam1, TParam2, TContract>
        {
            // The sub-factory is built with an empty list of extra arguments, so it gets only what
            // the container itself supplies.
            ProviderFunc = (container) => new FactoryProvider<TParam1, TParam2, TContract, TSubFactory>(
                    container, new List<TypeValuePair>());
            return this;
        }

        public FactorySubContainerBinder<TParam1, TParam2, TContract> FromSubContainerResolve()
        {
            // Passing a null identifier resolves from the sub-container without an id.
            return FromSubContainerResolve(null);
        }

        public FactorySubContainerBinder<TParam1, TParam2, TContract> FromSubContainerResolve(object subIdentifier)
        {
            return new FactorySubContainerBinder<TParam1, TParam2, TContract>(
                    BindInfo, FactoryBindInfo, subIdentifier);
        }
    }
}
