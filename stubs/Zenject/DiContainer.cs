// Stand-in for Zenject's DiContainer: bindings, resolution with parent fallback, and [Inject] by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
	public class DiContainer
	{
		readonly List<ZenBinding> m_Bindings = new List<ZenBinding>();
		readonly Dictionary<Type, object> m_Singletons = new Dictionary<Type, object>();
		readonly HashSet<Type> m_Constructing = new HashSet<Type>();

		public DiContainer() : this(null) { }

		DiContainer(DiContainer parent)
		{
			ParentContainer = parent;
			BindInstance(this);
		}

		public DiContainer ParentContainer { get; }

		public DiContainer CreateSubContainer() => new DiContainer(this);

		public ConcreteBinder Bind<TContract>() => Bind(typeof(TContract));

		public ConcreteBinder Bind(Type contractType)
		{
			var binding = new ZenBinding { Contract = contractType };
			m_Bindings.Add(binding);
			return new ConcreteBinder(binding);
		}

		public ConcreteBinder BindInstance<TContract>(TContract instance) => Bind(typeof(TContract)).FromInstance(instance);

		public void Unbind<TContract>() => m_Bindings.RemoveAll(b => b.Contract == typeof(TContract));

		public bool HasBinding<TContract>() => FindBinding(typeof(TContract), out _) != null;

		public TContract Resolve<TContract>() => (TContract)Resolve(typeof(TContract));

		public object Resolve(Type contractType) => Resolve(new InjectContext { MemberType = contractType, Container = this });

		object Resolve(InjectContext context)
		{
			var binding = FindBinding(context.MemberType, out var owner);
			if (binding == null)
				throw new ZenjectException($"Unable to resolve {context}: no binding.");
			return owner.Provide(binding, context);
		}

		ZenBinding FindBinding(Type contract, out DiContainer owner)
		{
			for (owner = this; owner != null; owner = owner.ParentContainer)
			{
				ZenBinding found = null;
				foreach (var b in owner.m_Bindings)
				{
					if (b.Contract != contract) continue;
					if (found != null)
						throw new ZenjectException($"Found more than one binding for {contract.FullName}.");
					found = b;
				}
				if (found != null) return found;
			}
			return null;
		}

		object Provide(ZenBinding binding, InjectContext context)
		{
			if (binding.HasInstance) return binding.Instance;
			var type = binding.Concrete ?? binding.Contract;
			if (binding.Scope == ScopeTypes.Singleton && m_Singletons.TryGetValue(type, out var single)) return single;
			var obj = Construct(type, context);
			if (binding.Scope == ScopeTypes.Singleton) m_Singletons[type] = obj;
			Inject(obj);
			return obj;
		}

		object Construct(Type type, InjectContext context)
		{
			if (type.IsAbstract || type.IsInterface)
				throw new ZenjectException($"Cannot create abstract type {type.FullName} while resolving {context}.");
			if (typeof(Component).IsAssignableFrom(type))
				throw new ZenjectException($"Cannot create component {type.FullName} with new while resolving {context}; bind an instance.");
			if (typeof(ScriptableObject).IsAssignableFrom(type))
				return ScriptableObject.CreateInstance(type);
			if (!m_Constructing.Add(type))
				throw new ZenjectException($"Circular constructor dependency on {type.FullName} while resolving {context}.");
			try
			{
				var ctor = ZenReflection.Constructor(type);
				var ps = ctor.GetParameters();
				var args = new object[ps.Length];
				for (int i = 0; i < ps.Length; i++)
					args[i] = Resolve(new InjectContext { MemberType = ps[i].ParameterType, MemberName = ps[i].Name, ObjectType = type, Container = this });
				return ctor.Invoke(args);
			}
			catch (TargetInvocationException e)
			{
				throw new ZenjectException($"Constructor of {type.FullName} failed: {e.InnerException?.Message}", e.InnerException);
			}
			finally
			{
				m_Constructing.Remove(type);
			}
		}

		public void Inject(object injectable)
		{
			if (injectable is null)
				throw new ZenjectException("Inject was given null.");
			var type = injectable.GetType();
			foreach (var member in ZenReflection.Members(type))
			{
				switch (member)
				{
					case FieldInfo f:
						f.SetValue(injectable, Resolve(new InjectContext { MemberType = f.FieldType, MemberName = f.Name, ObjectType = type, Container = this }));
						break;
					case PropertyInfo p:
						var value = Resolve(new InjectContext { MemberType = p.PropertyType, MemberName = p.Name, ObjectType = type, Container = this });
						if (p.SetMethod != null) p.SetValue(injectable, value);
						else ZenReflection.BackingField(p).SetValue(injectable, value);
						break;
					case MethodInfo m:
						var ps = m.GetParameters();
						var args = new object[ps.Length];
						for (int i = 0; i < ps.Length; i++)
							args[i] = Resolve(new InjectContext { MemberType = ps[i].ParameterType, MemberName = m.Name + "(" + ps[i].Name + ")", ObjectType = type, Container = this });
						try { m.Invoke(injectable, args); }
						catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
						break;
				}
			}
		}

		// Every MonoBehaviour on the object and its children, inactive ones too.
		public void InjectGameObject(GameObject gameObject)
		{
			foreach (var behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>(true))
				if ((object)behaviour != null) Inject(behaviour);
		}

		// The copy is made while the prefab is inactive, so its Awake/OnEnable run only after injection.
		public GameObject InstantiatePrefab(UnityEngine.Object prefab, Transform parent = null)
		{
			var source = prefab as GameObject ?? (prefab as Component)?.gameObject;
			if (source == null)
				throw new ZenjectException($"InstantiatePrefab was given {(prefab is null ? "null" : prefab.GetType().FullName)}, not a prefab.");
			bool wasActive = source.activeSelf;
			source.SetActive(false);
			GameObject clone;
			try { clone = UnityEngine.Object.Instantiate(source, parent); }
			finally { source.SetActive(wasActive); }
			InjectGameObject(clone);
			clone.SetActive(wasActive);
			return clone;
		}
	}

	class ZenBinding
	{
		public Type Contract;
		public Type Concrete;
		public object Instance;
		public bool HasInstance;
		public ScopeTypes Scope = ScopeTypes.Transient;
	}

	public class ConcreteBinder
	{
		readonly ZenBinding m_Binding;

		internal ConcreteBinder(ZenBinding binding) { m_Binding = binding; }

		public ConcreteBinder To<TConcrete>() => To(typeof(TConcrete));

		public ConcreteBinder To(Type concreteType)
		{
			if (!m_Binding.Contract.IsAssignableFrom(concreteType))
				throw new ZenjectException($"{concreteType.FullName} is not a {m_Binding.Contract.FullName}.");
			m_Binding.Concrete = concreteType;
			return this;
		}

		public ConcreteBinder FromInstance(object instance)
		{
			if (instance is not null && !m_Binding.Contract.IsInstanceOfType(instance))
				throw new ZenjectException($"Instance of {instance.GetType().FullName} is not a {m_Binding.Contract.FullName}.");
			m_Binding.Instance = instance;
			m_Binding.HasInstance = true;
			return this;
		}

		public ConcreteBinder AsSingle() { m_Binding.Scope = ScopeTypes.Singleton; return this; }

		public ConcreteBinder AsTransient() { m_Binding.Scope = ScopeTypes.Transient; return this; }
	}
}
