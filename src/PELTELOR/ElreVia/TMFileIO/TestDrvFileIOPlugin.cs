/*
 * Gives the file I/O plugin static access to dependencies supplied by the component model.
 * APEnvironment builds one DependencyBag the first time any of its members is used. The bag's
 * constructor asks ComponentModel.Singleton to fill its attributed properties, and APEnvironment's
 * members then read the frame form, a test data access object or the shared arguments helper from
 * it. TdFileIoHelper gets a data access object through APEnvironment and binds it to a test
 * action.
 */
using System;
using PELTELOR.ElreVia.Core.ComponentModel;
using PELTELOR.ElreVia.Core.Views;
using PELTELOR.ElreVia.TestManager;
using PELTELOR.ElreVia.TestManager.Storage;

namespace PELTELOR.ElreVia.TMFileIO
{
    internal static class APEnvironment
    {
        #region static constructor

        /// <summary>
        /// The bag is created on first use rather than at type load, so injection runs only when a
        /// dependency is actually needed.
        /// </summary>
        private static Lazy<DependencyBag> s_bag = new Lazy<DependencyBag>(() => new DependencyBag());
        #endregion
        #region static properties

        public static IWinFormWrapper FrameForm { get { return s_bag.Value.FrameFormProxy.FrameForm; } }
        #endregion

        #region static methods

        public static ITestDataAccess CreateTestDataAccess()
        {
            // The bag is shared, but Create is called on its provider at every call.
            return s_bag.Value.TestDataAccessProvider.Create();
        }
        public static IArgumentsHelper ArgumentsHelper { get { return s_bag.Value.ArgumentsHelperProvider.Value; } }
        #endregion
    }

    internal class DependencyBag : IDependencyInjectable
    {
        #region constructor

        public DependencyBag()
        {
            // The properties below have private setters, so this injection call is what gives them
            // values, based on their attributes and this concrete type.
            ComponentModel.Singleton.InjectDependencies(this, GetType());
        }
        #endregion

        #region IDependencyInjectable

        public void InjectionComplete()
        { }

        #endregion


        #region properties

        [InjectFrameForm]
        public IWinFormWrapperProxy FrameFormProxy { get; private set; }

        [InjectSpecificInstance("{1FD4471B-ADB6-4d84-8785-9D787115F666}")]
        public ISingleInstanceProvider<ITestDataAccess> TestDataAccessProvider { get; private set; }

        [InjectSpecificInstance("{FA128F1C-8E99-49f7-AA5E-B6D4A81E21DF}", Shared = true)]
		public ISharedSingleInstanceProvider<IArgumentsHelper> ArgumentsHelperProvider { get; private set; }

        #endregion
    }

    internal static class TdFileIoHelper
    {
        internal static ITestDataAccess CreateDataWrapper(ITestAction action)
        {
            ITestDataAccess tda = APEnvironment.CreateTestDataAccess();
            // The action is assigned before returning, so callers receive an object already tied
            // to that action.
            tda.TestAction = action;
            return tda;
        }
    }



}
