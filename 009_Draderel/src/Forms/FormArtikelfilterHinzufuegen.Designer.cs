namespace Draderel.Forms
{
    partial class FormArtikelfilterHinzufuegen
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormArtikelfilterHinzufuegen));
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.grpTyp = new DevExpress.XtraEditors.GroupControl();
            this.cbxTyp = new DevExpress.XtraEditors.ComboBoxEdit();
            this.grpAction = new DevExpress.XtraEditors.GroupControl();
            this.cbxAction = new DevExpress.XtraEditors.ComboBoxEdit();
            this.grpOption1 = new DevExpress.XtraEditors.GroupControl();
            this.cbxOption1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.grpOption2 = new DevExpress.XtraEditors.GroupControl();
            this.txtOption2 = new DevExpress.XtraEditors.TextEdit();
            this.grpDescription = new DevExpress.XtraEditors.GroupControl();
            this.lblDescription = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.grpTyp)).BeginInit();
            this.grpTyp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxTyp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpAction)).BeginInit();
            this.grpAction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxAction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpOption1)).BeginInit();
            this.grpOption1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxOption1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpOption2)).BeginInit();
            this.grpOption2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtOption2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDescription)).BeginInit();
            this.grpDescription.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(390, 286);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = Draderel.Data.LanguageModel.GetText("txtCancel");
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Enabled = false;
            this.btnAdd.Location = new System.Drawing.Point(309, 286);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = Draderel.Data.LanguageModel.GetText("txtAdd");
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // grpTyp
            // 
            this.grpTyp.Controls.Add(this.cbxTyp);
            this.grpTyp.Location = new System.Drawing.Point(12, 12);
            this.grpTyp.Name = "grpTyp";
            this.grpTyp.Size = new System.Drawing.Size(228, 60);
            this.grpTyp.TabIndex = 2;
            this.grpTyp.Text = Draderel.Data.LanguageModel.GetText("txtTyp");
            // 
            // cbxTyp
            // 
            this.cbxTyp.Location = new System.Drawing.Point(5, 34);
            this.cbxTyp.Name = "cbxTyp";
            this.cbxTyp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxTyp.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxTyp.Size = new System.Drawing.Size(218, 20);
            this.cbxTyp.TabIndex = 4;
            this.cbxTyp.SelectedIndexChanged += new System.EventHandler(this.cbxTyp_SelectedIndexChanged);
            // 
            // grpAction
            // 
            this.grpAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpAction.Controls.Add(this.cbxAction);
            this.grpAction.Enabled = false;
            this.grpAction.Location = new System.Drawing.Point(12, 78);
            this.grpAction.Name = "grpAction";
            this.grpAction.Size = new System.Drawing.Size(228, 59);
            this.grpAction.TabIndex = 3;
            this.grpAction.Text = Draderel.Data.LanguageModel.GetText("txtAktion");
            // 
            // cbxAction
            // 
            this.cbxAction.Location = new System.Drawing.Point(5, 33);
            this.cbxAction.Name = "cbxAction";
            this.cbxAction.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxAction.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxAction.Size = new System.Drawing.Size(218, 20);
            this.cbxAction.TabIndex = 5;
            this.cbxAction.SelectedIndexChanged += new System.EventHandler(this.cbxAction_SelectedIndexChanged);
            // 
            // grpOption1
            // 
            this.grpOption1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpOption1.Controls.Add(this.cbxOption1);
            this.grpOption1.Enabled = false;
            this.grpOption1.Location = new System.Drawing.Point(12, 143);
            this.grpOption1.Name = "grpOption1";
            this.grpOption1.Size = new System.Drawing.Size(228, 59);
            this.grpOption1.TabIndex = 3;
            this.grpOption1.Text = Draderel.Data.LanguageModel.GetText("txtOption") + " 1";
            // 
            // cbxOption1
            // 
            this.cbxOption1.Location = new System.Drawing.Point(5, 33);
            this.cbxOption1.Name = "cbxOption1";
            this.cbxOption1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxOption1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxOption1.Size = new System.Drawing.Size(218, 20);
            this.cbxOption1.TabIndex = 6;
            this.cbxOption1.SelectedIndexChanged += new System.EventHandler(this.cbxOption1_SelectedIndexChanged);
            // 
            // grpOption2
            // 
            this.grpOption2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpOption2.Controls.Add(this.txtOption2);
            this.grpOption2.Enabled = false;
            this.grpOption2.Location = new System.Drawing.Point(12, 208);
            this.grpOption2.Name = "grpOption2";
            this.grpOption2.Size = new System.Drawing.Size(228, 60);
            this.grpOption2.TabIndex = 3;
            this.grpOption2.Text = Draderel.Data.LanguageModel.GetText("txtOption") + " 2";
            // 
            // txtOption2
            // 
            this.txtOption2.Location = new System.Drawing.Point(5, 34);
            this.txtOption2.Name = "txtOption2";
            this.txtOption2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtOption2.Size = new System.Drawing.Size(218, 20);
            this.txtOption2.TabIndex = 0;
            this.txtOption2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtOption2_KeyUp);
            // 
            // grpDescription
            // 
            this.grpDescription.Controls.Add(this.lblDescription);
            this.grpDescription.Location = new System.Drawing.Point(246, 12);
            this.grpDescription.Name = "grpDescription";
            this.grpDescription.Size = new System.Drawing.Size(219, 256);
            this.grpDescription.TabIndex = 4;
            this.grpDescription.Text = Draderel.Data.LanguageModel.GetText("txtDescription");
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(10, 37);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(204, 213);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = "label1";
            // 
            // FormArtikelfilterHinzufuegen
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(477, 321);
            this.Controls.Add(this.grpDescription);
            this.Controls.Add(this.grpOption2);
            this.Controls.Add(this.grpOption1);
            this.Controls.Add(this.grpAction);
            this.Controls.Add(this.grpTyp);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.MaximumSize = new System.Drawing.Size(493, 359);
            this.MinimumSize = new System.Drawing.Size(493, 359);
            this.Name = "FormArtikelfilterHinzufuegen";
            this.Text = Draderel.Data.LanguageModel.GetText("txtAddArticleFilter");
            ((System.ComponentModel.ISupportInitialize)(this.grpTyp)).EndInit();
            this.grpTyp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbxTyp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpAction)).EndInit();
            this.grpAction.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbxAction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpOption1)).EndInit();
            this.grpOption1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbxOption1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpOption2)).EndInit();
            this.grpOption2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtOption2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDescription)).EndInit();
            this.grpDescription.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraEditors.GroupControl grpTyp;
        private DevExpress.XtraEditors.GroupControl grpAction;
        private DevExpress.XtraEditors.GroupControl grpOption1;
        private DevExpress.XtraEditors.GroupControl grpOption2;
        private DevExpress.XtraEditors.ComboBoxEdit cbxTyp;
        private DevExpress.XtraEditors.ComboBoxEdit cbxAction;
        private DevExpress.XtraEditors.ComboBoxEdit cbxOption1;
        private DevExpress.XtraEditors.GroupControl grpDescription;
        private System.Windows.Forms.Label lblDescription;
        private DevExpress.XtraEditors.TextEdit txtOption2;
    }
}
