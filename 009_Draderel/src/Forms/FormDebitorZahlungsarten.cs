/*
 * Lets the user enter a collective debtor account number for each payment method the shop's
 * marketplace connector supports, and stores these numbers in the shop settings. The constructor
 * builds the form and translates its texts. It then adds a hidden placeholder row and one editable
 * row per supported payment method, resizing grid and form to fit. Cell validation limits what the
 * number column accepts. Saving maps each row's displayed name back to its enum value, collects
 * the usable numbers and saves the settings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Common.Settings;
using Draderel.Data;
using Draderel.Marketplace;
using Draderel.Utils;

namespace Draderel.Forms
{
	using static Draderel.Data.DataModel;
	public partial class FormDebitorZahlungsarten
	{
		// CTOR
		public FormDebitorZahlungsarten(Shop shop)
		{
			_shop = shop;
			try
			{
				InitializeComponent();
				InitializeLanguage();
			}
			catch (Exception e)
			{
				Log.Warning(e);
				ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")), false, Log.LogLevel.Warning);
				ExceptionUtils.DoCatched(Close, false, Log.LogLevel.Warning);
			}
			// The placeholder row must be added before the payment rows, since btnOk_Click skips
			// the first row unconditionally.
			InitializeDataGridView();
			LoadZahlungsarten();
		}

		private void InitializeLanguage()
		{
			lblZahlungsart.Text = LanguageModel.GetText("txtPaymentOption");
			lblDebitorNr.Text = LanguageModel.GetText("txtDebitorennummer");
			btnOk.Text = LanguageModel.GetText("txtSave");
			btnCancel.Text = LanguageModel.GetText("txtCancel");

			Text = LanguageModel.GetText("txtFormDebitor");
		}

		private void InitializeDataGridView()
		{
			dgvZahlungsarten.Rows.Clear();
			dgvZahlungsarten.Columns.Clear();
			//	Columns
			dgvZahlungsarten.Columns.Add(new DataGridViewColumn { Width = 200 });
			dgvZahlungsarten.Columns.Add(new DataGridViewColumn { Width = 115 });
			//	Pseudo first row
			var row = new DataGridViewRow { Height = 0 };
			// Zero-height row with empty read-only cells; it counts toward Rows.Count, which is
			// why visibility below tests for more than one row.
			var textboxColZa = new DataGridViewTextBoxCell { Value = "" };
			row.Cells.Add(textboxColZa);
			row.Cells[0].ReadOnly = true;
			var textboxColDebNr = new DataGridViewTextBoxCell { Value = "" };
			row.Cells.Add(textboxColDebNr);
			row.Cells[1].ReadOnly = true;
			dgvZahlungsarten.Rows.Add(row);
		}

		private void LoadZahlungsarten()
		{
			dgvZahlungsarten.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.Orange;
			dgvZahlungsarten.ClearSelection();
			dgvZahlungsarten.Refresh();
			// Start heights grow by ROWHEIGHT per payment method, e.g. three methods give a grid
			// of 6 + 66 = 72 and a form of 155 + 66 = 221.
			var dgvHeight = 6;
			var formHeight = 155;

			MarketplaceConnector mc = MarketplaceConnectors.Create(_shop.UnicornShop);
			ShopSettings settings = _shop.Settings;
			foreach (Zahlungsart zahlungsart in mc.SupportedZahlungsarten)
			{
				ZahlungsartEinstellung zaSettings = new ZahlungsartEinstellung(zahlungsart);
				// Falls back to a default setting built from the enum value; if several stored
				// settings match, the last one wins.
				foreach (ZahlungsartEinstellung zahlungsartEinstellung in settings.ZahlungsartEinstellungen)
				{
					if (zahlungsartEinstellung.Zahlungsart == zahlungsart)
					{
						zaSettings = zahlungsartEinstellung;
					}
				}

				var row = new DataGridViewRow();
				var textboxColZa = new DataGridViewTextBoxCell { Value = zaSettings.Name };
				row.Cells.Add(textboxColZa);
				row.Cells[0].ReadOnly = true;

				// Numbers are keyed by the enum's ToString; methods without a stored number show
				// the sentinel "000000000".
				var textboxColDebNr = new DataGridViewTextBoxCell { Value = settings.DebitorSammelkontenZahlungsarten.ContainsKey(zahlungsart.ToString()) ? settings.DebitorSammelkontenZahlungsarten[zahlungsart.ToString()] : "000000000" };
				row.Cells.Add(textboxColDebNr);
				row.Cells[1].ReadOnly = false;

				dgvZahlungsarten.Rows.Add(row);

				dgvHeight += ROWHEIGHT;
				formHeight += ROWHEIGHT;
			}
			Height = formHeight;
			dgvZahlungsarten.Height = dgvHeight;
			// Hidden when only the placeholder row exists, i.e. the connector lists no payment
			// methods.
			dgvZahlungsarten.Visible = dgvZahlungsarten.Rows.Count > 1;

			dgvZahlungsarten.Refresh();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			var dictDebSammelkontoZa = new Dictionary<string, string>();
			bool firstRow = true;
			foreach (DataGridViewRow row in dgvZahlungsarten.Rows)
			{
				if (firstRow)
				{
					firstRow = false;
					continue;
				}
				try
				{
					// Recovers the enum value by comparing the cell text with the default name of
					// every value; if none matches, the text is parsed as an enum member name, and
					// an unknown name throws and the row is logged and skipped.
					var zahlungsart = (Zahlungsart)0;
					foreach (Zahlungsart val in Enum.GetValues(typeof(Zahlungsart)))
					{
						if (new ZahlungsartEinstellung(val).Name.Equals(row.Cells[0].Value.ToString()))
						{
							zahlungsart = val;
							break;
						}
					}

					if (zahlungsart == 0)
					{
						zahlungsart = (Zahlungsart)Enum.Parse(typeof(Zahlungsart), row.Cells[0].Value.ToString());
					}
					if (zahlungsart != 0)
					{
						var currZa = new ZahlungsartEinstellung(zahlungsart);
						// Empty values and the "00000" and "000000000" sentinels are not stored;
						// for duplicate payment methods the first row wins.
						if (TextUtils.HasContent(row.Cells[1].Value.ToString().Trim(), false) && !row.Cells[1].Value.ToString().Trim().Equals("00000") && !row.Cells[1].Value.ToString().Trim().Equals("000000000")
							&& !dictDebSammelkontoZa.ContainsKey(zahlungsart.ToString()))
						{
							dictDebSammelkontoZa.Add(zahlungsart.ToString(), row.Cells[1].Value.ToString().Trim());
						}
					}
				}
				catch (Exception ex)
				{
					Log.Warning(ex);
				}
			}

			var settings = _shop.Settings;
			
			// The stored mapping is replaced only when at least one number was collected;
			// otherwise the old mapping stays, but settings are still saved.
			if (dictDebSammelkontoZa.Count > 0)
			{
				settings.DebitorSammelkontenZahlungsarten.Clear();
				settings.DebitorSammelkontenZahlungsarten = dictDebSammelkontoZa;
			}
			UnicornModel.Save(_shop.UnicornShop, settings);
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void dgvZahlungsarten_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			// Only the number column is checked; row index -1 is skipped.
			if (e.ColumnIndex != 1 || e.RowIndex == -1)
				return;

			var newInteger = e.FormattedValue.ToString();
			bool isValid = true;

			// Accepts exactly five digits or the nine-zero sentinel, so "1234" fails the length
			// check and "12a45" fails the digit check.
			if (newInteger.Length != 5 && !newInteger.Equals("000000000"))
			{
				isValid = false;
				MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtDebitorNrNeeds5Digits"));
			}
			if (!TextUtils.IsDigitsOnly(newInteger))
			{
				isValid = false;
				MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtDebitorNrOnlyDigits"));
			}

			if (!isValid)
			{
				// Validation is not cancelled; the bad input is overwritten with the sentinel,
				// which btnOk_Click then ignores.
				dgvZahlungsarten.EditingControl.Text = "000000000";
				MessageBoxUnicorn.Show(true, string.Format(LanguageModel.GetText("txtDebitorPleaseRepairValueOfZA"), dgvZahlungsarten.Rows[e.RowIndex].Cells[0].Value));
			}
		}
	}
}
