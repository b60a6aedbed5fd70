/*
 * Checks the FileIO runner plug-in as the host sees it. CreateRunner finds the runner class by its
 * type GUID attribute in the assembly that holds WriteToFile and instantiates it. The tests then
 * check what a freshly created runner refuses to do, and how it names and describes itself.
 */
using System;
using System.IO;
using System.Linq;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.TestManager.Editor;
using PELTELOR.ElreVia.TestManager.Execution;
using PELTELOR.ElreVia.TestManager.Storage;
using PELTELOR.ElreVia.TMFileIO;
using Xunit;

namespace TMFileIO.Tests
{
	public class RunnerTests
	{
		/// <summary>
		/// Creates the runner as the host does: by its TypeGuid among the plug-in's classes.
		/// </summary>
		private static ITestRunner CreateRunner()
		{
			Guid guid = new Guid("{1CC6DAFB-54C3-49fb-BD04-77D9DFD78D53}");
			// Single throws unless exactly one type carries the attribute with this GUID, so a
			// duplicate or missing registration fails every test here.
			Type type = typeof(WriteToFile).Assembly.GetTypes()
				.Single(t => t.GetCustomAttributes(typeof(TypeGuidAttribute), false).Cast<TypeGuidAttribute>().Any(a => a.Guid == guid));
			return (ITestRunner)Activator.CreateInstance(type);
		}

		[Fact]
		public void WithoutActivatorTheDriverOffersNothingAndRunsNothing()
		{
			ITestRunner runner = CreateRunner();
			string stDirectory = Path.Combine(Path.GetTempPath(), "fileio-" + Guid.NewGuid().ToString("N"));
			TestAction action = new TestAction("Create", "CreateDirectory");
			action.Configuration.Add("Directory").Value = stDirectory;

			Assert.Empty(runner.Verbs);
			Assert.Empty(((ITestCaseConfigurator)runner).CreateConfigPages(action));
			TestPreconditionsException ex = Assert.Throws<TestPreconditionsException>(
				() => runner.Execute(action, new TestCaseInputArguments(), null));
			Assert.Equal("TestDriver is not enabled.", ex.Message);
			// The refusal must come before any file work: the directory name is fresh in the temp
			// path, so its absence shows CreateDirectory never ran.
			Assert.False(System.IO.Directory.Exists(stDirectory));
		}

		[Fact]
		public void DescribesItself()
		{
			ITestRunner runner = CreateRunner();

			Assert.Equal("ElreVia.FileIO", runner.Name);
			Assert.Equal("Provides a standard set of often used file commands", runner.Description);
			Assert.Empty(runner.GetConfigEntries("CreateDirectory"));
		}
	}
}
