/*
 * Shows a dialog where the user picks which of four task types of one shop to set run times for.
 * Each type button opens a FormTimeRangePicker modally, passing the stored shop and its own
 * TaskType. This form stores no schedule data itself, and Ok only closes it. If building the
 * controls fails, the constructor logs the error, shows a localized message and closes the form.
 */
using DevExpress.XtraEditors;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Scheduler.Executor;
using System;
using System.Windows.Forms;

namespace Draderel.Forms;

public class FormRuntimeSettings : FormPopupTemplate
{
    /// <summary>
    /// Set once in the constructor and passed to every picker this form opens.
    /// </summary>
    private readonly Shop _shop;

    public FormRuntimeSettings(Shop shop)
    {
        _shop = shop;
        try
        {
            InitializeComponent();
            // Must run after InitializeComponent, which sets the designer title; in the other
            // order the localized title would be overwritten.
            InitializeLanguage();
        }
        catch (Exception ex)
        {
            Log.Warning(ex);
            // Both the message and Close are wrapped so that a second failure cannot escape the
            // constructor.
            ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")));
            ExceptionUtils.DoCatched(Close);
        }
    }

    private void InitializeLanguage()
    {
        Text = LanguageModel.GetText("txtSetRuntime");
    }

    private void btnOrder_Click(object sender, EventArgs e)
    {
        FormTimeRangePicker formTimeRangePicker = new FormTimeRangePicker(_shop, TaskType.Order);
        // ShowDialog blocks until the picker closes, so only one picker is open at a time.
        formTimeRangePicker.ShowDialog();
    }

    private void btnQuick_Click(object sender, EventArgs e)
    {
        FormTimeRangePicker formTimeRangePicker = new FormTimeRangePicker(_shop, TaskType.Quick);
        formTimeRangePicker.ShowDialog();
    }

    private void btnLazy_Click(object sender, EventArgs e)
    {
        FormTimeRangePicker formTimeRangePicker = new FormTimeRangePicker(_shop, TaskType.Lazy);
        formTimeRangePicker.ShowDialog();
    }

    private void btnAddOnly_Click(object sender, EventArgs e)
    {
        FormTimeRangePicker formTimeRangePicker = new FormTimeRangePicker(_shop, TaskType.AddOnly);
        formTimeRangePicker.ShowDialog();
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
        Close();
    }

    private SimpleButton btnOrder;

    private SimpleButton btnQuick;

    private SimpleButton btnLazy;

    private SimpleButton btnOk;

    private Label txtSetRuntimeDescription;

    private DevExpress.XtraEditors.GroupControl grpOrder;

    private Label lblOrder;

    private DevExpress.XtraEditors.GroupControl grpQuick;

    private Label lblQuick;

    private DevExpress.XtraEditors.GroupControl grpLazy;

    private Label lblLazy;

    private PictureBox pictureBox1;

    private DevExpress.XtraEditors.GroupControl groupControl1;

    private Label label1;

    private SimpleButton btnAddOnly;
    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Only the window title is localized; all other captions are fixed strings or come from the
    /// form's resources.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRuntimeSettings));
        btnOrder = new SimpleButton();
        btnQuick = new SimpleButton();
        btnLazy = new SimpleButton();
        btnOk = new SimpleButton();
        txtSetRuntimeDescription = new Label();
        grpOrder = new DevExpress.XtraEditors.GroupControl();
        lblOrder = new Label();
        grpQuick = new DevExpress.XtraEditors.GroupControl();
        lblQuick = new Label();
        grpLazy = new DevExpress.XtraEditors.GroupControl();
        lblLazy = new Label();
        pictureBox1 = new PictureBox();
        groupControl1 = new DevExpress.XtraEditors.GroupControl();
        label1 = new Label();
        btnAddOnly = new SimpleButton();
        ((System.ComponentModel.ISupportInitialize)grpOrder).BeginInit();
        grpOrder.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)grpQuick).BeginInit();
        grpQuick.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)grpLazy).BeginInit();
        grpLazy.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)groupControl1).BeginInit();
        groupControl1.SuspendLayout();
        SuspendLayout();
        // 
        // btnOrder
        // 
        btnOrder.Anchor = AnchorStyles.Right | AnchorStyles.Top;
        btnOrder.Location = new System.Drawing.Point(282, 40);
        btnOrder.Name = "btnOrder";
        btnOrder.Size = new System.Drawing.Size(128, 23);
        btnOrder.TabIndex = 0;
        btnOrder.Text = "Bestellungen";
        btnOrder.Click += btnOrder_Click;
        // 
        // btnQuick
        // 
        btnQuick.Anchor = AnchorStyles.Right | AnchorStyles.Top;
        btnQuick.Location = new System.Drawing.Point(282, 40);
        btnQuick.Name = "btnQuick";
        btnQuick.Size = new System.Drawing.Size(128, 23);
        btnQuick.TabIndex = 1;
        btnQuick.Text = "Lagerbestände";
        btnQuick.Click += btnQuick_Click;
        // 
        // btnLazy
        // 
        btnLazy.Anchor = AnchorStyles.Right | AnchorStyles.Top;
        btnLazy.Location = new System.Drawing.Point(282, 40);
        btnLazy.Name = "btnLazy";
        btnLazy.Size = new System.Drawing.Size(128, 23);
        btnLazy.TabIndex = 2;
        btnLazy.Text = "Artikel und Kategorien";
        btnLazy.Click += btnLazy_Click;
        // 
        // btnOk
        // 
        btnOk.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
        btnOk.Location = new System.Drawing.Point(298, 468);
        btnOk.Name = "btnOk";
        btnOk.Size = new System.Drawing.Size(128, 23);
        btnOk.TabIndex = 3;
        btnOk.Text = "Ok";
        btnOk.Click += btnOk_Click;
        // 
        // txtSetRuntimeDescription
        // 
        txtSetRuntimeDescription.AutoSize = true;
        txtSetRuntimeDescription.Location = new System.Drawing.Point(77, 23);
        txtSetRuntimeDescription.Name = "txtSetRuntimeDescription";
        txtSetRuntimeDescription.Size = new System.Drawing.Size(342, 78);
        txtSetRuntimeDescription.TabIndex = 4;
        txtSetRuntimeDescription.Text = resources.GetString("txtSetRuntimeDescription.Text");
        // 
        // grpOrder
        // 
        grpOrder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        grpOrder.Controls.Add(lblOrder);
        grpOrder.Controls.Add(btnOrder);
        grpOrder.Location = new System.Drawing.Point(16, 118);
        grpOrder.Name = "grpOrder";
        grpOrder.Size = new System.Drawing.Size(418, 78);
        grpOrder.TabIndex = 5;
        grpOrder.Text = "Bestellungen";
        // 
        // lblOrder
        // 
        lblOrder.AutoSize = true;
        lblOrder.Location = new System.Drawing.Point(5, 37);
        lblOrder.Name = "lblOrder";
        lblOrder.Size = new System.Drawing.Size(201, 26);
        lblOrder.TabIndex = 1;
        lblOrder.Text = "Legen Sie hier fest, zu welchen Zeiten \r\nBestellungen abgeglichen werden sollen:";
        // 
        // grpQuick
        // 
        grpQuick.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        grpQuick.Controls.Add(lblQuick);
        grpQuick.Controls.Add(btnQuick);
        grpQuick.Location = new System.Drawing.Point(16, 202);
        grpQuick.Name = "grpQuick";
        grpQuick.Size = new System.Drawing.Size(418, 78);
        grpQuick.TabIndex = 6;
        grpQuick.Text = "Lagerbestände";
        // 
        // lblQuick
        // 
        lblQuick.AutoSize = true;
        lblQuick.Location = new System.Drawing.Point(5, 37);
        lblQuick.Name = "lblQuick";
        lblQuick.Size = new System.Drawing.Size(212, 26);
        lblQuick.TabIndex = 1;
        lblQuick.Text = "Legen Sie hier fest, zu welchen Zeiten \r\nLagerbestände abgeglichen werden sollen:";
        // 
        // grpLazy
        // 
        grpLazy.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        grpLazy.Controls.Add(lblLazy);
        grpLazy.Controls.Add(btnLazy);
        grpLazy.Location = new System.Drawing.Point(16, 286);
        grpLazy.Name = "grpLazy";
        grpLazy.Size = new System.Drawing.Size(418, 78);
        grpLazy.TabIndex = 7;
        grpLazy.Text = "Artikel und Kategorien ändern, löschen";
        // 
        // lblLazy
        // 
        lblLazy.AutoSize = true;
        lblLazy.Location = new System.Drawing.Point(5, 37);
        lblLazy.Name = "lblLazy";
        lblLazy.Size = new System.Drawing.Size(246, 26);
        lblLazy.TabIndex = 1;
        lblLazy.Text = "Legen Sie hier fest, zu welchen Zeiten \r\nArtikel und Kategorien abgeglichen werden sollen:";
        // 
        // pictureBox1
        // 
        pictureBox1.Image = Properties.Resources.MessageBoxUnicornInfo;
        pictureBox1.Location = new System.Drawing.Point(16, 23);
        pictureBox1.Name = "pictureBox1";
        pictureBox1.Size = new System.Drawing.Size(55, 78);
        pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
        pictureBox1.TabIndex = 8;
        pictureBox1.TabStop = false;
        // 
        // groupControl1
        // 
        groupControl1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        groupControl1.Controls.Add(label1);
        groupControl1.Controls.Add(btnAddOnly);
        groupControl1.Location = new System.Drawing.Point(16, 370);
        groupControl1.Name = "groupControl1";
        groupControl1.Size = new System.Drawing.Size(418, 78);
        groupControl1.TabIndex = 9;
        groupControl1.Text = "Artikel und Kategorien hinzufügen";
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Location = new System.Drawing.Point(5, 37);
        label1.Name = "label1";
        label1.Size = new System.Drawing.Size(246, 26);
        label1.TabIndex = 1;
        label1.Text = "Legen Sie hier fest, zu welchen Zeiten \r\nArtikel und Kategorien abgeglichen werden sollen:";
        // 
        // btnAddOnly
        // 
        btnAddOnly.Anchor = AnchorStyles.Right | AnchorStyles.Top;
        btnAddOnly.Location = new System.Drawing.Point(282, 40);
        btnAddOnly.Name = "btnAddOnly";
        btnAddOnly.Size = new System.Drawing.Size(128, 23);
        btnAddOnly.TabIndex = 2;
        btnAddOnly.Text = "Artikel und Kategorien";
        btnAddOnly.Click += btnAddOnly_Click;
        // 
        // FormRuntimeSettings
        // 
        Appearance.BackColor = System.Drawing.SystemColors.Window;
        Appearance.Options.UseBackColor = true;
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(445, 512);
        Controls.Add(groupControl1);
        Controls.Add(pictureBox1);
        Controls.Add(grpLazy);
        Controls.Add(grpQuick);
        Controls.Add(grpOrder);
        Controls.Add(txtSetRuntimeDescription);
        Controls.Add(btnOk);
        Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
        LookAndFeel.SkinName = "Visual Studio 2013 Dark";
        Name = "FormRuntimeSettings";
        Text = "Laufzeiten festlegen";
        ((System.ComponentModel.ISupportInitialize)grpOrder).EndInit();
        grpOrder.ResumeLayout(false);
        grpOrder.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)grpQuick).EndInit();
        grpQuick.ResumeLayout(false);
        grpQuick.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)grpLazy).EndInit();
        grpLazy.ResumeLayout(false);
        grpLazy.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
        ((System.ComponentModel.ISupportInitialize)groupControl1).EndInit();
        groupControl1.ResumeLayout(false);
        groupControl1.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
