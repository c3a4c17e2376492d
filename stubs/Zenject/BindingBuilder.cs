// Stand-in for Zenject's fluent binder classes (outside library): one binder for To/FromInstance/As/WithId/WithArguments/NonLazy.
using System;
using System.Collections.Generic;
using System.Linq;
using ModestTree;

namespace Zenject
{
    public class BindingBuilder
    {
        internal enum ScopeKind
        {
            None,
            Transient,
            Single
        }

        internal readonly List<Type> Contracts;
        internal Type Concrete;
        internal object Id;
        internal ScopeKind Scope;
        internal bool HasInstance;
        internal object Instance;
        internal bool IsNonLazy;
        internal object[] Arguments = new object[0];

        internal BindingBuilder(IEnumerable<Type> contracts)
        {
            Contracts = contracts.ToList();
        }

        public BindingBuilder To<TConcrete>() => To(typeof(TConcrete));

        public BindingBuilder To(Type concreteType)
        {
            CheckDerives(concreteType);
            Concrete = concreteType;
            return this;
        }

        public BindingBuilder FromInstance(object instance)
        {
            if (instance != null)
            {
                CheckDerives(instance.GetType());
            }
            HasInstance = true;
            Instance = instance;
            return this;
        }

        public BindingBuilder AsSingle() => SetScope(ScopeKind.Single);

        public BindingBuilder AsTransient() => SetScope(ScopeKind.Transient);

        public BindingBuilder WithId(object id)
        {
            Id = id;
            return this;
        }

        public BindingBuilder WithArguments(params object[] args)
        {
            Arguments = args;
            return this;
        }

        public BindingBuilder NonLazy()
        {
            IsNonLazy = true;
            return this;
        }

        private BindingBuilder SetScope(ScopeKind scope)
        {
            Scope = scope;
            return this;
        }

        private void CheckDerives(Type type)
        {
            foreach (var contract in Contracts.Where(c => !c.IsAssignableFrom(type)))
            {
                throw new ZenjectException($"'{type.PrettyName()}' does not derive from '{contract.PrettyName()}'");
            }
        }
    }
}
