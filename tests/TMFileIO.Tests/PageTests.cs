/*
 * xUnit theories drive five settings pages through Reload and SaveAndValidate on a TestAction,
 * then check the action's entries and the pages' controls. CreatePage maps a page name to its
 * class, and Field finds one named control anywhere inside a page. The theories check three
 * things: Reload adds each missing entry as an empty string, SaveAndValidate reports the first
 * empty text box and stores trimmed text, and a check box counts as ticked only for "1" and is
 * saved as "1" or "0".
 */
using System.Linq;
using System.Windows.Forms;
using PELTELOR.ElreVia.TestManager.Editor;
using PELTELOR.ElreVia.TestManager.Storage;
using PELTELOR.ElreVia.TMFileIO;
using Xunit;

namespace TMFileIO.Tests
{
	/// <summary>
	/// The five settings pages that edit the action's entries directly.
	/// </summary>
	public class PageTests
	{
		internal static ITestCaseConfiguratorPage CreatePage(string stPage, ITestAction action)
		{
			switch (stPage)
			{
				case "Directory": return new Directory(action);
				case "DeleteFile": return new DeleteFile(action);
				case "ExistsDirectory": return new ExistsDirectory(action);
				case "ExistsFile": return new ExistsFile(action);
				// Every other name, "FileAttributes" included, builds a FileAttributes page with
				// this caption.
				default: return new FileAttributes(action, "Expected file attributes");
			}
		}

		internal static T Field<T>(ITestCaseConfiguratorPage page, string stName) where T : Control
		{
			// Find with true also searches nested controls. Single throws unless exactly one
			// control has the name.
			return (T)page.Control.Controls.Find(stName, true).Single();
		}

		[Theory]
		[InlineData("Directory", "Directory")]
		[InlineData("DeleteFile", "Directory,File")]
		[InlineData("ExistsDirectory", "Directory,CheckExists")]
		[InlineData("ExistsFile", "Directory,File,CheckExists")]
		[InlineData("FileAttributes", "Directory,File,Readonly")]
		public void ReloadAddsMissingEntriesAndShowsTheirValues(string stPage, string stEntries)
		{
			TestAction empty = new TestAction("Step", "Verb");
			CreatePage(stPage, empty).Reload();
			foreach (string stEntry in stEntries.Split(','))
			{
				// The indexer gives null for an entry that is missing, so this throws unless
				// Reload added the entry.
				Assert.Equal("", empty.Configuration[stEntry].Value);
			}

			TestAction action = new TestAction("Step", "Verb");
			action.Configuration.Add("Directory").Value = "/data/in";
			action.Configuration.Add("File").Value = "a.txt";
			ITestCaseConfiguratorPage page = CreatePage(stPage, action);
			page.Reload();
			Assert.Equal("/data/in", Field<TextBox>(page, "_tbDirectory").Text);
			// This is a substring match: "Directory,File" and "Directory,File,Readonly" contain
			// "File", while "Directory" and "Directory,CheckExists" do not.
			if (stEntries.Contains("File"))
			{
				Assert.Equal("a.txt", Field<TextBox>(page, "_tbFile").Text);
			}
		}

		[Theory]
		[InlineData("Directory", false)]
		[InlineData("DeleteFile", true)]
		[InlineData("ExistsDirectory", false)]
		[InlineData("ExistsFile", true)]
		[InlineData("FileAttributes", true)]
		public void SaveAndValidateReportsTheFirstEmptyFieldAndStoresTrimmedValues(string stPage, bool bHasFile)
		{
			TestAction action = new TestAction("Step", "Verb");
			ITestCaseConfiguratorPage page = CreatePage(stPage, action);
			page.Reload();
			TextBox directory = Field<TextBox>(page, "_tbDirectory");
			// Text that is only whitespace must fail like empty text and must store nothing, so
			// the entry stays "".
			directory.Text = "  ";

			Assert.False(page.SaveAndValidate(out string stMessage, out Control failedControl));
			Assert.Equal("Please provide the directory", stMessage);
			Assert.Same(directory, failedControl);
			Assert.Equal("", action.Configuration["Directory"].Value);

			directory.Text = " /data/in ";
			if (bHasFile)
			{
				Assert.False(page.SaveAndValidate(out stMessage, out failedControl));
				Assert.Equal("Please provide the file", stMessage);
				Assert.Same(Field<TextBox>(page, "_tbFile"), failedControl);
				// The directory is stored trimmed even though the later file check fails this
				// call.
				Assert.Equal("/data/in", action.Configuration["Directory"].Value);
				// A tab is trimmed like a space, so "\ta.txt " is stored as "a.txt".
				Field<TextBox>(page, "_tbFile").Text = "\ta.txt ";
			}

			Assert.True(page.SaveAndValidate(out stMessage, out failedControl));
			Assert.Equal("", stMessage);
			Assert.Null(failedControl);
			Assert.Equal("/data/in", action.Configuration["Directory"].Value);
			if (bHasFile)
			{
				Assert.Equal("a.txt", action.Configuration["File"].Value);
			}
		}

		[Theory]
		[InlineData("ExistsDirectory", "CheckExists", "_cbCheckExists")]
		[InlineData("ExistsFile", "CheckExists", "_cbCheckExists")]
		[InlineData("FileAttributes", "Readonly", "_cbReadonly")]
		public void OnlyOneChecksTheBoxAndTheBoxIsStoredAsOneOrZero(string stPage, string stEntry, string stCheckBox)
		{
			TestAction action = new TestAction("Step", "Verb");
			action.Configuration.Add(stEntry).Value = "true";
			ITestCaseConfiguratorPage page = CreatePage(stPage, action);
			page.Reload();
			CheckBox checkBox = Field<CheckBox>(page, stCheckBox);
			// Only "1" ticks the box, so "true" leaves it unticked.
			Assert.False(checkBox.Checked);

			action.Configuration[stEntry].Value = "1";
			page.Reload();
			Assert.True(checkBox.Checked);

			// Stored even though the empty directory fails the page.
			checkBox.Checked = false;
			Assert.False(page.SaveAndValidate(out string stMessage, out Control failedControl));
			Assert.Equal("0", action.Configuration[stEntry].Value);

			checkBox.Checked = true;
			// The result is not checked here. The directory is still empty, so the call fails, yet
			// the box is stored as "1".
			page.SaveAndValidate(out stMessage, out failedControl);
			Assert.Equal("1", action.Configuration[stEntry].Value);
		}
	}
}
