using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Draderel.Forms;

partial class FormVersandKlassenMapping
{
  private IContainer components = null;
  private DataGridView dgvVersandKlassenMapping;
  private SimpleButton btnAccept;
  private SimpleButton btnCancel;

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
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Draderel.Forms.FormVersandKlassenMapping));
    this.dgvVersandKlassenMapping = new DataGridView();
    this.btnAccept = new SimpleButton();
    this.btnCancel = new SimpleButton();
    this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(Draderel.Forms.FormWait), true, true);
    ((System.ComponentModel.ISupportInitialize)(this.dgvVersandKlassenMapping)).BeginInit();
    this.SuspendLayout();
    // 
    // dgvVersandKlassenMapping
    // 
    this.dgvVersandKlassenMapping.AllowUserToAddRows = false;
    this.dgvVersandKlassenMapping.AllowUserToDeleteRows = false;
    this.dgvVersandKlassenMapping.AllowUserToResizeRows = false;
    this.dgvVersandKlassenMapping.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
    this.dgvVersandKlassenMapping.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
    this.dgvVersandKlassenMapping.BackgroundColor = System.Drawing.SystemColors.Window;
    this.dgvVersandKlassenMapping.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
    this.dgvVersandKlassenMapping.EditMode = DataGridViewEditMode.EditOnEnter;
    this.dgvVersandKlassenMapping.Location = new System.Drawing.Point(0, 0);
    this.dgvVersandKlassenMapping.MultiSelect = false;
    this.dgvVersandKlassenMapping.Name = "dgvVersandKlassenMapping";
    this.dgvVersandKlassenMapping.RowHeadersVisible = false;
    this.dgvVersandKlassenMapping.ScrollBars = ScrollBars.Vertical;
    this.dgvVersandKlassenMapping.Size = new System.Drawing.Size(415, 335);
    this.dgvVersandKlassenMapping.TabIndex = 0;
    // 
    // btnAccept
    // 
    this.btnAccept.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    this.btnAccept.Location = new System.Drawing.Point(247, 341);
    this.btnAccept.Name = "btnAccept";
    this.btnAccept.Size = new System.Drawing.Size(75, 23);
    this.btnAccept.TabIndex = 1;
    this.btnAccept.Text = "!! MISSING TRANSLATION !!";
    this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
    // 
    // btnCancel
    // 
    this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    this.btnCancel.Location = new System.Drawing.Point(328, 341);
    this.btnCancel.Name = "btnCancel";
    this.btnCancel.Size = new System.Drawing.Size(75, 23);
    this.btnCancel.TabIndex = 2;
    this.btnCancel.Text = "!! MISSING TRANSLATION !!";
    this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
    // 
    // FormVersandKlassenMapping
    // 
    this.Appearance.BackColor = System.Drawing.SystemColors.Window;
    this.Appearance.Options.UseBackColor = true;
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.ClientSize = new System.Drawing.Size(415, 376);
    this.Controls.Add(this.btnCancel);
    this.Controls.Add(this.btnAccept);
    this.Controls.Add(this.dgvVersandKlassenMapping);
    this.FormBorderStyle = FormBorderStyle.FixedSingle;
    this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
    this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
    this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
    this.Name = "FormVersandKlassenMapping";
    this.Text = "!! MISSING TRANSLATION !!";
    this.Shown += new System.EventHandler(this.FormVersandKlassenMapping_Shown);
    ((System.ComponentModel.ISupportInitialize)(this.dgvVersandKlassenMapping)).EndInit();
    this.ResumeLayout(false);

  }

  #endregion

  private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
}
