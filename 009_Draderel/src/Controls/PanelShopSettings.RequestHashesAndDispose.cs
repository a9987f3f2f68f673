/*
 * Handles three parts of the shop settings panel: it reacts to the invoice-download checkbox by
 * asking for a folder or showing the current one, it clears the shop's stored request hashes after
 * the user confirms, and it releases components on disposal. The checkbox handler depends on the
 * _initialLoaded flag, and the hash deletion runs through DatabaseConnector.DoWithUnicorn while a
 * wait form is shown.
 */
using System;
using System.Windows.Forms;

using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Data;
using Draderel.Forms;

namespace Draderel.Controls
{
    public partial class PanelShopSettings : UserControl
    {
        private void cheInvoiceFileDownload_CheckedChanged(object sender, EventArgs e)
        {
            // Changes made before _initialLoaded is set open no dialog.
            if (!_initialLoaded)
            {
                return;
            }
            if (cheInvoiceFileDownload.Checked)
            {
                // With no usable path yet, the user is asked to choose one; otherwise the existing
                // folder is only shown.
                if (!txeDocumentPathDownload.Text.HasContent(false))
                {
                    ChooseDocumentPathDownload();
                }
                else
                {
                    MessageBoxUnicorn.Show(true, "Bitte heruntergeladenen Rechnungs-Dateien finden Sie\r\nim Verzeichnis:\r\n\r\n" + txeDocumentPathDownload.Text);
                }
            }
        }
        private void btnTruncateRequestHashes_Click(object sender, EventArgs e)
        {
            try
            {
                // Only an OK result goes on to delete; cancelling leaves the hashes untouched.
                if (MessageBoxUnicornWithButtons.Show("PanelShopSettings", "btnTruncateRequestHashes_Click", _shop.Id.ToString(),
                    true, "Leeren", "Abbrechen", "RequestHashes leeren", "Sollen die RequestHashes\r\nfür diesen Shop zurückgesetzt werden?") == DialogResult.OK)
                {
                    // ShowWaitForm
                    ShowWaitForm("Einstellungen werden geprüft ...", null);
                    // RequestHashes für diesen Shop löschen
                    try
                    {
                        // Any exception from the deletion is swallowed, so CloseWaitForm below
                        // still runs and the wait form gets closed.
                        DatabaseConnector.DoWithUnicorn(unicorn =>
                        {
                            // Löschen
                            URequestHash.DeleteAllForShop(unicorn, _shop.UnicornShop);
                        });
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                    // HideWaitForm
                    CloseWaitForm();
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true and the container exists.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
