/*
 * Edits a test action's Directory and File configuration entries through two text boxes. Reload
 * copies each entry's value into its box and first adds any entry that is missing, so it must run
 * before SaveAndValidate, whose lookups expect the entries to exist. SaveAndValidate trims each
 * box and checks Directory, then File. It stores each non-empty value and stops at the first empty
 * one, reporting a message and that box as the control.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using PELTELOR.ElreVia.TestManager.Editor;
using PELTELOR.ElreVia.TestManager.Storage;
using System;

namespace PELTELOR.ElreVia.TMFileIO
{
	public class DeleteFile : UserControl, ITestCaseConfiguratorPage
	{
		/// <summary>
		/// Set only by the one-argument constructor; the parameterless one leaves it null.
		/// </summary>
		ITestAction _testAction;

		public DeleteFile()
		{
			InitializeComponent();
		}
		public DeleteFile(ITestAction testAction)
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

			conf = _testAction.Configuration["File"];
			if (conf == null)
			{
				conf = _testAction.Configuration.Add("File");
			}
			_tbFile.Text = conf.Value;
		}
		public bool SaveAndValidate(out string stMessage, out Control failedControl)
		{
			stMessage = string.Empty;
			failedControl = null;
			ITestActionConfigurationEntry conf = null;
			// Each field block runs only while no earlier block has failed, so the reported
			// message is for the first empty box.
			if (failedControl == null)
			{
				if (_tbDirectory.Text.Trim() == "")
				{
					stMessage = "Please provide the directory";
					failedControl = this._tbDirectory;
				}
				else
				{
					conf = _testAction.Configuration["Directory"];
					// Holds only if Reload has run, since Reload adds the entry; e.g. text " logs
					// " is stored as "logs".
					Debug.Assert(conf != null);
					conf.Value = _tbDirectory.Text.Trim();
				}
			}
			if (failedControl == null)
			{
				if (_tbFile.Text.Trim() == "")
				{
					stMessage = "Please provide the file";
					failedControl = this._tbFile;
				}
				else
				{
					conf = _testAction.Configuration["File"];
					Debug.Assert(conf != null);
					conf.Value = _tbFile.Text.Trim();
				}
			}
			return failedControl == null;
		}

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
		private TextBox _tbFile;
		private Label _lblFile;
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
			this._tbFile = new System.Windows.Forms.TextBox();
			this._lblFile = new System.Windows.Forms.Label();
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
			// _tbFile
			// 
			this._tbFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tbFile.Location = new System.Drawing.Point(81, 40);
			this._tbFile.Name = "_tbFile";
			this._tbFile.Size = new System.Drawing.Size(205, 20);
			this._tbFile.TabIndex = 3;
			// 
			// _lblFile
			// 
			this._lblFile.AutoSize = true;
			this._lblFile.Location = new System.Drawing.Point(3, 43);
			this._lblFile.Name = "_lblFile";
			this._lblFile.Size = new System.Drawing.Size(26, 13);
			this._lblFile.TabIndex = 2;
			this._lblFile.Text = "File:";
			// 
			// DeleteFile
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this._tbFile);
			this.Controls.Add(this._lblFile);
			this.Controls.Add(this._tbDirectory);
			this.Controls.Add(this._labelDirectory);
			this.Name = "DeleteFile";
			this.Size = new System.Drawing.Size(289, 101);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
