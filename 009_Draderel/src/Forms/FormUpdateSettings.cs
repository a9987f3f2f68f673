/*
 * Shows a popup for the update options in an ApplicationSettings object and writes the user's
 * edits back into that object and saves it. The constructor builds the controls, replaces the
 * captions with localized text, then copies the settings into the controls. The finishLoading flag
 * stays false until loading ends, so the Major-channel handler ignores changes made while the
 * values are first set. Turning on Nightly Build or turning off Major asks the user to type a
 * confirmation first. The rollup button opens its dialog only for administrators.
 */
using System;
using System.Windows.Forms;

using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Utils;

namespace Draderel.Forms
{
    using static Draderel.Data.DataModel;
    public class FormUpdateSettings : FormPopupTemplate
    {
        /// <summary>
        /// The instance given to LoadSettings; SafeSettings writes the edits into it and then saves
        /// it.
        /// </summary>
        private ApplicationSettings settings;

        private bool finishLoading = false;

        public FormUpdateSettings(ApplicationSettings settings)
        {
            try
            {
                this.InitializeComponent();

                this.InitializeLanguage();
            }
            catch (Exception ex)
            {
                // If the form cannot be built, the error is logged, a localized message is shown
                // and the application is told to exit.
                Log.Warning(ex);
                ExceptionUtils.DoCatched(() =>
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                }, cMBLog: Log.LogLevel.ERROR);

                Application.Exit();
            }

            this.LoadSettings(settings);
        }

        private void InitializeLanguage()
        {
            this.Text = LanguageModel.GetText("txtUpdateSettings");
            // A colon is appended to the localized text, so the translations leave it out.
            this.lblUpdateChannel.Text = LanguageModel.GetText("txtUpdateChannels") + ":";
            this.lblRollup.Text = LanguageModel.GetText("txtMaximumUpdateRollupPoints") + ":";
        }

        private void LoadSettings(ApplicationSettings settings)
        {
            this.settings = settings;

            this.cheMajor.Checked = settings.UpdateChannelMajor;
            this.cheMinor.Checked = settings.UpdateChannelMinor;
            this.cheNightlyBuild.Checked = settings.UpdateChannelNightlyBuild;
            // The stored long becomes text; the editor's mask accepts one digit from 1 to 9.
            this.txeRollup.Text = settings.MaxUpdateRollupPoints.ToString();
            this.cheReSheduleOnUpdate.Checked = settings.ReSheduleOnUpdate;

            this.finishLoading = true;
        }

        private void SafeSettings()
        {
            this.settings.UpdateChannelMajor = this.cheMajor.Checked;
            this.settings.UpdateChannelMinor = this.cheMinor.Checked;

            // Only a newly enabled channel asks for input. If it was already on and is still
            // checked, the flag stays as it is. A wrong or empty entry leaves the flag false even
            // though the box stays checked.
            if (this.cheNightlyBuild.Checked && !this.settings.UpdateChannelNightlyBuild)
            {
                var cMBResult = MessageBoxUnicornWithInput.Show(true, "", "unicorn 2 Nightly Build", LanguageModel.GetText("txtPleaseInsertNightlyBuildPW"));

                // The check ignores case and surrounding whitespace.
                if (cMBResult.HasContent()
                    && cMBResult.ToLower().Trim().Equals("draderelnightlybuild"))
                {
                    this.settings.UpdateChannelNightlyBuild = this.cheNightlyBuild.Checked;
                }
                else
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtPWIsWrong"));
                }
            }
            else if (!this.cheNightlyBuild.Checked)
            {
                this.settings.UpdateChannelNightlyBuild = false;
            }

            // Empty text falls back to the stored value, because Convert.ToInt64 would throw
            // FormatException on an empty string.
            if (!this.txeRollup.Text.HasContent())
                this.txeRollup.Text = this.settings.MaxUpdateRollupPoints.ToString();

            this.settings.MaxUpdateRollupPoints = Convert.ToInt64(this.txeRollup.Text);

            this.settings.ReSheduleOnUpdate = this.cheReSheduleOnUpdate.Checked;

            // Saves once, after every field has been written.
            UnicornModel.Save(this.settings);
        }

        private void btnSafe_Click(object sender, EventArgs e)
        {
            // Runs before Close, so the values are read from the controls while the form is still
            // open.
            this.SafeSettings();

            this.Close();
        }

        private void cheMajor_CheckedChanged(object sender, EventArgs e)
        {
            // Only unchecking prompts, and only after loading has finished. Setting Checked back
            // to true raises this event again, but the box is then checked, so nothing more
            // happens.
            if (this.finishLoading
                && !this.cheMajor.Checked)
            {
                var cMBResult = MessageBoxUnicornWithInput.Show(true, string.Empty, LanguageModel.GetText("txtUpdateSettings2"), LanguageModel.GetText("txtOnlyHostingPartnerCanDeactivateMajorChannel"));
                if (!cMBResult.HasContent()
                    || !cMBResult.ToLower().Trim().Equals("hosting"))
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtPassIsWrong"));
                    this.cheMajor.Checked = true;
                }
            }
        }

        private void btnRollup_Click(object sender, EventArgs e)
        {
            // Without administrator rights, a message is shown and the rollup dialog is not
            // opened.
            if (!AdminUtils.IsAdministrator())
            {
                MessageBoxUnicorn.Show(true, "Für ein das zurücksetzen von unicorn 2\r\nau" +
                    "f eine vorherige Version\r\nstarten Sie die unicorn 2 Konfigurationsoberfläche\r\nbitte mit Administratorrechten.");
                return;
            }

            new FormUpdateRollup().ShowDialog();
        }


        #region INIT COMPONENTS

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// The German captions set here are replaced by InitializeLanguage for the title and two
        /// labels. This method also connects the Click and CheckedChanged handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUpdateSettings));
            this.lblUpdateChannel = new System.Windows.Forms.Label();
            this.cheMajor = new DevExpress.XtraEditors.CheckEdit();
            this.cheMinor = new DevExpress.XtraEditors.CheckEdit();
            this.cheNightlyBuild = new DevExpress.XtraEditors.CheckEdit();
            this.btnSafe = new DevExpress.XtraEditors.SimpleButton();
            this.lblRollup = new System.Windows.Forms.Label();
            this.txeRollup = new DevExpress.XtraEditors.TextEdit();
            this.btnRollup = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new System.Windows.Forms.Label();
            this.cheReSheduleOnUpdate = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cheMajor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheMinor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheNightlyBuild.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeRollup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheReSheduleOnUpdate.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblUpdateChannel
            // 
            this.lblUpdateChannel.AutoSize = true;
            this.lblUpdateChannel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUpdateChannel.Location = new System.Drawing.Point(12, 9);
            this.lblUpdateChannel.Name = "lblUpdateChannel";
            this.lblUpdateChannel.Size = new System.Drawing.Size(106, 16);
            this.lblUpdateChannel.TabIndex = 0;
            this.lblUpdateChannel.Text = "Update Kanäle:";
            // 
            // cheMajor
            // 
            this.cheMajor.EditValue = true;
            this.cheMajor.Location = new System.Drawing.Point(15, 39);
            this.cheMajor.Name = "cheMajor";
            this.cheMajor.Properties.Caption = "Major";
            this.cheMajor.Size = new System.Drawing.Size(166, 19);
            this.cheMajor.TabIndex = 1;
            this.cheMajor.CheckedChanged += new System.EventHandler(this.cheMajor_CheckedChanged);
            // 
            // cheMinor
            // 
            this.cheMinor.EditValue = true;
            this.cheMinor.Location = new System.Drawing.Point(15, 64);
            this.cheMinor.Name = "cheMinor";
            this.cheMinor.Properties.Caption = "Minor";
            this.cheMinor.Size = new System.Drawing.Size(166, 19);
            this.cheMinor.TabIndex = 2;
            // 
            // cheNightlyBuild
            // 
            this.cheNightlyBuild.Location = new System.Drawing.Point(15, 89);
            this.cheNightlyBuild.Name = "cheNightlyBuild";
            this.cheNightlyBuild.Properties.Caption = "Nightly Build";
            this.cheNightlyBuild.Size = new System.Drawing.Size(166, 19);
            this.cheNightlyBuild.TabIndex = 3;
            // 
            // btnSafe
            // 
            this.btnSafe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSafe.Location = new System.Drawing.Point(156, 280);
            this.btnSafe.Name = "btnSafe";
            this.btnSafe.Size = new System.Drawing.Size(75, 23);
            this.btnSafe.TabIndex = 4;
            this.btnSafe.Text = "OK";
            this.btnSafe.Click += new System.EventHandler(this.btnSafe_Click);
            // 
            // lblRollup
            // 
            this.lblRollup.AutoSize = true;
            this.lblRollup.Location = new System.Drawing.Point(12, 211);
            this.lblRollup.Name = "lblRollup";
            this.lblRollup.Size = new System.Drawing.Size(181, 13);
            this.lblRollup.TabIndex = 6;
            this.lblRollup.Text = "Maximale Anzahl an Update-Rollups:";
            // 
            // txeRollup
            // 
            this.txeRollup.Location = new System.Drawing.Point(201, 208);
            this.txeRollup.Name = "txeRollup";
            this.txeRollup.Properties.Mask.BeepOnError = true;
            this.txeRollup.Properties.Mask.EditMask = "[1-9]";
            this.txeRollup.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.txeRollup.Size = new System.Drawing.Size(30, 20);
            this.txeRollup.TabIndex = 7;
            // 
            // btnRollup
            // 
            this.btnRollup.Location = new System.Drawing.Point(12, 239);
            this.btnRollup.Name = "btnRollup";
            this.btnRollup.Size = new System.Drawing.Size(118, 23);
            this.btnRollup.TabIndex = 8;
            this.btnRollup.Text = "Rollup durchführen";
            this.btnRollup.Click += new System.EventHandler(this.btnRollup_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 181);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 16);
            this.label1.TabIndex = 9;
            this.label1.Text = "Rollup:";
            // 
            // cheReSheduleOnUpdate
            // 
            this.cheReSheduleOnUpdate.Location = new System.Drawing.Point(15, 137);
            this.cheReSheduleOnUpdate.Name = "cheReSheduleOnUpdate";
            this.cheReSheduleOnUpdate.Properties.Caption = "Komplettabgleich nach Update";
            this.cheReSheduleOnUpdate.Size = new System.Drawing.Size(216, 19);
            this.cheReSheduleOnUpdate.TabIndex = 10;
            // 
            // FormUpdateSettings
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(243, 315);
            this.Controls.Add(this.cheReSheduleOnUpdate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnRollup);
            this.Controls.Add(this.txeRollup);
            this.Controls.Add(this.lblRollup);
            this.Controls.Add(this.btnSafe);
            this.Controls.Add(this.cheNightlyBuild);
            this.Controls.Add(this.cheMinor);
            this.Controls.Add(this.cheMajor);
            this.Controls.Add(this.lblUpdateChannel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.Name = "FormUpdateSettings";
            this.Text = "Update Einstellungen";
            ((System.ComponentModel.ISupportInitialize)(this.cheMajor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheMinor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheNightlyBuild.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeRollup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheReSheduleOnUpdate.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblUpdateChannel;
        private DevExpress.XtraEditors.CheckEdit cheMajor;
        private DevExpress.XtraEditors.CheckEdit cheMinor;
        private DevExpress.XtraEditors.CheckEdit cheNightlyBuild;
        private DevExpress.XtraEditors.SimpleButton btnSafe;
        private System.Windows.Forms.Label lblRollup;
        private DevExpress.XtraEditors.TextEdit txeRollup;
        private DevExpress.XtraEditors.SimpleButton btnRollup;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.CheckEdit cheReSheduleOnUpdate;
    }
}
