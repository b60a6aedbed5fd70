/*
 * Holds the optional, shared activator dependency used by the activator check. A lazily created
 * DependencyBag has ComponentModel.Singleton inject the activator provider.
 * APTestDriverActivatorOrNull reads that provider's Value on every access. Reset replaces the
 * lazy, so the next access builds a new bag and runs injection again.
 */
using System;
using PELTELOR.ElreVia.TestManagerAP.APTestDriverActivator;
using PELTELOR.ElreVia.Core.ComponentModel;

namespace PELTELOR.ElreVia.TestManager.APTestDriverActivator
{
	internal static class SharedAPEnvironment
	{
		private static Lazy<DependencyBag> s_bag = new Lazy<DependencyBag>(() => new DependencyBag());

		
		public static void Reset()
		{
			// Any bag that was already built is dropped, and later reads use the new one once it
			// is created.
			s_bag = new Lazy<DependencyBag>(() => new DependencyBag());
		}

		
        #region properties

        public static IAPTestDriverActivator APTestDriverActivatorOrNull => s_bag.Value.APTestDriverActivatorProvider.Value;

        #endregion
    }


	internal class DependencyBag : IDependencyInjectable
	{
        #region constructor

        public DependencyBag()
		{
			ComponentModel.Singleton.InjectDependencies(this, GetType());
		}
        #endregion

        #region IDependencyInjectable

        public void InjectionComplete()
		{ }

		#endregion


		#region properties
		/// <summary>
		/// Declared Optional, which matches the OrNull property that callers test for null.
		/// </summary>
		[InjectSpecificInstance("{695AE2BB-85F5-4E72-91B3-05DC067C4139}", Shared = true, Optional = true)]
		public ISharedSingleInstanceProvider<IAPTestDriverActivator> APTestDriverActivatorProvider { get; private set; }


		#endregion
	}
}
