// Does the host's part for the FileIO plug-in: loads it, creates its runner and runs one step.
// Usage: FileIOExample.exe Verb [Entry=Value ...]
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.TestManager.Editor;
using PELTELOR.ElreVia.TestManager.Execution;
using PELTELOR.ElreVia.TestManager.Storage;

namespace FileIOExample
{
	internal static class Program
	{
		/// <summary>
		/// The runner class of the plug-in is found by this GUID in its TypeGuid attribute.
		/// </summary>
		private static readonly Guid RUNNER_GUID = new Guid("{1CC6DAFB-54C3-49fb-BD04-77D9DFD78D53}");

		private static int Main(string[] args)
		{
			// With no verb the program prints the usage and exits with 2. Otherwise it exits with
			// 0, even when the step throws.
			if (args.Length == 0)
			{
				Console.Error.WriteLine("Usage: FileIOExample.exe Verb [Entry=Value ...]");
				return 2;
			}
			Assembly plugIn = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PELTELOR.ElreVia.TMFileIO.dll"));
			// Single throws unless exactly one type in the plug-in carries RUNNER_GUID.
			Type runnerType = plugIn.GetTypes().Single(t => t.GetCustomAttribute<TypeGuidAttribute>()?.Guid == RUNNER_GUID);
			ITestRunner runner = (ITestRunner)Activator.CreateInstance(runnerType);
			Console.WriteLine("Name: " + runner.Name);
			Console.WriteLine("Description: " + runner.Description);
			Console.WriteLine("Verbs: " + string.Join(", ", runner.Verbs));

			TestAction action = new TestAction("Example step", args[0]);
			foreach (string arg in args.Skip(1))
			{
				// Each argument is split at its first '=', so "Text=a=b" sets entry Text to "a=b".
				// An argument with no '=' gives -1 here, and Substring then throws
				// ArgumentOutOfRangeException.
				int nEquals = arg.IndexOf('=');
				action.Configuration.Add(arg.Substring(0, nEquals)).Value = arg.Substring(nEquals + 1);
			}
			// The runner is cast to ITestCaseConfigurator, so a runner without it throws
			// InvalidCastException here.
			Console.WriteLine("Pages: " + ((ITestCaseConfigurator)runner).CreateConfigPages(action).Length);
			try
			{
				// The plug-in writes no output arguments.
				runner.Execute(action, new TestCaseInputArguments(), null);
				Console.WriteLine("passed");
			}
			catch (Exception ex)
			{
				// Every exception, a failed check included, is printed as its type name and
				// message.
				Console.WriteLine(ex.GetType().Name + ": " + ex.Message);
			}
			return 0;
		}
	}
}
