/*
 * Fills the article details dialog from _currentArticle and _shop: title, number, maker, prices,
 * status, categories, the Hood group, the stored max amount, the error text, the shop id and the
 * licence info. Loading the max amount and the licence info runs through ExceptionUtils.DoCatched,
 * so a failure there is logged as a warning and the rest of the dialog is still filled.
 */
using System;
using System.Linq;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;

namespace Draderel.Forms
{
	public partial class FormArticleDetails
	{
		// Shows the article's values; called after construction and after each reschedule.
		private void InitializeDetails(bool reloadLicenceInfo)
		{
			Text = LanguageModel.GetText("txtArticledetails") + " - " + _currentArticle.Name;
			lblArtikelName.Text = _currentArticle.ArtikelNummer + " - " + _currentArticle.Name;
			lblHersteller.Value = _currentArticle.Hersteller?.Name ?? LanguageModel.GetText("txtNone");
			lblPrice.Value = _currentArticle.Preis.ToString("C");
			// A reduced price of zero or less shows the "none" text instead of an amount.
			lblPriceSale.Value = _currentArticle.PreisReduziert > 0 ? _currentArticle.PreisReduziert.ToString("C") : LanguageModel.GetText("txtNone");
			lblStatus.Value = LanguageModel.GetText(_currentArticle.Aktiv ? "txtActive" : "txtInactive");
			lblInactiveReason.Text = _currentArticle.InactiveReason;
			// The reason and its heading appear only for an inactive article whose reason has
			// content.
			lblInactiveReasonHead.Visible = lblInactiveReason.Visible = !_currentArticle.Aktiv && _currentArticle.InactiveReason.HasContent();
			SetPortalkatName();
			lsbCategories.Items.Clear();
			if (_currentArticle.Kategorien != null)
			{
				lsbCategories.Items.AddRange(_currentArticle.Kategorien.Select(k => (object)k.Name).ToArray());
			}
			grbHood.Visible = _shop.Market.MarketplaceName == Marketplaces.Hood;
			ExceptionUtils.DoCatched(() =>
			{
				var maxMenge = DataModel.UnicornModel.LoadSettings(_shop.UnicornShop, _currentArticle).MaxMenge;
				// A max amount of zero or less leaves the box unchecked and the field disabled,
				// yet the field still shows the number.
				cheMaxAmount.Checked = maxMenge > 0;
				txtMaxAmount.Text = maxMenge.ToString();
				txtMaxAmount.Enabled = maxMenge > 0;
			}, false, Log.LogLevel.Warning);
			// Null messages become empty, so the error group hides.
			_helpString = _currentArticle.ErrorMessages ?? string.Empty;
			txbError.Text = _helpString;
			grpError.Visible = _helpString.HasContent();
			lblDbAction.Text = lblDbStatus.Text = lblDbSuppressed.Text = string.Empty;
			SetTxtIdImShop(_currentArticle.ShopId);
			// The licence info loads on the first call, while _kdnr is null, or when the caller
			// asks for a reload.
			if (reloadLicenceInfo || _kdnr == null)
			{
				ExceptionUtils.DoCatched(LoadLicenceInfo, false, Log.LogLevel.Warning);
			}
		}
	}
}
