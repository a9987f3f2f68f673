/*
 * Shows a borderless, always-on-top wait window with two progress bars: one for overall steps and
 * one for detail steps within a step. Callers set each bar's maximum, position and caption text
 * through the public properties. The constructor builds the controls, loads localized captions and
 * then sets both bar ranges. If the caller's work has no measurable detail progress, it can show a
 * marquee bar in the detail bar's place.
 */
using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;

namespace Draderel.Forms
{
    public class FormProgress : Form
    {
        private const int CS_DROPSHADOW = 131072;

        private System.ComponentModel.IContainer components = null;

        private ProgressBarControl pbGesamt;

        private ProgressBarControl pbDetail;

        private Label lblGesamt;

        private Label lblDetail;

        private Label txtGesamt;

        private Label txtDetail;

        private PictureBox picHead;

        private LabelControl lblTitel;

        private MarqueeProgressBarControl pbMarquee;

        /// <summary>
        /// The setter forces an immediate repaint of the bar and then of the whole form, so a new
        /// position shows even while the caller keeps the UI thread busy.
        /// </summary>
        public int GesamtStep
        {
            get
            {
                return pbGesamt.Position;
            }
            set
            {
                pbGesamt.Position = value;
                ((Control)pbGesamt).Refresh();
                Refresh();
            }
        }

        /// <summary>
        /// Unlike the step setters, changing a maximum calls no Refresh.
        /// </summary>
        public int GesamtMaximum
        {
            get
            {
                return pbGesamt.Properties.Maximum;
            }
            set
            {
                pbGesamt.Properties.Maximum = value;
            }
        }

        public int DetailStep
        {
            get
            {
                return pbDetail.Position;
            }
            set
            {
                pbDetail.Position = value;
                ((Control)pbDetail).Refresh();
                Refresh();
            }
        }

        public int DetailMaximum
        {
            get
            {
                return pbDetail.Properties.Maximum;
            }
            set
            {
                pbDetail.Properties.Maximum = value;
            }
        }

        public string GesamtText
        {
            get
            {
                return txtGesamt.Text;
            }
            set
            {
                txtGesamt.Text = value;
            }
        }

        public string DetailText
        {
            get
            {
                return txtDetail.Text;
            }
            set
            {
                txtDetail.Text = value;
            }
        }

        /// <summary>
        /// pbMarquee has the same location and size as pbDetail and is added to Controls first, so
        /// it sits on top; making it visible covers the detail bar rather than replacing it.
        /// </summary>
        public bool MarqueeVisible
        {
            get
            {
                return ((Control)pbMarquee).Visible;
            }
            set
            {
                ((Control)pbMarquee).Visible = value;
            }
        }

        public FormProgress()
        {
            // If building the controls or looking up texts throws, the error is logged, a message
            // is shown and Close is requested, each of the last two through
            // ExceptionUtils.DoCatched.
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception arg)
            {
                Log.Warning(arg);
                ExceptionUtils.DoCatched(delegate
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                });
                ExceptionUtils.DoCatched(Close);
            }
            // These ranges replace the designer values: the overall bar runs 0–6 and the detail
            // bar 0–5000, both shown as percent. For example, DetailStep 1250 displays 25%. Next,
            // the title is made transparent and reparented onto picHead so the header image shows
            // behind it.
            pbGesamt.Properties.Maximum = 6;
            pbGesamt.Properties.PercentView = true;
            pbGesamt.Properties.Minimum = 0;
            pbDetail.Properties.Maximum = 5000;
            pbDetail.Properties.PercentView = true;
            pbDetail.Properties.Minimum = 0;
            ((Control)lblTitel).BackColor = Color.Transparent;
            ((Control)lblTitel).Parent = (Control)picHead;
        }

        /// <summary>
        /// Replaces the German designer captions with LanguageModel texts, so it must run after
        /// InitializeComponent has created the labels.
        /// </summary>
        private void InitializeLanguage()
        {
            ((Control)(object)lblTitel).Text = LanguageModel.GetText("txtPleaseWait");
            lblGesamt.Text = LanguageModel.GetText("txtGesamt");
            lblDetail.Text = LanguageModel.GetText("txtDetail");
        }

        /// <summary>
        /// ORs 131072, the same value as CS_DROPSHADOW, into the window class style. This is the
        /// Win32 flag that gives the borderless window a drop shadow.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ClassStyle |= 131072;
                return createParams;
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

        /// <summary>
        /// The designer layout makes the form borderless, without a control box, TopMost and
        /// centred on screen, and pbDetail also mirrors its progress on the taskbar button.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProgress));
            pbGesamt = new DevExpress.XtraEditors.ProgressBarControl();
            pbDetail = new DevExpress.XtraEditors.ProgressBarControl();
            lblGesamt = new System.Windows.Forms.Label();
            lblDetail = new System.Windows.Forms.Label();
            txtGesamt = new System.Windows.Forms.Label();
            txtDetail = new System.Windows.Forms.Label();
            picHead = new System.Windows.Forms.PictureBox();
            lblTitel = new DevExpress.XtraEditors.LabelControl();
            pbMarquee = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            ((System.ComponentModel.ISupportInitialize)pbGesamt.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pbDetail.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picHead).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pbMarquee.Properties).BeginInit();
            SuspendLayout();
            ((System.Windows.Forms.Control)pbGesamt).Location = new System.Drawing.Point(12, 111);
            ((System.Windows.Forms.Control)pbGesamt).Name = "pbGesamt";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)pbGesamt.Properties).LookAndFeel.SkinName = "Visual Studio 2013 Light";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)pbGesamt.Properties).LookAndFeel.UseDefaultLookAndFeel = false;
            ((System.Windows.Forms.Control)pbGesamt).Size = new System.Drawing.Size(338, 18);
            ((System.Windows.Forms.Control)pbGesamt).TabIndex = 0;
            ((System.Windows.Forms.Control)pbDetail).Location = new System.Drawing.Point(12, 170);
            ((System.Windows.Forms.Control)pbDetail).Name = "pbDetail";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)pbDetail.Properties).LookAndFeel.SkinName = "Visual Studio 2013 Light";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)pbDetail.Properties).LookAndFeel.UseDefaultLookAndFeel = false;
            pbDetail.ShowProgressInTaskBar = true;
            ((System.Windows.Forms.Control)pbDetail).Size = new System.Drawing.Size(338, 18);
            ((System.Windows.Forms.Control)pbDetail).TabIndex = 1;
            lblGesamt.AutoSize = true;
            lblGesamt.Location = new System.Drawing.Point(12, 92);
            lblGesamt.Name = "lblGesamt";
            lblGesamt.Size = new System.Drawing.Size(43, 13);
            lblGesamt.TabIndex = 2;
            lblGesamt.Text = "Gesamt";
            lblDetail.AutoSize = true;
            lblDetail.Location = new System.Drawing.Point(12, 152);
            lblDetail.Name = "lblDetail";
            lblDetail.Size = new System.Drawing.Size(34, 13);
            lblDetail.TabIndex = 3;
            lblDetail.Text = "Detail";
            txtGesamt.AutoSize = true;
            txtGesamt.Font = new System.Drawing.Font("Microsoft Sans Serif", 6f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            txtGesamt.Location = new System.Drawing.Point(13, 132);
            txtGesamt.Name = "txtGesamt";
            txtGesamt.Size = new System.Drawing.Size(19, 9);
            txtGesamt.TabIndex = 4;
            txtGesamt.Text = "1 / 5";
            txtDetail.AutoSize = true;
            txtDetail.Font = new System.Drawing.Font("Microsoft Sans Serif", 6f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            txtDetail.Location = new System.Drawing.Point(13, 191);
            txtDetail.Name = "txtDetail";
            txtDetail.Size = new System.Drawing.Size(31, 9);
            txtDetail.TabIndex = 5;
            txtDetail.Text = "0 / 5000";
            picHead.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            picHead.BackColor = System.Drawing.Color.FromArgb(235, 97, 10);
            picHead.Image = (System.Drawing.Image)resources.GetObject("picHead.Image");
            picHead.Location = new System.Drawing.Point(0, 0);
            picHead.Name = "picHead";
            picHead.Size = new System.Drawing.Size(520, 80);
            picHead.TabIndex = 6;
            picHead.TabStop = false;
            ((DevExpress.Utils.AppearanceObject)lblTitel.Appearance).BackColor = System.Drawing.Color.Transparent;
            ((DevExpress.Utils.AppearanceObject)lblTitel.Appearance).Font = new System.Drawing.Font("Candara", 20.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            ((DevExpress.XtraEditors.BaseControl)lblTitel).BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            ((System.Windows.Forms.Control)lblTitel).Location = new System.Drawing.Point(23, 27);
            ((System.Windows.Forms.Control)lblTitel).Name = "lblTitel";
            ((System.Windows.Forms.Control)lblTitel).Size = new System.Drawing.Size(145, 33);
            ((System.Windows.Forms.Control)lblTitel).TabIndex = 7;
            ((System.Windows.Forms.Control)lblTitel).Text = "Bitte warten";
            ((System.Windows.Forms.Control)pbMarquee).Location = new System.Drawing.Point(12, 170);
            ((System.Windows.Forms.Control)pbMarquee).Name = "pbMarquee";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)pbMarquee.Properties).LookAndFeel.SkinName = "Visual Studio 2013 Light";
            ((DevExpress.XtraEditors.Repository.RepositoryItem)pbMarquee.Properties).LookAndFeel.UseDefaultLookAndFeel = false;
            ((System.Windows.Forms.Control)pbMarquee).Size = new System.Drawing.Size(338, 18);
            ((System.Windows.Forms.Control)pbMarquee).TabIndex = 8;
            ((System.Windows.Forms.Control)pbMarquee).Visible = false;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(362, 211);
            ControlBox = false;
            Controls.Add((System.Windows.Forms.Control)pbMarquee);
            Controls.Add((System.Windows.Forms.Control)lblTitel);
            Controls.Add((System.Windows.Forms.Control)picHead);
            Controls.Add((System.Windows.Forms.Control)txtDetail);
            Controls.Add((System.Windows.Forms.Control)txtGesamt);
            Controls.Add((System.Windows.Forms.Control)lblDetail);
            Controls.Add((System.Windows.Forms.Control)lblGesamt);
            Controls.Add((System.Windows.Forms.Control)pbDetail);
            Controls.Add((System.Windows.Forms.Control)pbGesamt);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "FormProgress";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Bitte warten";
            TopMost = true;
            ((System.ComponentModel.ISupportInitialize)pbGesamt.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)pbDetail.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)picHead).EndInit();
            ((System.ComponentModel.ISupportInitialize)pbMarquee.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
