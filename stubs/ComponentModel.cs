// Stand-in for the host's (ElreVia Test Manager's) dependency injection; not the real host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.Views;

namespace PELTELOR.ElreVia.Core.ComponentModel
{
	public interface IDependencyInjectable
	{
		void InjectionComplete();
	}

	public interface ISingleInstanceProvider<T>
	{
		/// <summary>
		/// A new instance on each call.
		/// </summary>
		T Create();
	}

	public interface ISharedSingleInstanceProvider<T>
	{
		/// <summary>
		/// The one instance that all callers share.
		/// </summary>
		T Value { get; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class InjectFrameFormAttribute : Attribute
	{
	}

	/// <summary>
	/// Marks a provider property that gets the class carrying the given TypeGuid.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class InjectSpecificInstanceAttribute : Attribute
	{
		public InjectSpecificInstanceAttribute(string stTypeGuid)
		{
			TypeGuid = new Guid(stTypeGuid);
		}

		public Guid TypeGuid { get; }

		public bool Shared { get; set; }

		/// <summary>
		/// With no such class loaded, an optional property gets a provider of null instead of an
		/// error.
		/// </summary>
		public bool Optional { get; set; }
	}

	public sealed class ComponentModel
	{
		public static ComponentModel Singleton { get; } = new ComponentModel();

		private readonly Dictionary<Type, object> _sharedInstances = new Dictionary<Type, object>();

		/// <summary>
		/// Fills the target's marked properties with providers of the loaded classes, then calls
		/// InjectionComplete.
		/// </summary>
		public void InjectDependencies(object target, Type type)
		{
			foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (property.IsDefined(typeof(InjectFrameFormAttribute), false))
				{
					property.SetValue(target, new FrameFormProxy());
				}
				InjectSpecificInstanceAttribute inject = property.GetCustomAttribute<InjectSpecificInstanceAttribute>();
				if (inject == null)
				{
					continue;
				}
				Type implementation = FindType(inject.TypeGuid);
				if (implementation == null && !inject.Optional)
				{
					throw new InvalidOperationException("No loaded class carries the TypeGuid " + inject.TypeGuid.ToString("B"));
				}
				Type provider = typeof(InstanceProvider<>).MakeGenericType(property.PropertyType.GetGenericArguments()[0]);
				property.SetValue(target, Activator.CreateInstance(provider, this, implementation));
			}
			(target as IDependencyInjectable)?.InjectionComplete();
		}

		private static Type FindType(Guid guid)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException ex)
				{
					types = ex.Types.Where(t => t != null).ToArray();
				}
				Type found = types.FirstOrDefault(t => t.GetCustomAttribute<TypeGuidAttribute>()?.Guid == guid);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		private object GetShared(Type implementation)
		{
			lock (_sharedInstances)
			{
				if (!_sharedInstances.TryGetValue(implementation, out object instance))
				{
					instance = Activator.CreateInstance(implementation, true);
					_sharedInstances.Add(implementation, instance);
				}
				return instance;
			}
		}

		private sealed class InstanceProvider<T> : ISingleInstanceProvider<T>, ISharedSingleInstanceProvider<T>
		{
			private readonly ComponentModel _owner;
			private readonly Type _implementation;

			public InstanceProvider(ComponentModel owner, Type implementation)
			{
				_owner = owner;
				_implementation = implementation;
			}

			public T Create()
			{
				return _implementation == null ? default(T) : (T)Activator.CreateInstance(_implementation, true);
			}

			public T Value
			{
				get { return _implementation == null ? default(T) : (T)_owner.GetShared(_implementation); }
			}
		}

		/// <summary>
		/// The stand-in host has no frame window, so the proxy hands out none.
		/// </summary>
		private sealed class FrameFormProxy : IWinFormWrapperProxy
		{
			public IWinFormWrapper FrameForm
			{
				get { return null; }
			}
		}
	}
}
