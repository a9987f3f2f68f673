using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace Draderel.Forms
{
    partial class FormLanguages
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code
        private System.Windows.Forms.Label lblUpdateChannel;
        private DevExpress.XtraEditors.SimpleButton btnSafe;
        private DevExpress.XtraEditors.CheckEdit cheDisable6;
        private DevExpress.XtraEditors.CheckEdit cheDisable4;
        private DevExpress.XtraEditors.CheckEdit cheDisable2;
        private DevExpress.XtraEditors.CheckEdit cheDisable5;
        private DevExpress.XtraEditors.CheckEdit cheDisable3;
        private DevExpress.XtraEditors.CheckEdit cheDisable1;
        private DevExpress.XtraEditors.CheckEdit cheDisable8;
        private DevExpress.XtraEditors.CheckEdit cheDisable7;
        private DevExpress.XtraEditors.CheckEdit cheDisable10;
        private DevExpress.XtraEditors.CheckEdit cheDisable9;
        private DevExpress.XtraEditors.CheckEdit cheDisable12;
        private DevExpress.XtraEditors.CheckEdit cheDisable11;
        
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormLanguages));
            this.lblUpdateChannel = new Label();
            this.btnSafe = new DevExpress.XtraEditors.SimpleButton();
            this.cheDisable6 = new DevExpress.XtraEditors.CheckEdit();
            this.cheDisable4 = new DevExpress.XtraEditors.CheckEdit();
            this.cheDisable2 = new DevExpress.XtraEditors.CheckEdit();
            this.cheDisable5 = new DevExpress.XtraEditors.CheckEdit();
            this.cheDisable3 = new DevExpress.XtraEditors.CheckEdit();
            this.cheDisable1 = new DevExpress.XtraEditors.CheckEdit();
            this.cheDisable8 = new DevExpress.XtraEditors.CheckEdit();
            this.cheDisable7 = new DevExpress.XtraEditors.CheckEdit();
            this.cheDisable10 = new DevExpress.XtraEditors.CheckEdit();
            this.cheDisable9 = new DevExpress.XtraEditors.CheckEdit();
            this.cheDisable12 = new DevExpress.XtraEditors.CheckEdit();
            this.cheDisable11 = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable8.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable10.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable9.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable12.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable11.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblUpdateChannel
            // 
            this.lblUpdateChannel.AutoSize = true;
            this.lblUpdateChannel.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblUpdateChannel.Location = new Point(12, 9);
            this.lblUpdateChannel.Name = "lblUpdateChannel";
            this.lblUpdateChannel.Size = new Size(354, 32);
            this.lblUpdateChannel.TabIndex = 0;
            this.lblUpdateChannel.Text = "Bitte wählen Sie die Sprachen aus,\r\ndie NICHT an den Marktplatz gesendet werden sollen:";
            // 
            // btnSafe
            // 
            this.btnSafe.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSafe.Location = new Point(490, 222);
            this.btnSafe.Name = "btnSafe";
            this.btnSafe.Size = new Size(75, 23);
            this.btnSafe.TabIndex = 4;
            this.btnSafe.Text = "OK";
            this.btnSafe.Click += new System.EventHandler(this.btnSafe_Click);
            // 
            // cheDisable6
            // 
            this.cheDisable6.Location = new Point(301, 103);
            this.cheDisable6.Name = "cheDisable6";
            this.cheDisable6.Properties.Appearance.Options.UseTextOptions = true;
            this.cheDisable6.Properties.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.cheDisable6.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheDisable6.Size = new Size(264, 19);
            this.cheDisable6.TabIndex = 56;
            this.cheDisable6.ToolTip = "!! MISSING TRANSLATION !!";
            this.cheDisable6.ToolTipIconType = ToolTipIconType.Hand;
            this.cheDisable6.ToolTipTitle = "!! MISSING TRANSLATION !!";
            // 
            // cheDisable4
            // 
            this.cheDisable4.Location = new Point(301, 78);
            this.cheDisable4.Name = "cheDisable4";
            this.cheDisable4.Properties.Appearance.Options.UseTextOptions = true;
            this.cheDisable4.Properties.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.cheDisable4.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheDisable4.Size = new Size(264, 19);
            this.cheDisable4.TabIndex = 55;
            this.cheDisable4.ToolTip = "!! MISSING TRANSLATION !!";
            this.cheDisable4.ToolTipIconType = ToolTipIconType.Hand;
            this.cheDisable4.ToolTipTitle = "!! MISSING TRANSLATION !!";
            // 
            // cheDisable2
            // 
            this.cheDisable2.Location = new Point(301, 53);
            this.cheDisable2.Name = "cheDisable2";
            this.cheDisable2.Properties.Appearance.Options.UseTextOptions = true;
            this.cheDisable2.Properties.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.cheDisable2.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheDisable2.Size = new Size(264, 19);
            this.cheDisable2.TabIndex = 54;
            this.cheDisable2.ToolTip = "!! MISSING TRANSLATION !!";
            this.cheDisable2.ToolTipIconType = ToolTipIconType.Hand;
            this.cheDisable2.ToolTipTitle = "!! MISSING TRANSLATION !!";
            // 
            // cheDisable5
            // 
            this.cheDisable5.Location = new Point(15, 103);
            this.cheDisable5.Name = "cheDisable5";
            this.cheDisable5.Properties.Appearance.Options.UseTextOptions = true;
            this.cheDisable5.Properties.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.cheDisable5.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheDisable5.Size = new Size(264, 19);
            this.cheDisable5.TabIndex = 53;
            this.cheDisable5.ToolTip = "!! MISSING TRANSLATION !!";
            this.cheDisable5.ToolTipIconType = ToolTipIconType.Hand;
            this.cheDisable5.ToolTipTitle = "!! MISSING TRANSLATION !!";
            // 
            // cheDisable3
            // 
            this.cheDisable3.Location = new Point(15, 78);
            this.cheDisable3.Name = "cheDisable3";
            this.cheDisable3.Properties.Appearance.Options.UseTextOptions = true;
            this.cheDisable3.Properties.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.cheDisable3.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheDisable3.Size = new Size(264, 19);
            this.cheDisable3.TabIndex = 52;
            this.cheDisable3.ToolTip = "!! MISSING TRANSLATION !!";
            this.cheDisable3.ToolTipIconType = ToolTipIconType.Hand;
            this.cheDisable3.ToolTipTitle = "!! MISSING TRANSLATION !!";
            // 
            // cheDisable1
            // 
            this.cheDisable1.Location = new Point(15, 53);
            this.cheDisable1.Name = "cheDisable1";
            this.cheDisable1.Properties.Appearance.Options.UseTextOptions = true;
            this.cheDisable1.Properties.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.cheDisable1.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheDisable1.Size = new Size(264, 19);
            this.cheDisable1.TabIndex = 51;
            this.cheDisable1.ToolTip = "!! MISSING TRANSLATION !!";
            this.cheDisable1.ToolTipIconType = ToolTipIconType.Hand;
            this.cheDisable1.ToolTipTitle = "!! MISSING TRANSLATION !!";
            this.cheDisable1.Click += new System.EventHandler(this.cheDisable1_Click);
            // 
            // cheDisable8
            // 
            this.cheDisable8.Location = new Point(301, 128);
            this.cheDisable8.Name = "cheDisable8";
            this.cheDisable8.Properties.Appearance.Options.UseTextOptions = true;
            this.cheDisable8.Properties.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.cheDisable8.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheDisable8.Size = new Size(264, 19);
            this.cheDisable8.TabIndex = 58;
            this.cheDisable8.ToolTip = "!! MISSING TRANSLATION !!";
            this.cheDisable8.ToolTipIconType = ToolTipIconType.Hand;
            this.cheDisable8.ToolTipTitle = "!! MISSING TRANSLATION !!";
            // 
            // cheDisable7
            // 
            this.cheDisable7.Location = new Point(15, 128);
            this.cheDisable7.Name = "cheDisable7";
            this.cheDisable7.Properties.Appearance.Options.UseTextOptions = true;
            this.cheDisable7.Properties.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.cheDisable7.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheDisable7.Size = new Size(264, 19);
            this.cheDisable7.TabIndex = 57;
            this.cheDisable7.ToolTip = "!! MISSING TRANSLATION !!";
            this.cheDisable7.ToolTipIconType = ToolTipIconType.Hand;
            this.cheDisable7.ToolTipTitle = "!! MISSING TRANSLATION !!";
            // 
            // cheDisable10
            // 
            this.cheDisable10.Location = new Point(301, 153);
            this.cheDisable10.Name = "cheDisable10";
            this.cheDisable10.Properties.Appearance.Options.UseTextOptions = true;
            this.cheDisable10.Properties.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.cheDisable10.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheDisable10.Size = new Size(264, 19);
            this.cheDisable10.TabIndex = 60;
            this.cheDisable10.ToolTip = "!! MISSING TRANSLATION !!";
            this.cheDisable10.ToolTipIconType = ToolTipIconType.Hand;
            this.cheDisable10.ToolTipTitle = "!! MISSING TRANSLATION !!";
            // 
            // cheDisable9
            // 
            this.cheDisable9.Location = new Point(15, 153);
            this.cheDisable9.Name = "cheDisable9";
            this.cheDisable9.Properties.Appearance.Options.UseTextOptions = true;
            this.cheDisable9.Properties.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.cheDisable9.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheDisable9.Size = new Size(264, 19);
            this.cheDisable9.TabIndex = 59;
            this.cheDisable9.ToolTip = "!! MISSING TRANSLATION !!";
            this.cheDisable9.ToolTipIconType = ToolTipIconType.Hand;
            this.cheDisable9.ToolTipTitle = "!! MISSING TRANSLATION !!";
            // 
            // cheDisable12
            // 
            this.cheDisable12.Location = new Point(301, 178);
            this.cheDisable12.Name = "cheDisable12";
            this.cheDisable12.Properties.Appearance.Options.UseTextOptions = true;
            this.cheDisable12.Properties.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.cheDisable12.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheDisable12.Size = new Size(264, 19);
            this.cheDisable12.TabIndex = 62;
            this.cheDisable12.ToolTip = "!! MISSING TRANSLATION !!";
            this.cheDisable12.ToolTipIconType = ToolTipIconType.Hand;
            this.cheDisable12.ToolTipTitle = "!! MISSING TRANSLATION !!";
            // 
            // cheDisable11
            // 
            this.cheDisable11.Location = new Point(15, 178);
            this.cheDisable11.Name = "cheDisable11";
            this.cheDisable11.Properties.Appearance.Options.UseTextOptions = true;
            this.cheDisable11.Properties.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.cheDisable11.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheDisable11.Size = new Size(264, 19);
            this.cheDisable11.TabIndex = 61;
            this.cheDisable11.ToolTip = "!! MISSING TRANSLATION !!";
            this.cheDisable11.ToolTipIconType = ToolTipIconType.Hand;
            this.cheDisable11.ToolTipTitle = "!! MISSING TRANSLATION !!";
            // 
            // FormLanguages
            // 
            this.Appearance.BackColor = SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(577, 257);
            this.Controls.Add(this.cheDisable12);
            this.Controls.Add(this.cheDisable11);
            this.Controls.Add(this.cheDisable10);
            this.Controls.Add(this.cheDisable9);
            this.Controls.Add(this.cheDisable8);
            this.Controls.Add(this.cheDisable7);
            this.Controls.Add(this.cheDisable6);
            this.Controls.Add(this.cheDisable4);
            this.Controls.Add(this.cheDisable2);
            this.Controls.Add(this.cheDisable5);
            this.Controls.Add(this.cheDisable3);
            this.Controls.Add(this.cheDisable1);
            this.Controls.Add(this.btnSafe);
            this.Controls.Add(this.lblUpdateChannel);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.Name = "FormLanguages";
            this.Text = "Sprachen";
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable8.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable10.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable9.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable12.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDisable11.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        #endregion
    }
}
