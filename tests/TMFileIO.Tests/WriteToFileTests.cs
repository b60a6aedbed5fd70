/*
 * Tests WriteToFileModel and the WriteToFile configuration page against a TestAction's
 * configuration entries. The model tests load through TdFileIoHelper.CreateDataWrapper and check
 * defaults, the Invalid write mode and the encoding lookup. The page tests reach the private
 * controls through PageTests.Field, call Reload and SaveAndValidate, and inspect what lands in the
 * action's configuration. A stored mode or encoding that matches no known value is kept as its
 * original text unless a known value is chosen.
 */
using System.Text;
using System.Windows.Forms;
using PELTELOR.ElreVia.Controls.Controls;
using PELTELOR.ElreVia.TestManager.Execution;
using PELTELOR.ElreVia.TestManager.Storage;
using PELTELOR.ElreVia.TMFileIO;
using Xunit;

namespace TMFileIO.Tests
{
	public class WriteToFileModelTests
	{
		[Fact]
		public void LoadGivesDefaultsForMissingEntries()
		{
			WriteToFileModel model = new WriteToFileModel();
			model.Load(TdFileIoHelper.CreateDataWrapper(new TestAction("Step", "WriteToFile")));

			// With no entries, Load falls back to Append, an empty path and text, the Default
			// encoding and a line break held as escaped text (backslash-r backslash-n), not as
			// real CR LF characters.
			Assert.Equal(FileWriteMode.Append, model.FileMode);
			Assert.Equal("", model.Path);
			Assert.Equal("", model.Text);
			Assert.Equal("Default", model.EncodingName);
			Assert.Equal("\\r\\n", model.LineBreak);
		}

		[Fact]
		public void AnUnknownModeIsInvalidAndKeptThroughSave()
		{
			TestAction action = new TestAction("Step", "WriteToFile");
			action.Configuration.Add("WriteMode").Value = "append";
			ITestDataAccess data = TdFileIoHelper.CreateDataWrapper(action);
			WriteToFileModel model = new WriteToFileModel();
			model.Load(data);
			// Mode names are matched case-sensitively, so lowercase "append" maps to Invalid
			// rather than Append.
			Assert.Equal(FileWriteMode.Invalid, model.FileMode);

			// Saving with Invalid leaves the raw stored string untouched, while a real mode
			// overwrites it with the enum name.
			model.FileMode = FileWriteMode.Invalid;
			model.Save(data);
			Assert.Equal("append", action.Configuration["WriteMode"].Value);

			model.FileMode = FileWriteMode.Create;
			model.Save(data);
			Assert.Equal("Create", action.Configuration["WriteMode"].Value);
		}

		[Fact]
		public void GetEncodingObjectKnowsTheFourNamesOnly()
		{
			WriteToFileModel model = new WriteToFileModel();
			model.EncodingName = "UTF-8";
			Assert.Same(Encoding.UTF8, model.GetEncodingObject());
			model.EncodingName = "Unicode";
			Assert.Same(Encoding.Unicode, model.GetEncodingObject());

			// Encoding names must match exactly, so a different spelling throws the configuration
			// entry exception instead of falling back.
			model.EncodingName = "utf-8";
			Assert.Throws<TestActionConfigurationEntryException>(() => model.GetEncodingObject());
		}
	}

	public class WriteToFilePageTests
	{
		[Fact]
		public void ReloadOfAnEmptyActionShowsTheDefaults()
		{
			WriteToFile page = new WriteToFile(new TestAction("Step", "WriteToFile"));
			page.Reload();

			Assert.Equal("", PageTests.Field<TextBox>(page, "_tbFilePath").Text);
			Assert.Equal("Append", PageTests.Field<ComboBox>(page, "_cbWriteMode").Text);
			Assert.Equal("Default", PageTests.Field<ComboBox>(page, "_cbEncoding").Text);
			Assert.Equal("\\r\\n", PageTests.Field<ComboBox>(page, "_cbLineBreak").Text);
		}

		[Fact]
		public void SaveAndValidateWithoutAPathFails()
		{
			TestAction action = new TestAction("Step", "WriteToFile");
			WriteToFile page = new WriteToFile(action);
			page.Reload();
			// A path of only whitespace is rejected like an empty one.
			PageTests.Field<TextBox>(page, "_tbFilePath").Text = " ";

			Assert.False(page.SaveAndValidate(out string stMessage, out Control failedControl));
			Assert.Equal("Please provide the file", stMessage);
			Assert.Same(PageTests.Field<TextBox>(page, "_tbFilePath"), failedControl);
			// On failure nothing is written, so the FilePath entry is still absent.
			Assert.Null(action.Configuration["FilePath"]);
		}

		[Fact]
		public void SaveAndValidateStoresTheEntriesWithLfLineEnds()
		{
			TestAction action = new TestAction("Step", "WriteToFile");
			WriteToFile page = new WriteToFile(action);
			page.Reload();
			PageTests.Field<TextBox>(page, "_tbFilePath").Text = " /data/out.txt ";
			PageTests.Field<ComboBox>(page, "_cbWriteMode").SelectedItem = FileWriteMode.Create;
			PageTests.Field<ComboBox>(page, "_cbEncoding").SelectedItem = "UTF-8";
			PageTests.Field<ComboBox>(page, "_cbLineBreak").Text = "\\n";
			// The editor text holds a CR LF pair, and the stored Text turns it into a lone LF. The
			// path is stored trimmed, and the chosen mode, encoding and line-break text are stored
			// as entered.
			PageTests.Field<SynEdControl>(page, "_synEdText").Text = "a\r\n{Name}";

			Assert.True(page.SaveAndValidate(out string stMessage, out Control failedControl));
			Assert.Null(failedControl);
			Assert.Equal("Create", action.Configuration["WriteMode"].Value);
			Assert.Equal("/data/out.txt", action.Configuration["FilePath"].Value);
			Assert.Equal("a\n{Name}", action.Configuration["Text"].Value);
			Assert.Equal("UTF-8", action.Configuration["Encoding"].Value);
			Assert.Equal("\\n", action.Configuration["LineBreak"].Value);
		}

		[Fact]
		public void AnUnknownStoredModeAndEncodingSelectNothingAndAreKept()
		{
			TestAction action = new TestAction("Step", "WriteToFile");
			action.Configuration.Add("WriteMode").Value = "Overwrite";
			action.Configuration.Add("Encoding").Value = "Latin1";
			action.Configuration.Add("FilePath").Value = "/data/out.txt";
			WriteToFile page = new WriteToFile(action);
			page.Reload();
			// A SelectedIndex of -1 shows that the stored values match no list item.
			Assert.Equal(-1, PageTests.Field<ComboBox>(page, "_cbWriteMode").SelectedIndex);
			Assert.Equal(-1, PageTests.Field<ComboBox>(page, "_cbEncoding").SelectedIndex);

			// Because no new value was chosen, saving writes back the original strings instead of
			// blanking them.
			Assert.True(page.SaveAndValidate(out string stMessage, out Control failedControl));
			Assert.Equal("Overwrite", action.Configuration["WriteMode"].Value);
			Assert.Equal("Latin1", action.Configuration["Encoding"].Value);
		}
	}
}
