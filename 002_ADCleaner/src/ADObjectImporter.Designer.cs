namespace ADCleaner
{
    partial class ADObjectImporter
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADObjectImporter));
            this.lbxSelectedObject = new System.Windows.Forms.ListBox();
            this.lbADHierachialStructure = new System.Windows.Forms.Label();
            this.tbManual = new System.Windows.Forms.TextBox();
            this.lbAddManually = new System.Windows.Forms.Label();
            this.lbFromCsv = new System.Windows.Forms.Label();
            this.tbImportCSV = new System.Windows.Forms.TextBox();
            this.lboxImportedItemCSVfile = new System.Windows.Forms.ListBox();
            this.btAddImportedusers = new System.Windows.Forms.Button();
            this.btBrowseCSV = new System.Windows.Forms.Button();
            this.btManual = new System.Windows.Forms.Button();
            this.btRemoveItems = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.btTreeViewData = new System.Windows.Forms.Button();
            this.adObjectTreeView1 = new ADObjectTreeView();
            this.SuspendLayout();
            // 
            // lbxSelectedObject
            // 
            this.lbxSelectedObject.FormattingEnabled = true;
            this.lbxSelectedObject.Location = new System.Drawing.Point(310, 38);
            this.lbxSelectedObject.Name = "lbxSelectedObject";
            this.lbxSelectedObject.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbxSelectedObject.Size = new System.Drawing.Size(260, 368);
            this.lbxSelectedObject.TabIndex = 2;
            this.lbxSelectedObject.SelectedValueChanged += new System.EventHandler(this.lbxSelectedObject_SelectedValueChanged);
            // 
            // lbADHierachialStructure
            // 
            this.lbADHierachialStructure.AutoSize = true;
            this.lbADHierachialStructure.Location = new System.Drawing.Point(9, 22);
            this.lbADHierachialStructure.Name = "lbADHierachialStructure";
            this.lbADHierachialStructure.Size = new System.Drawing.Size(187, 13);
            this.lbADHierachialStructure.TabIndex = 5;
            this.lbADHierachialStructure.Text = "";
            // 
            // tbManual
            // 
            this.tbManual.Location = new System.Drawing.Point(12, 241);
            this.tbManual.Name = "tbManual";
            this.tbManual.Size = new System.Drawing.Size(258, 20);
            this.tbManual.TabIndex = 7;
            this.tbManual.TextChanged += new System.EventHandler(this.tbManual_TextChanged);
            // 
            // lbAddManually
            // 
            this.lbAddManually.AutoSize = true;
            this.lbAddManually.Location = new System.Drawing.Point(12, 225);
            this.lbAddManually.Name = "lbAddManually";
            this.lbAddManually.Size = new System.Drawing.Size(101, 13);
            this.lbAddManually.TabIndex = 9;
            this.lbAddManually.Text = "";
            // 
            // lbFromCsv
            // 
            this.lbFromCsv.AutoSize = true;
            this.lbFromCsv.Location = new System.Drawing.Point(12, 264);
            this.lbFromCsv.Name = "lbFromCsv";
            this.lbFromCsv.Size = new System.Drawing.Size(109, 13);
            this.lbFromCsv.TabIndex = 10;
            this.lbFromCsv.Text = "";
            // 
            // tbImportCSV
            // 
            this.tbImportCSV.Location = new System.Drawing.Point(12, 280);
            this.tbImportCSV.Name = "tbImportCSV";
            this.tbImportCSV.ReadOnly = true;
            this.tbImportCSV.Size = new System.Drawing.Size(177, 20);
            this.tbImportCSV.TabIndex = 11;
            // 
            // lboxImportedItemCSVfile
            // 
            this.lboxImportedItemCSVfile.FormattingEnabled = true;
            this.lboxImportedItemCSVfile.Location = new System.Drawing.Point(12, 311);
            this.lboxImportedItemCSVfile.Name = "lboxImportedItemCSVfile";
            this.lboxImportedItemCSVfile.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lboxImportedItemCSVfile.Size = new System.Drawing.Size(258, 95);
            this.lboxImportedItemCSVfile.TabIndex = 13;
            this.lboxImportedItemCSVfile.SelectedValueChanged += new System.EventHandler(this.lboxImportedItemCSVfile_SelectedValueChanged);
            // 
            // btAddImportedusers
            // 
            this.btAddImportedusers.Image = global::ADCleaner.Properties.Resources.media_fast_forward;
            this.btAddImportedusers.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btAddImportedusers.Location = new System.Drawing.Point(276, 342);
            this.btAddImportedusers.Name = "btAddImportedusers";
            this.btAddImportedusers.Size = new System.Drawing.Size(28, 23);
            this.btAddImportedusers.TabIndex = 14;
            this.btAddImportedusers.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btAddImportedusers.UseVisualStyleBackColor = true;
            this.btAddImportedusers.Click += new System.EventHandler(this.btAddImportedusers_Click);
            // 
            // btBrowseCSV
            // 
            this.btBrowseCSV.Image = global::ADCleaner.Properties.Resources.view;
            this.btBrowseCSV.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btBrowseCSV.Location = new System.Drawing.Point(195, 278);
            this.btBrowseCSV.Name = "btBrowseCSV";
            this.btBrowseCSV.Size = new System.Drawing.Size(75, 23);
            this.btBrowseCSV.TabIndex = 12;
            this.btBrowseCSV.Text = "";
            this.btBrowseCSV.UseVisualStyleBackColor = true;
            this.btBrowseCSV.Click += new System.EventHandler(this.btBrowseCSV_Click);
            // 
            // btManual
            // 
            this.btManual.Image = global::ADCleaner.Properties.Resources.media_fast_forward;
            this.btManual.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btManual.Location = new System.Drawing.Point(276, 239);
            this.btManual.Name = "btManual";
            this.btManual.Size = new System.Drawing.Size(28, 23);
            this.btManual.TabIndex = 8;
            this.btManual.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btManual.UseVisualStyleBackColor = true;
            this.btManual.Click += new System.EventHandler(this.btManual_Click);
            // 
            // btRemoveItems
            // 
            this.btRemoveItems.Image = global::ADCleaner.Properties.Resources.delete;
            this.btRemoveItems.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btRemoveItems.Location = new System.Drawing.Point(495, 12);
            this.btRemoveItems.Name = "btRemoveItems";
            this.btRemoveItems.Size = new System.Drawing.Size(75, 23);
            this.btRemoveItems.TabIndex = 6;
            this.btRemoveItems.Text = "";
            this.btRemoveItems.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btRemoveItems.UseVisualStyleBackColor = true;
            this.btRemoveItems.Click += new System.EventHandler(this.btRemoveItems_Click);
            // 
            // btOK
            // 
            this.btOK.Image = global::ADCleaner.Properties.Resources.Ok;
            this.btOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btOK.Location = new System.Drawing.Point(401, 412);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 4;
            this.btOK.Text = "";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Image = global::ADCleaner.Properties.Resources.exit;
            this.btCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btCancel.Location = new System.Drawing.Point(495, 412);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 3;
            this.btCancel.Text = "";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btTreeViewData
            // 
            this.btTreeViewData.Image = global::ADCleaner.Properties.Resources.media_fast_forward;
            this.btTreeViewData.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btTreeViewData.Location = new System.Drawing.Point(276, 131);
            this.btTreeViewData.Name = "btTreeViewData";
            this.btTreeViewData.Size = new System.Drawing.Size(28, 23);
            this.btTreeViewData.TabIndex = 1;
            this.btTreeViewData.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btTreeViewData.UseVisualStyleBackColor = true;
            this.btTreeViewData.Click += new System.EventHandler(this.btTreeViewData_Click);
            // 
            // adObjectTreeView1
            // 
            this.adObjectTreeView1.Location = new System.Drawing.Point(12, 38);
            this.adObjectTreeView1.Name = "adObjectTreeView1";
            this.adObjectTreeView1.Size = new System.Drawing.Size(258, 184);
            this.adObjectTreeView1.TabIndex = 0;
            // 
            // ADObjectImporter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(573, 439);
            this.Controls.Add(this.adObjectTreeView1);
            this.Controls.Add(this.btAddImportedusers);
            this.Controls.Add(this.lboxImportedItemCSVfile);
            this.Controls.Add(this.btBrowseCSV);
            this.Controls.Add(this.tbImportCSV);
            this.Controls.Add(this.lbFromCsv);
            this.Controls.Add(this.lbAddManually);
            this.Controls.Add(this.btManual);
            this.Controls.Add(this.tbManual);
            this.Controls.Add(this.btRemoveItems);
            this.Controls.Add(this.lbADHierachialStructure);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.lbxSelectedObject);
            this.Controls.Add(this.btTreeViewData);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ADObjectImporter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ADObjectTreeView adObjectTreeView1;
        private System.Windows.Forms.Button btTreeViewData;
        private System.Windows.Forms.ListBox lbxSelectedObject;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Label lbADHierachialStructure;
        private System.Windows.Forms.Button btRemoveItems;
        private System.Windows.Forms.TextBox tbManual;
        private System.Windows.Forms.Button btManual;
        private System.Windows.Forms.Label lbAddManually;
        private System.Windows.Forms.Label lbFromCsv;
        private System.Windows.Forms.TextBox tbImportCSV;
        private System.Windows.Forms.Button btBrowseCSV;
        private System.Windows.Forms.ListBox lboxImportedItemCSVfile;
        private System.Windows.Forms.Button btAddImportedusers;
    }
}
