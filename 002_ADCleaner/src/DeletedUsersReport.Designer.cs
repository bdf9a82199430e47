namespace ADCleaner
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using aQSS7fFi4R2sm6MPls;

	public partial class DeletedUsersReport : Form
	{
		private System.ComponentModel.IContainer components;

		private DataGridView dataGridReport;

		private Label lbFilter;

		private ComboBox cmbFilter;

		private Label lbTotalNoRecords;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			var value = new DataGridViewCellStyle();
			var value2 = new DataGridViewCellStyle();
			var value3 = new DataGridViewCellStyle();
			var value4 = new DataGridViewCellStyle();
			this.dataGridReport = new DataGridView();
			this.lbFilter = new Label();
			this.cmbFilter = new ComboBox();
			this.lbTotalNoRecords = new Label();
			((ISupportInitialize)this.dataGridReport).BeginInit();
			SuspendLayout();
			this.dataGridReport.AllowUserToAddRows = false;
			this.dataGridReport.AllowUserToDeleteRows = false;
			this.dataGridReport.AllowUserToResizeRows = false;
			value.BackColor = Color.LightGray;
			this.dataGridReport.AlternatingRowsDefaultCellStyle = value;
			this.dataGridReport.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			value2.Alignment = DataGridViewContentAlignment.MiddleCenter;
			value2.BackColor = SystemColors.Control;
			value2.Font = new System.Drawing.Font(rmoCFk73NInM98RqPB.HBd7lfG1g(77276), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			value2.ForeColor = SystemColors.WindowText;
			value2.SelectionBackColor = SystemColors.Highlight;
			value2.SelectionForeColor = SystemColors.HighlightText;
			value2.WrapMode = DataGridViewTriState.True;
			this.dataGridReport.ColumnHeadersDefaultCellStyle = value2;
			this.dataGridReport.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			value3.Alignment = DataGridViewContentAlignment.MiddleCenter;
			value3.BackColor = SystemColors.Window;
			value3.Font = new System.Drawing.Font(rmoCFk73NInM98RqPB.HBd7lfG1g(77320), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			value3.ForeColor = SystemColors.ControlText;
			value3.SelectionBackColor = SystemColors.Highlight;
			value3.SelectionForeColor = SystemColors.HighlightText;
			value3.WrapMode = DataGridViewTriState.False;
			this.dataGridReport.DefaultCellStyle = value3;
			this.dataGridReport.Location = new System.Drawing.Point(12, 37);
			this.dataGridReport.MultiSelect = false;
			this.dataGridReport.Name = rmoCFk73NInM98RqPB.HBd7lfG1g(77364);
			this.dataGridReport.ReadOnly = true;
			value4.Alignment = DataGridViewContentAlignment.MiddleCenter;
			value4.BackColor = SystemColors.Control;
			value4.Font = new System.Drawing.Font(rmoCFk73NInM98RqPB.HBd7lfG1g(77396), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			value4.ForeColor = SystemColors.WindowText;
			value4.SelectionBackColor = SystemColors.Highlight;
			value4.SelectionForeColor = SystemColors.HighlightText;
			value4.WrapMode = DataGridViewTriState.True;
			this.dataGridReport.RowHeadersDefaultCellStyle = value4;
			this.dataGridReport.RowHeadersVisible = false;
			this.dataGridReport.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.dataGridReport.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dataGridReport.Size = new System.Drawing.Size(607, 308);
			this.dataGridReport.TabIndex = 2;
			this.lbFilter.AutoSize = true;
			this.lbFilter.Location = new System.Drawing.Point(435, 11);
			this.lbFilter.Name = rmoCFk73NInM98RqPB.HBd7lfG1g(77440);
			this.lbFilter.Size = new System.Drawing.Size(32, 13);
			this.lbFilter.TabIndex = 4;
			this.lbFilter.Text = rmoCFk73NInM98RqPB.HBd7lfG1g(77460);
			this.cmbFilter.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbFilter.FormattingEnabled = true;
			this.cmbFilter.Items.AddRange(new object[]
			{
				rmoCFk73NInM98RqPB.HBd7lfG1g(77478),
				rmoCFk73NInM98RqPB.HBd7lfG1g(77504),
				rmoCFk73NInM98RqPB.HBd7lfG1g(77550),
				rmoCFk73NInM98RqPB.HBd7lfG1g(77594)
			});
			this.cmbFilter.Location = new System.Drawing.Point(473, 8);
			this.cmbFilter.Name = rmoCFk73NInM98RqPB.HBd7lfG1g(77646);
			this.cmbFilter.Size = new System.Drawing.Size(144, 21);
			this.cmbFilter.TabIndex = 5;
			this.cmbFilter.SelectedIndexChanged += new System.EventHandler(this.cmbFilter_SelectedIndexChanged);
			this.lbTotalNoRecords.AutoSize = true;
			this.lbTotalNoRecords.Location = new System.Drawing.Point(12, 11);
			this.lbTotalNoRecords.Name = rmoCFk73NInM98RqPB.HBd7lfG1g(77668);
			this.lbTotalNoRecords.Size = new System.Drawing.Size(155, 13);
			this.lbTotalNoRecords.TabIndex = 6;
			this.lbTotalNoRecords.Text = rmoCFk73NInM98RqPB.HBd7lfG1g(77704);
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			AutoScroll = true;
			ClientSize = new System.Drawing.Size(629, 355);
			Controls.Add(this.lbTotalNoRecords);
			Controls.Add(this.cmbFilter);
			Controls.Add(this.lbFilter);
			Controls.Add(this.dataGridReport);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = rmoCFk73NInM98RqPB.HBd7lfG1g(77780);
			RightToLeft = RightToLeft.No;
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = rmoCFk73NInM98RqPB.HBd7lfG1g(77820);
			base.Load += new EventHandler(DeletedUsersReport_Load);
			((ISupportInitialize)this.dataGridReport).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
