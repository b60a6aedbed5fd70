/*
 * Edits a test action's Directory, File and Readonly entries through two text boxes and a check
 * box shown inside a group box. The two-argument constructor takes the test action and the group
 * box caption. Reload fills each control from its entry and adds missing entries. SaveAndValidate
 * checks Directory then File, storing each trimmed non-blank value and stopping at the first blank
 * one. It then writes Readonly as "1" or "0" whatever the outcome.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using PELTELOR.ElreVia.TestManager.Storage;
using PELTELOR.ElreVia.TestManager.Editor;
using System.ComponentModel;

namespace PELTELOR.ElreVia.TMFileIO
{
	public class FileAttributes : UserControl, ITestCaseConfiguratorPage
	{
		ITestAction _testAction;
		private IContainer components;
		private Label _labelDirectory;
		private TextBox _tbDirectory;
		private TextBox _tbFile;
		private Label _lblFile;
		private CheckBox _cbReadonly;
		private GroupBox _groupBoxAttributes;

		public FileAttributes()
		{
			InitializeComponent();
		}

		public FileAttributes(ITestAction testAction, string stGroupBoxTitle)
			: this()
		{
			this._testAction = testAction;
			// The caption is set after InitializeComponent, which gives the group box no text of
			// its own.
			this._groupBoxAttributes.Text = stGroupBoxTitle;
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

			conf = _testAction.Configuration["Readonly"];
			if (conf == null)
			{
				conf = _testAction.Configuration.Add("Readonly");
			}
			// Only the exact value "1" checks Readonly; null, "0" or "true" leave it unchecked.
			_cbReadonly.Checked = "1".Equals(conf.Value);
		}

		public bool SaveAndValidate(out string stMessage, out Control failedControl)
		{
			stMessage = string.Empty;
			failedControl = null;
			ITestActionConfigurationEntry conf = null;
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
			// Relies on Reload having added this entry; written even when the method returns
			// false.
			conf = _testAction.Configuration["Readonly"];
			if (_cbReadonly.Checked)
			{
				conf.Value = "1";
			}
			else
			{
				conf.Value = "0";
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

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The group box is anchored on all four sides so it grows with the control, and the
		/// Readonly box sits inside it at (6, 19), relative to the group box.
		/// </summary>
		private void InitializeComponent()
		{
			this._labelDirectory = new System.Windows.Forms.Label();
			this._tbDirectory = new System.Windows.Forms.TextBox();
			this._tbFile = new System.Windows.Forms.TextBox();
			this._lblFile = new System.Windows.Forms.Label();
			this._cbReadonly = new System.Windows.Forms.CheckBox();
			this._groupBoxAttributes = new System.Windows.Forms.GroupBox();
			this._groupBoxAttributes.SuspendLayout();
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
			this._tbDirectory.Size = new System.Drawing.Size(244, 20);
			this._tbDirectory.TabIndex = 1;
			// 
			// _tbFile
			// 
			this._tbFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._tbFile.Location = new System.Drawing.Point(81, 40);
			this._tbFile.Name = "_tbFile";
			this._tbFile.Size = new System.Drawing.Size(244, 20);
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
			// _cbReadonly
			// 
			this._cbReadonly.AutoSize = true;
			this._cbReadonly.Location = new System.Drawing.Point(6, 19);
			this._cbReadonly.Name = "_cbReadonly";
			this._cbReadonly.Size = new System.Drawing.Size(71, 17);
			this._cbReadonly.TabIndex = 4;
			this._cbReadonly.Text = "Readonly";
			this._cbReadonly.UseVisualStyleBackColor = true;
			// 
			// _groupBoxAttributes
			// 
			this._groupBoxAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this._groupBoxAttributes.AutoSize = true;
			this._groupBoxAttributes.Controls.Add(this._cbReadonly);
			this._groupBoxAttributes.Location = new System.Drawing.Point(6, 66);
			this._groupBoxAttributes.Name = "_groupBoxAttributes";
			this._groupBoxAttributes.Size = new System.Drawing.Size(319, 74);
			this._groupBoxAttributes.TabIndex = 5;
			this._groupBoxAttributes.TabStop = false;
			// 
			// FileAttributes
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this._groupBoxAttributes);
			this.Controls.Add(this._tbFile);
			this.Controls.Add(this._lblFile);
			this.Controls.Add(this._tbDirectory);
			this.Controls.Add(this._labelDirectory);
			this.Name = "FileAttributes";
			this.Size = new System.Drawing.Size(328, 153);
			this._groupBoxAttributes.ResumeLayout(false);
			this._groupBoxAttributes.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

	}


}
