// Stand-in for Zenject's DiContainer and binders: a small reflection-based DI container with
// singletons per concrete type, conditional bindings and [Inject] field injection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    public interface IInitializable { void Initialize(); }

    public interface ITickable { void Tick(); }

    /// <summary>
    /// Only fields can carry [Inject] in this stub, unlike Zenject, whose attribute also marks
    /// constructors, methods and properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class InjectAttribute : Attribute { }

    /// <summary>One binding: a contract type, how its instance is made and whom it serves.</summary>
    public class ConcreteBinder
    {
        internal Type contract, concrete, into;
        internal Func<object> make;
        internal bool isInstance;

        public ConcreteBinder To<TConcrete>() { concrete = typeof(TConcrete); return this; }

        public ConcreteBinder FromComponent(GameObject go) { make = () => go.GetComponent(contract); return this; }

        public ConcreteBinder FromGameObject() { make = () => new GameObject(concrete.Name).AddComponent(concrete); return this; }

        /// <summary>Every made instance is a singleton per concrete type here.</summary>
        public ConcreteBinder AsSingle() { return this; }

        public ConcreteBinder WhenInjectedInto<T>() { into = typeof(T); return this; }
    }

    public class DiContainer
    {
        readonly List<ConcreteBinder> bindings = new List<ConcreteBinder>();
        readonly Dictionary<Type, object> singles = new Dictionary<Type, object>();

        public DiContainer() { BindInstance(this); }

        public ConcreteBinder Bind<TContract>()
        {
            var b = new ConcreteBinder { contract = typeof(TContract), concrete = typeof(TContract) };
            bindings.Add(b);
            return b;
        }

        public ConcreteBinder BindInstance<T>(T instance)
        {
            var b = Bind<T>();
            b.make = () => instance;
            b.isInstance = true;
            return b;
        }

        public T Resolve<T>() { return (T)Get(Need(typeof(T), null)); }

        /// <summary>The instances of every unconditional binding of T, in binding order.</summary>
        public List<T> ResolveAll<T>()
        {
            return bindings.Where(b => b.contract == typeof(T) && b.into == null).Select(b => (T)Get(b)).ToList();
        }

        /// <summary>A new T; constructor parameters take matching extra arguments first.</summary>
        public T Instantiate<T>(params object[] extraArgs)
        {
            return (T)Create(typeof(T), extraArgs ?? new object[0], false);
        }

        ConcreteBinder Find(Type type, Type requester)
        {
            return bindings.FirstOrDefault(b => b.contract == type && (b.into == null || (requester != null && b.into.IsAssignableFrom(requester))));
        }

        ConcreteBinder Need(Type type, Type requester)
        {
            // A missing binding throws InvalidOperationException here, where Zenject throws its
            // own ZenjectException.
            return Find(type, requester) ?? throw new InvalidOperationException("Zenject stand-in: no binding for " + type + " (needed by " + requester + ")");
        }

        object Get(ConcreteBinder b)
        {
            if (b.isInstance) return b.make();
            if (singles.TryGetValue(b.concrete, out var o)) return o;
            if (b.make == null) return Create(b.concrete, new object[0], true);
            o = singles[b.concrete] = b.make();
            Inject(o);
            return o;
        }

        /// <summary>Uses the public constructor with the most parameters. A cached instance is
        /// stored before field injection, so circular [Inject] fields resolve.</summary>
        object Create(Type type, object[] extra, bool cache)
        {
            var ctor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var used = new bool[extra.Length];
            var args = ctor.GetParameters().Select(p => Arg(p.ParameterType, type, extra, used)).ToArray();
            var o = ctor.Invoke(args);
            if (cache) singles[type] = o;
            Inject(o);
            return o;
        }

        object Arg(Type type, Type requester, object[] extra, bool[] used)
        {
            for (int i = 0; i < extra.Length; i++)
                if (!used[i] && type.IsInstanceOfType(extra[i])) { used[i] = true; return extra[i]; }
            var b = Find(type, requester);
            if (b != null) return Get(b);
            // A parameter with no matching extra argument and no binding gets null or the type's
            // default here, unlike Zenject, which throws for a missing dependency.
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        void Inject(object o)
        {
            if (o == null) return;
            var type = o.GetType();
            for (var t = type; t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsDefined(typeof(InjectAttribute), false)) f.SetValue(o, Get(Need(f.FieldType, type)));
        }
    }
}
