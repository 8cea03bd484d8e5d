// Stand-in for Zenject (dependency injection): bindings by type and id, single instances per
// concrete type, injection into constructors, fields and properties marked [Inject], installers,
// and a scene context that runs a scene's installers and injects its behaviours.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// Unlike Zenject's attribute, this one cannot mark methods or constructors and has no Optional
    /// flag, so every member marked with it needs a binding or Resolve throws.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class InjectAttribute : Attribute
    {
        public object Id { get; set; }
    }

    public class DiContainer
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private readonly Dictionary<(Type, object), Func<object>> _providers = new Dictionary<(Type, object), Func<object>>();
        private readonly Dictionary<Type, object> _singles = new Dictionary<Type, object>();

        public DiContainer()
        {
            Bind<DiContainer>().FromInstance(this).AsSingle();
        }

        public Binder Bind<TContract>()
        {
            return new Binder(this, new[] { typeof(TContract) });
        }

        public Binder BindAllInterfaces<T>()
        {
            return new Binder(this, typeof(T).GetInterfaces());
        }

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T), null);
        }

        /// <summary>
        /// A new instance, taking constructor arguments from args by type before the bindings.
        /// </summary>
        public T Instantiate<T>(params object[] args)
        {
            object instance = Construct(typeof(T), args);
            Inject(instance);
            return (T)instance;
        }

        public void Inject(object target)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(Members))
                {
                    if (field.GetCustomAttribute<InjectAttribute>() is InjectAttribute inject)
                    {
                        field.SetValue(target, Resolve(field.FieldType, inject.Id));
                    }
                }
                foreach (PropertyInfo property in type.GetProperties(Members))
                {
                    if (property.GetCustomAttribute<InjectAttribute>() is InjectAttribute inject)
                    {
                        property.SetValue(target, Resolve(property.PropertyType, inject.Id));
                    }
                }
            }
        }

        internal void AddProvider(Type contract, object id, Func<object> provider)
        {
            _providers[(contract, id)] = provider;
        }

        /// <summary>
        /// One instance per concrete type, kept before its fields are injected so that two
        /// singles may inject each other.
        /// </summary>
        internal object Single(Type concrete)
        {
            if (!_singles.TryGetValue(concrete, out object instance))
            {
                instance = Construct(concrete, Array.Empty<object>());
                _singles[concrete] = instance;
                Inject(instance);
            }
            return instance;
        }

        private object Resolve(Type type, object id)
        {
            if (!_providers.TryGetValue((type, id), out Func<object> provider))
            {
                throw new InvalidOperationException($"Unable to resolve {type.Name}" + (id == null ? "" : $" with id {id}"));
            }
            return provider();
        }

        private object Construct(Type type, object[] args)
        {
            ConstructorInfo constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var extraArgs = new List<object>(args);
            object[] values = constructor.GetParameters().Select(parameter =>
            {
                object arg = extraArgs.FirstOrDefault(parameter.ParameterType.IsInstanceOfType);
                if (arg == null)
                {
                    return Resolve(parameter.ParameterType, parameter.GetCustomAttribute<InjectAttribute>()?.Id);
                }
                extraArgs.Remove(arg);
                return arg;
            }).ToArray();
            return constructor.Invoke(values);
        }
    }

    public class Binder
    {
        private readonly DiContainer _container;
        private readonly Type[] _contracts;
        private Type _concrete;
        private object _id;
        private Func<object> _instance;

        internal Binder(DiContainer container, Type[] contracts)
        {
            _container = container;
            _contracts = contracts;
        }

        public Binder To<TConcrete>()
        {
            _concrete = typeof(TConcrete);
            return this;
        }

        public Binder WithId(object id)
        {
            _id = id;
            return this;
        }

        public Binder FromInstance(object instance)
        {
            _instance = () => instance;
            return this;
        }

        /// <summary>
        /// Providers are added only here, so a binding never finished with AsSingle resolves to
        /// nothing, where Zenject would treat it as transient and make a new instance on each
        /// resolve.
        /// </summary>
        public void AsSingle()
        {
            foreach (Type contract in _contracts)
            {
                Type concrete = _concrete ?? contract;
                _container.AddProvider(contract, _id, _instance ?? (() => _container.Single(concrete)));
            }
        }
    }

    public abstract class MonoInstaller : MonoBehaviour
    {
        public DiContainer Container { get; internal set; }

        public abstract void InstallBindings();
    }

    /// <summary>
    /// Its installers bind into a new container, which then injects every behaviour of the scene.
    /// Behaviours wake in the order they were made, so a scene makes its context first.
    /// </summary>
    public class SceneContext : MonoBehaviour
    {
        [SerializeField]
        private List<MonoInstaller> _monoInstallers = new List<MonoInstaller>();

        public DiContainer Container { get; private set; }

        void Awake()
        {
            Container = new DiContainer();
            foreach (MonoInstaller installer in _monoInstallers)
            {
                installer.Container = Container;
                installer.InstallBindings();
            }
            foreach (GameObject root in gameObject.scene.GetRootGameObjects())
            {
                foreach (MonoBehaviour behaviour in root.GetComponentsInChildren<MonoBehaviour>(true))
                {
                    Container.Inject(behaviour);
                }
            }
        }
    }

    public class Factory<TParam1, TParam2, TValue>
    {
        [Inject]
        private DiContainer _container;

        public TValue Create(TParam1 param1, TParam2 param2)
        {
            return _container.Instantiate<TValue>(param1, param2);
        }
    }
}
