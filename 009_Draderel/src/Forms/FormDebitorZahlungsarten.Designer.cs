using Draderel.Forms.Templates;

namespace Draderel.Forms 
{
	partial class FormDebitorZahlungsarten : FormPopupTemplate
	{
		private const int ROWHEIGHT = 22;
		private readonly Data.Shop _shop;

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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDebitorZahlungsarten));
			this.btnOk = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.dgvZahlungsarten = new System.Windows.Forms.DataGridView();
			this.lblZahlungsart = new System.Windows.Forms.Label();
			this.lblDebitorNr = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dgvZahlungsarten)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Location = new System.Drawing.Point(176, 382);
			this.btnOk.LookAndFeel.SkinName = "Visual Studio 2013 Light";
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 29;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(257, 382);
			this.btnCancel.LookAndFeel.SkinName = "Visual Studio 2013 Light";
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 30;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// dgvZahlungsarten
			// 
			this.dgvZahlungsarten.AllowDrop = true;
			this.dgvZahlungsarten.AllowUserToAddRows = false;
			this.dgvZahlungsarten.AllowUserToDeleteRows = false;
			this.dgvZahlungsarten.AllowUserToResizeColumns = false;
			this.dgvZahlungsarten.AllowUserToResizeRows = false;
			this.dgvZahlungsarten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.dgvZahlungsarten.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgvZahlungsarten.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dgvZahlungsarten.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvZahlungsarten.ColumnHeadersVisible = false;
			this.dgvZahlungsarten.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.dgvZahlungsarten.Location = new System.Drawing.Point(12, 38);
			this.dgvZahlungsarten.Name = "dgvZahlungsarten";
			this.dgvZahlungsarten.RowHeadersVisible = false;
			this.dgvZahlungsarten.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.dgvZahlungsarten.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvZahlungsarten.Size = new System.Drawing.Size(320, 320);
			this.dgvZahlungsarten.TabIndex = 33;
			this.dgvZahlungsarten.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvZahlungsarten_CellValidating);
			// 
			// lblZahlungsart
			// 
			this.lblZahlungsart.AutoSize = true;
			this.lblZahlungsart.Location = new System.Drawing.Point(12, 9);
			this.lblZahlungsart.Name = "lblZahlungsart";
			this.lblZahlungsart.Size = new System.Drawing.Size(64, 13);
			this.lblZahlungsart.TabIndex = 34;
			this.lblZahlungsart.Text = "Zahlungsart";
			// 
			// lblDebitorNr
			// 
			this.lblDebitorNr.AutoSize = true;
			this.lblDebitorNr.Location = new System.Drawing.Point(212, 9);
			this.lblDebitorNr.Name = "lblDebitorNr";
			this.lblDebitorNr.Size = new System.Drawing.Size(92, 13);
			this.lblDebitorNr.TabIndex = 35;
			this.lblDebitorNr.Text = "Debitorennummer";
			// 
			// FormDebitorZahlungsarten
			// 
			this.Appearance.BackColor = System.Drawing.SystemColors.Window;
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(344, 412);
			this.Controls.Add(this.lblDebitorNr);
			this.Controls.Add(this.lblZahlungsart);
			this.Controls.Add(this.dgvZahlungsarten);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
			this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
			this.MinimumSize = new System.Drawing.Size(360, 160);
			this.Name = "FormDebitorZahlungsarten";
			this.Text = "Debitor Einstellungen";
			((System.ComponentModel.ISupportInitialize)(this.dgvZahlungsarten)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		private DevExpress.XtraEditors.SimpleButton btnOk;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private System.Windows.Forms.DataGridView dgvZahlungsarten;
		private System.Windows.Forms.Label lblZahlungsart;
		private System.Windows.Forms.Label lblDebitorNr;
	}
}
