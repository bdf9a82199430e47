/*
 * Shows any UserControl in its own top-level window. The static Show creates a fresh form, passes
 * the control through the SetUserControl setter, and opens the form without blocking the caller.
 * The setter does all the fitting: it replaces the form's contents, sizes the form and takes its
 * title from the control's Tag.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ElreVan.Utilities;

namespace ADCleaner
{
	public class  UserControlWrapperForm : Form
	{
		private UserControl userControl;
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="UserControlWrapperForm"/> class.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public UserControlWrapperForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shows the specified user control.
		/// </summary>
		/// <param name="userControl">The user control.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void Show(UserControl userControl)
		{
			UserControlWrapperForm form = new UserControlWrapperForm();
			form.SetUserControl = userControl;
			form.Show();
		}
		
		/// <summary>
		/// Sets the user control.
		/// </summary>
		/// <value>The user control.</value>
		public UserControl SetUserControl
		{
			[DebuggerStepThrough()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return userControl;
			}
			[DebuggerStepThrough()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.userControl = value;
				// Without a Tag, the title stays the one set in InitializeComponent.
				if (userControl.Tag != null) {
					this.Text = userControl.Tag.ToString();
					
				}
				// Size covers the outer window, so the margins leave room for the frame and title
				// bar: a 400x300 control gives a 407x333 form.
				this.Size = new Size(userControl.Size.Width + 7,userControl.Size.Height + 33);
				// Clearing first makes a second assignment swap the hosted control instead of
				// stacking two.
				Controls.Clear();
				Controls.Add(userControl);
				// Docking after the add makes the control follow later resizes of the form.
				userControl.Dock = DockStyle.Fill;
			}
		}

		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlWrapperForm));
			this.SuspendLayout();
			// 
			// UserControlWrapperForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(476, 273);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "UserControlWrapperForm";
			this.Text = "UserControlWrapperForm";
			this.ResumeLayout(false);
		}
	}
}
