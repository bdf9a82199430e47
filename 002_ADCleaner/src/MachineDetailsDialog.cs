using System;
using System.Diagnostics;
using System.Windows.Forms;
using ElreVan.Utilities;

namespace ADCleaner
{
	/// <summary>
	/// Show the computer(s) machine details.
	/// </summary>
	public class MachineDetailsDialog : Form
	{
		private System.ComponentModel.IContainer components;
		private Label label1;
		private TextBox tbMachineDetails;
		private Button btOk;
		private GroupBox groupBox1;
		private Button btClipbord;

		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// The container is disposed only on an explicit Dispose, not during finalization.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.tbMachineDetails = new System.Windows.Forms.TextBox();
			this.btOk = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btClipbord = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(448, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Details of this machine:";
			// 
			// tbMachineDetails
			// 
			this.tbMachineDetails.Location = new System.Drawing.Point(19, 43);
			this.tbMachineDetails.Name = "tbMachineDetails";
			this.tbMachineDetails.ReadOnly = true;
			this.tbMachineDetails.Size = new System.Drawing.Size(398, 20);
			this.tbMachineDetails.TabIndex = 1;
			// 
			// btOk
			// 
			this.btOk.Location = new System.Drawing.Point(194, 81);
			this.btOk.Name = "btOk";
			this.btOk.Size = new System.Drawing.Size(81, 23);
			this.btOk.TabIndex = 2;
			this.btOk.Text = "OK";
			this.btOk.UseVisualStyleBackColor = true;
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btClipbord);
			this.groupBox1.Controls.Add(this.btOk);
			this.groupBox1.Controls.Add(this.tbMachineDetails);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(7, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(480, 110);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			// 
			// btClipbord
			// 
			this.btClipbord.Image = ADCleaner.Properties.Resources.copyfile;
			this.btClipbord.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btClipbord.Location = new System.Drawing.Point(426, 42);
			this.btClipbord.Name = "btClipbord";
			this.btClipbord.Size = new System.Drawing.Size(35, 23);
			this.btClipbord.TabIndex = 3;
			this.btClipbord.UseVisualStyleBackColor = true;
			this.btClipbord.Click += new System.EventHandler(this.btClipbord_Click);
			// 
			// MachineDetailsDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(492, 125);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MachineDetailsDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Machine Details";
			this.Load += new System.EventHandler(this.MachineDetailsDialog_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Field initializers run before the constructor body, so the tooltip already exists when
		/// it is assigned.
		/// </summary>
		private ToolTip toolTip = new ToolTip();

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public MachineDetailsDialog()
		{
			InitializeComponent();
            // Must follow InitializeComponent, which creates btClipbord.
            toolTip.SetToolTip(btClipbord,"Copy text to clipboard");
		}

		/// <summary>
		/// Shows the machine details.
		/// </summary>
		[DebuggerStepThrough()]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ShowMachineDetails()
		{
			Tracer.LogEntrace();
			string machineDetails = string.Empty;
			// Filled at Load time, so the text shows the machine name and USERDOMAIN value from
			// when the dialog opened.
			machineDetails = "Machine Name : " + System.Environment.MachineName + "\n";
			machineDetails +="User Domain : " + System.Environment.GetEnvironmentVariable("USERDOMAIN");
			tbMachineDetails.Text = machineDetails;
			Tracer.LogExit(machineDetails);
		}

		/// <summary>
		/// Handles the Click event of the btOk control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		[DebuggerStepThrough()]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void btOk_Click(object sender, EventArgs e)
		{
			Tracer.LogEntrace();
			// Setting DialogResult closes the dialog when it was opened with ShowDialog.
			this.DialogResult = DialogResult.OK;
			Tracer.LogExit();
		}

		/// <summary>
		/// Handles the Load event of the MachineDetailsDialog control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		[DebuggerStepThrough()]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void MachineDetailsDialog_Load(object sender, EventArgs e)
		{
			Tracer.LogEntrace();
			ShowMachineDetails();
			Tracer.LogExit();
		}

		/// <summary>
		/// Handles the Click event of the btClipbord control.
		/// Save the machine details into clipboard.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		[DebuggerStepThrough()]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void btClipbord_Click(object sender, EventArgs e)
		{
			Tracer.LogEntrace();
			// Copies whatever the text box holds, which is the text written by ShowMachineDetails.
			System.Windows.Forms.Clipboard.SetText(tbMachineDetails.Text);
			Tracer.LogExit();
		}
	}
}
