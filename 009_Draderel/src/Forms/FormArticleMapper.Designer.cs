namespace Draderel.Forms
{
    partial class FormArticleMapper
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormArticleMapper));
            this.lblFoundMarketplaceArticlesCount = new System.Windows.Forms.Label();
            this.lblAutoMappedMarketplaceArticlesCount = new System.Windows.Forms.Label();
            this.lblMarketplaceArticlesToMapCount = new System.Windows.Forms.Label();
            this.lblFoundMarketplaceArticlesText = new System.Windows.Forms.Label();
            this.lblAutoMappedMarketplaceArticlesText = new System.Windows.Forms.Label();
            this.lblMarketplaceArticlesToMapText = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabToMap = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dgvParents = new System.Windows.Forms.DataGridView();
            this.dgvChildren = new System.Windows.Forms.DataGridView();
            this.tabAutoMapped = new System.Windows.Forms.TabPage();
            this.dgvAutoMappedArticles = new System.Windows.Forms.DataGridView();
            this.MarktplatzColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WawiColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblAlreadyMappedArticlesText = new System.Windows.Forms.Label();
            this.lblAlreadyMappedArticlesCount = new System.Windows.Forms.Label();
            this.lblFilter = new System.Windows.Forms.Label();
            this.cbFilter = new System.Windows.Forms.ComboBox();
            this.btnSearchAll = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabToMap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvParents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvChildren)).BeginInit();
            this.tabAutoMapped.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAutoMappedArticles)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFoundMarketplaceArticlesCount
            // 
            this.lblFoundMarketplaceArticlesCount.Location = new System.Drawing.Point(12, 9);
            this.lblFoundMarketplaceArticlesCount.Margin = new System.Windows.Forms.Padding(3);
            this.lblFoundMarketplaceArticlesCount.Name = "lblFoundMarketplaceArticlesCount";
            this.lblFoundMarketplaceArticlesCount.Size = new System.Drawing.Size(106, 13);
            this.lblFoundMarketplaceArticlesCount.TabIndex = 0;
            this.lblFoundMarketplaceArticlesCount.Text = "0";
            this.lblFoundMarketplaceArticlesCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblAutoMappedMarketplaceArticlesCount
            // 
            this.lblAutoMappedMarketplaceArticlesCount.ForeColor = System.Drawing.Color.Green;
            this.lblAutoMappedMarketplaceArticlesCount.Location = new System.Drawing.Point(12, 47);
            this.lblAutoMappedMarketplaceArticlesCount.Margin = new System.Windows.Forms.Padding(3);
            this.lblAutoMappedMarketplaceArticlesCount.Name = "lblAutoMappedMarketplaceArticlesCount";
            this.lblAutoMappedMarketplaceArticlesCount.Size = new System.Drawing.Size(106, 13);
            this.lblAutoMappedMarketplaceArticlesCount.TabIndex = 4;
            this.lblAutoMappedMarketplaceArticlesCount.Text = "0 / 0";
            this.lblAutoMappedMarketplaceArticlesCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblMarketplaceArticlesToMapCount
            // 
            this.lblMarketplaceArticlesToMapCount.ForeColor = System.Drawing.Color.Red;
            this.lblMarketplaceArticlesToMapCount.Location = new System.Drawing.Point(12, 66);
            this.lblMarketplaceArticlesToMapCount.Margin = new System.Windows.Forms.Padding(3);
            this.lblMarketplaceArticlesToMapCount.Name = "lblMarketplaceArticlesToMapCount";
            this.lblMarketplaceArticlesToMapCount.Size = new System.Drawing.Size(106, 13);
            this.lblMarketplaceArticlesToMapCount.TabIndex = 6;
            this.lblMarketplaceArticlesToMapCount.Text = "0 / 0";
            this.lblMarketplaceArticlesToMapCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblFoundMarketplaceArticlesText
            // 
            this.lblFoundMarketplaceArticlesText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFoundMarketplaceArticlesText.Location = new System.Drawing.Point(124, 9);
            this.lblFoundMarketplaceArticlesText.Margin = new System.Windows.Forms.Padding(3);
            this.lblFoundMarketplaceArticlesText.Name = "lblFoundMarketplaceArticlesText";
            this.lblFoundMarketplaceArticlesText.Size = new System.Drawing.Size(679, 13);
            this.lblFoundMarketplaceArticlesText.TabIndex = 1;
            this.lblFoundMarketplaceArticlesText.Text = "!! MISSING TRANSLATION !!";
            this.lblFoundMarketplaceArticlesText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAutoMappedMarketplaceArticlesText
            // 
            this.lblAutoMappedMarketplaceArticlesText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAutoMappedMarketplaceArticlesText.Location = new System.Drawing.Point(124, 47);
            this.lblAutoMappedMarketplaceArticlesText.Margin = new System.Windows.Forms.Padding(3);
            this.lblAutoMappedMarketplaceArticlesText.Name = "lblAutoMappedMarketplaceArticlesText";
            this.lblAutoMappedMarketplaceArticlesText.Size = new System.Drawing.Size(679, 13);
            this.lblAutoMappedMarketplaceArticlesText.TabIndex = 5;
            this.lblAutoMappedMarketplaceArticlesText.Text = "!! MISSING TRANSLATION !!";
            this.lblAutoMappedMarketplaceArticlesText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMarketplaceArticlesToMapText
            // 
            this.lblMarketplaceArticlesToMapText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMarketplaceArticlesToMapText.Location = new System.Drawing.Point(124, 66);
            this.lblMarketplaceArticlesToMapText.Margin = new System.Windows.Forms.Padding(3);
            this.lblMarketplaceArticlesToMapText.Name = "lblMarketplaceArticlesToMapText";
            this.lblMarketplaceArticlesToMapText.Size = new System.Drawing.Size(679, 13);
            this.lblMarketplaceArticlesToMapText.TabIndex = 7;
            this.lblMarketplaceArticlesToMapText.Text = "!! MISSING TRANSLATION !!";
            this.lblMarketplaceArticlesToMapText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabToMap);
            this.tabControl.Controls.Add(this.tabAutoMapped);
            this.tabControl.Location = new System.Drawing.Point(19, 97);
            this.tabControl.Margin = new System.Windows.Forms.Padding(10, 10, 10, 40);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(777, 383);
            this.tabControl.TabIndex = 10;
            // 
            // tabToMap
            // 
            this.tabToMap.Controls.Add(this.splitContainer1);
            this.tabToMap.Location = new System.Drawing.Point(4, 22);
            this.tabToMap.Name = "tabToMap";
            this.tabToMap.Padding = new System.Windows.Forms.Padding(3);
            this.tabToMap.Size = new System.Drawing.Size(769, 357);
            this.tabToMap.TabIndex = 0;
            this.tabToMap.Text = "!! MISSING TRANSLATION !!";
            this.tabToMap.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dgvParents);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dgvChildren);
            this.splitContainer1.Size = new System.Drawing.Size(763, 351);
            this.splitContainer1.SplitterDistance = 237;
            this.splitContainer1.TabIndex = 12;
            // 
            // dgvParents
            // 
            this.dgvParents.AllowUserToAddRows = false;
            this.dgvParents.AllowUserToDeleteRows = false;
            this.dgvParents.AllowUserToResizeRows = false;
            this.dgvParents.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvParents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvParents.Location = new System.Drawing.Point(0, 0);
            this.dgvParents.MultiSelect = false;
            this.dgvParents.Name = "dgvParents";
            this.dgvParents.RowHeadersVisible = false;
            this.dgvParents.ShowEditingIcon = false;
            this.dgvParents.Size = new System.Drawing.Size(763, 237);
            this.dgvParents.TabIndex = 0;
            this.dgvParents.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvParents_CellBeginEdit);
            this.dgvParents.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvParents_CellContentClick);
            this.dgvParents.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvParents_CellEndEdit);
            this.dgvParents.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvParents_DataError);
            this.dgvParents.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvParents_RowEnter);
            this.dgvParents.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvParents_RowLeave);
            this.dgvParents.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvParents_KeyDown);
            // 
            // dgvChildren
            // 
            this.dgvChildren.AllowUserToAddRows = false;
            this.dgvChildren.AllowUserToDeleteRows = false;
            this.dgvChildren.AllowUserToResizeRows = false;
            this.dgvChildren.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvChildren.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvChildren.Location = new System.Drawing.Point(0, 0);
            this.dgvChildren.MultiSelect = false;
            this.dgvChildren.Name = "dgvChildren";
            this.dgvChildren.RowHeadersVisible = false;
            this.dgvChildren.ShowEditingIcon = false;
            this.dgvChildren.Size = new System.Drawing.Size(763, 110);
            this.dgvChildren.TabIndex = 1;
            this.dgvChildren.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvChildren_CellEndEdit);
            // 
            // tabAutoMapped
            // 
            this.tabAutoMapped.Controls.Add(this.dgvAutoMappedArticles);
            this.tabAutoMapped.Location = new System.Drawing.Point(4, 22);
            this.tabAutoMapped.Name = "tabAutoMapped";
            this.tabAutoMapped.Padding = new System.Windows.Forms.Padding(3);
            this.tabAutoMapped.Size = new System.Drawing.Size(769, 357);
            this.tabAutoMapped.TabIndex = 1;
            this.tabAutoMapped.Text = "!! MISSING TRANSLATION !!";
            this.tabAutoMapped.UseVisualStyleBackColor = true;
            // 
            // dgvAutoMappedArticles
            // 
            this.dgvAutoMappedArticles.AllowUserToAddRows = false;
            this.dgvAutoMappedArticles.AllowUserToDeleteRows = false;
            this.dgvAutoMappedArticles.AllowUserToResizeRows = false;
            this.dgvAutoMappedArticles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAutoMappedArticles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.MarktplatzColumn,
            this.WawiColumn2});
            this.dgvAutoMappedArticles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvAutoMappedArticles.Location = new System.Drawing.Point(3, 3);
            this.dgvAutoMappedArticles.MultiSelect = false;
            this.dgvAutoMappedArticles.Name = "dgvAutoMappedArticles";
            this.dgvAutoMappedArticles.RowHeadersVisible = false;
            this.dgvAutoMappedArticles.Size = new System.Drawing.Size(763, 351);
            this.dgvAutoMappedArticles.TabIndex = 12;
            this.dgvAutoMappedArticles.TabStop = false;
            // 
            // MarktplatzColumn
            // 
            this.MarktplatzColumn.HeaderText = "Marktplatz";
            this.MarktplatzColumn.Name = "MarktplatzColumn";
            this.MarktplatzColumn.ReadOnly = true;
            // 
            // WawiColumn2
            // 
            this.WawiColumn2.HeaderText = "Wawi";
            this.WawiColumn2.Name = "WawiColumn2";
            this.WawiColumn2.ReadOnly = true;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(630, 507);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "!! MISSING TRANSLATION !!";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(714, 507);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "!! MISSING TRANSLATION !!";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblAlreadyMappedArticlesText
            // 
            this.lblAlreadyMappedArticlesText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAlreadyMappedArticlesText.Location = new System.Drawing.Point(124, 28);
            this.lblAlreadyMappedArticlesText.Margin = new System.Windows.Forms.Padding(3);
            this.lblAlreadyMappedArticlesText.Name = "lblAlreadyMappedArticlesText";
            this.lblAlreadyMappedArticlesText.Size = new System.Drawing.Size(679, 13);
            this.lblAlreadyMappedArticlesText.TabIndex = 3;
            this.lblAlreadyMappedArticlesText.Text = "!! MISSING TRANSLATION !!";
            this.lblAlreadyMappedArticlesText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAlreadyMappedArticlesCount
            // 
            this.lblAlreadyMappedArticlesCount.Location = new System.Drawing.Point(12, 28);
            this.lblAlreadyMappedArticlesCount.Margin = new System.Windows.Forms.Padding(3);
            this.lblAlreadyMappedArticlesCount.Name = "lblAlreadyMappedArticlesCount";
            this.lblAlreadyMappedArticlesCount.Size = new System.Drawing.Size(106, 13);
            this.lblAlreadyMappedArticlesCount.TabIndex = 2;
            this.lblAlreadyMappedArticlesCount.Text = "0";
            this.lblAlreadyMappedArticlesCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblFilter
            // 
            this.lblFilter.AutoSize = true;
            this.lblFilter.Location = new System.Drawing.Point(543, 88);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(35, 13);
            this.lblFilter.TabIndex = 13;
            this.lblFilter.Text = "Filter:";
            // 
            // cbFilter
            // 
            this.cbFilter.FormattingEnabled = true;
            this.cbFilter.Location = new System.Drawing.Point(584, 85);
            this.cbFilter.Name = "cbFilter";
            this.cbFilter.Size = new System.Drawing.Size(121, 21);
            this.cbFilter.TabIndex = 14;
            this.cbFilter.SelectedIndexChanged += new System.EventHandler(this.cbFilter_SelectedIndexChanged);
            // 
            // btnSearchAll
            // 
            this.btnSearchAll.Location = new System.Drawing.Point(711, 83);
            this.btnSearchAll.Name = "btnSearchAll";
            this.btnSearchAll.Size = new System.Drawing.Size(81, 23);
            this.btnSearchAll.TabIndex = 15;
            this.btnSearchAll.Text = "Suchen";
            this.btnSearchAll.UseVisualStyleBackColor = true;
            this.btnSearchAll.Click += new System.EventHandler(this.btnSearchAll_Click);
            // 
            // FormArticleMapper
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(815, 561);
            this.Controls.Add(this.btnSearchAll);
            this.Controls.Add(this.cbFilter);
            this.Controls.Add(this.lblFilter);
            this.Controls.Add(this.lblAlreadyMappedArticlesText);
            this.Controls.Add(this.lblAlreadyMappedArticlesCount);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.lblMarketplaceArticlesToMapText);
            this.Controls.Add(this.lblAutoMappedMarketplaceArticlesText);
            this.Controls.Add(this.lblFoundMarketplaceArticlesText);
            this.Controls.Add(this.lblMarketplaceArticlesToMapCount);
            this.Controls.Add(this.lblAutoMappedMarketplaceArticlesCount);
            this.Controls.Add(this.lblFoundMarketplaceArticlesCount);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.Name = "FormArticleMapper";
            this.Text = "!! MISSING TRANSLATION !!";
            this.Shown += new System.EventHandler(this.FormArticleMapper_Shown);
            this.tabControl.ResumeLayout(false);
            this.tabToMap.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvParents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvChildren)).EndInit();
            this.tabAutoMapped.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAutoMappedArticles)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblFoundMarketplaceArticlesCount;
        private System.Windows.Forms.Label lblAutoMappedMarketplaceArticlesCount;
        private System.Windows.Forms.Label lblMarketplaceArticlesToMapCount;
        private System.Windows.Forms.Label lblFoundMarketplaceArticlesText;
        private System.Windows.Forms.Label lblAutoMappedMarketplaceArticlesText;
        private System.Windows.Forms.Label lblMarketplaceArticlesToMapText;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabToMap;
        private System.Windows.Forms.TabPage tabAutoMapped;
        private System.Windows.Forms.DataGridView dgvAutoMappedArticles;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.DataGridViewTextBoxColumn MarktplatzColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn WawiColumn2;
        private System.Windows.Forms.Label lblAlreadyMappedArticlesText;
        private System.Windows.Forms.Label lblAlreadyMappedArticlesCount;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView dgvParents;
        private System.Windows.Forms.DataGridView dgvChildren;
        private System.Windows.Forms.Label lblFilter;
        private System.Windows.Forms.ComboBox cbFilter;
        private System.Windows.Forms.Button btnSearchAll;
    }
}
