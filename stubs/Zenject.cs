// Stand-in for Zenject (with ModestTree.Assert): a container that injects constructors and [Inject] fields,
// stores a singleton before its fields are filled (so two classes may inject each other), and a SceneContext
// that installs, builds every binding, injects the scene's MonoBehaviours, then calls Initialize, Tick (each
// frame) and Dispose in binding order.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace ModestTree
{
    public static class Assert
    {
        public static void That(bool condition)
        {
            if (!condition) throw CreateException();
        }

        public static Exception CreateException() { return new InvalidOperationException("Assert hit!"); }
    }
}

namespace Zenject
{
    /// <summary>
    /// Only fields take [Inject] in this stub. Zenject also injects marked properties and methods.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public class InjectAttribute : Attribute { }

    public interface IInitializable { void Initialize(); }
    public interface ITickable { void Tick(); }

    public class ScopeBinder
    {
        readonly DiContainer.Binding[] bindings;

        internal ScopeBinder(params DiContainer.Binding[] bindings) { this.bindings = bindings; }

        public void AsSingle()
        {
            foreach (var binding in bindings) binding.IsSingle = true;
        }
    }

    public class DiContainer
    {
        internal class Binding
        {
            public Type Contract, Concrete;
            public bool IsSingle;
        }

        readonly List<Binding> bindings = new List<Binding>();
        readonly Dictionary<Type, object> singles = new Dictionary<Type, object>();

        public DiContainer() { BindInstance(this); }

        public ScopeBinder Bind<T>() { return new ScopeBinder(Add(typeof(T), typeof(T))); }

        public ScopeBinder BindInterfacesAndSelfTo<T>()
        {
            return new ScopeBinder(typeof(T).GetInterfaces().Append(typeof(T)).Select(contract => Add(contract, typeof(T))).ToArray());
        }

        public void BindInstance<T>(T instance)
        {
            Add(typeof(T), typeof(T)).IsSingle = true;
            singles[typeof(T)] = instance;
        }

        public void DeclareSignal<T>() { Bind<T>().AsSingle(); }

        Binding Add(Type contract, Type concrete)
        {
            var binding = new Binding { Contract = contract, Concrete = concrete };
            bindings.Add(binding);
            return binding;
        }

        public T Resolve<T>() { return (T)Resolve(typeof(T)); }

        public object Resolve(Type contract)
        {
            // With several bindings for one contract the first wins in this stub. Zenject's
            // Resolve throws when more than one matches.
            var binding = bindings.FirstOrDefault(b => b.Contract == contract);
            if (binding == null) throw new InvalidOperationException("Unable to resolve " + contract);
            return Get(binding);
        }

        /// <summary>The instances bound to T, in binding order.</summary>
        public List<T> ResolveAll<T>()
        {
            return bindings.Where(b => b.Contract == typeof(T)).Select(Get).Cast<T>().Distinct().ToList();
        }

        object Get(Binding binding)
        {
            object instance;
            if (binding.IsSingle && singles.TryGetValue(binding.Concrete, out instance)) return instance;
            return Create(binding.Concrete, new List<object>(), binding.IsSingle);
        }

        /// <summary>Each constructor parameter takes an extra argument of its type, else a binding, else its default.</summary>
        public T Instantiate<T>(IEnumerable<object> extraArgs)
        {
            return (T)Create(typeof(T), extraArgs.ToList(), false);
        }

        object Create(Type type, List<object> extraArgs, bool isSingle)
        {
            var constructor = type.GetConstructors()[0];
            var args = constructor.GetParameters().Select(parameter =>
            {
                var extra = extraArgs.FirstOrDefault(parameter.ParameterType.IsInstanceOfType);
                if (extra != null)
                {
                    extraArgs.Remove(extra);
                    return extra;
                }
                if (bindings.Any(b => b.Contract == parameter.ParameterType)) return Resolve(parameter.ParameterType);
                if (parameter.HasDefaultValue) return parameter.DefaultValue;
                throw new InvalidOperationException("Unable to resolve " + parameter.ParameterType + " for " + type);
            }).ToArray();
            var instance = constructor.Invoke(args);
            if (isSingle) singles[type] = instance;
            Inject(instance);
            return instance;
        }

        public void Inject(object instance)
        {
            for (var type = instance.GetType(); type != null; type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.IsDefined(typeof(InjectAttribute)))
                        field.SetValue(instance, Resolve(field.FieldType));
        }

        internal void ResolveEvery()
        {
            foreach (var binding in bindings.ToList()) Get(binding);
        }
    }

    public abstract class MonoInstaller : MonoBehaviour
    {
        public DiContainer Container { get; internal set; }

        public abstract void InstallBindings();
    }

    public class SceneContext : MonoBehaviour
    {
        public readonly List<MonoInstaller> Installers = new List<MonoInstaller>();
        List<ITickable> tickables;

        public DiContainer Container { get; private set; }

        public void Run()
        {
            Container = new DiContainer();
            foreach (var installer in Installers)
            {
                installer.Container = Container;
                installer.InstallBindings();
            }
            Container.ResolveEvery();
            foreach (var behaviour in FindObjectsOfType<MonoBehaviour>()) Container.Inject(behaviour);
            foreach (var initializable in Container.ResolveAll<IInitializable>()) initializable.Initialize();
            tickables = Container.ResolveAll<ITickable>();
        }

        void Update()
        {
            foreach (var tickable in tickables) tickable.Tick();
        }

        public void Dispose()
        {
            foreach (var disposable in Container.ResolveAll<IDisposable>()) disposable.Dispose();
        }
    }

    public abstract class Signal<TDerived> where TDerived : Signal<TDerived>
    {
        Action listeners = () => { };

        public void Fire() { listeners(); }

        public static TDerived operator +(Signal<TDerived> signal, Action listener)
        {
            signal.listeners += listener;
            return (TDerived)signal;
        }

        public static TDerived operator -(Signal<TDerived> signal, Action listener)
        {
            signal.listeners -= listener;
            return (TDerived)signal;
        }
    }

    public abstract class Signal<TParam1, TDerived> where TDerived : Signal<TParam1, TDerived>
    {
        Action<TParam1> listeners = param1 => { };

        public void Fire(TParam1 param1) { listeners(param1); }

        public static TDerived operator +(Signal<TParam1, TDerived> signal, Action<TParam1> listener)
        {
            signal.listeners += listener;
            return (TDerived)signal;
        }

        public static TDerived operator -(Signal<TParam1, TDerived> signal, Action<TParam1> listener)
        {
            signal.listeners -= listener;
            return (TDerived)signal;
        }
    }
}
