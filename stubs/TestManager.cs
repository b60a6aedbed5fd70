// Stand-in for the host's (ElreVia Test Manager's) plug-in interfaces and exceptions; not the real host.
using System;
using System.Windows.Forms;
using PELTELOR.ElreVia.TestManager.Editor;
using PELTELOR.ElreVia.TestManager.Execution;
using PELTELOR.ElreVia.TestManager.Storage;

namespace PELTELOR.ElreVia.TestManager
{
	/// <summary>
	/// Resolves the {Name} placeholders of a configuration value.
	/// </summary>
	public interface IArgumentsHelper
	{
		string SubstitutePlaceHolders(string stText, ITestCaseInputArguments inputs, string stEntryName);
	}

	public interface ITestConfigurationEntryDescription
	{
	}
}

namespace PELTELOR.ElreVia.TestManager.Storage
{
	public interface ITestAction
	{
		string Title { get; }

		ITestCommand Command { get; }

		ITestActionConfiguration Configuration { get; }
	}

	public interface ITestCommand
	{
		string Verb { get; }
	}

	public interface ITestActionConfiguration
	{
		/// <summary>
		/// The entry of that name, or null where it is missing.
		/// </summary>
		ITestActionConfigurationEntry this[string stName] { get; }

		ITestActionConfigurationEntry Add(string stName);
	}

	public interface ITestActionConfigurationEntry
	{
		string Value { get; set; }
	}

	/// <summary>
	/// Reads and writes the configuration entries of the action it is bound to.
	/// </summary>
	public interface ITestDataAccess
	{
		ITestAction TestAction { get; set; }

		string ReadString(string stName, string stDefault);

		void UpdateString(string stName, string stValue);
	}
}

namespace PELTELOR.ElreVia.TestManager.Editor
{
	public interface ITestCaseConfigurator
	{
		ITestCaseConfiguratorPage[] CreateConfigPages(ITestAction action);
	}

	public interface ITestCaseConfiguratorPage
	{
		string PageName { get; }

		Control Control { get; }

		void Reload();

		bool SaveAndValidate(out string stMessage, out Control failedControl);

		bool CanExecuteStandardCommand(Guid commandGuid);

		void ExecuteStandardCommand(Guid commandGuid);
	}
}

namespace PELTELOR.ElreVia.TestManager.Execution
{
	public interface ITestRunner
	{
		string Name { get; }

		string Description { get; }

		string[] Verbs { get; }

		void Execute(ITestAction action, ITestCaseInputArguments inputArgs, ITestCaseOutputArguments outputArgs);

		ITestConfigurationEntryDescription[] GetConfigEntries(string stVerb);
	}

	public interface ITestCaseInputArguments
	{
	}

	public interface ITestCaseOutputArguments
	{
	}

	/// <summary>
	/// The step ran and its check failed.
	/// </summary>
	public class TestFailedException : Exception
	{
		public TestFailedException(string stMessage)
			: base(stMessage)
		{
		}

		public TestFailedException(string stMessage, Exception inner)
			: base(stMessage, inner)
		{
		}
	}

	/// <summary>
	/// The step could not run at all.
	/// </summary>
	public class TestPreconditionsException : Exception
	{
		public TestPreconditionsException(string stMessage)
			: base(stMessage)
		{
		}
	}

	public class UnknownTestExecutorVerbException : Exception
	{
		public UnknownTestExecutorVerbException(string stMessage, string stActionTitle, string stVerb, string stRunnerName)
			: base(string.Format("{0} <{1}> in action <{2}> of {3}", stMessage, stVerb, stActionTitle, stRunnerName))
		{
		}
	}

	public class TestActionConfigurationEntryException : Exception
	{
		public TestActionConfigurationEntryException(string stMessage, string stEntryName)
			: base(string.Format("{0} (entry <{1}>)", stMessage, stEntryName))
		{
		}
	}

	public class MissingTestActionConfigurationEntryException : Exception
	{
		public MissingTestActionConfigurationEntryException(string stMessage, string stActionTitle, string stEntryName, string stRunnerName)
			: base(string.Format("{0}: <{1}> in action <{2}> of {3}", stMessage, stEntryName, stActionTitle, stRunnerName))
		{
		}
	}
}
