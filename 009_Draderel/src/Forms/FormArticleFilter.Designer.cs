using Draderel.Data;

namespace Draderel.Forms
{
    partial class FormArticleFilter
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.DataGridView dgvArticleFilter;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraEditors.SimpleButton btnSafe;
        private System.Windows.Forms.Label lblFilterHinweis;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormArticleFilter));
            this.dgvArticleFilter = new System.Windows.Forms.DataGridView();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.btnSafe = new DevExpress.XtraEditors.SimpleButton();
            this.lblFilterHinweis = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvArticleFilter)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvArticleFilter
            // 
            this.dgvArticleFilter.AllowDrop = true;
            this.dgvArticleFilter.AllowUserToAddRows = false;
            this.dgvArticleFilter.AllowUserToDeleteRows = false;
            this.dgvArticleFilter.AllowUserToResizeColumns = false;
            this.dgvArticleFilter.AllowUserToResizeRows = false;
            this.dgvArticleFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvArticleFilter.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvArticleFilter.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvArticleFilter.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvArticleFilter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvArticleFilter.ColumnHeadersVisible = false;
            this.dgvArticleFilter.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvArticleFilter.Location = new System.Drawing.Point(12, 12);
            this.dgvArticleFilter.Name = "dgvArticleFilter";
            this.dgvArticleFilter.RowHeadersVisible = false;
            this.dgvArticleFilter.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvArticleFilter.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvArticleFilter.Size = new System.Drawing.Size(732, 228);
            this.dgvArticleFilter.TabIndex = 0;
            this.dgvArticleFilter.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvArticleFilter_CellContentClick);
            this.dgvArticleFilter.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvArticleFilter_CellMouseEnter);
            this.dgvArticleFilter.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvArticleFilter_CellMouseLeave);
            this.dgvArticleFilter.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvArticleFilter_CellValueChanged);
            this.dgvArticleFilter.DragDrop += new System.Windows.Forms.DragEventHandler(this.dgvArticleFilter_DragDrop);
            this.dgvArticleFilter.DragEnter += new System.Windows.Forms.DragEventHandler(this.dgvArticleFilter_DragEnter);
            this.dgvArticleFilter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvArticleFilter_MouseDown);
            this.dgvArticleFilter.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dgvArticleFilter_MouseMove);
            this.dgvArticleFilter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dgvArticleFilter_MouseUp);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(669, 259);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = LanguageModel.GetText("txtClose");
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdd.Location = new System.Drawing.Point(12, 259);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = LanguageModel.GetText("txtAdd");
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnSafe
            // 
            this.btnSafe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSafe.Location = new System.Drawing.Point(588, 259);
            this.btnSafe.Name = "btnSafe";
            this.btnSafe.Size = new System.Drawing.Size(75, 23);
            this.btnSafe.TabIndex = 3;
            this.btnSafe.Text = LanguageModel.GetText("txtSave");
            this.btnSafe.Click += new System.EventHandler(this.btnSafe_Click);
            // 
            // lblFilterHinweis
            // 
            this.lblFilterHinweis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFilterHinweis.AutoSize = true;
            this.lblFilterHinweis.Location = new System.Drawing.Point(130, 263);
            this.lblFilterHinweis.Name = "lblFilterHinweis";
            this.lblFilterHinweis.Size = new System.Drawing.Size(303, 13);
            this.lblFilterHinweis.TabIndex = 4;
            this.lblFilterHinweis.Text = LanguageModel.GetText("txtFilterFromTopToDown");
            // 
            // FormArticleFilter
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(756, 294);
            this.Controls.Add(this.lblFilterHinweis);
            this.Controls.Add(this.btnSafe);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dgvArticleFilter);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.Name = "FormArticleFilter";
            this.Text = LanguageModel.GetText("txtArticleFilter");
            ((System.ComponentModel.ISupportInitialize)(this.dgvArticleFilter)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
