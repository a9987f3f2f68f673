/*
 * A popup dialog for editing the HTTP-related fields of an ApplicationSettings object. The
 * constructor builds the controls and copies the settings into them. The reset and save buttons
 * run SafeSettings and then close the dialog; cancel only closes it. SafeSettings checks the proxy
 * host and the connection limit, writes the values back into the same settings object, persists it
 * through UnicornModel.Save, and rewrites the maxconnection lines of the *.config files in the
 * environment path. A further button opens a firewall dialog modally.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Draderel.Common;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Utils;

namespace Draderel.Forms
{
    using static Draderel.Data.DataModel;
    public class FormWebSettings : FormPopupTemplate
    {
        /// <summary>
        /// The object passed to the constructor; SafeSettings writes into this same reference
        /// before saving it.
        /// </summary>
        private ApplicationSettings _settings;
        private IContainer components;
        private Label label1;
        private Label label2;
        private CheckEdit cheNagle;
        private CheckEdit cheExpect100;
        private TextBox txtTimeout;
        private TextBox txtParallelConnection;
        private Label label3;
        private Label label4;
        private TextBox txtUpstream;
        private Label label5;
        private Label label6;
        private TextBox txtProxyHost;
        private Label label7;
        private TextBox txtProxyPort;
        private SimpleButton simpleButton1;
        private SimpleButton simpleButton2;
        private SimpleButton simpleButton3;
        private Label label8;
        private CheckEdit cheSlowUpstream;
        private SimpleButton btnCheckFirewall;

        private void LoadSettings(ApplicationSettings settings)
        {
            _settings = settings;
            txtUpstream.Text = _settings.UpSpeed.ToString();
            txtProxyHost.Text = _settings.ProxyHost;
            txtProxyPort.Text = Convert.ToString(_settings.ProxyPort);
            txtTimeout.Text = Convert.ToString(_settings.Timeout);
            txtParallelConnection.Text = Convert.ToString(_settings.ParallelConnection);
            // Both captions describe suppressing or bypassing a feature, so the checked state is
            // the negation of the stored flag, and SafeSettings negates it back.
            cheExpect100.Checked =  ! _settings.Expect100Continue;
            cheNagle.Checked= ! _settings.UseNagleAlgorithm;
            cheSlowUpstream.Checked = _settings.SlowUpstream;
        }

        public FormWebSettings(ApplicationSettings settings)
        {
            InitializeComponent();
            LoadSettings(settings);
        }

        private void SafeSettings()
        {
            try
            {
                // A host that is non-blank after trimming turns the proxy on. A blank host stores
                // port 80 and an empty host instead.
                if (TextUtils.HasContent(txtProxyHost.Text.Trim(), false))
                {
                    MessageBoxUnicorn.Show(true, "Achtung, die Verwendung eines Proxy kann ggf. unicorn erheblich abbremsen,\r\nsodass benötigte Abgleiche (wie z.B. Bestandsabgleiche) nicht mehr\r\nschnell genug ausgeführt werden können. Bitte benutzten Sie einen Proxy nur,\r\nwenn es zwingend nötig ist.");
                    // The lookup result is discarded. The call only makes an unresolvable host
                    // throw into the catch below, as Convert.ToInt32 does for a non-numeric port.
                    Dns.GetHostAddresses(txtProxyHost.Text.Trim());
                    _settings.ProxyPort = Convert.ToInt32(txtProxyPort.Text.Trim());
                    _settings.ProxyHost = txtProxyHost.Text.Trim();
                }
                else
                {
                    _settings.ProxyPort = 80L;
                    _settings.ProxyHost = string.Empty;
                }
            }
            catch (Exception)
            {
                // Returning here skips every later step, including UnicornModel.Save and the
                // config rewrite.
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtProxyHostNotValid", null));
                return;
            }

            int iParallelConnections;

            // Non-numeric text and values of zero or less both stop here. Proxy values already
            // written into _settings stay there, but nothing is saved.
            if (!int.TryParse(txtParallelConnection.Text, out iParallelConnections))
            {
                MessageBoxUnicorn.Show("Das Limit paralleler HTTP Verbindungen muss eine Zahl sein.");
                return;
            }

            if (iParallelConnections <= 0)
            {
                MessageBoxUnicorn.Show("Das Limit paralleler HTTP Verbindungen muss eine Zahl sein.");
                return;
            }

            // Convert.ToInt32 throws on text such as "abc". Each assignment gets its own DoCatched
            // call, so such a failure is handled per field rather than aborting the rest.
            ExceptionUtils.DoCatched(() =>  { _settings.UpSpeed = Convert.ToInt32(txtUpstream.Text); }, false,
                Log.LogLevel.Debug);
            ExceptionUtils.DoCatched(() => { _settings.Timeout = Convert.ToInt32(txtTimeout.Text); }, false,
                Log.LogLevel.Debug);
            ExceptionUtils.DoCatched(() => { _settings.ParallelConnection = iParallelConnections; }, false,
                Log.LogLevel.Debug);
            ExceptionUtils.DoCatched(() => { _settings.Expect100Continue = !cheExpect100.Checked; }, false,
                Log.LogLevel.Debug);
            ExceptionUtils.DoCatched(() => { _settings.UseNagleAlgorithm = !cheNagle.Checked; }, false,
                Log.LogLevel.Debug);
            ExceptionUtils.DoCatched(() => { _settings.SlowUpstream = cheSlowUpstream.Checked; }, false,
                Log.LogLevel.Debug);

            UnicornModel.Save(_settings);

            try
            {
                // Each line containing "maxconnection" is replaced whole by an add element for
                // address "*". For example, a limit of 100 yields maxconnection="100". All other
                // lines are copied unchanged.
                foreach (string configPath in Directory.GetFiles(UnicornEnvironment.EnvironmentPath, "*.config"))
                {
                    StringBuilder sb = new StringBuilder();
                    using (StreamReader sr = new StreamReader(configPath))
                    {
                        string line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.Contains("maxconnection"))
                                sb.AppendLine($"      <add address=\"*\" maxconnection=\"{iParallelConnections}\"/>");
                            else
                                sb.AppendLine(line);
                        }
                    }

                    // The whole file is buffered in sb and the reader is closed first, because
                    // this writer overwrites the file at the same path.
                    using (StreamWriter sw = new StreamWriter(configPath))
                    {
                        sw.Write(sb.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                // File errors are only logged; the restart notice below still appears.
                Log.Warning(e);
            }

            // Asks the user to restart the configuration UI and both services so that the saved
            // values take effect.
            MessageBoxUnicorn.Show(true, "Bitte nach dem Ändern und Speichern der Web Einstellungen\r\ndie Konfigurationsoberfläche, wie auch die beiden unicorn 2 - Dienste\r\nunbedingt einmal neustarten!");
        }

        /// <summary>
        /// Only fills the controls, leaving cheSlowUpstream as it is. Both checkboxes checked means
        /// Expect100Continue and UseNagleAlgorithm are stored false. With the host blank,
        /// SafeSettings stores port 80 despite the "0" shown here.
        /// </summary>
        private void SetSettingsToDefault()
        {
            txtUpstream.Text = "0";
            txtProxyHost.Text = string.Empty;
            txtProxyPort.Text = "0";
            txtTimeout.Text = 600000.ToString();
            txtParallelConnection.Text = 100.ToString();
            cheExpect100.Checked = true;
            cheNagle.Checked = true;
        }

        /// <summary>
        /// The defaults go through the same validation and saving path as a manual save.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            SetSettingsToDefault();
            SafeSettings();
            Close();
        }

        /// <summary>
        /// Close runs even when SafeSettings returned early on invalid input.
        /// </summary>
        private void simpleButton2_Click(object sender, EventArgs e)
        {
            SafeSettings();
            Close();
        }

        /// <summary>
        /// Leaves _settings unchanged; LoadSettings only read from it.
        /// </summary>
        private void simpleButton3_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// If the firewall form cannot be created, the error is logged and nothing is shown.
        /// ShowDialog blocks until that form closes, and its errors are both logged and shown to
        /// the user.
        /// </summary>
        private void btnCheckFirewall_Click(object sender, EventArgs e)
        {
            FormFirewall fF = null;

            try
            {
                fF = new FormFirewall();
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }

            if (fF != null)
            {
                ExceptionUtils.DoCatched(() =>
                {
                    fF.Enabled = true;
                }, false, Log.LogLevel.Debug);

                try
                {
                    fF.ShowDialog();
                }
                catch (Exception exception)
                {
                    Log.Warning(exception);
                    MessageBoxUnicorn.Show(exception.Message);
                }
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
        /// Designer layout: creates the controls and attaches the click handlers of the reset,
        /// save, cancel and firewall buttons.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormWebSettings));
            label1 = new Label();
            label2 = new Label();
            cheNagle = new CheckEdit();
            cheExpect100 = new CheckEdit();
            txtTimeout = new TextBox();
            txtParallelConnection = new TextBox();
            label3 = new Label();
            label4 = new Label();
            txtUpstream = new TextBox();
            label5 = new Label();
            label6 = new Label();
            txtProxyHost = new TextBox();
            label7 = new Label();
            txtProxyPort = new TextBox();
            simpleButton1 = new SimpleButton();
            simpleButton2 = new SimpleButton();
            simpleButton3 = new SimpleButton();
            label8 = new Label();
            cheSlowUpstream = new CheckEdit();
            btnCheckFirewall = new SimpleButton();
            ((ISupportInitialize)cheNagle.Properties).BeginInit();
            ((ISupportInitialize)cheExpect100.Properties).BeginInit();
            ((ISupportInitialize)cheSlowUpstream.Properties).BeginInit();
            SuspendLayout();
            // label1
            label1.AutoSize = true;
            label1.Location = new Point(13, 26);
            label1.Name = "label1";
            label1.Size = new Size(75, 13);
            label1.TabIndex = 0;
            label1.Text = "Timeout nach:";
            // label2
            label2.AutoSize = true;
            label2.Location = new Point(13, 61);
            label2.Name = "label2";
            label2.Size = new Size(177, 13);
            label2.TabIndex = 1;
            label2.Text = "Limit paralleler HTTP-Verbindungen:";
            // cheNagle
            cheNagle.Location = new Point(16, 102);
            cheNagle.Name = "cheNagle";
            cheNagle.Properties.Caption = "Nagle Algorithmus umgehen";
            cheNagle.Size = new Size(250, 19);
            cheNagle.TabIndex = 2;
            // cheExpect100
            cheExpect100.Location = new Point(16, 146);
            cheExpect100.Name = "cheExpect100";
            cheExpect100.Properties.Caption = "Expect-100-continue - Header unterdrücken";
            cheExpect100.Size = new Size(250, 19);
            cheExpect100.TabIndex = 3;
            // txtTimeout
            txtTimeout.Location = new Point(265, 23);
            txtTimeout.Name = "txtTimeout";
            txtTimeout.Size = new Size(82, 21);
            txtTimeout.TabIndex = 4;
            // txtParallelConnection
            txtParallelConnection.Location = new Point(265, 58);
            txtParallelConnection.Name = "txtParallelConnection";
            txtParallelConnection.Size = new Size(82, 21);
            txtParallelConnection.TabIndex = 5;
            // label3
            label3.AutoSize = true;
            label3.Location = new Point(362, 26);
            label3.Name = "label3";
            label3.Size = new Size(20, 13);
            label3.TabIndex = 6;
            label3.Text = "ms";
            // label4
            label4.AutoSize = true;
            label4.Location = new Point(13, 194);
            label4.Name = "label4";
            label4.Size = new Size(179, 13);
            label4.TabIndex = 7;
            label4.Text = "Limit des Upstream (mind 500 Kb/s):";
            // txtUpstream
            txtUpstream.Location = new Point(265, 191);
            txtUpstream.Name = "txtUpstream";
            txtUpstream.Size = new Size(75, 21);
            txtUpstream.TabIndex = 8;
            // label5
            label5.AutoSize = true;
            label5.Location = new Point(362, 194);
            label5.Name = "label5";
            label5.Size = new Size(28, 13);
            label5.TabIndex = 9;
            label5.Text = "Kb/s";
            // label6
            label6.AutoSize = true;
            label6.Location = new Point(13, 231);
            label6.Name = "label6";
            label6.Size = new Size(64, 13);
            label6.TabIndex = 10;
            label6.Text = "Proxy Host:";
            // txtProxyHost
            txtProxyHost.Location = new Point(265, 228);
            txtProxyHost.Name = "txtProxyHost";
            txtProxyHost.Size = new Size(159, 21);
            txtProxyHost.TabIndex = 11;
            // label7
            label7.AutoSize = true;
            label7.Location = new Point(13, 268);
            label7.Name = "label7";
            label7.Size = new Size(62, 13);
            label7.TabIndex = 12;
            label7.Text = "Proxy Port:";
            // txtProxyPort
            txtProxyPort.Location = new Point(265, 265);
            txtProxyPort.Name = "txtProxyPort";
            txtProxyPort.Size = new Size(75, 21);
            txtProxyPort.TabIndex = 13;
            // simpleButton1
            simpleButton1.Location = new Point(16, 402);
            simpleButton1.Name = "simpleButton1";
            simpleButton1.Size = new Size(75, 23);
            simpleButton1.TabIndex = 14;
            simpleButton1.Text = "Zurücksetzen";
            simpleButton1.Click += simpleButton1_Click;
            // simpleButton2
            simpleButton2.Location = new Point(265, 402);
            simpleButton2.Name = "simpleButton2";
            simpleButton2.Size = new Size(75, 23);
            simpleButton2.TabIndex = 15;
            simpleButton2.Text = "Speichern";
            simpleButton2.Click += simpleButton2_Click;
            // simpleButton3
            simpleButton3.Location = new Point(349, 402);
            simpleButton3.Name = "simpleButton3";
            simpleButton3.Size = new Size(75, 23);
            simpleButton3.TabIndex = 16;
            simpleButton3.Text = "Abbrechen";
            simpleButton3.Click += simpleButton3_Click;
            // label8
            label8.AutoSize = true;
            label8.Font = new Font("Tahoma", 6F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label8.Location = new Point(14, 207);
            label8.Name = "label8";
            label8.Size = new Size(59, 10);
            label8.TabIndex = 17;
            label8.Text = "0 = unbegrenzt";
            // cheSlowUpstream
            cheSlowUpstream.Location = new Point(16, 313);
            cheSlowUpstream.Name = "cheSlowUpstream";
            cheSlowUpstream.Properties.Caption = "Langsame Internetverbindung (langsamer Upload)";
            cheSlowUpstream.Size = new Size(408, 19);
            cheSlowUpstream.TabIndex = 18;
            // btnCheckFirewall
            btnCheckFirewall.Location = new Point(13, 338);
            btnCheckFirewall.Name = "btnCheckFirewall";
            btnCheckFirewall.Size = new Size(147, 23);
            btnCheckFirewall.TabIndex = 19;
            btnCheckFirewall.Text = "Firewall prüfen";
            btnCheckFirewall.Click += btnCheckFirewall_Click;
            // FormWebSettings
            Appearance.BackColor = SystemColors.Window;
            Appearance.Options.UseBackColor = true;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(436, 437);
            Controls.Add(btnCheckFirewall);
            Controls.Add(cheSlowUpstream);
            Controls.Add(label8);
            Controls.Add(simpleButton3);
            Controls.Add(simpleButton2);
            Controls.Add(simpleButton1);
            Controls.Add(txtProxyPort);
            Controls.Add(label7);
            Controls.Add(txtProxyHost);
            Controls.Add(label6);
            Controls.Add(label5);
            Controls.Add(txtUpstream);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(txtParallelConnection);
            Controls.Add(txtTimeout);
            Controls.Add(cheExpect100);
            Controls.Add(cheNagle);
            Controls.Add(label2);
            Controls.Add(label1);
            Icon = (Icon)resources.GetObject("$this.Icon");
            LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            Name = "FormWebSettings";
            Text = "Web Einstellungen";
            ((ISupportInitialize)cheNagle.Properties).EndInit();
            ((ISupportInitialize)cheExpect100.Properties).EndInit();
            ((ISupportInitialize)cheSlowUpstream.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
