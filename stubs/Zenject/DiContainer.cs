// Stand-in for Extenject's DiContainer (Zenject, not served): a working container. Each contract type keeps a list of
// providers; AsSingle shares one instance per concrete type; IList<T>/List<T>/IEnumerable<T> get every binding of T;
// LazyInject<T> resolves on first use; an open generic binding is closed on request; a child container asks its parent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Zenject
{
    public class DiContainer
    {
        private readonly Dictionary<Type, List<Provider>> _providers = new Dictionary<Type, List<Provider>>();
        private readonly Dictionary<Type, object> _singletons = new Dictionary<Type, object>();
        private readonly List<Type> _bindingOrder = new List<Type>();
        private readonly HashSet<Type> _resolving = new HashSet<Type>();

        public DiContainer(DiContainer parent = null)
        {
            Parent = parent;
        }

        public DiContainer Parent { get; }

        public ConcreteBinder Bind<TContract>() => Bind(typeof(TContract));

        public ConcreteBinder Bind(params Type[] contractTypes) => new ConcreteBinder(this, contractTypes);

        public ConcreteBinder BindInterfacesTo<TConcrete>() => BindInterfacesTo(typeof(TConcrete));

        public ConcreteBinder BindInterfacesTo(Type concreteType) =>
            new ConcreteBinder(this, concreteType.GetInterfaces()).To(concreteType);

        public ConcreteBinder BindInterfacesAndSelfTo<TConcrete>() => BindInterfacesAndSelfTo(typeof(TConcrete));

        public ConcreteBinder BindInterfacesAndSelfTo(Type concreteType) =>
            new ConcreteBinder(this, concreteType.GetInterfaces().Append(concreteType).ToArray()).To(concreteType);

        public void BindInstance<TContract>(TContract instance) => Bind<TContract>().FromInstance(instance);

        public void Unbind<TContract>() => Unbind(typeof(TContract));

        public void Unbind(Type contractType) => _providers.Remove(contractType);

        public bool HasBinding(Type contractType) =>
            _providers.ContainsKey(contractType) || Parent != null && Parent.HasBinding(contractType);

        internal void AddProvider(Type contractType, Provider provider)
        {
            if (!_providers.TryGetValue(contractType, out var list))
                _providers[contractType] = list = new List<Provider>();
            list.Add(provider);
            _bindingOrder.Add(contractType);
        }

        public TContract Resolve<TContract>() => (TContract)Resolve(typeof(TContract));

        public object Resolve(Type contractType)
        {
            if (TryResolve(contractType, out var instance))
                return instance;
            throw new ZenjectException($"Unable to resolve '{contractType}'.");
        }

        // Every instance bound under the contract, in binding order, the parent's first.
        public List<object> ResolveAll(Type contractType)
        {
            var result = Parent?.ResolveAll(contractType) ?? new List<object>();
            if (_providers.TryGetValue(contractType, out var providers))
                result.AddRange(providers.ToArray().Select(provider => provider.GetInstance(this, contractType)));
            return result;
        }

        private bool TryResolve(Type contractType, out object instance)
        {
            if (_providers.TryGetValue(contractType, out var providers) && providers.Count > 0)
            {
                if (providers.Count > 1)
                    throw new ZenjectException($"Found multiple matches when only one was expected for type '{contractType}'.");
                instance = providers[0].GetInstance(this, contractType);
                return true;
            }

            if (contractType == typeof(DiContainer))
            {
                instance = this;
                return true;
            }

            if (contractType.IsGenericType)
            {
                var definition = contractType.GetGenericTypeDefinition();
                var argument = contractType.GetGenericArguments()[0];
                if (definition == typeof(IList<>) || definition == typeof(List<>) || definition == typeof(IEnumerable<>)
                    || definition == typeof(IReadOnlyList<>) || definition == typeof(IReadOnlyCollection<>))
                {
                    var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(argument));
                    foreach (var item in ResolveAll(argument))
                        list.Add(item);
                    instance = list;
                    return true;
                }

                if (definition == typeof(LazyInject<>))
                {
                    instance = Activator.CreateInstance(contractType, this);
                    return true;
                }

                if (_providers.TryGetValue(definition, out var openProviders) && openProviders.Count > 0)
                {
                    instance = openProviders[0].GetInstance(this, contractType);
                    return true;
                }
            }

            if (Parent != null && Parent.TryResolve(contractType, out instance))
                return true;

            instance = null;
            return false;
        }

        public TConcrete Instantiate<TConcrete>(IEnumerable<object> extraArgs = null) =>
            (TConcrete)Instantiate(typeof(TConcrete), extraArgs);

        public object Instantiate(Type concreteType, IEnumerable<object> extraArgs = null)
        {
            var args = extraArgs?.ToList() ?? new List<object>();
            var instance = Construct(concreteType, args);
            // Unused extra arguments are dropped silently here, while Zenject throws when
            // arguments passed in are not consumed.
            Inject(instance, args);
            return instance;
        }

        // A single instance is known before its fields are injected, so that an [Inject] field may close a circle,
        // as in Zenject.
        internal object InstantiateSingle(Type concreteType, IEnumerable<object> extraArgs)
        {
            if (_singletons.TryGetValue(concreteType, out var instance))
                return instance;
            var args = extraArgs?.ToList() ?? new List<object>();
            instance = Construct(concreteType, args);
            _singletons[concreteType] = instance;
            Inject(instance, args);
            return instance;
        }

        private object Construct(Type concreteType, List<object> args)
        {
            if (!_resolving.Add(concreteType))
                throw new ZenjectException($"Found circular dependency when creating type '{concreteType}' (while creating {string.Join(", ", _resolving.Select(t => t.Name))}).");
            try
            {
                var constructors = concreteType.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                var constructor = constructors.FirstOrDefault(c => c.IsDefined(typeof(InjectAttribute)))
                                  ?? constructors.Where(c => c.IsPublic).OrderBy(c => c.GetParameters().Length).FirstOrDefault()
                                  ?? constructors.OrderBy(c => c.GetParameters().Length).First();
                return constructor.Invoke(constructor.GetParameters().Select(p => ResolveMember(p.ParameterType, p, args, concreteType)).ToArray());
            }
            finally
            {
                _resolving.Remove(concreteType);
            }
        }

        // Fills the [Inject] fields and properties, then calls the [Inject] methods, base classes first.
        public void Inject(object injectable, IEnumerable<object> extraArgs = null)
        {
            var args = extraArgs?.ToList() ?? new List<object>();
            var types = new List<Type>();
            for (var type = injectable.GetType(); type != null && type != typeof(object); type = type.BaseType)
                types.Insert(0, type);
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (var type in types)
            {
                foreach (var field in type.GetFields(flags).Where(f => f.IsDefined(typeof(InjectAttribute))))
                    field.SetValue(injectable, ResolveMember(field.FieldType, field, args, type));
                foreach (var property in type.GetProperties(flags).Where(p => p.IsDefined(typeof(InjectAttribute))))
                    property.SetValue(injectable, ResolveMember(property.PropertyType, property, args, type));
            }
            foreach (var type in types)
            foreach (var method in type.GetMethods(flags).Where(m => m.IsDefined(typeof(InjectAttribute))))
                method.Invoke(injectable, method.GetParameters().Select(p => ResolveMember(p.ParameterType, p, args, type)).ToArray());
        }

        private object ResolveMember(Type type, ICustomAttributeProvider member, List<object> args, Type owner)
        {
            var extra = args.FirstOrDefault(type.IsInstanceOfType);
            if (extra != null)
            {
                args.Remove(extra);
                return extra;
            }
            if (TryResolve(type, out var instance))
                return instance;
            // Only Optional is read here, and the attribute's Id is ignored, while Zenject matches
            // it against bindings made WithId.
            var inject = member.GetCustomAttributes(typeof(InjectAttribute), false).OfType<InjectAttribute>().FirstOrDefault();
            if (inject is { Optional: true } || member is ParameterInfo { HasDefaultValue: true })
                return member is ParameterInfo { HasDefaultValue: true } parameter ? parameter.DefaultValue : null;
            throw new ZenjectException($"Unable to resolve '{type}' while building object with type '{owner}'.");
        }

        internal object GetSingleton(Type concreteType, Func<object> create)
        {
            if (_singletons.TryGetValue(concreteType, out var instance))
                return instance;
            instance = create();
            _singletons[concreteType] = instance;
            return instance;
        }

        // The instances bound under IInitializable, ITickable or IDisposable, in binding order.
        internal List<T> ResolveAllLocal<T>() =>
            _providers.TryGetValue(typeof(T), out var providers)
                ? providers.ToArray().Select(provider => (T)provider.GetInstance(this, typeof(T))).ToList()
                : new List<T>();
    }

    public class Provider
    {
        public Type ConcreteType { get; set; }
        public object Instance { get; set; }
        public object[] Arguments { get; set; }
        public bool HasInstance { get; set; }
        public Func<DiContainer, object> Method { get; set; }
        public bool Single { get; set; }

        public object GetInstance(DiContainer container, Type requestedType)
        {
            // An instance bound with FromInstance is returned as given here and never injected,
            // while Zenject injects it before its first use.
            if (HasInstance)
                return Instance;
            if (Method != null)
                return Single ? container.GetSingleton(ConcreteType ?? requestedType, () => Method(container)) : Method(container);
            var concreteType = ConcreteType ?? requestedType;
            if (concreteType.IsGenericTypeDefinition)
                concreteType = concreteType.MakeGenericType(requestedType.GetGenericArguments());
            return Single
                ? container.InstantiateSingle(concreteType, Arguments)
                : container.Instantiate(concreteType, Arguments);
        }
    }

    public class ConcreteBinder
    {
        private readonly Provider _provider = new Provider();

        public ConcreteBinder(DiContainer container, Type[] contractTypes)
        {
            foreach (var contractType in contractTypes)
                container.AddProvider(contractType, _provider);
        }

        public ConcreteBinder To<TConcrete>() => To(typeof(TConcrete));

        public ConcreteBinder To(Type concreteType)
        {
            // There is no check here that the concrete type derives from each contract. Zenject
            // rejects such a binding when it is made, so here a mismatch only shows up later, when
            // the instance is cast or used.
            _provider.ConcreteType = concreteType;
            return this;
        }

        public ConcreteBinder FromInstance(object instance)
        {
            _provider.Instance = instance;
            _provider.HasInstance = true;
            return this;
        }

        public ConcreteBinder FromMethod<TConcrete>(Func<DiContainer, TConcrete> method)
        {
            _provider.Method = container => method(container);
            return this;
        }

        public ConcreteBinder FromFactory<TFactory>() where TFactory : IFactory<object> =>
            FromMethod(container => container.Instantiate<TFactory>().Create());

        public ConcreteBinder AsSingle()
        {
            _provider.Single = true;
            return this;
        }

        public ConcreteBinder WithArguments(params object[] arguments)
        {
            _provider.Arguments = arguments;
            return this;
        }

        public ConcreteBinder AsTransient()
        {
            _provider.Single = false;
            return this;
        }
    }

    [ZenjectAllowDuringValidation]
    public class LazyInject<T> : IValidatable, IDisposable
    {
        private DiContainer _container;
        private bool _hasValue;
        private T _value;

        public LazyInject(DiContainer container)
        {
            _container = container;
        }

        public T Value
        {
            get
            {
                if (!_hasValue)
                {
                    _value = _container.Resolve<T>();
                    _hasValue = true;
                }
                return _value;
            }
        }

        void IValidatable.Validate()
        {
        }

        public void Dispose()
        {
            _container = null;
            _value = default;
        }
    }
}
