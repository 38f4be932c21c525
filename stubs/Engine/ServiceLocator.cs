// Stand-in for the test engine's service locator: instances and types registered by service type;
// a type is built through its constructor, its parameters located in turn, and a singleton is
// kept once built.
using System;
using System.Collections.Generic;
using System.Linq;

namespace nCrunch.Common
{
    public class ServiceLocator
    {
        public enum LifeStyleType
        {
            Transient,
            Singleton
        }

        private readonly object _lock = new object();
        private readonly Dictionary<Type, Func<object>> _factories = new Dictionary<Type, Func<object>>();

        public static ServiceLocator Instance { get; } = new ServiceLocator();

        public void AddInstance<T>(T instance)
        {
            lock (_lock)
                _factories[typeof(T)] = () => instance;
        }

        public void AddType<TService, TImpl>(LifeStyleType lifeStyle = LifeStyleType.Transient) where TImpl : TService
        {
            Func<object> build = () => create(typeof(TImpl));
            if (lifeStyle == LifeStyleType.Singleton)
            {
                var single = new Lazy<object>(build);
                build = () => single.Value;
            }
            lock (_lock)
                _factories[typeof(TService)] = build;
        }

        public bool Contains<T>()
        {
            lock (_lock)
                return _factories.ContainsKey(typeof(T));
        }

        public static T Get<T>() => (T) Instance.get(typeof(T));

        private object get(Type service)
        {
            Func<object> factory;
            lock (_lock)
            {
                if (!_factories.TryGetValue(service, out factory))
                    throw new InvalidOperationException($"No service of type {service.Name} is registered");
            }
            return factory();
        }

        private object create(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters().Select(p => get(p.ParameterType)).ToArray());
        }
    }
}
