/*
 * Handles events for a per-shop settings panel: it opens related dialogs, writes choices straight
 * into `this._shop.Settings`, and runs maintenance jobs against the Wawi and unicorn databases.
 * Most handlers first check `_initialLoaded`, so events raised while the controls are filled
 * during loading open no dialogs and change no settings. Marketplace feature checks on
 * `_marketplace` decide which document upload and download options can be ticked. The chosen
 * upload folder drives creation of `invoice` and `refund` subfolders. Database jobs run inside
 * nested `DoWithUnicorn`/`DoWithWawi` callbacks, with a static wait form shown and closed around
 * each phase.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Exceptions;
using Draderel.Forms;
using Draderel.Scheduler.Executor;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Controls
{
    public partial class PanelShopSettings : UserControl
    {
        /// <summary>
        /// Opens the debitor dialog for the current shop as a modal window; the panel waits until
        /// it closes.
        /// </summary>
        private void btnDebitor_Click(object sender, EventArgs e)
        {
            new FormDebitor(this._shop).ShowDialog();
        }

        /// <summary>
        /// Keeps `JTLWorkflowAssemblyPath` in step with the checkbox: a ticked box stores the full
        /// path to the extern DLL, and an unticked box stores an empty string.
        /// </summary>
        private void cheUseWorkflow_CheckedChanged(object sender, EventArgs e)
        {
            // During initial loading the stored path is left as loaded, even when the box is set
            // programmatically.
            if (!this._initialLoaded) { return; }

            if (this.cheUseWorkflow.Checked)
            {
                // This first tries the detected Wawi install directory, so the user is only asked
                // for a folder when detection fails or the DLL is not there.
                string sWawiInstallDir = WawiUtils.GetInstallDirectory();
                if
                (
                    TextUtils.HasContent(sWawiInstallDir, false)
                    &&
                    Directory.Exists(sWawiInstallDir)
                )
                {
                    string sDllPath = Path.Combine(sWawiInstallDir, "JTLwawiExtern.dll");
                    if (File.Exists(sDllPath))
                    {
                        this._shop.Settings.JTLWorkflowAssemblyPath = sDllPath;
                        // The path was found automatically, so the handler returns before
                        // unhooking itself and no dialog is shown.
                        return;
                    }
                }

                // The handler unhooks itself because the code below may set `Checked = false`;
                // without this the handler would run again in the middle of this one. It is hooked
                // back in after the dialog branch.
                this.cheUseWorkflow.CheckedChanged -= new EventHandler(this.cheUseWorkflow_CheckedChanged);

                MessageBoxUnicorn.Show(true, "Bitte wählen Sie für die Workflows nun den Pfad " +
                                          "zu lokalen JTL-Wawi Installation aus.\r\n" +
                                          "Dieser ist in der Regel:\r\n\r\n" +
                                          "C:\\Program Files (x86)\\JTL-Software\\");

                // The chosen folder must contain the DLL directly. For example, choosing `C:\X`
                // makes the code check `C:\X\JTLwawiExtern.dll` and nothing deeper.
                FolderBrowserDialog od = new FolderBrowserDialog
                {
                    Description = "Pfad zur lokalen JTL-Wawi Installation:\r\n(z.B. C:\\Program Files (x86)\\JTL-Software\\)"
                };
                if (od.ShowDialog(this) == DialogResult.OK)
                {
                    string sDllPath = Path.Combine(od.SelectedPath, "JTLwawiExtern.dll");
                    if (File.Exists(sDllPath))
                    {
                        this._shop.Settings.JTLWorkflowAssemblyPath = sDllPath;
                    }
                    else
                    {
                        MessageBoxUnicornWithAlert.Show(true, "Der ausgesuchte Pfad verweist nicht auf eine gültige " +
                                                               "JTL-Wawi Installation.\r\n\r\n" +
                                                               "Bitte achten Sie darauf, dass im ausgewählten Ordner " +
                                                               "die Datei JTLwawiExtern.dll vorhanden ist.");
                        // An invalid folder unticks the box and clears the path, so a ticked box
                        // never stands next to an empty or wrong assembly path.
                        this.cheUseWorkflow.Checked = false;
                        this._shop.Settings.JTLWorkflowAssemblyPath = string.Empty;
                    }
                }
                else
                {
                    // A cancelled dialog is treated like an invalid folder: the box is unticked
                    // and the path cleared.
                    this.cheUseWorkflow.Checked = false;
                    this._shop.Settings.JTLWorkflowAssemblyPath = string.Empty;
                }

                // Hooks the handler back in, so later user clicks are handled again.
                this.cheUseWorkflow.CheckedChanged += new EventHandler(this.cheUseWorkflow_CheckedChanged);
            }
            else
            {
                this._shop.Settings.JTLWorkflowAssemblyPath = string.Empty;
            }
        }

        /// <summary>
        /// Opens the dialog for properties to skip, passing both the shop and its settings object
        /// so the dialog can edit the settings in place.
        /// </summary>
        private void btnPropertiesUebergehen_Click(object sender, EventArgs e)
        {
            new FormPropertiesUebergehen(this._shop.UnicornShop, this._shop.Settings).ShowDialog();
        }

        private void btnSprachen_Click(object sender, EventArgs eventArgs)
        {
            new FormLanguages(this._shop).ShowDialog();
        }

        /// <summary>
        /// Collects the customer group ids selected in the new-customer and price-source combo
        /// boxes, then passes them to the Wawi as the groups to keep for the article-details shop.
        /// </summary>
        private void btnClearOtherKdGroupsFromWawiShop_Click(object sender, EventArgs e)
        {
            try
            {
                // The list holds each id at most once, because of the `Contains` checks below.
                List<long> kdGroupsInUse = new List<long>();

                // -1 marks "no group found"; a failed lookup inside `DoCatched` leaves this value
                // in place.
                long kundengruppeNeukunden = -1;
                long kundengruppePreise = -1;

                ExceptionUtils.DoCatched(() =>
                {
                    // This is a reverse lookup from display name to id. When no entry matches,
                    // `FirstOrDefault` returns a default pair whose key is 0, which the `> 0`
                    // check below rejects.
                    kundengruppeNeukunden = this._dictKundengruppeIdName.FirstOrDefault(x => x.Value.Equals(this.cbxNeukundenKundengruppe.SelectedItem.ToString())).Key;
                });

                ExceptionUtils.DoCatched(() =>
                {
                    kundengruppePreise = this._dictKundengruppeIdName.FirstOrDefault(x => x.Value.Equals(this.cbxPreisAusKundengruppe.SelectedItem.ToString())).Key;
                });

                // Both combos may point to the same group. For example, ids 3 and 3 give the list
                // `[3]`, and ids 3 and 0 also give `[3]`.
                if (kundengruppeNeukunden > 0 && !kdGroupsInUse.Contains(kundengruppeNeukunden)) { kdGroupsInUse.Add(kundengruppeNeukunden); }
                if (kundengruppePreise > 0 && !kdGroupsInUse.Contains(kundengruppePreise)) { kdGroupsInUse.Add(kundengruppePreise); }

                // When neither combo gives a valid id, the delete call is skipped completely.
                if (kdGroupsInUse.Count > 0)
                {
                    DatabaseConnector.DoWithWawi(this._shop.UnicornShop, delegate (DatabaseConnector wawi)
                    {
                        TShop shop = new TShop();
                        // Only the `Id` is filled on this `TShop`; it is set to the shop
                        // configured as the source of article details, not to the panel's own shop
                        // id.
                        shop.Id = this._shop.Settings.ArticleDetailsFromShop;

                        TShopKundenGruppe.DeleteAllGroupsFromShopInsteadOf(wawi, shop, kdGroupsInUse);
                    });
                }
            }
            catch (Exception ex)
            {
                // Any failure in the lookup or the database call is logged as a warning and not
                // shown to the user.
                Log.Warning(ex);
            }
        }

        private void picScheduleDeactivation_Click(object sender, EventArgs e)
        {
            // The `using` block disposes the scheduling dialog once it closes.
            using (FormScheduleDeactivation frm = new FormScheduleDeactivation(this._shop))
            {
                frm.ShowDialog();
            }
        }

        private void picScheduleDeactivation_MouseEnter(object sender, EventArgs e)
        {
            // The hand cursor shows that the picture can be clicked.
            picScheduleDeactivation.Cursor = Cursors.Hand;
        }

        private void picScheduleDeactivation_MouseLeave(object sender, EventArgs e)
        {
            picScheduleDeactivation.Cursor = Cursors.Default;
        }

        private void picScheduleDeactivation_MouseHover(object sender, EventArgs e)
        {
            // A `ToolTip` is created on each hover and attached to the picture with the
            // explanatory text.
            ToolTip t1 = new ToolTip();
            t1.SetToolTip(this.picScheduleDeactivation, "Shop deaktivieren ab einem geplanten Datum");
        }

        #region document

        /// <summary>
        /// When the upload group becomes enabled, each upload checkbox is matched to what the
        /// marketplace supports. Disabling the group changes nothing here.
        /// </summary>
        private void grpDocumentUpload_EnabledChanged(object sender, EventArgs e)
        {
            if (!this._initialLoaded) { return; }

            if (this.grpDocumentUpload.Enabled)
            {
                if (!this._marketplace.Supports(Features.Can_Submit_Order_Invoice))
                {
                    // Unticking happens before the box is made read-only, so an unsupported upload
                    // can't stay on from earlier settings. The box's own handler only acts on
                    // ticking, so no folder dialog opens here.
                    this.cheInvoiceUpload.Checked = false;
                    this.cheInvoiceUpload.ReadOnly = true;
                    this.cheInvoiceUpload.ToolTip = "Der Marktplatz unterstützt keinen Rechnungs - Upload";
                }
                else
                {
                    // For supported features only the lock and the tooltip are reset; the ticked
                    // state stays as the user left it.
                    this.cheInvoiceUpload.ReadOnly = false;
                    this.cheInvoiceUpload.ToolTip = "";
                }

                if (!this._marketplace.Supports(Features.Can_Submit_Order_InvoiceRefund))
                {
                    this.cheRefundUpload.Checked = false;
                    this.cheRefundUpload.ReadOnly = true;
                    this.cheRefundUpload.ToolTip = "Der Marktplatz unterstützt keinen Rechnungskorrektur - Upload";
                }
                else
                {
                    this.cheRefundUpload.ReadOnly = false;
                    this.cheRefundUpload.ToolTip = "";
                }
            }
        }

        /// <summary>
        /// Works like the upload handler, but for the two download options. It also switches the
        /// download-folder button, which is only useful when invoice files can be fetched.
        /// </summary>
        private void grpDocumentDownload_EnabledChanged(object sender, EventArgs e)
        {
            if (!this._initialLoaded) { return; }

            if (this.grpDocumentDownload.Enabled)
            {
                if (!this._marketplace.Supports(Features.Can_Fetch_OrderDataForInvoiceCreation))
                {
                    this.cheInvoiceDataDownload.Checked = false;
                    this.cheInvoiceDataDownload.ReadOnly = true;
                    this.cheInvoiceDataDownload.ToolTip = "Der Marktplatz unterstützt keinen Rechnungs - Download";
                }
                else
                {
                    this.cheInvoiceDataDownload.ReadOnly = false;
                    this.cheInvoiceDataDownload.ToolTip = "";
                }

                if (!this._marketplace.Supports(Features.Can_Fetch_OrderInvoiceFiles))
                {
                    this.cheInvoiceFileDownload.Checked = false;
                    this.cheInvoiceFileDownload.ReadOnly = true;
                    this.cheInvoiceFileDownload.ToolTip = "Der Marktplatz unterstützt keinen Rechnungsdatei - Download";
                    // Without file download there is nowhere to save files, so the folder button
                    // is disabled along with the checkbox.
                    this.btnChooseDocumentPathDownload.Enabled = false;
                }
                else
                {
                    this.cheInvoiceFileDownload.ReadOnly = false;
                    this.cheInvoiceFileDownload.ToolTip = "";
                    this.btnChooseDocumentPathDownload.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Lets the user pick a base folder and stores a shop-specific folder below it in the
        /// upload text box. For example, picking `D:\Docs` for shop id 42 stores `D:\Docs\42`.
        /// </summary>
        private void ChooseDocumentPathUpload()
        {
            if (!this._initialLoaded) { return; }

            FolderBrowserDialog od = new FolderBrowserDialog
            {
                Description = $"Verzeichnis das auf neue Dokumente überwacht werden soll:"
            };

            // The warning about Linux/Unix and NAS drives is shown before the dialog opens, so the
            // user reads it before choosing.
            MessageBoxUnicorn.Show(true, "Bitte wählen Sie KEIN Linux oder Unix Laufwerk\r\n" +
                                          "wie z.B. Netzwerkfestplatten (NAS), Qnap, ...\r\n" +
                                          "da diese nicht überwacht werden können!");

            if (od.ShowDialog(this) == DialogResult.OK)
            {
                // Adding the shop id keeps several shops apart even when they are given the same
                // base folder.
                string sDocumentPath = Path.Combine(od.SelectedPath, this._marketplace.Shop.Id.ToString());
                DirectoryUtils.CreateIfNotExists(sDocumentPath, true);
                this.txeDocumentPathUpload.Text = sDocumentPath;
                // Puts the caret at the end and scrolls to it, so the shop-id part of a long path
                // is visible in the box.
                this.txeDocumentPathUpload.SelectionStart = this.txeDocumentPathUpload.Text.Length;
                this.txeDocumentPathUpload.ScrollToCaret();

                // Creates the `invoice`/`refund` subfolders for the options already ticked before
                // telling the user where to put files.
                this.CheckDocumentPathes();

                if (this.cheInvoiceUpload.Checked)
                {
                    // Example: with `D:\Docs\42` the user is told to place invoices in
                    // `D:\Docs\42\invoice`.
                    string sInvoicePath = Path.Combine(sDocumentPath, "invoice");
                    MessageBoxUnicorn.Show(true, "Bitte laden Sie zu übertragene Rechnungen\r\n" +
                                                  "in das Verzeichnis:\r\n\r\n" +
                                                  sInvoicePath);
                }

                if (this.cheRefundUpload.Checked)
                {
                    string sRefundPath = Path.Combine(sDocumentPath, "refund");
                    MessageBoxUnicorn.Show(true, "Bitte laden Sie zu übertragene Rechnungskorrekturen\r\n" +
                                                  "in das Verzeichnis:\r\n\r\n" +
                                                  sRefundPath);
                }
            }
        }

        /// <summary>
        /// Lets the user pick the folder for downloaded invoice files. Unlike the upload folder, no
        /// shop-id subfolder is added.
        /// </summary>
        private void ChooseDocumentPathDownload()
        {
            if (!this._initialLoaded) { return; }

            // A folder is only accepted once file download is switched on.
            if (!this.cheInvoiceFileDownload.Checked)
            {
                MessageBoxUnicorn.Show(true, "Sie müssen den Rechnungsdatei - Download erst aktivieren,\r\n" +
                                              "bevor Sie einen Ordner auswählen können.");
                return;
            }

            FolderBrowserDialog od = new FolderBrowserDialog
            {
                Description = $"Verzeichnis wo heruntergeladene Rechnungsdateien abgelegt werden sollen:"
            };

            if (od.ShowDialog(this) == DialogResult.OK)
            {
                string sDocumentPath = od.SelectedPath;
                // The folder is created before the permission check, because `HasPermissions`
                // tests an existing directory.
                DirectoryUtils.CreateIfNotExists(sDocumentPath, true);

                // When permissions are too low the text box keeps its old value, so the stored
                // path never points to a folder that failed the check; the created folder itself
                // stays.
                if (!DirectoryUtils.HasPermissions(sDocumentPath))
                {
                    MessageBoxUnicorn.Show(true, "Das Verzeichnis hat nicht genügend Rechte.\r\n" +
                                                  "Bitte stellen Sie in den Verzeichniseinstellungen in Windows\r\n" +
                                                  "die Rechte für \"Jeder\", bzw. \"Everyone\" auf \"Vollzugriff\",\r\n" +
                                                  "damit unicorn hier Rechnungen ablegen kann.");
                    return;
                }

                this.txeDocumentPathDownload.Text = sDocumentPath;
                this.txeDocumentPathDownload.SelectionStart = this.txeDocumentPathDownload.Text.Length;
                this.txeDocumentPathDownload.ScrollToCaret();
            }
        }

        /// <summary>
        /// Creates the `invoice` and `refund` subfolders under the upload path, one for each ticked
        /// upload option. It does nothing when no path is set.
        /// </summary>
        private void CheckDocumentPathes()
        {
            if (!this._initialLoaded) { return; }

            string sDocumentPath = txeDocumentPathUpload.Text;
            // An empty path means no folder has been chosen yet; returning here keeps relative
            // folders from being created in the working directory.
            if (!sDocumentPath.HasContent(false))
            {
                return;
            }

            if (cheInvoiceUpload.Checked)
            {
                DirectoryUtils.CreateIfNotExists(Path.Combine(sDocumentPath, "invoice"), true);
            }

            if (cheRefundUpload.Checked)
            {
                DirectoryUtils.CreateIfNotExists(Path.Combine(sDocumentPath, "refund"), true);
            }
        }

        private void btnChooseDocumentPath_Click(object sender, EventArgs e)
        {
            this.ChooseDocumentPathUpload();
        }

        private void btnChooseDocumentPathDownload_Click(object sender, EventArgs e)
        {
            this.ChooseDocumentPathDownload();
        }

        /// <summary>
        /// Ticking invoice upload makes sure an upload folder exists. With no path set, the folder
        /// dialog opens; otherwise the target folder is shown.
        /// </summary>
        private void cheInvoiceUpload_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._initialLoaded) { return; }

            if (this.cheInvoiceUpload.Checked)
            {
                if (!txeDocumentPathUpload.Text.HasContent(false))
                {
                    // `ChooseDocumentPathUpload` already shows the invoice folder message, because
                    // this box is ticked by now. If the dialog is cancelled, the box stays ticked
                    // with an empty path.
                    this.ChooseDocumentPathUpload();
                }
                else
                {
                    string sInvoicePath = Path.Combine(this.txeDocumentPathUpload.Text, "invoice");
                    MessageBoxUnicorn.Show(true, "Bitte laden Sie zu übertragene Rechnungen\r\n" +
                                                  "in das Verzeichnis:\r\n\r\n" +
                                                  sInvoicePath);
                }

                // This runs again after the dialog. Folder creation only happens when the folder
                // is missing, so repeating it is harmless; with an empty path it returns at once.
                this.CheckDocumentPathes();
            }
        }

        /// <summary>
        /// Mirrors the invoice handler for refund documents, using the `refund` subfolder.
        /// </summary>
        private void cheRefundUpload_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._initialLoaded) { return; }

            if (this.cheRefundUpload.Checked)
            {
                if (!this.txeDocumentPathUpload.Text.HasContent(false))
                {
                    this.ChooseDocumentPathUpload();
                }
                else
                {
                    string sRefundPath = Path.Combine(this.txeDocumentPathUpload.Text, "refund");
                    MessageBoxUnicorn.Show(true, "Bitte laden Sie zu übertragene Rechnungskorrekturen\r\n" +
                                                  "in das Verzeichnis:\r\n\r\n" +
                                                  sRefundPath);
                }

                this.CheckDocumentPathes();
            }
        }

        private void btnArtikelLinks_Click(object sender, EventArgs e)
        {
            // The click is ignored unless the button is enabled, and the dialog is shown with this
            // panel as its owner.
            if (this.btnArtikelLinks.Enabled)
            {
                new FormArtikelLinks(this._shop.Settings).ShowDialog(this);
            }
        }

        #endregion

        /// <summary>
        /// Moves focus to the general group whenever the panel's visibility changes. Any failure,
        /// such as a control that can't take focus, is only logged.
        /// </summary>
        private void PanelShopSettings_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                this.grpAllgemein.Select();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        private void btnShowWawiDeletion_Click(object sender, EventArgs e)
        {
            // The activation limit setting is converted to `int` before it is passed to the
            // deletion overview dialog.
            FormWawiDeletionShops frm = new FormWawiDeletionShops(Convert.ToInt32(this._shop.Settings.ShopActivationLimit));
            frm.ShowDialog();
        }

        /// <summary>
        /// There is no `_initialLoaded` check, so the limit fields and button follow the checkbox
        /// during loading as well.
        /// </summary>
        private void cheUseShopBackgroundWorker_CheckedChanged(object sender, EventArgs e)
        {
            this.txeShopDeactivationLimit.Enabled = this.cheUseShopBackgroundWorker.Checked;
            this.txeShopActivationLimit.Enabled = this.cheUseShopBackgroundWorker.Checked;
            this.btnShowWawiDeletion.Enabled = this.cheUseShopBackgroundWorker.Checked;
        }

        /// <summary>
        /// The three checks run in order, and each one reads the value left by the one before.
        /// Example with a global buffer of 5 and an activation limit of 20: entering 0 becomes 1,
        /// then 5, then passes. Entering 30 passes the first two checks and becomes 19.
        /// </summary>
        private void txeShopDeactivationLimit_Validating(object sender, CancelEventArgs e)
        {
            if (this._initialLoaded && this.cheUseShopBackgroundWorker.Checked)
            {
                // `e.Cancel` is never set: a bad value is replaced and focus may leave the field.
                if (Convert.ToInt32(((TextEdit)sender).EditValue) < 1)
                {
                    MessageBoxUnicornWithAlert.Show("Das Deaktivierungs-Limit darf nicht unter 1 liegen.");
                    ((TextEdit)sender).EditValue = "1";
                }

                if (Convert.ToInt32(((TextEdit)sender).EditValue) < this._appSettings.GlobalPuffer)
                {
                    MessageBoxUnicornWithAlert.Show($"Das Deaktivierungs-Limit darf nicht unter dem globalen Puffer von {this._appSettings.GlobalPuffer} liegen.");
                    ((TextEdit)sender).EditValue = this._appSettings.GlobalPuffer.ToString();
                }

                // Only a strictly larger value is rejected, so a deactivation limit equal to the
                // activation limit is accepted.
                if (Convert.ToInt32(((TextEdit)sender).EditValue) > Convert.ToInt32(this.txeShopActivationLimit.Text))
                {
                    MessageBoxUnicornWithAlert.Show("Das Deaktivierungs-Limit muss unter dem Reaktivierungs-Limit liegen.");
                    ((TextEdit)sender).EditValue = (Convert.ToInt32(this.txeShopActivationLimit.Text) - 1).ToString();
                }
            }
        }

        /// <summary>
        /// A non-positive value or one below the deactivation limit is replaced with deactivation
        /// limit plus global buffer. Example: deactivation 10 and buffer 5 turn an entry of 0 or 7
        /// into 15.
        /// </summary>
        private void txeShopActivationLimit_Validating(object sender, CancelEventArgs e)
        {
            if (this._initialLoaded && this.cheUseShopBackgroundWorker.Checked)
            {
                if (Convert.ToInt32(((TextEdit)sender).EditValue) <= 0)
                {
                    MessageBoxUnicornWithAlert.Show("Das Reaktivierungs-Limit muss über 0 liegen.");
                    ((TextEdit)sender).EditValue = (Convert.ToInt32(this.txeShopDeactivationLimit.Text) + this._appSettings.GlobalPuffer).ToString();
                }

                // The second check uses the value possibly already corrected above. After that
                // correction it always passes while the buffer is not negative.
                if (Convert.ToInt32(((TextEdit)sender).EditValue) < Convert.ToInt32(this.txeShopDeactivationLimit.Text))
                {
                    MessageBoxUnicornWithAlert.Show("Das Reaktivierungs-Limit darf nicht unter dem Deaktivierungs-Limit liegen.");
                    ((TextEdit)sender).EditValue = (Convert.ToInt32(this.txeShopDeactivationLimit.Text) + this._appSettings.GlobalPuffer).ToString();
                }
            }
        }

        /// <summary>
        /// Choosing any configurator mode other than index 0 either shows a warning (before a fixed
        /// cutoff timestamp) or resets and locks the combo (after it).
        /// </summary>
        private void cbxKonfigArticleMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._initialLoaded)
            {
                if (this.cbxKonfigArticleMode.SelectedIndex != 0)
                {
                    // The cutoff is parsed with the invariant culture, so the exact format string
                    // must match; it is compared with local `DateTime.Now`.
                    DateTime dtLastDate = DateTime.ParseExact("2020-06-30 23:59:59", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    if (DateTime.Now < dtLastDate)
                    {
                        MessageBoxUnicornWithAlert.Show(true, "ACHTUNG\r\n\r\n" +
                                                               "Derzeit unterstützt kein unicorn 2 - Marktplatz sog. Konfiguratorartikel.\r\n\r\n" +
                                                               "Die Möglichkeit diese als Varianten, bzw. Variationskombinationen dem Marktplatz\r\n" +
                                                               "\"vorzugaukeln\" ist hier leider nicht ausreichend zielführend und mehrere Marktplätze\r\n" +
                                                               "haben sich hierzu bereits bei uns beschwert, dies anzubieten.\r\n\r\n" +
                                                               "Deshalb haben wir uns nach interner Überlegung zu folgendem Schritt entschieden:\r\n\r\n" +
                                                               "Konfiguratorartikel werden zum 01. Juli 2020 aus unicorn 2 entfernt, das bedeutet diese\r\n" +
                                                               "werden ab diesem Zeitpunkt NICHT mehr abgeglichen. Bitte sorgen Sie daher vorher (!) dafür,\r\n" +
                                                               "diese rechtzeitig vom Marktplatz zu entfernen.");
                    }
                    else
                    {
                        // Setting index 0 raises this handler again, but index 0 skips both
                        // branches, so the handler does not loop.
                        this.cbxKonfigArticleMode.SelectedIndex = 0;
                        this.cbxKonfigArticleMode.ReadOnly = true;
                        this.cbxKonfigArticleMode.Enabled = false;
                    }
                }
            }
        }

        private void btnFallbackRetourTrackingIds_Click(object sender, EventArgs e)
        {
            FormFallbackRetourTrackingId frm = new FormFallbackRetourTrackingId(this._marketplace);
            frm.ShowDialog();
        }

        /// <summary>
        /// Opens the run-time window picker for the task that pushes errors to the Wawi for this
        /// shop.
        /// </summary>
        private void btnErrorPushRunTime_Click(object sender, EventArgs e)
        {
            FormTimeRangePicker frm = new FormTimeRangePicker(this._shop, TaskType.ErrorPushToWawi);
            frm.ShowDialog();
        }

        /// <summary>
        /// The run-time and reset buttons are only usable while pushing errors to the Wawi is
        /// switched on; like the worker checkbox, this also applies during loading.
        /// </summary>
        private void chePushErrorToWawi_CheckedChanged(object sender, EventArgs e)
        {
            this.btnErrorPushRunTime.Enabled = this.chePushErrorToWawi.Checked;
            this.btnErrorsPushReset.Enabled = this.chePushErrorToWawi.Checked;
        }

        /// <summary>
        /// After confirmation, clears error messages in three phases: it writes empty error entries
        /// into Wawi article attributes, deletes the Wawi error entries, and deletes the unicorn
        /// article messages.
        /// </summary>
        private void btnErrorsPushReset_Click(object sender, EventArgs e)
        {
            var res = MessageBoxUnicornWithButtons.Show(nameof(PanelShopSettings), nameof(this.btnErrorsPushReset_Click) + "(sender, e)", this._shop.Id.ToString(), true,
                                                         "Ja, zurücksetzen", "Abbrechen", "Meldungen zurücksetzen","\r\n" +
                                                         "Sind Sie sicher, dass Sie alle Fehlermeldungen in\r\n" +
                                                         "unicorn 2, wie auch der angebundenen JTL-Wawi zu\r\n" +
                                                         "diesem Shop zurücksetzen möchten?\r\n\r\n" +
                                                         "Hinweis:\r\n" +
                                                         "Diese Aktion kann nicht rückgängig gemacht werden.");

            // Any result other than OK from the custom button dialog leaves all data unchanged.
            if (res == DialogResult.OK)
            {
                try
                {
                    // The Wawi connection is opened inside the unicorn callback, so both databases
                    // are open for all three phases.
                    DatabaseConnector.DoWithUnicorn(delegate (DatabaseConnector unicorn)
                    {
                        DatabaseConnector.DoWithWawi(unicorn, this._shop.UnicornShop, delegate (DatabaseConnector wawi)
                        {
                            ShowWaitForm("Wawi Meldungen (1/2) werden zurückgesetzt ...");
                            string waNr = this._shop.UnicornShop.Marketplace.GetDescription();
                            string shopName = this._shop.UnicornShop.Name;

                            // Gets or creates the custom field keyed by marketplace description
                            // and shop name. A null or non-positive id skips the per-article
                            // phase, because the lifted `>` comparison is false for null.
                            int? iEigenesFeldId = TAttributSprache.CreateEigenesFeldIfNotExist(wawi, waNr, shopName);
                            if (iEigenesFeldId > 0)
                            {
                                // The articles come from unicorn messages. That is why the unicorn
                                // messages are deleted last: deleting them first would leave
                                // nothing to loop over here.
                                List<UArtikel> lArticles = UArtikel.GetAllWithMessageFromShopId(unicorn, this._shop.UnicornShop);
                                foreach (UArtikel article in lArticles)
                                {
                                    try
                                    {
                                        int waArtId = Convert.ToInt32(article.WawiArtId);
                                        // Articles that have no valid Wawi article id are skipped.
                                        if (waArtId <= 0) { continue; }

                                        int? iAttributeId = TArtikelAttribut.CreateErrorEntryIfNotExist(wawi, waArtId, iEigenesFeldId.Value);
                                        if (iAttributeId <= 0) { continue; }

                                        // An empty string is written as the error text, which
                                        // overwrites the message in the Wawi article's attribute.
                                        TArtikelAttributSprache.CreateErrorEntryIfNotExist(wawi, iAttributeId.Value, string.Empty);
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failure on one article is logged and the loop goes on
                                        // with the next article.
                                        Log.Warning(ex, this._shop.UnicornShop);
                                    }
                                }
                            }

                            CloseWaitForm();

                            ShowWaitForm("Wawi Meldungen (2/2) werden zurückgesetzt ...");
                            // `ShopInsteadOfTrigger` is converted to `int` and passed as the key
                            // for deleting the Wawi error entries.
                            UError.DeleteAllEntries(wawi, Convert.ToInt32(this._shop.Settings.ShopInsteadOfTrigger));
                            CloseWaitForm();
                            
                            ShowWaitForm("unicorn Meldungen werden zurückgesetzt ...");
                            // The wait form shown for this last phase is closed by the
                            // `CloseWaitForm` after the try block.
                            UArtikel.DeleteAllMessagesFromShopId(unicorn, this._shop.UnicornShop);
                        });
                    });
                }
                catch (Exception exc)
                {
                    // Any exception, including one from opening a connection, is logged and shown
                    // to the user. Later phases that have not started yet are then skipped.
                    Log.Method(exc, this._shop.UnicornShop);
                    MessageBoxUnicornWithAlert.Show(true, "Da ist etwas schief gelaufen:\r\n\r\n" + exc.Message);
                }

                // Called on both success and failure, so a wait form left open by an exception
                // mid-phase is closed as well.
                CloseWaitForm();
            }
        }

        /// <summary>
        /// Both parameters are optional: a null description becomes empty, and a null caption
        /// becomes the localized "please wait" text.
        /// </summary>
        private static void ShowWaitForm(string sDescription = null, string sCaption = null)
        {
            if (sDescription == null) { sDescription = string.Empty; };
            if (sCaption == null) { sCaption = LanguageModel.GetText("txtBitteWarten"); };

            try
            {
                // The DevExpress wait form is shown without a parent, using the type in
                // `TypeFormWait`. Any failure is logged at verbose level and not rethrown, so the
                // caller's database work continues without a wait form.
                DevExpress.XtraSplashScreen.SplashScreenManager.ShowForm(null, PanelShopSettings.TypeFormWait, true, true, true);
                DevExpress.XtraSplashScreen.SplashScreenManager.Default.SetWaitFormCaption(sCaption);
                DevExpress.XtraSplashScreen.SplashScreenManager.Default.SetWaitFormDescription(sDescription);
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }

        /// <summary>
        /// Any exception, for example when no wait form is open, is only logged. This is why
        /// callers can call it once more unconditionally after their try block.
        /// </summary>
        private static void CloseWaitForm()
        {
            try
            {
                DevExpress.XtraSplashScreen.SplashScreenManager.CloseForm(false);
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }

        /// <summary>
        /// Removes the Wawi attributes that no article uses for the shop configured as the
        /// article-details source. The shop name is shown in the confirmation first.
        /// </summary>
        private void btnRemoveUnusedAttributes_Click(object sender, EventArgs e)
        {
            string sShopName;
            string sAllAttributes = null;
            // When the shop id has no entry in the shop name dictionary, the handler stops before
            // asking and tells the user to delete by hand.
            if (this._dictShopIdName.TryGetValue(this._shop.Settings.ArticleDetailsFromShop, out sShopName))
            {
                sAllAttributes = sShopName;
            }
            else
            {
                MessageBoxUnicornWithAlert.Show("Der Shop für die Artikeldetails konnte nicht automatisch geladen werden. " +
                                                 "Eine Löschung ist daher nicht automatisch möglich, sondern muss wie früher " +
                                                 "von Hand in JTL-Wawi durch den Händler erfolgen.");
                return;
            }

            // The shop name appears as "unknown" only when the dictionary holds a null name for
            // this id.
            var res = MessageBoxUnicornWithButtons.Show(nameof(PanelShopSettings), nameof(this.btnRemoveUnusedAttributes_Click) + "(sender, e)", this._shop.Id.ToString(), true,
                                                         "Ja, entfernen", "Abbrechen", "Attribute entfernen", "\r\n" +
                                                         "Sind Sie sicher, dass Sie die aktuell\r\n" +
                                                         "nicht in Artikeln genutzten Attribute\r\n" +
                                                         "des Shops\r\n\r\n" +
                                                         $"{(sAllAttributes ?? "unknown")} (Id: {this._shop.Settings.ArticleDetailsFromShop})\r\n\r\n" +
                                                         "aus Ihrer JTL-Wawi entfernen möchten?");

            if (res == DialogResult.OK)
            {
                try
                {
                    DatabaseConnector.DoWithUnicorn(delegate (DatabaseConnector unicorn)
                    {
                        DatabaseConnector.DoWithWawi(unicorn, this._shop.UnicornShop, delegate (DatabaseConnector wawi)
                        {
                            ShowWaitForm("Unnützte Attribute werden entfernt ...");
                            // The delete is scoped to `ArticleDetailsFromShop`, the same id shown
                            // in the confirmation text.
                            TAttribut.DeleteUnusedAttributes(wawi, this._shop.Settings.ArticleDetailsFromShop);
                            CloseWaitForm();
                        });
                    });
                }
                catch (Exception exc)
                {
                    // Errors are logged and shown. The `CloseWaitForm` below still runs, so a wait
                    // form left open by a failed delete is closed.
                    Log.Method(exc, this._shop.UnicornShop);
                    MessageBoxUnicornWithAlert.Show(true, "Da ist etwas schief gelaufen:\r\n\r\n" + exc.Message);
                }

                CloseWaitForm();
            }
        }

        /// <summary>
        /// Ticking invoice data download only shows the conditions for importing invoices;
        /// unticking shows nothing, and neither changes any setting here.
        /// </summary>
        private void cheInvoiceDataDownload_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._initialLoaded) { return; }

            if (this.cheInvoiceDataDownload.Checked)
            {
                MessageBoxUnicorn.Show(true, "Bitte achten Sie darauf,\r\n" +
                                             "dass keine Rechnung für den Auftrag durch\r\n" +
                                             "Wawi, WMS, Packtisch, ... oder den Händler erstellt werden darf,\r\n" +
                                             "ansonsten kann diese nicht mehr vom Marktplatz importiert werden.\r\n\r\n" +
                                             "Die Überwachung ist nun aktiviert für alle Bestellungen,\r\n" +
                                             "die ab jetzt auf dem Marktplatz neu erstellt werden.\r\n\r\n" + 
                                             "Hinweis:\r\n" +
                                             "Nur versendete Bestellungen werden auf Rechnungen im Marktplatz überwacht.\r\n" +
                                             "Bestellungen werden maximal 1 Monat ab Bestelldatum\r\n" +
                                             "auf Rechnungen im Marktplatz überwacht.\r\n\r\n" +
                                             "WICHTIG:\r\n" +
                                             "Der vom Marktplatz importierte Originalauftrag\r\n" +
                                             "darf nicht in JTL-Wawi verändert werden,\r\n" +
                                             "wenn die Rechnung importiert werden soll.");
            }
        }
    }
}
