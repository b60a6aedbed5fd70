/*
 * Edits a single Directory configuration entry of a test action through one text box. Reload
 * copies the entry's value into the box, adding the entry first if it is missing, which
 * SaveAndValidate relies on when it looks the entry up. SaveAndValidate rejects a box that is
 * empty or only whitespace and otherwise stores the trimmed text.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using PELTELOR.ElreVia.TestManager.Editor;
using PELTELOR.ElreVia.TestManager.Storage;
using System;

namespace PELTELOR.ElreVia.TMFileIO
{

	public class Directory : UserControl, ITestCaseConfiguratorPage
	{
		ITestAction _testAction;

		public Directory()
		{
			InitializeComponent();
		}

		public Directory(ITestAction testAction)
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

		public void Reload()
		{
			ITestActionConfigurationEntry conf = _testAction.Configuration["Directory"];
			if (conf == null)
			{
				conf = _testAction.Configuration.Add("Directory");
			}
			_tbDirectory.Text = conf.Value;
		}

		public bool SaveAndValidate(out string stMessage, out Control failedControl)
		{
			// Whitespace counts as empty: "   " trims to "" and fails, leaving the stored entry
			// unchanged.
			if (_tbDirectory.Text.Trim() == "")
			{
				stMessage = "Please provide the directory";
				failedControl = this._tbDirectory;
				return false;
			}

			ITestActionConfigurationEntry conf = _testAction.Configuration["Directory"];
			Debug.Assert(conf != null);
			conf.Value = _tbDirectory.Text.Trim();

			stMessage = string.Empty;
			failedControl = null;
			return true;
		}

		/// <summary>
		/// No standard commands are offered, and ExecuteStandardCommand throws for any Guid.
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
		private Label _labelDirectory;
		private TextBox _tbDirectory;
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this._labelDirectory = new System.Windows.Forms.Label();
			this._tbDirectory = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// _labelDirectory
			// 
			this._labelDirectory.AutoSize = true;
			this._labelDirectory.Location = new System.Drawing.Point(3, 13);
			this._labelDirectory.Name = "_labelDirectory";
			this._labelDirectory.Size = new System.Drawing.Size(52, 13);
			this._labelDirectory.TabIndex = 0;
			this._labelDirectory.Text = "Directory:";
			// 
			// _tbDirectory
			// 
			this._tbDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tbDirectory.Location = new System.Drawing.Point(81, 10);
			this._tbDirectory.Name = "_tbDirectory";
			this._tbDirectory.Size = new System.Drawing.Size(205, 20);
			this._tbDirectory.TabIndex = 1;
			// 
			// Directory
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this._tbDirectory);
			this.Controls.Add(this._labelDirectory);
			this.Name = "Directory";
			this.Size = new System.Drawing.Size(289, 101);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}

}
