// Stand-in for Zenject's DiContainer (outside library): a small working DI container.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ModestTree;
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// Unlike Zenject's DiContainer, there are no parent or sub-containers, no validation pass and
    /// no creation of Unity objects such as prefabs, new GameObjects or components. Every instance
    /// is built through reflection, and asking for a Component type throws.
    /// </summary>
    public class DiContainer
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private readonly List<BindingBuilder> _bindings = new List<BindingBuilder>();
        private readonly Dictionary<Type, object> _singletons = new Dictionary<Type, object>();
        private readonly List<Type> _building = new List<Type>();

        public DiContainer()
        {
            BindInstance(this);
        }

        public BindingBuilder Bind<TContract>() => Bind(typeof(TContract));

        public BindingBuilder Bind(params Type[] contractTypes)
        {
            var binding = new BindingBuilder(contractTypes);
            _bindings.Add(binding);
            return binding;
        }

        public BindingBuilder BindInstance<T>(T instance) => Bind<T>().FromInstance(instance);

        public BindingBuilder BindInterfacesTo<T>() => BindInterfacesTo(typeof(T));

        public BindingBuilder BindInterfacesTo(Type type) => Bind(type.GetInterfaces()).To(type);

        public BindingBuilder BindInterfacesAndSelfTo<T>() => BindInterfacesAndSelfTo(typeof(T));

        public BindingBuilder BindInterfacesAndSelfTo(Type type) => Bind(type.GetInterfaces().Append(type).ToArray()).To(type);

        public T Resolve<T>() => (T)Resolve(typeof(T));

        public object Resolve(Type type) => Get(type, null, null, false, out _);

        public List<T> ResolveAll<T>() => (List<T>)ResolveAll(typeof(T));

        public IList ResolveAll(Type type) => (IList)MakeList(typeof(List<>).MakeGenericType(type), type, GetAll(type, null, null));

        public T Instantiate<T>(params object[] extraArgs) => (T)Instantiate(typeof(T), (IEnumerable<object>)extraArgs);

        public object Instantiate(Type type, params object[] extraArgs) => Instantiate(type, (IEnumerable<object>)extraArgs);

        public object Instantiate(Type type, IEnumerable<object> extraArgs) => Build(type, ToPairs(extraArgs), null);

        public void Inject(object instance) => Inject(instance, null);

        public void Inject(object instance, IEnumerable<object> extraArgs)
        {
            var args = ToPairs(extraArgs);
            InjectMembers(instance, args);
            CheckUsed(instance.GetType(), args);
        }

        public void ResolveRoots()
        {
            foreach (var binding in _bindings.Where(b => b.IsNonLazy).ToList())
            {
                foreach (var contract in binding.Contracts.GroupBy(c => binding.Concrete ?? c).Select(g => g.First()).ToList())
                {
                    Provide(binding, contract, null);
                }
            }
        }

        internal object InstantiateBound(Type contract, List<TypeValuePair> args)
        {
            var binding = Find(contract, null).FirstOrDefault();
            var type = binding == null ? contract : binding.HasInstance && binding.Instance != null ? binding.Instance.GetType() : binding.Concrete ?? contract;
            return Build(type, new List<TypeValuePair>(args), null);
        }

        private List<BindingBuilder> Find(Type type, object id) => _bindings.Where(b => b.Contracts.Contains(type) && Equals(b.Id, id)).ToList();

        private List<object> GetAll(Type type, object id, Type owner) => Find(type, id).Select(b => Provide(b, type, owner)).ToList();

        private object Get(Type type, object id, Type owner, bool optional, out bool found)
        {
            var matches = Find(type, id);
            found = true;
            if (matches.Count == 1)
            {
                return Provide(matches[0], type, owner);
            }
            if (matches.Count > 1)
            {
                throw new ZenjectException($"Found multiple bindings of '{Describe(type, id)}'{Where(owner)}: use ResolveAll or a List");
            }
            var element = ElementType(type);
            if (element != null)
            {
                return MakeList(type, element, GetAll(element, id, owner));
            }
            found = false;
            if (optional)
            {
                return null;
            }
            throw new ZenjectException($"Unable to resolve '{Describe(type, id)}'{Where(owner)}");
        }

        private object Provide(BindingBuilder binding, Type contract, Type owner)
        {
            if (binding.HasInstance)
            {
                return binding.Instance;
            }
            var concrete = binding.Concrete ?? contract;
            if (binding.Scope != BindingBuilder.ScopeKind.Single)
            {
                return Build(concrete, ToPairs(binding.Arguments), null);
            }
            if (_singletons.TryGetValue(concrete, out var existing))
            {
                return existing;
            }
            return Build(concrete, ToPairs(binding.Arguments), instance => _singletons[concrete] = instance);
        }

        private object Build(Type type, List<TypeValuePair> args, Action<object> store)
        {
            if (type.IsAbstract || type.IsInterface || type.ContainsGenericParameters)
            {
                throw new ZenjectException($"Cannot instantiate abstract type '{type.PrettyName()}'{Where(_building.LastOrDefault())}");
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                throw new ZenjectException($"'{type.PrettyName()}' is a Component and cannot be created with new: add it as a component");
            }
            if (_building.Contains(type))
            {
                var chain = _building.Skip(_building.IndexOf(type)).Append(type).Select(t => t.PrettyName());
                throw new ZenjectException("Circular dependency: " + string.Join(" -> ", chain));
            }
            var ctor = ChooseConstructor(type);
            object instance;
            _building.Add(type);
            try
            {
                var values = ctor == null ? null : ctor.GetParameters().Select(p => ParameterValue(p, args, type)).ToArray();
                instance = ctor == null ? Activator.CreateInstance(type) : ctor.Invoke(BindingFlags.DoNotWrapExceptions, null, values, null);
            }
            finally
            {
                _building.RemoveAt(_building.Count - 1);
            }
            store?.Invoke(instance);
            InjectMembers(instance, args);
            CheckUsed(type, args);
            return instance;
        }

        private static ConstructorInfo ChooseConstructor(Type type)
        {
            var all = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var marked = all.FirstOrDefault(c => c.IsDefined(typeof(InjectAttributeBase), true));
            return marked ?? all.OrderByDescending(c => c.IsPublic).ThenByDescending(c => c.GetParameters().Length).FirstOrDefault();
        }

        private void InjectMembers(object instance, List<TypeValuePair> args)
        {
            var owner = instance.GetType();
            var chain = new List<Type>();
            for (var t = owner; t != null && t != typeof(object); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            foreach (var type in chain)
            {
                foreach (var field in type.GetFields(Members).Where(f => f.IsDefined(typeof(InjectAttributeBase), true)))
                {
                    var value = Value(field.FieldType, field.GetCustomAttribute<InjectAttributeBase>(), false, args, owner, out var found);
                    if (found)
                    {
                        field.SetValue(instance, value);
                    }
                }
                foreach (var property in type.GetProperties(Members).Where(p => p.IsDefined(typeof(InjectAttributeBase), true)))
                {
                    var value = Value(property.PropertyType, property.GetCustomAttribute<InjectAttributeBase>(), false, args, owner, out var found);
                    if (found)
                    {
                        property.SetValue(instance, value);
                    }
                }
            }
            foreach (var method in chain.SelectMany(t => t.GetMethods(Members)).Where(m => m.IsDefined(typeof(InjectAttributeBase), true)))
            {
                var values = method.GetParameters().Select(p => ParameterValue(p, args, owner)).ToArray();
                method.Invoke(instance, BindingFlags.DoNotWrapExceptions, null, values, null);
            }
        }

        private object ParameterValue(ParameterInfo parameter, List<TypeValuePair> args, Type owner)
        {
            var attr = parameter.GetCustomAttribute<InjectAttributeBase>();
            var value = Value(parameter.ParameterType, attr, parameter.HasDefaultValue, args, owner, out var found);
            return found ? value : parameter.HasDefaultValue ? parameter.DefaultValue : null;
        }

        // Extra arguments are matched by type, first unused one wins; otherwise the container resolves it.
        private object Value(Type type, InjectAttributeBase attr, bool optional, List<TypeValuePair> args, Type owner, out bool found)
        {
            var index = args.FindIndex(a => type.IsAssignableFrom(a.Type));
            if (index >= 0)
            {
                found = true;
                var value = args[index].Value;
                args.RemoveAt(index);
                return value;
            }
            return Get(type, attr?.Id, owner, optional || (attr != null && attr.Optional), out found);
        }

        private static Type ElementType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            var definition = type.IsGenericType ? type.GetGenericTypeDefinition() : null;
            var isList = definition == typeof(List<>) || definition == typeof(IList<>) || definition == typeof(IEnumerable<>);
            return isList ? type.GetGenericArguments()[0] : null;
        }

        private static object MakeList(Type type, Type element, List<object> items)
        {
            if (type.IsArray)
            {
                var array = Array.CreateInstance(element, items.Count);
                for (var i = 0; i < items.Count; i++)
                {
                    array.SetValue(items[i], i);
                }
                return array;
            }
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
            items.ForEach(item => list.Add(item));
            return list;
        }

        private static List<TypeValuePair> ToPairs(IEnumerable<object> values)
        {
            var pairs = new List<TypeValuePair>();
            foreach (var value in values ?? Enumerable.Empty<object>())
            {
                if (value == null)
                {
                    throw new ZenjectException("Cannot pass null as an extra argument: its type is unknown");
                }
                pairs.Add(new TypeValuePair(value.GetType(), value));
            }
            return pairs;
        }

        private static void CheckUsed(Type type, List<TypeValuePair> args)
        {
            if (args.Count > 0)
            {
                var names = string.Join(", ", args.Select(a => a.Type.PrettyName()));
                throw new ZenjectException($"Passed unused extra arguments ({names}) while building '{type.PrettyName()}'");
            }
        }

        private static string Describe(Type type, object id) => id == null ? type.PrettyName() : $"{type.PrettyName()}' with id '{id}";

        private string Where(Type owner)
        {
            if (owner == null)
            {
                return "";
            }
            var graph = _building.Count > 1 ? " (object graph: " + string.Join(" -> ", _building.Select(t => t.PrettyName())) + ")" : "";
            return $" while building '{owner.PrettyName()}'{graph}";
        }
    }
}
