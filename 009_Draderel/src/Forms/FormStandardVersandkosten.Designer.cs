namespace Draderel.Forms
{
    partial class FormStandardVersandkosten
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormStandardVersandkosten));
            this.label1 = new System.Windows.Forms.Label();
            this.btnShippingGroup1 = new DevExpress.XtraEditors.SimpleButton();
            this.btnShippingGroup2 = new DevExpress.XtraEditors.SimpleButton();
            this.btnShippingGroup3 = new DevExpress.XtraEditors.SimpleButton();
            this.btnShippingGroup4 = new DevExpress.XtraEditors.SimpleButton();
            this.btnShippingGroup5 = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(194, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 6;
            // 
            // btnShippingGroup1
            // 
            this.btnShippingGroup1.Location = new System.Drawing.Point(12, 13);
            this.btnShippingGroup1.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnShippingGroup1.Name = "btnShippingGroup1";
            this.btnShippingGroup1.Size = new System.Drawing.Size(145, 23);
            this.btnShippingGroup1.TabIndex = 7;
            this.btnShippingGroup1.Text = " 1";
            this.btnShippingGroup1.Click += new System.EventHandler(this.btnShippingGroup1_Click);
            // 
            // btnShippingGroup2
            // 
            this.btnShippingGroup2.Location = new System.Drawing.Point(12, 42);
            this.btnShippingGroup2.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnShippingGroup2.Name = "btnShippingGroup2";
            this.btnShippingGroup2.Size = new System.Drawing.Size(145, 23);
            this.btnShippingGroup2.TabIndex = 8;
            this.btnShippingGroup2.Text = " 2";
            this.btnShippingGroup2.Click += new System.EventHandler(this.btnShippingGroup2_Click);
            // 
            // btnShippingGroup3
            // 
            this.btnShippingGroup3.Location = new System.Drawing.Point(12, 71);
            this.btnShippingGroup3.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnShippingGroup3.Name = "btnShippingGroup3";
            this.btnShippingGroup3.Size = new System.Drawing.Size(145, 23);
            this.btnShippingGroup3.TabIndex = 9;
            this.btnShippingGroup3.Text = " 3";
            this.btnShippingGroup3.Click += new System.EventHandler(this.btnShippingGroup3_Click);
            // 
            // btnShippingGroup4
            // 
            this.btnShippingGroup4.Location = new System.Drawing.Point(12, 100);
            this.btnShippingGroup4.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnShippingGroup4.Name = "btnShippingGroup4";
            this.btnShippingGroup4.Size = new System.Drawing.Size(145, 23);
            this.btnShippingGroup4.TabIndex = 10;
            this.btnShippingGroup4.Text = " 4";
            this.btnShippingGroup4.Click += new System.EventHandler(this.btnShippingGroup4_Click);
            // 
            // btnShippingGroup5
            // 
            this.btnShippingGroup5.Location = new System.Drawing.Point(12, 129);
            this.btnShippingGroup5.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnShippingGroup5.Name = "btnShippingGroup5";
            this.btnShippingGroup5.Size = new System.Drawing.Size(145, 23);
            this.btnShippingGroup5.TabIndex = 11;
            this.btnShippingGroup5.Text = " 5";
            this.btnShippingGroup5.Click += new System.EventHandler(this.btnShippingGroup5_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(190, 177);
            this.btnClose.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 12;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FormStandardVersandkosten
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(277, 212);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnShippingGroup5);
            this.Controls.Add(this.btnShippingGroup4);
            this.Controls.Add(this.btnShippingGroup3);
            this.Controls.Add(this.btnShippingGroup2);
            this.Controls.Add(this.btnShippingGroup1);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.Name = "FormStandardVersandkosten";
            this.Text = "";
            this.Shown += new System.EventHandler(this.FormStandardVersandkosten_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.SimpleButton btnShippingGroup1;
        private DevExpress.XtraEditors.SimpleButton btnShippingGroup2;
        private DevExpress.XtraEditors.SimpleButton btnShippingGroup3;
        private DevExpress.XtraEditors.SimpleButton btnShippingGroup4;
        private DevExpress.XtraEditors.SimpleButton btnShippingGroup5;
        private DevExpress.XtraEditors.SimpleButton btnClose;
    }
}
