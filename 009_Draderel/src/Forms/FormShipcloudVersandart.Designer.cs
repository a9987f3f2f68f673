namespace Draderel.Forms
{
	partial class FormShipcloudVersandart
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormShipcloudVersandart));
			this.label1 = new System.Windows.Forms.Label();
			this.dgvVersandarten = new System.Windows.Forms.DataGridView();
			this.cbxVersandarten = new System.Windows.Forms.ComboBox();
			this.btnHinzufügen = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.del = new System.Windows.Forms.DataGridViewButtonColumn();
			((System.ComponentModel.ISupportInitialize)(this.dgvVersandarten)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(201, 39);
			this.label1.TabIndex = 0;
			this.label1.Text = "Legen Sie hier fest, welche Versandarten\r\naus Ihrer JTL-Wawi unicorn 2 für\r\nship" +
    "cloud überwachen soll:";
			// 
			// dgvVersandarten
			// 
			this.dgvVersandarten.AllowUserToAddRows = false;
			this.dgvVersandarten.AllowUserToDeleteRows = false;
			this.dgvVersandarten.AllowUserToResizeRows = false;
			this.dgvVersandarten.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvVersandarten.ColumnHeadersVisible = false;
			this.dgvVersandarten.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.name,
            this.del});
			this.dgvVersandarten.Location = new System.Drawing.Point(15, 75);
			this.dgvVersandarten.Name = "dgvVersandarten";
			this.dgvVersandarten.ReadOnly = true;
			this.dgvVersandarten.RowHeadersVisible = false;
			this.dgvVersandarten.Size = new System.Drawing.Size(318, 150);
			this.dgvVersandarten.TabIndex = 1;
			this.dgvVersandarten.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvVersandarten_CellContentClick);
			// 
			// cbxVersandarten
			// 
			this.cbxVersandarten.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxVersandarten.FormattingEnabled = true;
			this.cbxVersandarten.Location = new System.Drawing.Point(15, 242);
			this.cbxVersandarten.Name = "cbxVersandarten";
			this.cbxVersandarten.Size = new System.Drawing.Size(238, 21);
			this.cbxVersandarten.TabIndex = 2;
			// 
			// btnHinzufügen
			// 
			this.btnHinzufügen.Location = new System.Drawing.Point(258, 240);
			this.btnHinzufügen.Name = "btnHinzufügen";
			this.btnHinzufügen.Size = new System.Drawing.Size(75, 23);
			this.btnHinzufügen.TabIndex = 3;
			this.btnHinzufügen.Text = "Hinzufügen";
			this.btnHinzufügen.UseVisualStyleBackColor = true;
			this.btnHinzufügen.Click += new System.EventHandler(this.btnHinzufügen_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(258, 296);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = "Schließen";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// name
			// 
			this.name.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.name.HeaderText = "name";
			this.name.Name = "name";
			this.name.ReadOnly = true;
			// 
			// del
			// 
			this.del.HeaderText = "del";
			this.del.MinimumWidth = 70;
			this.del.Name = "del";
			this.del.ReadOnly = true;
			this.del.Width = 70;
			// 
			// FormShipcloudVersandart
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(347, 333);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnHinzufügen);
			this.Controls.Add(this.cbxVersandarten);
			this.Controls.Add(this.dgvVersandarten);
			this.Controls.Add(this.label1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormShipcloudVersandart";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Shipcloud Versandarten";
			((System.ComponentModel.ISupportInitialize)(this.dgvVersandarten)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DataGridView dgvVersandarten;
		private System.Windows.Forms.ComboBox cbxVersandarten;
		private System.Windows.Forms.Button btnHinzufügen;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.DataGridViewTextBoxColumn name;
		private System.Windows.Forms.DataGridViewButtonColumn del;
	}
}
