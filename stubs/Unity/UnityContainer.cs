// Stand-in for the Microsoft.Practices.Unity dependency-injection container the client was written
// against: an adapter that hands registration and resolution on to the Unity package (namespace
// Unity). Only the members the client and the Prism stand-in call.
using System;
using System.Linq;

namespace Microsoft.Practices.Unity
{
    public interface IUnityContainer
    {
        IUnityContainer RegisterType(Type from, Type to, string name, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers);

        IUnityContainer RegisterInstance(Type t, string name, object instance);

        object Resolve(Type t, string name);

        bool IsRegistered(Type t, string name);
    }

    public class UnityContainer : IUnityContainer
    {
        private readonly global::Unity.IUnityContainer _container = new global::Unity.UnityContainer();

        public UnityContainer()
        {
            // Classes that take an IUnityContainer get this adapter.
            RegisterInstance(typeof(IUnityContainer), null, this);
        }

        public IUnityContainer RegisterType(Type from, Type to, string name, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
        {
            global::Unity.Lifetime.LifetimeManager lifetime = lifetimeManager == null ? null : lifetimeManager.CreateLifetimeManager();
            InjectionFactory factory = injectionMembers.OfType<InjectionFactory>().LastOrDefault();
            if (factory != null)
                _container.RegisterFactory(from, name, (c, t, n) => factory.Factory(this), (global::Unity.Lifetime.IFactoryLifetimeManager)lifetime);
            else
                _container.RegisterType(from, to, name, (global::Unity.Lifetime.ITypeLifetimeManager)lifetime);
            return this;
        }

        public IUnityContainer RegisterInstance(Type t, string name, object instance)
        {
            _container.RegisterInstance(t, name, instance, new global::Unity.Lifetime.ContainerControlledLifetimeManager());
            return this;
        }

        public object Resolve(Type t, string name)
        {
            return _container.Resolve(t, name);
        }

        public bool IsRegistered(Type t, string name)
        {
            return _container.IsRegistered(t, name);
        }
    }

    public static class UnityContainerExtensions
    {
        public static IUnityContainer RegisterType<TFrom, TTo>(this IUnityContainer container, params InjectionMember[] injectionMembers) where TTo : TFrom
        {
            return container.RegisterType(typeof(TFrom), typeof(TTo), null, null, injectionMembers);
        }

        public static IUnityContainer RegisterType<TFrom, TTo>(this IUnityContainer container, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers) where TTo : TFrom
        {
            return container.RegisterType(typeof(TFrom), typeof(TTo), null, lifetimeManager, injectionMembers);
        }

        public static T Resolve<T>(this IUnityContainer container)
        {
            return (T)container.Resolve(typeof(T), null);
        }
    }

    /// <summary>
    /// How long a registered type's instances live; with none, each Resolve builds a new one.
    /// </summary>
    public abstract class LifetimeManager
    {
        internal abstract global::Unity.Lifetime.LifetimeManager CreateLifetimeManager();
    }

    /// <summary>
    /// One instance per container: the first Resolve builds it, later ones return it.
    /// </summary>
    public class ContainerControlledLifetimeManager : LifetimeManager
    {
        internal override global::Unity.Lifetime.LifetimeManager CreateLifetimeManager()
        {
            return new global::Unity.Lifetime.ContainerControlledLifetimeManager();
        }
    }

    public abstract class InjectionMember
    {
    }

    /// <summary>
    /// Builds the registered type's instances by calling the factory with the container.
    /// </summary>
    public class InjectionFactory : InjectionMember
    {
        public InjectionFactory(Func<IUnityContainer, object> factoryFunc)
        {
            Factory = factoryFunc;
        }

        internal Func<IUnityContainer, object> Factory { get; private set; }
    }
}
