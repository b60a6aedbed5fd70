/*
 * A WinForms settings page for a step that writes text to a file. Reload binds a data wrapper to
 * the action, loads a WriteToFileModel from it and fills the path box, the write-mode, encoding
 * and line-break combo boxes, and the text editor. SaveAndValidate checks the path, copies the
 * normalised values back into the same model and saves them through the same wrapper. _data and
 * _model exist only after Reload, so Reload must run before SaveAndValidate.
 */
using System.ComponentModel;
using System.Windows.Forms;
using PELTELOR.ElreVia.Controls.Controls;
using PELTELOR.ElreVia.TestManager.Editor;
using PELTELOR.ElreVia.TestManager.Storage;
using System;

namespace PELTELOR.ElreVia.TMFileIO
{

	/// <summary>
	/// Settings page for the entries of a WriteToFile step, kept in a <see cref="WriteToFileModel"/>.
	/// </summary>
	public class WriteToFile : UserControl, ITestCaseConfiguratorPage
	{
		ITestAction _testAction;
		ITestDataAccess _data;
		WriteToFileModel _model;

		public WriteToFile()
		{
			InitializeComponent();
			// Marks the {placeholders} of the text.
			this._synEdText.TokenMarker = new TokenMarker();
		}

		/// <summary>
		/// Only this constructor sets the action that Reload binds to.
		/// </summary>
		public WriteToFile(ITestAction testAction)
			: this()
		{
			this._testAction = testAction;
		}

		#region ITestCaseConfiguratorPage

		public string PageName
		{
			get
			{
				return null; // Not nedeed for this configurator
			}
		}

		public Control Control
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Loads the model that SaveAndValidate saves, so this must run first.
		/// </summary>
		public void Reload()
		{
			_data = TdFileIoHelper.CreateDataWrapper(_testAction);
			_model = new WriteToFileModel();
			_model.Load(_data);

			_tbFilePath.Text = _model.Path;
			// An unknown stored mode or encoding selects nothing.
			_cbWriteMode.SelectedIndex = _cbWriteMode.Items.IndexOf(_model.FileMode);
			_cbEncoding.SelectedIndex = _cbEncoding.Items.IndexOf(_model.EncodingName);
			// The line-break box is editable, not a drop-down list, so any stored string is shown
			// as it is, not only the two predefined ones.
			_cbLineBreak.Text = _model.LineBreak;
			_synEdText.Text = _model.Text;
		}

		/// <summary>
		/// Only the path is checked. When that check fails, the model and the stored entries stay
		/// unchanged.
		/// </summary>
		public bool SaveAndValidate(out string stMessage, out Control failedControl)
		{
			// Whitespace-only counts as empty and nothing is saved.
			if (_tbFilePath.Text.Trim() == "")
			{
				stMessage = "Please provide the file";
				failedControl = this._tbFilePath;
				return false;
			}

			// With nothing selected, Invalid and the loaded encoding keep the stored values.
			_model.FileMode = _cbWriteMode.SelectedIndex < 0 ? FileWriteMode.Invalid : (FileWriteMode)_cbWriteMode.SelectedItem;
			// The path is stored trimmed, so " out.txt " becomes "out.txt".
			_model.Path = _tbFilePath.Text.Trim();
			// The runner turns each LF into the chosen line break, so no CR may stay before it.
			_model.Text = _synEdText.Text.Replace("\r\n", "\n");
			_model.EncodingName = (string)_cbEncoding.SelectedItem ?? _model.EncodingName;
			// Whatever is typed in the line-break box is stored unchanged.
			_model.LineBreak = _cbLineBreak.Text;
			_model.Save(_data);

			stMessage = string.Empty;
			failedControl = null;
			return true;
		}

		/// <summary>
		/// No standard command is offered, whatever its GUID.
		/// </summary>
		public bool CanExecuteStandardCommand(Guid commandGuid)
		{
			return false;
		}

		public void ExecuteStandardCommand(Guid commandGuid)
		{
			throw new NotImplementedException("The method or operation is not implemented.");
		}

		#endregion

		private IContainer components;
		private Label _lblFilePath;
		private TextBox _tbFilePath;
		private Label _lblWriteMode;
		private ComboBox _cbWriteMode;
		private Label _lblEncoding;
		private ComboBox _cbEncoding;
		private Label _lblLineBreak;
		private ComboBox _cbLineBreak;
		private Label _lblText;
		private SynEdControl _synEdText;
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// The write-mode box holds FileWriteMode values and the encoding box holds
		/// SupportedEncodings values. Reload finds them with IndexOf, and SaveAndValidate casts the
		/// selected item back, so item types must match the model's types.
		/// </summary>
		private void InitializeComponent()
		{
			this._lblFilePath = new System.Windows.Forms.Label();
			this._tbFilePath = new System.Windows.Forms.TextBox();
			this._lblWriteMode = new System.Windows.Forms.Label();
			this._cbWriteMode = new System.Windows.Forms.ComboBox();
			this._lblEncoding = new System.Windows.Forms.Label();
			this._cbEncoding = new System.Windows.Forms.ComboBox();
			this._lblLineBreak = new System.Windows.Forms.Label();
			this._cbLineBreak = new System.Windows.Forms.ComboBox();
			this._lblText = new System.Windows.Forms.Label();
			this._synEdText = new PELTELOR.ElreVia.Controls.Controls.SynEdControl();
			this.SuspendLayout();
			// 
			// _lblFilePath
			// 
			this._lblFilePath.AutoSize = true;
			this._lblFilePath.Location = new System.Drawing.Point(3, 13);
			this._lblFilePath.Name = "_lblFilePath";
			this._lblFilePath.Size = new System.Drawing.Size(26, 13);
			this._lblFilePath.TabIndex = 0;
			this._lblFilePath.Text = "File:";
			// 
			// _tbFilePath
			// 
			this._tbFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tbFilePath.Location = new System.Drawing.Point(81, 10);
			this._tbFilePath.Name = "_tbFilePath";
			this._tbFilePath.Size = new System.Drawing.Size(300, 20);
			this._tbFilePath.TabIndex = 1;
			// 
			// _lblWriteMode
			// 
			this._lblWriteMode.AutoSize = true;
			this._lblWriteMode.Location = new System.Drawing.Point(3, 43);
			this._lblWriteMode.Name = "_lblWriteMode";
			this._lblWriteMode.Size = new System.Drawing.Size(63, 13);
			this._lblWriteMode.TabIndex = 2;
			this._lblWriteMode.Text = "Write mode:";
			// 
			// _cbWriteMode
			// 
			this._cbWriteMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbWriteMode.Items.AddRange(new object[] {
			FileWriteMode.Append,
			FileWriteMode.Create});
			this._cbWriteMode.Location = new System.Drawing.Point(81, 40);
			this._cbWriteMode.Name = "_cbWriteMode";
			this._cbWriteMode.Size = new System.Drawing.Size(121, 21);
			this._cbWriteMode.TabIndex = 3;
			// 
			// _lblEncoding
			// 
			this._lblEncoding.AutoSize = true;
			this._lblEncoding.Location = new System.Drawing.Point(3, 73);
			this._lblEncoding.Name = "_lblEncoding";
			this._lblEncoding.Size = new System.Drawing.Size(55, 13);
			this._lblEncoding.TabIndex = 4;
			this._lblEncoding.Text = "Encoding:";
			// 
			// _cbEncoding
			// 
			this._cbEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbEncoding.Items.AddRange(new object[] {
			SupportedEncodings.DEFAULT,
			SupportedEncodings.ASCII,
			SupportedEncodings.UTF8,
			SupportedEncodings.Unicode});
			this._cbEncoding.Location = new System.Drawing.Point(81, 70);
			this._cbEncoding.Name = "_cbEncoding";
			this._cbEncoding.Size = new System.Drawing.Size(121, 21);
			this._cbEncoding.TabIndex = 5;
			// 
			// _lblLineBreak
			// 
			this._lblLineBreak.AutoSize = true;
			this._lblLineBreak.Location = new System.Drawing.Point(3, 103);
			this._lblLineBreak.Name = "_lblLineBreak";
			this._lblLineBreak.Size = new System.Drawing.Size(60, 13);
			this._lblLineBreak.TabIndex = 6;
			this._lblLineBreak.Text = "Line break:";
			// 
			// _cbLineBreak
			// 
			this._cbLineBreak.Items.AddRange(new object[] {
			PredefinedLineBreaks.WINDOWS,
			PredefinedLineBreaks.LINUX});
			this._cbLineBreak.Location = new System.Drawing.Point(81, 100);
			this._cbLineBreak.Name = "_cbLineBreak";
			this._cbLineBreak.Size = new System.Drawing.Size(121, 21);
			this._cbLineBreak.TabIndex = 7;
			// 
			// _lblText
			// 
			this._lblText.AutoSize = true;
			this._lblText.Location = new System.Drawing.Point(3, 133);
			this._lblText.Name = "_lblText";
			this._lblText.Size = new System.Drawing.Size(31, 13);
			this._lblText.TabIndex = 8;
			this._lblText.Text = "Text:";
			// 
			// _synEdText
			// 
			this._synEdText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._synEdText.Location = new System.Drawing.Point(6, 150);
			this._synEdText.Name = "_synEdText";
			this._synEdText.Size = new System.Drawing.Size(375, 130);
			this._synEdText.TabIndex = 9;
			// 
			// WriteToFile
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this._synEdText);
			this.Controls.Add(this._lblText);
			this.Controls.Add(this._cbLineBreak);
			this.Controls.Add(this._lblLineBreak);
			this.Controls.Add(this._cbEncoding);
			this.Controls.Add(this._lblEncoding);
			this.Controls.Add(this._cbWriteMode);
			this.Controls.Add(this._lblWriteMode);
			this.Controls.Add(this._tbFilePath);
			this.Controls.Add(this._lblFilePath);
			this.Name = "WriteToFile";
			this.Size = new System.Drawing.Size(384, 283);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}

}
