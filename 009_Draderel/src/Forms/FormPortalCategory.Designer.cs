namespace Draderel.Forms
{
    partial class FormPortalCategory
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPortalCategory));
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dgvSearchResults = new System.Windows.Forms.DataGridView();
            this.dgvSearchResult_Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvSearchResult_Path = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvSearchResult_Choose = new System.Windows.Forms.DataGridViewButtonColumn();
            this.btnFormPortalDoSearch = new DevExpress.XtraEditors.SimpleButton();
            this.txtBoxFormPortalkatSearch = new System.Windows.Forms.TextBox();
            this.btnFormPortalSuchen = new DevExpress.XtraEditors.SimpleButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.KatName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOpen = new System.Windows.Forms.DataGridViewButtonColumn();
            this.auswählen = new System.Windows.Forms.DataGridViewButtonColumn();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParentID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnFormPortalZurück = new DevExpress.XtraEditors.SimpleButton();
            this.btnFormPortalPfad = new DevExpress.XtraEditors.SimpleButton();
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(FormWait), true, true);
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSearchResults)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.btnFormPortalDoSearch);
            this.panel1.Controls.Add(this.txtBoxFormPortalkatSearch);
            this.panel1.Controls.Add(this.btnFormPortalSuchen);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(485, 330);
            this.panel1.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.dgvSearchResults);
            this.groupBox1.Location = new System.Drawing.Point(12, 52);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(470, 275);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Resultate";
            // 
            // dgvSearchResults
            // 
            this.dgvSearchResults.AllowUserToAddRows = false;
            this.dgvSearchResults.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Empty;
            this.dgvSearchResults.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvSearchResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSearchResults.ColumnHeadersVisible = false;
            this.dgvSearchResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvSearchResult_Id,
            this.dgvSearchResult_Path,
            this.dgvSearchResult_Choose});
            this.dgvSearchResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSearchResults.Location = new System.Drawing.Point(3, 17);
            this.dgvSearchResults.Name = "dgvSearchResults";
            this.dgvSearchResults.ReadOnly = true;
            this.dgvSearchResults.RowHeadersVisible = false;
            this.dgvSearchResults.Size = new System.Drawing.Size(464, 255);
            this.dgvSearchResults.TabIndex = 0;
            this.dgvSearchResults.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSearchResults_CellContentClick);
            // 
            // dgvSearchResult_Id
            // 
            this.dgvSearchResult_Id.HeaderText = "dgvSearchResult_Id";
            this.dgvSearchResult_Id.Name = "dgvSearchResult_Id";
            this.dgvSearchResult_Id.ReadOnly = true;
            this.dgvSearchResult_Id.Visible = false;
            // 
            // dgvSearchResult_Path
            // 
            this.dgvSearchResult_Path.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvSearchResult_Path.HeaderText = "dgvSearchResult_Path";
            this.dgvSearchResult_Path.Name = "dgvSearchResult_Path";
            this.dgvSearchResult_Path.ReadOnly = true;
            // 
            // dgvSearchResult_Choose
            // 
            this.dgvSearchResult_Choose.HeaderText = "Auswählen";
            this.dgvSearchResult_Choose.Name = "dgvSearchResult_Choose";
            this.dgvSearchResult_Choose.ReadOnly = true;
            this.dgvSearchResult_Choose.Width = 80;
            // 
            // btnFormPortalDoSearch
            // 
            this.btnFormPortalDoSearch.Location = new System.Drawing.Point(397, 26);
            this.btnFormPortalDoSearch.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnFormPortalDoSearch.Name = "btnFormPortalDoSearch";
            this.btnFormPortalDoSearch.Size = new System.Drawing.Size(75, 20);
            this.btnFormPortalDoSearch.TabIndex = 2;
            this.btnFormPortalDoSearch.Text = "!! MISSING TRANSLATION !!";
            this.btnFormPortalDoSearch.Click += new System.EventHandler(this.btnFormPortalDoSearch_Click);
            // 
            // txtBoxFormPortalkatSearch
            // 
            this.txtBoxFormPortalkatSearch.Location = new System.Drawing.Point(12, 26);
            this.txtBoxFormPortalkatSearch.Name = "txtBoxFormPortalkatSearch";
            this.txtBoxFormPortalkatSearch.Size = new System.Drawing.Size(379, 21);
            this.txtBoxFormPortalkatSearch.TabIndex = 1;
            this.txtBoxFormPortalkatSearch.Text = "!! MISSING TRANSLATION !!";
            this.txtBoxFormPortalkatSearch.Enter += new System.EventHandler(this.txtBoxFormPortalkatSearch_Enter);
            this.txtBoxFormPortalkatSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBoxFormPortalkatSearch_KeyDown);
            this.txtBoxFormPortalkatSearch.Leave += new System.EventHandler(this.txtBoxFormPortalkatSearch_Leave);
            // 
            // btnFormPortalSuchen
            // 
            this.btnFormPortalSuchen.Enabled = false;
            this.btnFormPortalSuchen.Location = new System.Drawing.Point(205, -3);
            this.btnFormPortalSuchen.Name = "btnFormPortalSuchen";
            this.btnFormPortalSuchen.Size = new System.Drawing.Size(75, 23);
            this.btnFormPortalSuchen.TabIndex = 0;
            this.btnFormPortalSuchen.Text = "!! MISSING TRANSLATION !!";
            this.btnFormPortalSuchen.Click += new System.EventHandler(this.btnFormPortalSuchen_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel2.Controls.Add(this.dataGridView1);
            this.panel2.Controls.Add(this.btnFormPortalZurück);
            this.panel2.Controls.Add(this.btnFormPortalPfad);
            this.panel2.Location = new System.Drawing.Point(0, 336);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(485, 27);
            this.panel2.TabIndex = 1;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.ColumnHeadersVisible = false;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.KatName,
            this.btnOpen,
            this.auswählen,
            this.ID,
            this.ParentID});
            this.dataGridView1.Location = new System.Drawing.Point(0, 49);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView1.Size = new System.Drawing.Size(485, 286);
            this.dataGridView1.TabIndex = 2;
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            this.dataGridView1.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentDoubleClick);
            // 
            // KatName
            // 
            this.KatName.Frozen = true;
            this.KatName.HeaderText = "!! MISSING TRANSLATION !!";
            this.KatName.Name = "KatName";
            this.KatName.ReadOnly = true;
            this.KatName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.KatName.Width = 385;
            // 
            // btnOpen
            // 
            this.btnOpen.Frozen = true;
            this.btnOpen.HeaderText = "btnOpen";
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.ReadOnly = true;
            this.btnOpen.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.btnOpen.Width = 60;
            // 
            // auswählen
            // 
            this.auswählen.DataPropertyName = "dgbButton";
            this.auswählen.Frozen = true;
            this.auswählen.HeaderText = "!! MISSING TRANSLATION !!";
            this.auswählen.Name = "auswählen";
            this.auswählen.ReadOnly = true;
            this.auswählen.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // ID
            // 
            this.ID.Frozen = true;
            this.ID.HeaderText = "ID";
            this.ID.Name = "ID";
            this.ID.ReadOnly = true;
            this.ID.Visible = false;
            // 
            // ParentID
            // 
            this.ParentID.Frozen = true;
            this.ParentID.HeaderText = "ParentID";
            this.ParentID.Name = "ParentID";
            this.ParentID.ReadOnly = true;
            this.ParentID.Visible = false;
            // 
            // btnFormPortalZurück
            // 
            this.btnFormPortalZurück.Location = new System.Drawing.Point(0, 6);
            this.btnFormPortalZurück.Name = "btnFormPortalZurück";
            this.btnFormPortalZurück.Size = new System.Drawing.Size(485, 40);
            this.btnFormPortalZurück.TabIndex = 1;
            this.btnFormPortalZurück.Text = "!! MISSING TRANSLATION !!";
            this.btnFormPortalZurück.Click += new System.EventHandler(this.btnFormPortalZurück_Click);
            // 
            // btnFormPortalPfad
            // 
            this.btnFormPortalPfad.Location = new System.Drawing.Point(205, 4);
            this.btnFormPortalPfad.Name = "btnFormPortalPfad";
            this.btnFormPortalPfad.Size = new System.Drawing.Size(75, 25);
            this.btnFormPortalPfad.TabIndex = 0;
            this.btnFormPortalPfad.Text = "!! MISSING TRANSLATION !!";
            this.btnFormPortalPfad.Click += new System.EventHandler(this.btnFormPortalPfad_Click);
            // 
            // FormPortalCategory
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 362);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.MaximumSize = new System.Drawing.Size(500, 401);
            this.MinimumSize = new System.Drawing.Size(500, 401);
            this.Name = "FormPortalCategory";
            this.Text = "!! MISSING TRANSLATION !!";
            this.Shown += new System.EventHandler(this.FormPortalcategories_Shown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSearchResults)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.SimpleButton btnFormPortalSuchen;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraEditors.SimpleButton btnFormPortalPfad;
        private DevExpress.XtraEditors.SimpleButton btnFormPortalZurück;
        private System.Windows.Forms.DataGridView dataGridView1;
        private DevExpress.XtraEditors.SimpleButton btnFormPortalDoSearch;
        private System.Windows.Forms.TextBox txtBoxFormPortalkatSearch;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private System.Windows.Forms.DataGridViewTextBoxColumn KatName;
        private System.Windows.Forms.DataGridViewButtonColumn btnOpen;
        private System.Windows.Forms.DataGridViewButtonColumn auswählen;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParentID;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView dgvSearchResults;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvSearchResult_Id;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvSearchResult_Path;
        private System.Windows.Forms.DataGridViewButtonColumn dgvSearchResult_Choose;
    }
}
