/*
 * Schedules the date from which a shop is to be deactivated. After the controls are built,
 * LoadSettings fills the labels with the shop's names and sets the picker to the stored
 * deactivation date or the current time. Save asks for confirmation and, on OK, writes the picker
 * value into the shop settings and persists them. Cancel clears the stored date, persists that and
 * closes.
 */
using System;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;

namespace Draderel.Forms;

public class FormScheduleDeactivation : FormPopupTemplate
{
	private readonly Shop _shop;

	private System.ComponentModel.IContainer components;

	private DevExpress.XtraEditors.SimpleButton btnSafe;

	private DevExpress.XtraEditors.SimpleButton btnCancel;

	private System.Windows.Forms.DateTimePicker dtpScheduleDeactivation;

	private System.Windows.Forms.Label label1;

	private System.Windows.Forms.Label label2;

	private System.Windows.Forms.Label label3;

	private System.Windows.Forms.Label label4;

	private System.Windows.Forms.Label label5;

	private System.Windows.Forms.PictureBox pictureBox1;

	public FormScheduleDeactivation(Shop shop)
	{
		_shop = shop;
		try
		{
			InitializeComponent();
			InitializeLanguage();
		}
		catch (Exception ex)
		{
			Log.Warning(ex);
			ExceptionUtils.DoCatched(delegate
			{
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
			}, mustCatch: false, Log.LogLevel.Error);
			// A failed form setup exits the whole application, not just this form, and
			// LoadSettings still runs afterwards.
			System.Windows.Forms.Application.Exit();
		}
		LoadSettings();
	}

	private void InitializeLanguage()
	{
		((System.Windows.Forms.Form)this).Text = "Shop deaktivieren planen";
		((DevExpress.XtraEditors.BaseButton)btnSafe).Text = LanguageModel.GetText("txtSave");
		((DevExpress.XtraEditors.BaseButton)btnCancel).Text = LanguageModel.GetText("txtCancel");
	}

	private void LoadSettings()
	{
		label2.Text = $"{_shop.Market.MarketplaceName} - Shop";
		label3.Text = _shop.Name;
		label5.Text = _shop.Name + " in unicorn deaktivieren ab dem:";
		// With no date stored yet, the picker starts at the current date and time.
		dtpScheduleDeactivation.Value = _shop.Settings.ShopDeactivationDateTime ?? DateTime.Now;
	}

	private void SafeSettings()
	{
		_shop.Settings.ShopDeactivationDateTime = dtpScheduleDeactivation.Value;
		DataModel.UnicornModel.Save(_shop.UnicornShop, _shop.Settings);
	}

	private void btnCancel_Click(object sender, EventArgs e)
	{
		// Cancel removes any scheduled deactivation rather than only discarding the changes made
		// in the form.
		_shop.Settings.ShopDeactivationDateTime = null;
		DataModel.UnicornModel.Save(_shop.UnicornShop, _shop.Settings);
		((System.Windows.Forms.Form)this).Close();
	}

	private void btnSafe_Click(object sender, EventArgs e)
	{
		// Only DialogResult.OK saves and closes; any other answer leaves the form open with
		// nothing saved. The confirmation shows the date as dd.MM.yyyy, while the stored value
		// also keeps the picker's time of day.
		if (MessageBoxUnicornWithButtons.Show(forceModal: true, "Ja", "Abbrechen", "Shop deaktivieren planen", "Soll der Shop\r\n{0}\r\nwirklich zum\r\n{1}\r\ndeaktiviert werden ?", _shop.Name, dtpScheduleDeactivation.Value.ToString("dd.MM.yyyy")) == System.Windows.Forms.DialogResult.OK)
		{
			SafeSettings();
			((System.Windows.Forms.Form)this).Close();
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormScheduleDeactivation));
		btnSafe = new DevExpress.XtraEditors.SimpleButton();
		btnCancel = new DevExpress.XtraEditors.SimpleButton();
		dtpScheduleDeactivation = new System.Windows.Forms.DateTimePicker();
		label1 = new System.Windows.Forms.Label();
		label2 = new System.Windows.Forms.Label();
		label3 = new System.Windows.Forms.Label();
		label4 = new System.Windows.Forms.Label();
		label5 = new System.Windows.Forms.Label();
		pictureBox1 = new System.Windows.Forms.PictureBox();
		((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
		((System.Windows.Forms.Control)this).SuspendLayout();
		((System.Windows.Forms.Control)btnSafe).Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		((System.Windows.Forms.Control)btnSafe).Location = new System.Drawing.Point(185, 224);
		((System.Windows.Forms.Control)btnSafe).Name = "btnSafe";
		((System.Windows.Forms.Control)btnSafe).Size = new System.Drawing.Size(75, 23);
		((System.Windows.Forms.Control)btnSafe).TabIndex = 4;
		((System.Windows.Forms.Control)btnSafe).Text = "Speichern";
		((System.Windows.Forms.Control)btnSafe).Click += new System.EventHandler(btnSafe_Click);
		((System.Windows.Forms.Control)btnCancel).Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		((System.Windows.Forms.Control)btnCancel).Location = new System.Drawing.Point(277, 224);
		((System.Windows.Forms.Control)btnCancel).Name = "btnCancel";
		((System.Windows.Forms.Control)btnCancel).Size = new System.Drawing.Size(75, 23);
		((System.Windows.Forms.Control)btnCancel).TabIndex = 5;
		((System.Windows.Forms.Control)btnCancel).Text = "Abbrechen";
		((System.Windows.Forms.Control)btnCancel).Click += new System.EventHandler(btnCancel_Click);
		dtpScheduleDeactivation.Location = new System.Drawing.Point(15, 165);
		dtpScheduleDeactivation.Name = "dtpScheduleDeactivation";
		dtpScheduleDeactivation.Size = new System.Drawing.Size(202, 21);
		dtpScheduleDeactivation.TabIndex = 6;
		label1.AutoSize = true;
		label1.Location = new System.Drawing.Point(12, 19);
		label1.Name = "label1";
		label1.Size = new System.Drawing.Size(181, 13);
		label1.TabIndex = 7;
		label1.Text = "Hier können Sie einstellen, wann der";
		label2.AutoSize = true;
		label2.Location = new System.Drawing.Point(12, 32);
		label2.Name = "label2";
		label2.Size = new System.Drawing.Size(91, 13);
		label2.TabIndex = 8;
		label2.Text = "Marktplatz - Shop";
		label3.AutoSize = true;
		label3.Location = new System.Drawing.Point(12, 45);
		label3.Name = "label3";
		label3.Size = new System.Drawing.Size(71, 13);
		label3.TabIndex = 9;
		label3.Text = "Mein Shop 01";
		label4.AutoSize = true;
		label4.Location = new System.Drawing.Point(12, 58);
		label4.Name = "label4";
		label4.Size = new System.Drawing.Size(171, 39);
		label4.TabIndex = 10;
		label4.Text = "in unicorn deaktiviert werden soll.\r\nAb diesem Datum werden keinerlei\r\nAbgleiche mehr durchgeführt.";
		label5.AutoSize = true;
		label5.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
		label5.Location = new System.Drawing.Point(12, 136);
		label5.Name = "label5";
		label5.Size = new System.Drawing.Size(263, 13);
		label5.TabIndex = 11;
		label5.Text = "Mein Shop 01 in unicorn deaktivieren ab dem:";
		pictureBox1.Image = (System.Drawing.Image)resources.GetObject("pictureBox1.Image");
		pictureBox1.Location = new System.Drawing.Point(236, 17);
		pictureBox1.Name = "pictureBox1";
		pictureBox1.Size = new System.Drawing.Size(116, 100);
		pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
		pictureBox1.TabIndex = 12;
		pictureBox1.TabStop = false;
		Appearance.BackColor = System.Drawing.SystemColors.Window;
		Appearance.Options.UseBackColor = true;
		((System.Windows.Forms.ContainerControl)this).AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		((System.Windows.Forms.ContainerControl)this).AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		((System.Windows.Forms.Control)this).ClientSize = new System.Drawing.Size(364, 261);
		((System.Windows.Forms.Control)this).Controls.Add((System.Windows.Forms.Control)(object)pictureBox1);
		((System.Windows.Forms.Control)this).Controls.Add((System.Windows.Forms.Control)(object)label5);
		((System.Windows.Forms.Control)this).Controls.Add((System.Windows.Forms.Control)(object)label4);
		((System.Windows.Forms.Control)this).Controls.Add((System.Windows.Forms.Control)(object)label3);
		((System.Windows.Forms.Control)this).Controls.Add((System.Windows.Forms.Control)(object)label2);
		((System.Windows.Forms.Control)this).Controls.Add((System.Windows.Forms.Control)(object)label1);
		((System.Windows.Forms.Control)this).Controls.Add((System.Windows.Forms.Control)(object)dtpScheduleDeactivation);
		((System.Windows.Forms.Control)this).Controls.Add((System.Windows.Forms.Control)(object)btnCancel);
		((System.Windows.Forms.Control)this).Controls.Add((System.Windows.Forms.Control)(object)btnSafe);
		((System.Windows.Forms.Form)this).FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		((System.Windows.Forms.Form)this).Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
		LookAndFeel.SkinName = "Visual Studio 2013 Dark";
		((System.Windows.Forms.Form)this).Name = "FormScheduleDeactivation";
		((System.Windows.Forms.Form)this).Text = "Shop deaktivieren planen";
		((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
		((System.Windows.Forms.Control)this).ResumeLayout(performLayout: false);
		((System.Windows.Forms.Control)this).PerformLayout();
	}
}
