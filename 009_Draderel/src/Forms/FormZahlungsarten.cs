/*
 * Lists the payment kinds the shop's marketplace connector supports, each merged with the shop's
 * saved setting, and lets the user switch each one on or off and edit its option text. The
 * constructor reads a PayPal fallback from the company record, builds the controls, then calls
 * InitializeDGV before LoadZahlungsarten. That order matters: InitializeDGV puts a hidden
 * placeholder at row 0, LoadZahlungsarten appends one row per kind, and both btnOk_Click and the
 * grid's visibility check count on that placeholder being there. btnOk_Click maps each row's name
 * back to an enum value, checks the choices, and replaces the shop's saved list. A click in the
 * checkbox column may show a marketplace-specific hint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraEditors;
using System.Linq;
using System.Windows.Forms;
using Draderel.Marketplace;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Utils;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Database;

namespace Draderel.Forms
{
    using static Draderel.Data.DataModel;
    public class FormZahlungsarten : Templates.FormPopupTemplate
    {
        ShopSettings settings;
        DatabaseConnector wawi;
        UShop uShop;
        /// <summary>
        /// Filled in the constructor from the company record. It stays unset if that lookup throws,
        /// and LoadZahlungsarten only uses it to fill an empty Option1 for the PayPal kinds.
        /// </summary>
        string payPalFallback;
        readonly Data.Shop shop;

        /// <summary>
        /// Pixel amount added to both the grid height and the form height for each row
        /// LoadZahlungsarten adds.
        /// </summary>
        const int ROWHEIGHT = 22;

        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label label2;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;
        private DataGridView dgvZahlungsarten;

        public FormZahlungsarten(Data.Shop shop)
        {
            this.shop = shop;
            settings = shop.Settings;
            uShop = shop.UnicornShop;
            try
            {
                // The connector exists only inside the delegate. A failure here is only logged, so
                // the form still opens without a fallback.
                DatabaseConnector.DoWith(delegate (DatabaseConnector wawi)
                {
                    payPalFallback = TFirma.GetPayPal(wawi, Convert.ToInt32(settings.JtlAccess.Company));
                }, shop.Settings.JtlAccess);
            }
            catch (Exception ex) { Log.Warning(ex); }
			// Each setup step has its own try block. On failure it shows a message and calls
			// Close, but the constructor still goes on to the next step.
			try
			{
                InitializeComponent();
                InitializeLanguage();
            }
			catch (Exception ex)
			{
                Log.Warning(ex);
                ExceptionUtils.DoCatched(delegate { MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")); }, false);
                ExceptionUtils.DoCatched(Close, false);
            }
            settings = shop.Settings;

            try
            {
                // Must run before LoadZahlungsarten, because it clears the grid and creates the
                // columns and the placeholder row that the loaded rows are appended after.
                InitializeDGV();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                ExceptionUtils.DoCatched(delegate { MessageBoxUnicorn.Show("Problems on initialize dgv"); }, false);
                ExceptionUtils.DoCatched(Close, false);
            }
            try
            {
                LoadZahlungsarten();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                ExceptionUtils.DoCatched(delegate { MessageBoxUnicorn.Show("Problems on load zahlungsarten"); }, false);
                ExceptionUtils.DoCatched(Close, false);
            }
        }

        void InitializeLanguage()
        {
            label1.Text = LanguageModel.GetText("txtNotification") + ":";
            label2.Text = LanguageModel.GetText("txtPaymentOptionsMaybeMustBeConfiguredInMarketplace");
            btnOk.Text = LanguageModel.GetText("txtOk");
            btnCancel.Text = LanguageModel.GetText("txtCancel");
            Text = LanguageModel.GetText("txtPaymentOptions");
        }

        /// <summary>
        /// Rebuilds the grid with three columns: a 20-pixel column that LoadZahlungsarten fills
        /// with checkbox cells, a 200-pixel name column and a 230-pixel option column.
        /// </summary>
        void InitializeDGV()
        {
            dgvZahlungsarten.Rows.Clear();
            dgvZahlungsarten.Columns.Clear();

            //COLUMNS
            dgvZahlungsarten.Columns.Add(new DataGridViewColumn(new DataGridViewTextBoxCell()) { Width = 20 });
            dgvZahlungsarten.Columns.Add(new DataGridViewColumn(new DataGridViewTextBoxCell()) { Width = 200 });
            dgvZahlungsarten.Columns.Add(new DataGridViewColumn(new DataGridViewTextBoxCell()) { Width = 230 });
            

            //ROWS
            //rows[0] is invisible
            DataGridViewRow row = new DataGridViewRow();
            // Height 0 hides this read-only placeholder row. btnOk_Click skips the first row for
            // this reason, and LoadZahlungsarten shows the grid only when the row count is above
            // 1.
            row.Height = 0;

            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
            cell.Value = "";

            row.Cells.Add(cell);
            row.Cells[0].ReadOnly = true;

            cell = new DataGridViewTextBoxCell();
            cell.Value = "";
            row.Cells.Add(cell);
            row.Cells[1].ReadOnly = true;

            cell = new DataGridViewTextBoxCell();
            cell.Value = "";
            row.Cells.Add(cell);
            row.Cells[2].ReadOnly = true;

            dgvZahlungsarten.Rows.Add(row);
        }

        void LoadZahlungsarten()
        {
            dgvZahlungsarten.DefaultCellStyle.SelectionBackColor = Color.Orange;
            dgvZahlungsarten.ClearSelection();
            dgvZahlungsarten.Refresh();
            // Starting sizes for the grid and the form, each grown by ROWHEIGHT per added row. For
            // example, three added rows give a grid height of 6 + 3·22 = 72 and a form height of
            // 155 + 66 = 221.
            int height = 6;
            int formHeight = 155;

            // The connector built for uShop decides which kinds appear. A row that throws is
            // logged and left out, and the others still load.
            foreach (Zahlungsart zahlungsart in MarketplaceConnectors.Create(uShop).SupportedZahlungsarten)
            {
                try
                {
                    // Starts with a fresh default setting and replaces it with a saved one of the
                    // same kind. There is no break, so if the saved list holds duplicates, the
                    // last match wins.
                    ZahlungsartEinstellung einstellung = new ZahlungsartEinstellung(zahlungsart);
                    foreach (ZahlungsartEinstellung z in settings.ZahlungsartEinstellungen)
                    {
                        try
                        {
                            if(z.Zahlungsart==zahlungsart)
                            {
                                einstellung = z;
                            }
                        }
                        catch(Exception ex)
                        {
                            Log.Warning(ex);
                        }
                    }

                    // The company's PayPal value is offered only for the two PayPal kinds, and
                    // only when the setting has no Option1 of its own.
                    if ((zahlungsart == Zahlungsart.E_COMMERCE_PAYPAL || zahlungsart == Zahlungsart.PAYPAL_PLUS) && (!einstellung.Option1.HasContent() && payPalFallback.HasContent()))
                    {
                        einstellung.Option1 = payPalFallback;
                    }
                    // Skips any kind whose enum text or display name equals the market's Name or
                    // MarketplaceName, compared trimmed and in lower case.
                    if (zahlungsart.ToString().ToLower().Trim().Equals(shop.Market.Name.ToLower().Trim())) continue;
                    if (zahlungsart.ToString().ToLower().Trim().Equals(shop.Market.MarketplaceName.ToString().ToLower().Trim())) continue;
                    if (einstellung.Name.ToLower().Trim().Equals(shop.Market.Name.ToLower().Trim())) continue;
                    if (einstellung.Name.ToLower().Trim().Equals(shop.Market.MarketplaceName.ToString().ToLower().Trim())) continue;
                    DataGridViewRow row = new DataGridViewRow();

                    DataGridViewCheckBoxCell aktivCell = new DataGridViewCheckBoxCell();
                    aktivCell.Value = einstellung.Aktiv;
                    row.Cells.Add(aktivCell);

                    DataGridViewTextBoxCell zahlungsartNameCell = new DataGridViewTextBoxCell();
                    zahlungsartNameCell.Value = einstellung.Name;
                    row.Cells.Add(zahlungsartNameCell);
                    // The name cell is locked because btnOk_Click and the click handler find the
                    // enum value again from this text.
                    row.Cells[1].ReadOnly = true;

                    DataGridViewTextBoxCell option1Cell = new DataGridViewTextBoxCell();
                    option1Cell.Value = einstellung.Option1;
                    // When the kind has no option, the cell is grayed and made read-only, but it
                    // still shows the stored Option1.
                    if (!einstellung.Option1Enabled) option1Cell.Style.BackColor = Color.LightGray;
                    row.Cells.Add(option1Cell);
                    row.Cells[2].ReadOnly = !einstellung.Option1Enabled;

                    dgvZahlungsarten.Rows.Add(row);
                    height += ROWHEIGHT;
                    formHeight += ROWHEIGHT;
                }
                catch(Exception ex) { Log.Warning(ex); }
            }
            // Applies the sizes summed above. The grid is hidden when only the placeholder row
            // exists, meaning no kind survived the filters.
            Height = formHeight;
            dgvZahlungsarten.Height = height;
            dgvZahlungsarten.Visible = dgvZahlungsarten.Rows.Count > 1;
            dgvZahlungsarten.Refresh();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            List<ZahlungsartEinstellung> einstellungen = new List<ZahlungsartEinstellung>();
            bool first = true;
            // Walks every row but skips the first one, the hidden placeholder from InitializeDGV.
            foreach (DataGridViewRow row in dgvZahlungsarten.Rows)
            {
                if (first) first = false;
                else
                {
                    try
                    {
                        Zahlungsart zahlungsart = 0;
                        // Finds the enum value whose default setting has the display name shown in
                        // the row. If none matches, the cell text is parsed as an enum member
                        // name. Enum.Parse throws on unknown text, and the catch below then drops
                        // only that row.
                        foreach (Zahlungsart z in System.Enum.GetValues(typeof(Zahlungsart)))
                        {
                            if (new ZahlungsartEinstellung(z).Name.Equals(row.Cells[1].Value.ToString()))
                            {
                                zahlungsart = z;
                                break;
                            }
                        }
                        if (zahlungsart == 0)
                        {
                            zahlungsart = (Zahlungsart)Enum.Parse(typeof(Zahlungsart), row.Cells[1].Value.ToString());
                        }
                        // An enum value of 0 is treated as "not found", so a kind whose underlying
                        // value is 0 is never saved from here.
                        if (zahlungsart != 0)
                        {
                            ZahlungsartEinstellung einstellung = new ZahlungsartEinstellung(zahlungsart);
                            // Takes the first saved setting of this kind, so its other properties
                            // are kept. Otherwise a fresh default is used.
                            foreach (ZahlungsartEinstellung z in settings.ZahlungsartEinstellungen)
                            {
                                try
                                {
                                    if (z.Zahlungsart == zahlungsart)
                                    {
                                        einstellung = z;
                                        break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.Warning(ex);
                                }
                            }
                            einstellung.Aktiv = Convert.ToBoolean(row.Cells[0].Value);
                            // Option1 is overwritten only when the kind is active, allows an
                            // option and the cell has text. Otherwise the previous value stays.
                            if (einstellung.Aktiv && einstellung.Option1Enabled && row.Cells[2].Value.ToString().HasContent()) einstellung.Option1 = row.Cells[2].Value.ToString();
                            // The new list holds only the kinds shown in the grid. Saved settings
                            // for kinds that were filtered out or failed to load are not carried
                            // over at the assignment below.
                            einstellungen.Add(einstellung);
                        }
                    }
                    catch (Exception ex) { Log.Warning(ex); }
                }
            }
            // Refuses to save when no kind is active. The form stays open so the user can fix it.
            if (!einstellungen.Any(z => z.Aktiv))
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtAtLeast1ActiveZahlungsart"));
                return;
            }
            // The first flag is set when CREDITCARD is active, the second when any other kind is
            // active. For example, {CREDITCARD} alone is refused, while {CREDITCARD,
            // E_COMMERCE_PAYPAL} is accepted.
            bool ccof = false;
            bool oezaa = false;
            foreach (ZahlungsartEinstellung z in einstellungen)
            {
                if (z.Aktiv)
                {
                    if (z.Zahlungsart == Zahlungsart.CREDITCARD) ccof = true;
                    else oezaa = true;
                }
            }
            if (ccof && !oezaa)
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtAtLeastOneMoreZAThanCreditCard"));
                return;
            }

            // Replaces the saved list, marks the shop's essential settings as changed, saves
            // through UnicornModel, shows a notice and then closes.
            settings.ZahlungsartEinstellungen = einstellungen;
            shop.EssentialSettingChanged = true;
            UnicornModel.Save(shop.UnicornShop, settings);
            MessageBoxUnicorn.Show(LanguageModel.GetText("txtAlsoConfigureZahlungsartInMarketplace"));
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void dgvZahlungsarten_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Reacts only to clicks in the checkbox column on data rows. RowIndex -1 is the header
            // row. The handler does not read the checkbox value, so the hint appears both when
            // checking and when unchecking.
            if (e.ColumnIndex != 0 || e.RowIndex == -1) return;

            // Uses the same name-to-enum lookup as btnOk_Click, including the Enum.Parse fallback.
            // Here there is no catch around the parse.
            Zahlungsart zahlungsart = 0;
            foreach (Zahlungsart z in System.Enum.GetValues(typeof(Zahlungsart)))
            {
                if (new ZahlungsartEinstellung(z).Name.Equals(dgvZahlungsarten.Rows[e.RowIndex].Cells[1].Value.ToString()))
                {
                    zahlungsart = z;
                    break;
                }
            }
            if (zahlungsart == 0)
            {
                zahlungsart = (Zahlungsart)Enum.Parse(typeof(Zahlungsart), dgvZahlungsarten.Rows[e.RowIndex].Cells[1].Value.ToString());
            }
            if (zahlungsart != 0)
            {
                // Only the two marketplace cases below show hints, one message per payment kind.
                // Any other marketplace and any other kind fall through with no message.
                switch (shop.Market.MarketplaceName)
                {
                    case Marketplaces.Hood:
                        {
                            if (zahlungsart == Zahlungsart.E_COMMERCE_BANKUEBERWEISUNG)
                            {
                                MessageBoxUnicorn.Show("Bitte geben Sie jetzt zusätzlich Ihre Bankdaten inkl. ausgefüllten Verwendungszweck (!) für den Kunden in den Hood Zahlungsart-Einstellungen an!\r\nDiese finden Sie unter www.hood.de -> Mein Hood -> Zahlungsarten einrichten.\r\n\r\n>>> !!!! ES MUSS ZWINGEND EIN > VERWENDUNGSZWECK < EINGETRAGEN WERDEN !!!! <<<\r\n\r\nAnsonsten können keinerlei Artikel angelegt werden!");
                            }
                            if (zahlungsart == Zahlungsart.E_COMMERCE_PAYPAL)
                            {
                                MessageBoxUnicorn.Show("Bitte verknüpfen Sie jetzt zusätzlich Ihren PayPal-Account in den Hood Zahlungsart-Einstellungen an!\r\nDiese finden Sie unter www.hood.de -> Mein Hood -> Zahlungsarten einrichten.");
                            }
                            if (zahlungsart == Zahlungsart.BILLSAFE)
                            {
                                MessageBoxUnicorn.Show("Bitte verknüpfen Sie jetzt zusätzlich Ihren BillSAFE-Account in den Hood Zahlungsart-Einstellungen an!\r\nDiese finden Sie unter www.hood.de -> Mein Hood -> Zahlungsarten einrichten.");
                            }
                            if (zahlungsart == Zahlungsart.E_COMMERCE_SOFORTUEBERWEISUNG)
                            {
                                MessageBoxUnicorn.Show("Bitte geben Sie jetzt zusätzlich Ihre SofortÜberweisung.de - Daten in den Hood Zahlungsart-Einstellungen an!\r\nDiese finden Sie unter www.hood.de -> Mein Hood -> Zahlungsarten einrichten.");
                            }
                            if (zahlungsart == Zahlungsart.SKRILL)
                            {
                                MessageBoxUnicorn.Show("Bitte geben Sie jetzt zusätzlich Ihre Skrill - Daten in den Hood Zahlungsart-Einstellungen an!\r\nDiese finden Sie unter www.hood.de -> Mein Hood -> Zahlungsarten einrichten.");
                            }
                        }
                        break;
                    case Marketplaces.Ricardo:
                        {
                            if (zahlungsart == Zahlungsart.E_COMMERCE_BANKUEBERWEISUNG)
                            {
                                MessageBoxUnicorn.Show("Bitte geben Sie jetzt zusätzlich Ihre Bankdaten für den Kunden in der Ricardo End-E-Mail an!\r\nDiese finden Sie unter www.ricardo.ch -> My Ricardo -> Mein Verkaufen -> Text für End-E-Mails.");
                            }
                            if (zahlungsart == Zahlungsart.E_COMMERCE_PAYPAL)
                            {
                                MessageBoxUnicorn.Show("Bitte geben Sie jetzt zusätzlich Ihre PayPal-Adresse für den Kunden in der Ricardo End-E-Mail an!\r\nDiese finden Sie unter www.ricardo.ch -> My Ricardo -> Mein Verkaufen -> Text für End-E-Mails.");
                            }
                            if (zahlungsart == Zahlungsart.E_COMMERCE_NACHNAHME)
                            {
                                MessageBoxUnicorn.Show("Bitte geben Sie jetzt zusätzlich Ihre Adresse für den Kunden in der Ricardo End-E-Mail an!\r\nDiese finden Sie unter www.ricardo.ch -> My Ricardo -> Mein Verkaufen -> Text für End-E-Mails.");
                            }
                            if (zahlungsart == Zahlungsart.CREDITCARD)
                            {
                                MessageBoxUnicorn.Show("Bitte beachten Sie, dass Sie Kreditkartenzahlung bei ricardo.ch erst anbieten dürfen,\r\nwenn Sie a) ein schweizer Bankkonto besitzen und b) extra hierfür von ricardo.ch freigeschaltet wurden.\r\n\r\nZur Freischaltung wenden Sie sich an premiumservice@ricardo.ch\r\nEin aktivieren der Zahlungsart ohne Freischaltung führt ggf. zur Sperrung Ihres Verkäuferaccounts!");
                                // Leaves the handler right after the credit-card notice. Nothing
                                // further in the method would run anyway.
                                return;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Disposes the designer components container when it exists, then lets the base form
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The grid is anchored on all four sides and the buttons to the
        /// bottom-right, so the form height set in LoadZahlungsarten moves the buttons. The grid
        /// hides its row and column headers, does not let the user add, delete or resize rows, and
        /// starts editing as soon as a cell is entered.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormZahlungsarten));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.dgvZahlungsarten = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgvZahlungsarten)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = ":";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 13);
            this.label2.TabIndex = 3;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(316, 407);
            this.btnOk.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 29;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(397, 407);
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
            this.dgvZahlungsarten.Location = new System.Drawing.Point(12, 57);
            this.dgvZahlungsarten.Name = "dgvZahlungsarten";
            this.dgvZahlungsarten.RowHeadersVisible = false;
            this.dgvZahlungsarten.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvZahlungsarten.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvZahlungsarten.Size = new System.Drawing.Size(460, 326);
            this.dgvZahlungsarten.TabIndex = 33;
            this.dgvZahlungsarten.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvZahlungsarten_CellContentClick);
            // 
            // FormZahlungsarten
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 437);
            this.Controls.Add(this.dgvZahlungsarten);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.MinimumSize = new System.Drawing.Size(500, 160);
            this.Name = "FormZahlungsarten";
            this.Text = "";
            ((System.ComponentModel.ISupportInitialize)(this.dgvZahlungsarten)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
