/*
 * Edits a shop's e-mail notification settings: SMTP server, port, login and password, sender,
 * subject, a plain-text body and an optional HTML body. The constructor builds the controls, sets
 * localized captions and copies the stored values into the fields. Save writes the fields back
 * into the same ShopSettings instance and hands it to returnValue; Cancel hands it over without
 * writing. The test button sends a sample mail straight from the current field values, so unsaved
 * edits can be tried. It fills the templates with placeholder order and customer data and company
 * data read from the database, and embeds images from the HTML body as linked resources.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraSplashScreen;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Windows.Forms;
using Draderel.Forms.Templates;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exchange;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;
using Draderel.Addon.Benachrichtigungen.Carrier;
using Draderel.Common.Exchange.Logistiker;

namespace Draderel.Forms
{
    public class FormBenachrichtungsEinstellungen : FormPopupTemplate
    {
        /// <summary>
        /// Shop settings being edited. LoadData and Save both return early when it is null, and
        /// Save changes this instance in place rather than a copy.
        /// </summary>
        private readonly ShopSettings _settings;
        /// <summary>
        /// Used only by the test send, to load the shop's settings afresh and get the database
        /// login that supplies the company name and website.
        /// </summary>
        private readonly UShop        _uShop;

        private IContainer components = null;
        private TextEdit txtBenachrichtigungEMailMailPort;
        private LabelControl lblBenachrichtigungEMailMailPort;
        private TextEdit txtBenachrichtigungEMailMailServer;
        private LabelControl lblBenachrichtigungEMailMailServer;
        private LabelControl lblBenachrichtigungEMailMailPass;
        private TextEdit txtBenachrichtigungEMailMailPass;
        private LabelControl lblBenachrichtigungEMailMailLogin;
        private TextEdit txtBenachrichtigungEMailMailLogin;
        private TextEdit txtBenachrichtigungEMailMessageSubject;
        private CheckEdit cheBenachrichtigungEMailUseHtml;
        private RichTextBox rtbBenachrichtigungEMailMessagePlain;
        private TextEdit txtBenachrichtigungEMailFrom;
        private LabelControl lblAbsender;
        private LabelControl lblBetreff;
        private SimpleButton btnCancel;
        private SimpleButton btnSave;
        private GroupControl grpCredentials;
        private GroupControl grpAllgemein;
        private GroupControl grpMessage;
        private GroupControl grpHTML;
        private GroupControl grpPlain;
        private SimpleButton btnEditor;
        private RichTextBox rtbBenachrichtigungEMailMessageHTML;
        private SimpleButton btnTesten;
        private SplashScreenManager splashScreenManager1;

        /// <summary>
        /// If building the controls throws, the error is logged, a message is shown and Close is
        /// requested. LoadData still runs after the catch in that case.
        /// </summary>
        public FormBenachrichtungsEinstellungen(Data.Shop shop)
        {
            _settings = shop.Settings;
            _uShop    = shop.UnicornShop;
            try
            {
                #region Initialize

                InitializeComponent();
                InitializeLanguage();

                #endregion
            }
            catch (Exception e)
            {
                Log.Warning(e);
                ExceptionUtils.DoCatched(() => { MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")); }, false, Log.LogLevel.Always);
                ExceptionUtils.DoCatched(Close, false, Log.LogLevel.Always);
            }
            LoadData();
        }

        /// <summary>
        /// Labels get ":" appended to the localized text. The HTML group keeps its fixed caption.
        /// </summary>
        private void InitializeLanguage()
        {
            lblBenachrichtigungEMailMailPort.Text   = LanguageModel.GetText("txtPort"  ) + ":";
            lblBenachrichtigungEMailMailServer.Text = LanguageModel.GetText("txtServer") + ":";
            lblBenachrichtigungEMailMailPass.Text   = LanguageModel.GetText("txtPass"  ) + ":";
            lblBenachrichtigungEMailMailLogin.Text  = LanguageModel.GetText("txtUser"  ) + ":";

            cheBenachrichtigungEMailUseHtml.Properties.Caption = LanguageModel.GetText("txtCombiniedHTMLPlainMail");

            lblAbsender.Text           = LanguageModel.GetText("txtSender" ) + ":";
            lblBetreff.Text            = LanguageModel.GetText("txtSubject") + ":";
            btnCancel.Text             = LanguageModel.GetText("txtCancel");
            btnSave.Text               = LanguageModel.GetText("txtSave"  );
            grpCredentials.Text        = LanguageModel.GetText("txtSettings");
            grpAllgemein.Text          = LanguageModel.GetText("txtGeneral" );
            grpMessage.Text            = LanguageModel.GetText("txtMessage" );
            btnEditor.Text             = LanguageModel.GetText("txtEditor"  );
            grpPlain.Text              = LanguageModel.GetText("txtText"    );
            btnTesten.Text             = LanguageModel.GetText("txtTest"    );
            Text                       = LanguageModel.GetText("txtMailBenachrichtigung");
        }

        /// <summary>
        /// An empty stored plain body, HTML body or subject is shown as the default template or
        /// localized subject. Because Save copies the fields back, a plain Open-then-Save stores
        /// those defaults.
        /// </summary>
        private void LoadData()
        {
            if (_settings == null)
                return;

            txtBenachrichtigungEMailMailLogin.Text  = _settings.BenachrichtigungEMailMailLogin;
            txtBenachrichtigungEMailMailPass.Text   = _settings.BenachrichtigungEMailMailPass;
            // The port is stored as a long and shown as text, for example 587 becomes "587".
            txtBenachrichtigungEMailMailPort.Text   = _settings.BenachrichtigungEMailMailPort.ToString();
            txtBenachrichtigungEMailMailServer.Text = _settings.BenachrichtigungEMailMailServer;
            rtbBenachrichtigungEMailMessagePlain.Text = _settings.BenachrichtigungEMailMessagePlain.WithFallback(EMail.defaultMessagePlain, false);
            rtbBenachrichtigungEMailMessageHTML.Text = _settings.BenachrichtigungEMailMessageHtml.WithFallback(EMail.defaultMessageHTML, false);
            txtBenachrichtigungEMailMessageSubject.Text = _settings.BenachrichtigungEMailMessageSubject.WithFallback(LanguageModel.GetText("txtOrderIsDelivering"), false);
            // The checkbox starts checked in the designer and grpHTML starts enabled. Setting the
            // stored flag raises CheckedChanged only when the value changes, so either way grpHTML
            // ends up enabled exactly when HTML is on.
            cheBenachrichtigungEMailUseHtml.Checked = _settings.BenachrichtigungEMailUseHtml;
            txtBenachrichtigungEMailFrom.Text       = _settings.BenachrichtigungEMailFrom;
        }

        /// <summary>
        /// Every field is written back, including the HTML body while its group is disabled.
        /// </summary>
        private void Save()
        {
            if (_settings == null)
                return;

            // The mask "d" limits input to digits. An empty field keeps the stored port.
            long port;
            // For example, "25" parses to 25.
            if (!long.TryParse(txtBenachrichtigungEMailMailPort.Text, out port))
                port = _settings.BenachrichtigungEMailMailPort;

            _settings.BenachrichtigungEMailMailLogin        = txtBenachrichtigungEMailMailLogin.Text;
            _settings.BenachrichtigungEMailMailPass         = txtBenachrichtigungEMailMailPass.Text;
            _settings.BenachrichtigungEMailMailPort         = port;
            _settings.BenachrichtigungEMailMailServer       = txtBenachrichtigungEMailMailServer.Text;
            _settings.BenachrichtigungEMailMessagePlain     = rtbBenachrichtigungEMailMessagePlain.Text;
            _settings.BenachrichtigungEMailMessageHtml      = rtbBenachrichtigungEMailMessageHTML.Text;
            _settings.BenachrichtigungEMailMessageSubject   = txtBenachrichtigungEMailMessageSubject.Text;
            _settings.BenachrichtigungEMailUseHtml          = cheBenachrichtigungEMailUseHtml.Checked;
            _settings.BenachrichtigungEMailFrom             = txtBenachrichtigungEMailFrom.Text;

            // The caller reads the result through returnValue, which here is the same object it
            // passed in, now updated.
            returnValue = _settings;
        }

        /// <summary>
        /// Nothing is copied from the fields, so the settings keep their values from before the
        /// form opened.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            returnValue = _settings;
            Close();
        }

        /// <summary>
        /// No field is checked here. An invalid sender or server is only caught by the test send.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            Save();
            Close();
        }

        /// <summary>
        /// Disabling the group blocks editing the HTML text and opening the editor, but its text is
        /// kept and still saved.
        /// </summary>
        private void cheBenachrichtigungEMailUseHtml_CheckedChanged(object sender, EventArgs e)
        {
            grpHTML.Enabled = cheBenachrichtigungEMailUseHtml.Checked;
        }

        /// <summary>
        /// The wait form is shown before the editor is built. If showing it fails, the failure is
        /// only logged and the editor still opens.
        /// </summary>
        private void btnEditor_Click(object sender, EventArgs e)
        {
            try
            {
                SplashScreenManager.ShowForm((Form)null, typeof(FormWait), true, true, true);
                SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
                SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtEditorÖffnet"));
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
            var frm = new FormBenachrichtigungsHTMLEditor(rtbBenachrichtigungEMailMessageHTML.Text);
            // The wait form is closed before ShowDialog so it does not stay over the modal editor.
            ExceptionUtils.DoCatched(() => { SplashScreenManager.CloseForm(false); }, false, Log.LogLevel.Always);
            frm.ShowDialog();
            // The HTML field takes the editor's code once the dialog closes, whichever way it was
            // closed.
            rtbBenachrichtigungEMailMessageHTML.Text = frm.code;
        }

        private void btnTesten_Click(object sender, EventArgs e)
        {
            // Asks for the recipient address. An empty answer shows a hint and returns before any
            // wait form or network work starts.
            var mail = MessageBoxUnicornWithInput.Show(true, LanguageModel.GetText("txtMusterMail"), LanguageModel.GetText("txtTestmail"), LanguageModel.GetText("txtChooseTestMail"));
            if (!mail.HasContent())
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtEnterTestMail"));
                return;
            }

            // Splash
            try
            {
                SplashScreenManager.ShowForm((Form)null, typeof(FormWait), true, true, true);
                SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
                SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtEmailVersenden"));
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }

            // Collects the temp image files so that both the success path and the error path can
            // delete them.
            var tempFilesToDelete = new List<String>();
            try
            {
                // Sample order with a fixed order id, the current time and localized placeholder
                // customer data, fed to the same template filler as real mails.
                var doc = new Sending()
                {
                    Kunde = new Common.Interface.Kunde()
                    {
                        Geschlecht = Geschlecht.Herr,
                        Nachname = LanguageModel.GetText("txtMusterName"),
                        Email = mail,
                    },
                    MarketplaceOrderId = "123-456-789",
                    OrderDate = DateTime.Now,
                    Marketplace = LanguageModel.GetText("txtMusterMarktplatz"),
                };

                // Name and website stay empty when no company row is found.
                var name = String.Empty;
                var www = String.Empty;
                var company = LanguageModel.GetText("txtMusterFirma");
                var salutation = LanguageModel.GetText("txtMusterAnrede") + " " + LanguageModel.GetText("txtMusterVorname") + " " + LanguageModel.GetText("txtMusterName");
                var street = LanguageModel.GetText("txtMusterstraße");
                var plz = LanguageModel.GetText("txtMusterPLZ");
                var city = LanguageModel.GetText("txtMusterStadt");
                var country = LanguageModel.GetText("txtMusterLand");

                var messageHTML = rtbBenachrichtigungEMailMessageHTML.Text;

                // Settings are reloaded from the database for this shop, not taken from _settings.
                // Only their JtlAccess login is used, to open a second connection.
                var settings = ShopSettings.Load(new DatabaseConnector(new UnicornLogin()), _uShop);
                var wawiLogin = settings.JtlAccess;
                var wawiDc = new DatabaseConnector(wawiLogin);

                // ExecuteFirst yields the first row whose ID equals the login's Company value, or
                // null.
                var firma = wawiDc.Select<TFirma>()
                    .Where(TFirma.Columns.ID, wawiLogin.Company)
                    .ExecuteFirst();
                if (firma != null)
                {
                    name = firma.Name;
                    www = firma.WWW;
                }

                // find all images from html
                // copy them to temp
                // build attachments and replace source tags
                MailMessage mailMessage = new MailMessage
                {
                    From = new MailAddress(txtBenachrichtigungEMailFrom.Text),
                    Subject = txtBenachrichtigungEMailMessageSubject.Text,
                    Body = EMail.generateText(rtbBenachrichtigungEMailMessagePlain.Text, doc, name, www, company, salutation, street, plz, city, country)
                };

                // The HTML alternate view is added only when the checkbox is on and the HTML text
                // has content. Otherwise the mail carries only the plain body.
                if (cheBenachrichtigungEMailUseHtml.Checked
                    && messageHTML.HasContent())
                {
                    List<LinkedResource> resources = new List<LinkedResource>();
                    // Lower-casing makes the "<img" check case-insensitive before image sources
                    // are extracted.
                    if (messageHTML.ToLower().Contains("<img"))
                    {
                        foreach (var src in HtmlUtils.ExtractImgSources(messageHTML))
                        {
                            // GetTempFileName creates an empty file and returns its full path.
                            var tempFileName = Path.GetTempFileName();
                            tempFilesToDelete.Add(tempFileName);

                            // Path.Combine returns its second argument when that argument is an
                            // absolute path, so filePath equals tempFileName. The later deletes
                            // resolve to the same file.
                            var filePath = Path.Combine(UnicornEnvironment.TempDirPath, tempFileName);

                            var webClient = new WebClient();
                            // The download overwrites the temp file. A relative src makes new Uri
                            // throw, and the whole test ends in the catch below.
                            webClient.DownloadFile(new Uri(src), filePath);

                            LinkedResource img = new LinkedResource(filePath, "image/jpeg");
                            // The content id is the temp path without ".tmp", for example
                            // ...\tmpA1B2.tmp becomes ...\tmpA1B2. The src is replaced by "cid:"
                            // plus that id, which links the img tag to this resource.
                            img.ContentId = tempFileName.Replace(".tmp", "");
                            img.TransferEncoding = TransferEncoding.Base64;

                            resources.Add(img);

                            messageHTML = messageHTML.Replace(src, $"cid:{tempFileName.Replace(".tmp", "")}");
                        }
                    }
                    ContentType mimeType = new ContentType("text/html");
                    // The HTML template is filled with the same placeholders as the plain body,
                    // after the image sources have been rewritten.
                    AlternateView alternate = AlternateView.CreateAlternateViewFromString(EMail.generateText(messageHTML, doc, name, www, company, salutation, street, plz, city, country), mimeType);
                    if (resources.Count > 0) foreach (var i in resources)
                            alternate.LinkedResources.Add(i);
                    mailMessage.AlternateViews.Add(alternate);
                }

                mailMessage.To.Add(doc.Kunde.Email);

                // Server, port and credentials come from the fields. Unlike Save, there is no
                // fallback here: empty port text makes Convert.ToInt32 throw, and the error is
                // shown by the catch.
                var client = new SmtpClient(txtBenachrichtigungEMailMailServer.Text, Convert.ToInt32(txtBenachrichtigungEMailMailPort.Text));
                client.Credentials = new NetworkCredential(txtBenachrichtigungEMailMailLogin.Text, txtBenachrichtigungEMailMailPass.Text);
                client.Send(mailMessage);

                // Temp files are deleted after sending. A failed delete is ignored so that the
                // success message still appears.
                foreach (var file in tempFilesToDelete)
                {
                    try
                    {
                        File.Delete(Path.Combine(UnicornEnvironment.TempDirPath, file));
                    }
                    catch { }
                }

                // The wait form is closed before the result dialog so that it does not cover it.
                ExceptionUtils.DoCatched(() => { SplashScreenManager.CloseForm(false); }, false, Log.LogLevel.Always);
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtSendMailErfolgreich") + "\r\n\r\n{0}", mail);
            }
            catch (Exception ex)
            {
                // Same cleanup as the success path. The exception message is then shown to the
                // user instead of being rethrown.
                foreach (var file in tempFilesToDelete)
                {
                    try
                    {
                        File.Delete(Path.Combine(UnicornEnvironment.TempDirPath, file));
                    }
                    catch { }
                }
                ExceptionUtils.DoCatched(() => { SplashScreenManager.CloseForm(false); }, false, Log.LogLevel.Always);
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtFehler") + "\r\n{0}", ex.Message);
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
        /// Designer layout. The port field uses a numeric mask "d" that accepts digits only. The
        /// captions set here are set again by InitializeLanguage.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(FormBenachrichtungsEinstellungen));
            txtBenachrichtigungEMailMailPort = new TextEdit();
            lblBenachrichtigungEMailMailPort = new LabelControl();
            txtBenachrichtigungEMailMailServer = new TextEdit();
            lblBenachrichtigungEMailMailServer = new LabelControl();
            lblBenachrichtigungEMailMailPass = new LabelControl();
            txtBenachrichtigungEMailMailPass = new TextEdit();
            lblBenachrichtigungEMailMailLogin = new LabelControl();
            txtBenachrichtigungEMailMailLogin = new TextEdit();
            txtBenachrichtigungEMailMessageSubject = new TextEdit();
            cheBenachrichtigungEMailUseHtml = new CheckEdit();
            rtbBenachrichtigungEMailMessagePlain = new RichTextBox();
            txtBenachrichtigungEMailFrom = new TextEdit();
            lblAbsender = new LabelControl();
            lblBetreff = new LabelControl();
            btnCancel = new SimpleButton();
            btnSave = new SimpleButton();
            grpCredentials = new GroupControl();
            grpAllgemein = new GroupControl();
            grpMessage = new GroupControl();
            grpHTML = new GroupControl();
            btnEditor = new SimpleButton();
            rtbBenachrichtigungEMailMessageHTML = new RichTextBox();
            grpPlain = new GroupControl();
            splashScreenManager1 = new SplashScreenManager(this, typeof(FormWait), true, true);
            btnTesten = new SimpleButton();
            ((ISupportInitialize)txtBenachrichtigungEMailMailPort.Properties).BeginInit();
            ((ISupportInitialize)txtBenachrichtigungEMailMailServer.Properties).BeginInit();
            ((ISupportInitialize)txtBenachrichtigungEMailMailPass.Properties).BeginInit();
            ((ISupportInitialize)txtBenachrichtigungEMailMailLogin.Properties).BeginInit();
            ((ISupportInitialize)txtBenachrichtigungEMailMessageSubject.Properties).BeginInit();
            ((ISupportInitialize)cheBenachrichtigungEMailUseHtml.Properties).BeginInit();
            ((ISupportInitialize)txtBenachrichtigungEMailFrom.Properties).BeginInit();
            ((ISupportInitialize)grpCredentials).BeginInit();
            grpCredentials.SuspendLayout();
            ((ISupportInitialize)grpAllgemein).BeginInit();
            grpAllgemein.SuspendLayout();
            ((ISupportInitialize)grpMessage).BeginInit();
            grpMessage.SuspendLayout();
            ((ISupportInitialize)grpHTML).BeginInit();
            grpHTML.SuspendLayout();
            ((ISupportInitialize)grpPlain).BeginInit();
            grpPlain.SuspendLayout();
            SuspendLayout();
            // 
            // txtBenachrichtigungEMailMailPort
            // 
            txtBenachrichtigungEMailMailPort.Location = new System.Drawing.Point(363, 24);
            txtBenachrichtigungEMailMailPort.Name = "txtBenachrichtigungEMailMailPort";
            txtBenachrichtigungEMailMailPort.Properties.EditFormat.FormatType = FormatType.Numeric;
            txtBenachrichtigungEMailMailPort.Properties.Mask.BeepOnError = true;
            txtBenachrichtigungEMailMailPort.Properties.Mask.EditMask = "d";
            txtBenachrichtigungEMailMailPort.Properties.Mask.MaskType = MaskType.Numeric;
            txtBenachrichtigungEMailMailPort.Size = new System.Drawing.Size(49, 20);
            txtBenachrichtigungEMailMailPort.TabIndex = 0;
            // 
            // lblBenachrichtigungEMailMailPort
            // 
            lblBenachrichtigungEMailMailPort.Location = new System.Drawing.Point(329, 27);
            lblBenachrichtigungEMailMailPort.Name = "lblBenachrichtigungEMailMailPort";
            lblBenachrichtigungEMailMailPort.Size = new System.Drawing.Size(24, 13);
            lblBenachrichtigungEMailMailPort.TabIndex = 1;
            lblBenachrichtigungEMailMailPort.Text = LanguageModel.GetText("txtPort") + ":";
            // 
            // txtBenachrichtigungEMailMailServer
            // 
            txtBenachrichtigungEMailMailServer.Location = new System.Drawing.Point(67, 24);
            txtBenachrichtigungEMailMailServer.Name = "txtBenachrichtigungEMailMailServer";
            txtBenachrichtigungEMailMailServer.Size = new System.Drawing.Size(200, 20);
            txtBenachrichtigungEMailMailServer.TabIndex = 2;
            // 
            // lblBenachrichtigungEMailMailServer
            // 
            lblBenachrichtigungEMailMailServer.Location = new System.Drawing.Point(25, 27);
            lblBenachrichtigungEMailMailServer.Name = "lblBenachrichtigungEMailMailServer";
            lblBenachrichtigungEMailMailServer.Size = new System.Drawing.Size(36, 13);
            lblBenachrichtigungEMailMailServer.TabIndex = 3;
            lblBenachrichtigungEMailMailServer.Text = LanguageModel.GetText("txtServer") + ":";
            // 
            // lblBenachrichtigungEMailMailPass
            // 
            lblBenachrichtigungEMailMailPass.Location = new System.Drawing.Point(305, 53);
            lblBenachrichtigungEMailMailPass.Name = "lblBenachrichtigungEMailMailPass";
            lblBenachrichtigungEMailMailPass.Size = new System.Drawing.Size(48, 13);
            lblBenachrichtigungEMailMailPass.TabIndex = 7;
            lblBenachrichtigungEMailMailPass.Text = LanguageModel.GetText("txtPass") + ":";
            // 
            // txtBenachrichtigungEMailMailPass
            // 
            txtBenachrichtigungEMailMailPass.Location = new System.Drawing.Point(363, 50);
            txtBenachrichtigungEMailMailPass.Name = "txtBenachrichtigungEMailMailPass";
            txtBenachrichtigungEMailMailPass.Properties.UseSystemPasswordChar = true;
            txtBenachrichtigungEMailMailPass.Size = new System.Drawing.Size(200, 20);
            txtBenachrichtigungEMailMailPass.TabIndex = 6;
            // 
            // lblBenachrichtigungEMailMailLogin
            // 
            lblBenachrichtigungEMailMailLogin.Location = new System.Drawing.Point(14, 53);
            lblBenachrichtigungEMailMailLogin.Name = "lblBenachrichtigungEMailMailLogin";
            lblBenachrichtigungEMailMailLogin.Size = new System.Drawing.Size(47, 13);
            lblBenachrichtigungEMailMailLogin.TabIndex = 5;
            lblBenachrichtigungEMailMailLogin.Text = LanguageModel.GetText("txtUser") + ":";
            // 
            // txtBenachrichtigungEMailMailLogin
            // 
            txtBenachrichtigungEMailMailLogin.Location = new System.Drawing.Point(67, 50);
            txtBenachrichtigungEMailMailLogin.Name = "txtBenachrichtigungEMailMailLogin";
            txtBenachrichtigungEMailMailLogin.Size = new System.Drawing.Size(200, 20);
            txtBenachrichtigungEMailMailLogin.TabIndex = 4;
            // 
            // txtBenachrichtigungEMailMessageSubject
            // 
            txtBenachrichtigungEMailMessageSubject.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtBenachrichtigungEMailMessageSubject.Location = new System.Drawing.Point(67, 50);
            txtBenachrichtigungEMailMessageSubject.Name = "txtBenachrichtigungEMailMessageSubject";
            txtBenachrichtigungEMailMessageSubject.Size = new System.Drawing.Size(496, 20);
            txtBenachrichtigungEMailMessageSubject.TabIndex = 7;
            // 
            // cheBenachrichtigungEMailUseHtml
            // 
            cheBenachrichtigungEMailUseHtml.EditValue = true;
            cheBenachrichtigungEMailUseHtml.Location = new System.Drawing.Point(5, 181);
            cheBenachrichtigungEMailUseHtml.Name = "cheBenachrichtigungEMailUseHtml";
            cheBenachrichtigungEMailUseHtml.Properties.Caption = LanguageModel.GetText("txtCombiniedHTMLPlainMail");
            cheBenachrichtigungEMailUseHtml.Size = new System.Drawing.Size(258, 19);
            cheBenachrichtigungEMailUseHtml.TabIndex = 12;
            cheBenachrichtigungEMailUseHtml.CheckedChanged += new EventHandler(cheBenachrichtigungEMailUseHtml_CheckedChanged);
            // 
            // rtbBenachrichtigungEMailMessagePlain
            // 
            rtbBenachrichtigungEMailMessagePlain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            rtbBenachrichtigungEMailMessagePlain.BorderStyle = BorderStyle.FixedSingle;
            rtbBenachrichtigungEMailMessagePlain.Location = new System.Drawing.Point(62, 22);
            rtbBenachrichtigungEMailMessagePlain.Name = "rtbBenachrichtigungEMailMessagePlain";
            rtbBenachrichtigungEMailMessagePlain.Size = new System.Drawing.Size(491, 124);
            rtbBenachrichtigungEMailMessagePlain.TabIndex = 13;
            rtbBenachrichtigungEMailMessagePlain.Text = "";
            // 
            // txtBenachrichtigungEMailFrom
            // 
            txtBenachrichtigungEMailFrom.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtBenachrichtigungEMailFrom.Location = new System.Drawing.Point(67, 24);
            txtBenachrichtigungEMailFrom.Name = "txtBenachrichtigungEMailFrom";
            txtBenachrichtigungEMailFrom.Size = new System.Drawing.Size(496, 20);
            txtBenachrichtigungEMailFrom.TabIndex = 14;
            // 
            // lblAbsender
            // 
            lblAbsender.Location = new System.Drawing.Point(11, 27);
            lblAbsender.Name = "lblAbsender";
            lblAbsender.Size = new System.Drawing.Size(50, 13);
            lblAbsender.TabIndex = 15;
            lblAbsender.Text = LanguageModel.GetText("txtSender") + ":";
            // 
            // lblBetreff
            // 
            lblBetreff.Location = new System.Drawing.Point(23, 53);
            lblBetreff.Name = "lblBetreff";
            lblBetreff.Size = new System.Drawing.Size(38, 13);
            lblBetreff.TabIndex = 16;
            lblBetreff.Text = LanguageModel.GetText("txtSubject") + ":";
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Location = new System.Drawing.Point(508, 560);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 17;
            btnCancel.Text = LanguageModel.GetText("txtCancel");
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // btnSave
            // 
            btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSave.Location = new System.Drawing.Point(427, 560);
            btnSave.Name = "btnSave";
            btnSave.Size = new System.Drawing.Size(75, 23);
            btnSave.TabIndex = 18;
            btnSave.Text = LanguageModel.GetText("txtSave");
            btnSave.Click += new EventHandler(btnSave_Click);
            // 
            // grpCredentials
            // 
            grpCredentials.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpCredentials.Controls.Add(lblBenachrichtigungEMailMailPass);
            grpCredentials.Controls.Add(lblBenachrichtigungEMailMailServer);
            grpCredentials.Controls.Add(txtBenachrichtigungEMailMailPass);
            grpCredentials.Controls.Add(txtBenachrichtigungEMailMailServer);
            grpCredentials.Controls.Add(lblBenachrichtigungEMailMailLogin);
            grpCredentials.Controls.Add(lblBenachrichtigungEMailMailPort);
            grpCredentials.Controls.Add(txtBenachrichtigungEMailMailLogin);
            grpCredentials.Controls.Add(txtBenachrichtigungEMailMailPort);
            grpCredentials.Location = new System.Drawing.Point(12, 12);
            grpCredentials.Name = "grpCredentials";
            grpCredentials.Size = new System.Drawing.Size(571, 78);
            grpCredentials.TabIndex = 19;
            grpCredentials.Text = LanguageModel.GetText("txtSettings");
            // 
            // grpAllgemein
            // 
            grpAllgemein.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpAllgemein.Controls.Add(lblAbsender);
            grpAllgemein.Controls.Add(txtBenachrichtigungEMailFrom);
            grpAllgemein.Controls.Add(txtBenachrichtigungEMailMessageSubject);
            grpAllgemein.Controls.Add(lblBetreff);
            grpAllgemein.Location = new System.Drawing.Point(12, 96);
            grpAllgemein.Name = "grpAllgemein";
            grpAllgemein.Size = new System.Drawing.Size(571, 79);
            grpAllgemein.TabIndex = 20;
            grpAllgemein.Text = LanguageModel.GetText("txtGeneral");
            // 
            // grpMessage
            // 
            grpMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grpMessage.Controls.Add(grpHTML);
            grpMessage.Controls.Add(grpPlain);
            grpMessage.Controls.Add(cheBenachrichtigungEMailUseHtml);
            grpMessage.Location = new System.Drawing.Point(12, 181);
            grpMessage.Name = "grpMessage";
            grpMessage.Size = new System.Drawing.Size(571, 363);
            grpMessage.TabIndex = 21;
            grpMessage.Text = LanguageModel.GetText("txtMessage");
            // 
            // grpHTML
            // 
            grpHTML.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grpHTML.Controls.Add(btnEditor);
            grpHTML.Controls.Add(rtbBenachrichtigungEMailMessageHTML);
            grpHTML.Location = new System.Drawing.Point(5, 206);
            grpHTML.Name = "grpHTML";
            grpHTML.Size = new System.Drawing.Size(558, 151);
            grpHTML.TabIndex = 1;
            grpHTML.Text = "HTML";
            // 
            // btnEditor
            // 
            btnEditor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnEditor.Location = new System.Drawing.Point(9, 123);
            btnEditor.Name = "btnEditor";
            btnEditor.Size = new System.Drawing.Size(47, 23);
            btnEditor.TabIndex = 15;
            btnEditor.Text = LanguageModel.GetText("txtEditor");
            btnEditor.Click += new EventHandler(btnEditor_Click);
            // 
            // rtbBenachrichtigungEMailMessageHTML
            // 
            rtbBenachrichtigungEMailMessageHTML.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            rtbBenachrichtigungEMailMessageHTML.BorderStyle = BorderStyle.FixedSingle;
            rtbBenachrichtigungEMailMessageHTML.Location = new System.Drawing.Point(62, 22);
            rtbBenachrichtigungEMailMessageHTML.Name = "rtbBenachrichtigungEMailMessageHTML";
            rtbBenachrichtigungEMailMessageHTML.Size = new System.Drawing.Size(491, 124);
            rtbBenachrichtigungEMailMessageHTML.TabIndex = 14;
            rtbBenachrichtigungEMailMessageHTML.Text = "";
            // 
            // grpPlain
            // 
            grpPlain.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpPlain.Controls.Add(rtbBenachrichtigungEMailMessagePlain);
            grpPlain.Location = new System.Drawing.Point(5, 24);
            grpPlain.Name = "grpPlain";
            grpPlain.Size = new System.Drawing.Size(558, 151);
            grpPlain.TabIndex = 0;
            grpPlain.Text = LanguageModel.GetText("txtText");
            // 
            // btnTesten
            // 
            btnTesten.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnTesten.Location = new System.Drawing.Point(12, 560);
            btnTesten.Name = "btnTesten";
            btnTesten.Size = new System.Drawing.Size(75, 23);
            btnTesten.TabIndex = 22;
            btnTesten.Text = LanguageModel.GetText("txtTest");
            btnTesten.Click += new EventHandler(btnTesten_Click);
            // 
            // FormBenachrichtungsEinstellungen
            // 
            Appearance.BackColor = System.Drawing.SystemColors.Window;
            Appearance.Options.UseBackColor = true;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(597, 595);
            Controls.Add(btnTesten);
            Controls.Add(grpMessage);
            Controls.Add(grpAllgemein);
            Controls.Add(grpCredentials);
            Controls.Add(btnSave);
            Controls.Add(btnCancel);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            Name = "FormBenachrichtungsEinstellungen";
            Text = LanguageModel.GetText("txtMailBenachrichtigung");
            ((ISupportInitialize)txtBenachrichtigungEMailMailPort.Properties).EndInit();
            ((ISupportInitialize)txtBenachrichtigungEMailMailServer.Properties).EndInit();
            ((ISupportInitialize)txtBenachrichtigungEMailMailPass.Properties).EndInit();
            ((ISupportInitialize)txtBenachrichtigungEMailMailLogin.Properties).EndInit();
            ((ISupportInitialize)txtBenachrichtigungEMailMessageSubject.Properties).EndInit();
            ((ISupportInitialize)cheBenachrichtigungEMailUseHtml.Properties).EndInit();
            ((ISupportInitialize)txtBenachrichtigungEMailFrom.Properties).EndInit();
            ((ISupportInitialize)grpCredentials).EndInit();
            grpCredentials.ResumeLayout(false);
            grpCredentials.PerformLayout();
            ((ISupportInitialize)grpAllgemein).EndInit();
            grpAllgemein.ResumeLayout(false);
            grpAllgemein.PerformLayout();
            ((ISupportInitialize)grpMessage).EndInit();
            grpMessage.ResumeLayout(false);
            ((ISupportInitialize)grpHTML).EndInit();
            grpHTML.ResumeLayout(false);
            ((ISupportInitialize)grpPlain).EndInit();
            grpPlain.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
