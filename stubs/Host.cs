// Stand-in for the classes that the host (ElreVia Test Manager) hands the plug-in; not the real host.
using System.Collections.Generic;
using System.Text;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.TestManager.Execution;
using PELTELOR.ElreVia.TestManager.Storage;

namespace PELTELOR.ElreVia.TestManager.Storage
{
	/// <summary>
	/// One step of a test case: a command and its named configuration entries.
	/// </summary>
	public sealed class TestAction : ITestAction, ITestCommand, ITestActionConfiguration
	{
		private readonly Dictionary<string, Entry> _entries = new Dictionary<string, Entry>();

		public TestAction(string stTitle, string stVerb)
		{
			Title = stTitle;
			Verb = stVerb;
		}

		public string Title { get; }

		public string Verb { get; }

		public ITestCommand Command
		{
			get { return this; }
		}

		public ITestActionConfiguration Configuration
		{
			get { return this; }
		}

		public ITestActionConfigurationEntry this[string stName]
		{
			get { return _entries.TryGetValue(stName, out Entry entry) ? entry : null; }
		}

		public ITestActionConfigurationEntry Add(string stName)
		{
			Entry entry = new Entry();
			_entries.Add(stName, entry);
			return entry;
		}

		private sealed class Entry : ITestActionConfigurationEntry
		{
			public string Value { get; set; } = string.Empty;
		}
	}

	[TypeGuid("{1FD4471B-ADB6-4d84-8785-9D787115F666}")]
	public sealed class TestDataAccess : ITestDataAccess
	{
		public ITestAction TestAction { get; set; }

		public string ReadString(string stName, string stDefault)
		{
			ITestActionConfigurationEntry entry = TestAction.Configuration[stName];
			return entry == null ? stDefault : entry.Value;
		}

		public void UpdateString(string stName, string stValue)
		{
			ITestActionConfigurationEntry entry = TestAction.Configuration[stName] ?? TestAction.Configuration.Add(stName);
			entry.Value = stValue;
		}
	}
}

namespace PELTELOR.ElreVia.TestManager.Execution
{
	/// <summary>
	/// The input arguments of a test case run, by name.
	/// </summary>
	public sealed class TestCaseInputArguments : Dictionary<string, string>, ITestCaseInputArguments
	{
	}
}

namespace PELTELOR.ElreVia.TestManager
{
	[TypeGuid("{FA128F1C-8E99-49f7-AA5E-B6D4A81E21DF}")]
	public sealed class ArgumentsHelper : IArgumentsHelper
	{
		/// <summary>
		/// Replaces each {Name} with the input argument of that name; "{{" stands for a literal "{".
		/// </summary>
		public string SubstitutePlaceHolders(string stText, ITestCaseInputArguments inputs, string stEntryName)
		{
			StringBuilder result = new StringBuilder();
			for (int i = 0; i < stText.Length; ++i)
			{
				if (stText[i] != '{')
				{
					result.Append(stText[i]);
					continue;
				}
				if (i + 1 < stText.Length && stText[i + 1] == '{')
				{
					result.Append('{');
					++i;
					continue;
				}
				int nEnd = stText.IndexOf('}', i + 1);
				if (nEnd < 0)
				{
					throw new TestActionConfigurationEntryException("Unclosed placeholder", stEntryName);
				}
				string stName = stText.Substring(i + 1, nEnd - i - 1);
				if (!(inputs is TestCaseInputArguments arguments) || !arguments.TryGetValue(stName, out string stValue))
				{
					throw new TestActionConfigurationEntryException("Unknown input argument " + stName, stEntryName);
				}
				result.Append(stValue);
				i = nEnd;
			}
			return result.ToString();
		}
	}
}
