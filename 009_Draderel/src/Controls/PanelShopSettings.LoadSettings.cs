/*
 * Fills the shop settings panel from a Data.Shop: it keeps the shop, builds its marketplace
 * connector, and then sets each control's value, enabled state and tooltip from the shop's
 * settings and from the features the connector reports. A marketplace whose offline date has
 * passed is forced inactive. A marketplace with a later offline date only shows a notice. Wawi
 * shops and customer groups are read into id-to-name dictionaries that back combo boxes, so stored
 * ids can be shown as names. The _initialLoaded flag is cleared at the start and set only at the
 * end, so the handlers that check it ignore the assignments made while loading.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraSplashScreen;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Licence;
using Draderel.Marketplace;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;
using TShopNew = Draderel.Wawi.JTL.NewTable.TShop;
using TKundenGruppeNew = Draderel.Wawi.JTL.NewTable.TKundenGruppe;


// ReSharper disable InconsistentNaming

namespace Draderel.Controls
{
  public partial class PanelShopSettings : UserControl
  {
    /// <summary>
    /// Location of grpMarketplaceSettings, captured on the first LoadSettings call before any
    /// logistician layout moves the group. It stays null until then, and later loads restore the
    /// group from it.
    /// </summary>
    private Point? _originalGrpMarketplaceSettingsLocation;

    /// <summary>
    /// Can be called again for another shop. Every control is set again each time, so a value or
    /// state left over from the previous shop is overwritten, not kept.
    /// </summary>
    public void LoadSettings(Data.Shop shop)
    {
      // Cleared first so the handlers that check _initialLoaded do nothing while controls are
      // filled. It becomes true again only on the last line of this method, so an exception before
      // that leaves it false.
      ExceptionUtils.DoCatched(() => _initialLoaded = false);
      _shop = shop;
      ShopNeedsRefresh = false;

      var settings = _shop.Settings;
      
      // A new connector is created on each load. Its offline date, Supports flags and
      // SupportedLanguages decide most of the enabled states below.
      _marketplace = MarketplaceConnectors.Create(_shop.UnicornShop);

      var market = _shop.Market.MarketplaceName;

      // Offline date already past: the active and sync flags are set to false in the settings and
      // their controls are passed false, so the shop cannot be switched back on here. Example: a
      // date one day before now takes this branch, while a date after now goes to the else-if and
      // only shows a notice.
      if (_marketplace.MarketplaceOfflineDateTime != null && _marketplace.MarketplaceOfflineDateTime < DateTime.Now)
      {
        settings.SyncArtikel = false;
        settings.SyncKategorien = false;
        settings.SyncBestellungen = false;
        settings.ShopAktiv = false;

        InitControl(cheShopActive, false);
        InitControl(cheShopSyncModeArticle, false);
        InitControl(cheShopSyncModeCategory, false);
        InitControl(cheShopSyncModeOrder, false);
        picScheduleDeactivation.Enabled = false;

        // Splash and wait screens are closed before the message box, each in its own try, so a
        // failure closing one is only logged and does not stop the other or the message.
        try
        {
          SplashScreenManager.CloseForm(false);
        }
        catch (Exception e)
        {
          Log.Warning(e);
        }

        try
        {
          FormWaitScreen.Hide();
        }
        catch (Exception e)
        {
          Log.Warning(e);
        }
        MessageBoxUnicorn.Show(
          $"{market} hat zum {_marketplace.MarketplaceOfflineDateTime:dd.MM.yyyy} seinen Betrieb eingestellt\r\n" +
          $"und kann daher nicht mehr in unicorn aktiviert werden.");
      }
      else if (_marketplace.MarketplaceOfflineDateTime != null)
      {
        // Future offline date: a custom offline message from the connector is shown when msg
        // HasContent; otherwise a generic notice built from the date is shown.
        var msg = _marketplace.MarketplaceOfflineMessage;
        if (msg.HasContent())
          MessageBoxUnicornWithAlert.Show(true, msg);
        else
          MessageBoxUnicorn.Show(
            $"{market} wird am {_marketplace.MarketplaceOfflineDateTime:dd.MM.yyyy} seinen Betrieb einstellen bzw.\r\n" +
            "ab diesem Datum nicht mehr von unicorn 2 unterstützt / abgeglichen werden können.\r\n" +
            "Für Rückfragen hierzu oder einer Empfehlung zu guten Alternativen\r\n" +
            "können Sie sich an unseren Kundenservice wenden: support@vendor.example");
      }
      // This is the exact complement of the first condition, so either this block or the offline
      // branch sets the active and sync check boxes, never both.
      if (_marketplace.MarketplaceOfflineDateTime == null ||
          _marketplace.MarketplaceOfflineDateTime >= DateTime.Now)
      {
        btnArtikelLinks.Enabled = _marketplace.Supports(Features.ArticleLink);  // Artikel-Links (Matching-Vorschläge) hier
        cheRetourenAnMPUebertragen.Enabled = _marketplace.Supports(Features.ReturnsUpload);

        // Auto-cancel is offered when the marketplace can cancel either a whole order or a single
        // position on back order.
        var bSupportsAutoCancel = _marketplace.Supports(Features.CancelIfBackOrder) || _marketplace.Supports(Features.CancelPosIfBackOrder);
        InitControl(cheAutoStorno, bSupportsAutoCancel, settings.AutoStornoOnStockout);
        InitControl(cheShopActive, true, settings.ShopAktiv);
        InitControl(cheShopSyncModeOrder, true, settings.SyncBestellungen);
        // Article and category sync share one state: both boxes start checked if either stored
        // flag is set. Example: SyncArtikel true and SyncKategorien false give both boxes checked.
        var grpArtikel = settings.SyncArtikel || settings.SyncKategorien;
        // When the marketplace reports SuppressDeactivateCategoryOption, both the article and the
        // category box are disabled.
        var doNotSyncMpArticleCategory = _marketplace.Supports(Features.SuppressDeactivateCategoryOption);
        InitControl(cheShopSyncModeArticle, !doNotSyncMpArticleCategory, grpArtikel);
        InitControl(cheShopSyncModeCategory, !doNotSyncMpArticleCategory, grpArtikel);

        // The two handlers mirror each other's checked state once loading has finished. The
        // inequality test stops the mirrored assignment from starting another round of mirroring.
        cheShopSyncModeArticle.CheckStateChanged += (sender, args) =>
        {
          if (_initialLoaded && cheShopSyncModeCategory.Checked != cheShopSyncModeArticle.Checked)
            cheShopSyncModeCategory.Checked = cheShopSyncModeArticle.Checked;
        };
        cheShopSyncModeCategory.CheckStateChanged += (sender, args) =>
        {
          if (_initialLoaded && cheShopSyncModeArticle.Checked != cheShopSyncModeCategory.Checked)
            cheShopSyncModeArticle.Checked = cheShopSyncModeCategory.Checked;
        };
      }

      // Enabled only when the marketplace reports ReturnTrackingIds; the text is given for the
      // unsupported case.
      InitControl(btnFallbackRetourTrackingIds, _marketplace.Supports(Features.ReturnTrackingIds), "Dieser Marktplatz unterstützt keine Retouren Tracking IDs");

      cheZahlungsartNichtAendern.Checked = settings.ZahlungsartNichtAendern;
      // Set here as well because the offline branch skips the InitControl call for cheAutoStorno.
      cheAutoStorno.Checked = settings.AutoStornoOnStockout;

      var supportPlayground = _marketplace.Supports(Features.Playground);
      var isLogistican = market.IsLogistican();
      // A logistician keeps the playground option even without the Playground feature. Only when
      // both tests are false is the box passed false for both flags, together with the localized
      // explanation.
      if (supportPlayground == false && isLogistican == false)
        InitControl(cheUsePlayground, false, false, LanguageModel.GetText("txtMarketNotSupportsPlayground"));
      else
        InitControl(cheUsePlayground, true, settings.UsePlayground);

      // Old Wawi connectors get both shop combos disabled and the workflow box off. The shop
      // dictionary and combo items are not refilled in that case.
      if (_shop.Wawi.IsOldConnector)
      {
        InitControl(cbxGetArticleDetails, false, "Diese Funktion wird erst mit der JTL Wawi 1.0 unterstützt.");
        InitControl(cbxOrderAsShop, false, "Diese Funktion wird erst mit der JTL Wawi 1.0 unterstützt.");

        InitControl(cheUseWorkflow, false, false);
      }
      else
      {
        // Id 0, the global entry, is always added first. Items go into both combos in the same
        // order as the dictionary entries, so each combo item has a matching id.
        _dictShopIdName.Clear();
        _dictShopIdName.Add(0, "Wawi: Global");
        cbxGetArticleDetails.Properties.Items.Clear();
        cbxGetArticleDetails.Properties.Items.Add("Wawi: Global");
        cbxOrderAsShop.Properties.Items.Clear();
        cbxOrderAsShop.Properties.Items.Add("Wawi: Global");

        InitControl(cheUseWorkflow, true, settings.UseJTLWorkflow);
        try
        {
          // Wawi shops with WawiId 0 or less or a blank name are dropped, and key 0 therefore
          // cannot clash with the global entry. ToDictionary throws on a duplicate WawiId, which
          // leads to the catch below.
          var dictWawiShopInfos = _shop.Wawi.GetOldOrNew<TShop, TShopNew, WawiShop>()
            .Where(x => x.WawiId > 0 && string.IsNullOrWhiteSpace(x.Name) == false)
            .Select(x => new { x.WawiId, x.Name })
            .ToDictionary(k => k.WawiId, v => v.Name);
          foreach (var it in dictWawiShopInfos)
          {
            _dictShopIdName.Add(it.Key, it.Value);
            cbxGetArticleDetails.Properties.Items.Add(it.Value);
            cbxOrderAsShop.Properties.Items.Add(it.Value);
          }
          cbxGetArticleDetails.Enabled = true;
          cbxOrderAsShop.Enabled = true;
        }
        catch
        {
          // Any failure while reading or adding shops disables both combos, which keep the items
          // added up to that point.
          cbxGetArticleDetails.Enabled = false;
          cbxOrderAsShop.Enabled = false;
        }

        // The stored id is kept so it can be compared later. An id not among the loaded shops
        // leaves SelectedItem unchanged.
        _originalArticleDetailsFromShop = settings.ArticleDetailsFromShop;
        if (_dictShopIdName.TryGetValue(_originalArticleDetailsFromShop, out var nameShop))
          cbxGetArticleDetails.SelectedItem = nameShop;

        _originalOrderAsShop = settings.OrderAsShop;
        if (_dictShopIdName.TryGetValue(_originalOrderAsShop, out nameShop))
          cbxOrderAsShop.SelectedItem = nameShop;
      }

      // Customer groups are reloaded on every call. Unlike shops, a duplicate id or a blank name
      // is skipped one entry at a time instead of failing the whole list.
      _dictKundengruppeIdName.Clear();
      cbxPreisAusKundengruppe.Properties.Items.Clear();
      cbxNeukundenKundengruppe.Properties.Items.Clear();
      try
      {
        foreach (var it in _shop.Wawi.GetOldOrNew<TKundenGruppe, TKundenGruppeNew, Kundengruppe>())
        {
          var key = it.WawiId;
          var val = it.Name;
          if (string.IsNullOrWhiteSpace(val) || _dictKundengruppeIdName.ContainsKey(key)) continue;
          _dictKundengruppeIdName.Add(key, val);
          cbxPreisAusKundengruppe.Properties.Items.Add(val);
          cbxNeukundenKundengruppe.Properties.Items.Add(val);
        }
        // The two combos are enabled only when the whole enumeration succeeds. On failure they
        // keep their earlier Enabled state and whatever items were added.
        cbxPreisAusKundengruppe.Enabled = true;
        cbxNeukundenKundengruppe.Enabled = true;
      }
      catch
      {
        // ignored
      }

      // A negative stored id stands for the Wawi standard customer group. The original value is
      // kept, not the substituted one. Example: a stored -1 selects the name of
      // StandardKundengruppe, while _originalPreisAusKundengruppe stays -1.
      _originalPreisAusKundengruppe = settings.PreisAusKundengruppe;
      var pk = _originalPreisAusKundengruppe;
      if (pk < 0)
        pk = shop.Wawi.StandardKundengruppe;
      if (_dictKundengruppeIdName.TryGetValue(pk, out var nameKunde))
        cbxPreisAusKundengruppe.SelectedItem = nameKunde;

      // Same negative-id rule as for the price group, applied to the group for new customers.
      _originalNeukundenKundengruppe = settings.NeukundenKundengruppe;
      var nu = _originalNeukundenKundengruppe;
      if (nu < 0)
        nu = shop.Wawi.StandardKundengruppe;
      if (_dictKundengruppeIdName.TryGetValue(nu, out nameKunde))
        cbxNeukundenKundengruppe.SelectedItem = nameKunde;

      cheUseMarketplaceZahlung.Checked = settings.ZahlungUebernehmen;

      txbShopOverviewShopName.Text = shop.Name;

      gbxBestellungArtChoice.EditValue = settings.BestellungArt;
      gbxOrderLookupIntervall.EditValue = settings.BestellungZeitraum;
      cheUseMarketplaceOrderId.Checked  = settings.UseMarketplaceOrderId;
      // Checked only for the Use_MarketplaceOrderId strategy; any other enum value leaves the box
      // unchecked.
      cheUseMarketplaceOrderIdStrategy.Checked = settings.UseMarketplaceOrderIdStrategy == ShopSettings.UseMarketplaceOrderIdStrategyEnum.Use_MarketplaceOrderId;
      // After loading, checking the box for a DHLEasylog market shows a warning text. Unchecking
      // it shows nothing.
      cheUseMarketplaceOrderIdStrategy.CheckedChanged += (s, o) =>
      {
        if (_initialLoaded && cheUseMarketplaceOrderIdStrategy.Checked)
          if (market.Equals(Marketplaces.DHLEasylog))
            MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemsOnDHLEasylog"));
      };
      cheUseMarketplaceCustomerId.Checked = settings.UseMarketplaceCustomerId;

      cbxPayment.Enabled = true;
      // Zahlungsart values 0, 1 and 2 select one of three localized entries by their text. Any
      // other value throws ArgumentOutOfRangeException, which ends the load before _initialLoaded
      // is set to true again.
      switch (settings.Zahlungsart)
      {
        case 0:
          cbxPayment.SelectedItem = LanguageModel.GetText("txtTakeFromMP");
          break;

        case 1:
          cbxPayment.SelectedItem = LanguageModel.GetText("txtUseMpSpecific");
          break;

        case 2:
          cbxPayment.SelectedItem = LanguageModel.GetText("txtUseJustMP");
          break;

        default:
          throw new ArgumentOutOfRangeException();
      }
      // OrderColor is converted to an int and then to a Color through the ToColor extension.
      cpeOrderColor.Color = Convert.ToInt32(settings.OrderColor).ToColor();

      // For a logistician the order, price and sync groups are hidden and the marketplace group
      // moves up. The else branch restores the width and the location.
      if (_originalGrpMarketplaceSettingsLocation == null)
        _originalGrpMarketplaceSettingsLocation = grpMarketplaceSettings.Location;
      if (isLogistican)
      {
        grpBestellungen.Visible = false;
        grpPreis.Visible = false;
        grpSyncMode.Visible = false;
        grpMarketplaceSettings.Location = new Point(14, 119);
        // grpAllgemein is widened to the marketplace group's width. The else branch resets it from
        // _originalGrpAllgemeinWidth, so a later load of a non-logistician shop restores the
        // layout.
        grpAllgemein.Width = grpMarketplaceSettings.Width;
        btnRunTime.Visible = false;
        grpAllgemein2.Visible = false;
        grpSonstiges.Visible = false;
        grpDocumentUpload.Visible = false;
        grpDocumentDownload.Visible = false;
        grpStockRules.Visible = false;
      }
      else
      {
        grpBestellungen.Visible = true;
        grpPreis.Visible = true;
        grpSyncMode.Visible = true;
        grpMarketplaceSettings.Location = _originalGrpMarketplaceSettingsLocation.Value;
        grpAllgemein.Width = _originalGrpAllgemeinWidth;
        btnRunTime.Visible = true;
        grpAllgemein2.Visible = true;
        grpSonstiges.Visible = true;
        grpDocumentUpload.Visible = true;
        grpDocumentDownload.Visible = true;
        grpStockRules.Visible = true;
      }

      // Rebuilds the marketplace-specific sub-panel for the shop just loaded.
      ShowMarketSettings();

      // A maximum stock of 0 or less is shown as off. Example: 50 gives a checked box and an
      // enabled text box showing 50, while 0 gives an unchecked box and a disabled text box
      // showing 0.
      var ms = settings.MaximumStock;
      txeMaximumStock.Text = ms.ToString();
      txeMaximumStock.Enabled = ms > 0;
      cheMaximumStock.Checked = ms > 0;
      // Unchecking writes 0 into the text box, which is the same value that loading treats as off.
      cheMaximumStock.CheckStateChanged += (sender, args) =>
      {
        txeMaximumStock.Enabled = cheMaximumStock.Checked;
        if (!cheMaximumStock.Checked)
          txeMaximumStock.Text = 0.ToString();
      };
      txeDefaultStock.Text = settings.NoStockPolicyDefaultStock.ToString();

      cheForceSerial.Checked = settings.ForceSerial;
      cheInheritAttributes.Checked = settings.InheritAttributeToParent;
      cheHinweisInsteadOfAnmerkung.Checked = settings.UseBestellHinweisInsteadOfAnmerkung;
      cheLoadMerkmale.Checked = settings.LoadMerkmale;
      cheDontSendStorno.Checked = settings.DontSendStorno;
      cheForwardPriority.Checked = settings.ForwardPriorityOrders;

      cheInvoiceUpload.Checked = shop.Settings.InvoiceUpload;
      cheRefundUpload.Checked = shop.Settings.RefundUpload;
      txeDocumentPathUpload.Text = shop.Settings.FileWatcherPatch;

      cheInvoiceDataDownload.Checked =  shop.Settings.RechnungInWawiErzeugen;
      cheInvoiceFileDownload.Checked = shop.Settings.RechnungsFileHerunterladen;
      txeDocumentPathDownload.Text = shop.Settings.RechnungsDateiLokalPathToStore;

      // SelectedIndex takes the enum's numeric value, so the combo's item order must follow the
      // values of CompleteUpdateIntervall.
      cbxAutoCompleteUpdate.SelectedIndex = (int)settings.CompleteUpdateIntervall;
      // Without a debugger attached, the combo either loads the stored mode, with a warning for
      // any mode other than Off, or after a fixed cutoff is reset to index 0 and locked. With a
      // debugger attached, the combo is left as it is.
      if (Debugger.IsAttached == false)
      {
        var konfigAzUntilDate = new DateTime(2020, 7, 1);
        if (DateTime.Now < konfigAzUntilDate)
        {
          cbxKonfigArticleMode.SelectedIndex = (int)settings.KonfigartikelMode;
          if (settings.KonfigartikelMode != ShopSettings.KonfigartikelModeEnum.Off)
          {
            MessageBoxUnicornWithAlert.Show(true,
              "ACHTUNG\r\n\r\n" +
              "Derzeit unterstützt kein unicorn 2 - Marktplatz sog. Konfiguratorartikel.\r\n\r\n" +
              "Die Möglichkeit diese als Varianten, bzw. Variationskombinationen dem Marktplatz\r\n" +
              "\"vorzugaukeln\" ist hier leider nicht ausreichend zielführend und mehrere Marktplätze\r\n" +
              "haben sich hierzu bereits bei uns beschwert, dies anzubieten.\r\n\r\n" +
              "Deshalb haben wir uns nach interner Überlegung zu folgendem Schritt entschieden:\r\n\r\n" +
              "Konfiguratorartikel werden zum 01. Juli 2020 aus unicorn 2 entfernt, das bedeutet diese\r\n" +
              "werden ab diesem Zeitpunkt NICHT mehr abgeglichen. Bitte sorgen Sie daher vorher (!) dafür,\r\n" +
              "diese rechtzeitig vom Marktplatz zu entfernen.");
          }
        }
        else
        {
          // Only the display is reset and locked; the stored KonfigartikelMode is not changed
          // here.
          cbxKonfigArticleMode.SelectedIndex = 0;
          cbxKonfigArticleMode.ReadOnly = true;
          cbxKonfigArticleMode.Enabled = false;
        }
      }

      // Only the first entry of SupportedLanguages is tested. An empty list skips the translation
      // notice, and so does a list that starts with Deutsch.
      if (_marketplace.SupportedLanguages.Count > 0 && 
          _marketplace.SupportedLanguages[0].Equals(Sprache.Deutsch) == false)
      {
        try
        {
          // The licence database is queried through DoWith with a LicenceLogin. Any exception from
          // it or from the dialogs is logged against the shop, and loading continues.
          DatabaseConnector.DoWith(licConnector =>
          {
            var isDeepL = Lic.IsDeepL(licConnector);
            var url = "http://kundencenter.vendor.example/?kdnr=" + Lic.GetKdNr(licConnector) + "&licencekey=" + Lic.GetLicence(licConnector);
            if (isDeepL == false)
            {
              // Without the translation option, the user either opens the customer centre in the
              // browser or gets a list of the languages that have to be maintained by hand.
              if (MessageBoxUnicornWithButtons.Show("PanelShopSettings","LoadSettings(shop)", _shop.Id.ToString(), true,
                    "Übersetzung aktivieren", 
                    "Abbrechen",
                    "Automatische Übersetzungen",
                    "Der Marktplatz " + shop.Market.Name + " nutzt nicht Deutsch\r\n" +
                    "oder nicht ausschließlich Deutsch als Sprache für Artikel.\r\n\r\n" + 
                    "Damit die Artikel einwandfrei abgeglichen werden können kann unicorn 2\r\n" +
                    "diese automatisch übersetzen.\r\n" +
                    "Aktuell ist die Zusatzoption \"Übersetzung\" noch nicht in Ihrer Lizenz gebucht.\r\n" +
                    "Wir empfehlen Ihnen dringend, diese im unicorn 2 Kundencenter zu aktivieren, da\r\n" +
                    "Artikel sonst garnicht gelistet oder aber nicht gekauft werden können, wenn Sie\r\n" +
                    "nicht bereits manuell alle Artikeltexte (Titel, Kurzbeschreibung, Beschreibung, Attribute)\r\n" +
                    "in die anderen Sprachen des Marktplatz in Wawi übersetzt und eingepflegt haben.\r\n\r\n" +
                    "Diese arbeit kann unicorn 2 für sie automatisch erledigen und die übersetzen Texte\r\n" +
                    "ebenso automatisch in Ihrer Wawi im Artikel hinterlegen (für alle Kanäle,\r\n" +
                    "auch unabhängig von unicorn, also z.B. auch Shops, Amazon Accouts, Ebay Accounts, etc.)\r\n\r\n" +
                    "Möchten Sie die Zusatzoption \"Übersetzung\" nun im Kundencenter aktivieren?") == DialogResult.OK)
              {
                MessageBoxUnicorn.Show(true,
                        "Sie werden nun ins Kundencenter eingeloggt im Browser.\r\n" +
                        "Unter dem Menüpunkt \"Vertragsdaten\" können Sie die\r\n" +
                        "Zusatzoption \"Übersetzung\" aktivieren.\r\n" +
                        "Circa 1h später steht diese in Ihrem lokalen unicorn 2\r\n" +
                        "zur Verfügung.");
                Process.Start(url);
              }
              else
              {
                var sb = new System.Text.StringBuilder();
                sb.AppendLine("Bitte achten Sie darauf, dass alle Artikel, die für diesen Shop aktiviert sind in Wawi,");
                sb.AppendLine("sowohl Titel, Kurzbeschreibung, Beschreibung, als auch alle Attribute in folgenden Sprachen");
                sb.AppendLine("eingepflegt haben, damit diese abgeglichen und gekauft werden können:");
                sb.AppendLine(" ");
                // Every supported language except Deutsch is listed, including entries after the
                // first one.
                foreach (var lang in _marketplace.SupportedLanguages.Where(lang => lang.Equals(Sprache.Deutsch) == false))
                {
                  sb.AppendLine($"   - {lang}");
                }

                MessageBoxUnicornWithAlert.Show(true, sb.ToString());
              }
            }
            else
            {
              // With the option licensed, a reminder appears only while automatic translation is
              // off for this shop.
              if (settings.DeepLAutomaticActive == false)
              {
                MessageBoxUnicornWithAlert.Show(true, 
                  "Sie haben die Zusatzoption \"Übersetzung\" bereits in Ihrem Account gebucht.\r\n" +
                  "Dieser Marktplatz unterstütz mehr als nur Deutsch als Sprache, wir empfehlen daher,\r\n" +
                  "dass Sie unicorn 2 die Artikeltext automatisch übersetzen lassen.\r\n\r\n" +
                  "Bitte aktivieren Sie dies nun in den Erweiterten Einstellungen dieses Shops in unicorn 2.");
              }
            }
          }, new LicenceLogin());
        }
        catch (Exception e)
        {
          Log.Warning(e, shop.UnicornShop);
        }
      }

      // Each document feature sets its check box. If the feature is unsupported, the box is forced
      // off, made read-only and given a tooltip. If it is supported, the box is made editable and
      // the tooltip cleared, because the control may still carry state from a previous shop.
      if (_marketplace.Supports(Features.SellInvoice) == false)
      {
        cheInvoiceUpload.Checked = false;
        cheInvoiceUpload.ReadOnly = true;
        cheInvoiceUpload.ToolTip = "Der Marktplatz unterstützt keinen Rechnungs - Upload";
      }
      else
      {
        cheInvoiceUpload.ReadOnly = false;
        cheInvoiceUpload.ToolTip = "";
      }
      if (_marketplace.Supports(Features.SellCreditNotes) == false)
      {
        cheRefundUpload.Checked = false;
        cheRefundUpload.ReadOnly = true;
        cheRefundUpload.ToolTip = "Der Marktplatz unterstützt keinen Rechnungskorrektur - Upload";
      }
      else
      {
        cheRefundUpload.ReadOnly = false;
        cheRefundUpload.ToolTip = "";
      }
      if (_marketplace.Supports(Features.BuyInvoice) == false)
      {
        cheInvoiceDataDownload.Checked = false;
        cheInvoiceDataDownload.ReadOnly = true;
        cheInvoiceDataDownload.ToolTip = "Der Marktplatz unterstützt keinen Rechnungs - Download";
      }
      else
      {
        cheInvoiceDataDownload.ReadOnly = false;
        cheInvoiceDataDownload.ToolTip = "";
      }
      // Support for invoice file download also enables or disables the button for choosing the
      // download folder.
      if (_marketplace.Supports(Features.DownloadInvoiceFile) == false)
      {
        cheInvoiceFileDownload.Checked = false;
        cheInvoiceFileDownload.ReadOnly = true;
        cheInvoiceFileDownload.ToolTip = "Der Marktplatz unterstützt keinen Rechnungsdatei - Download";
        btnChooseDocumentPathDownload.Enabled = false;
      }
      else
      {
        cheInvoiceFileDownload.ReadOnly = false;
        cheInvoiceFileDownload.ToolTip = "";
        btnChooseDocumentPathDownload.Enabled = true;
      }

      cheUseShopBackgroundWorker.Checked = settings.UseShopBackgroundWorker;
      cheConsiderStockPolicy.Checked = settings.ConsiderStockPolicy;
      txeShopDeactivationLimit.Text = settings.ShopDeactivationLimit.ToString();
      txeShopActivationLimit.Text = settings.ShopActivationLimit.ToString();
      cheOnlySetCompleteVersendetOrders.Checked = settings.OnlySetCompleteVersendetOrders;
      cheAlwaysSetAsCompleteVersendet.Checked = settings.AlwaysSetAsCompleteVersendet;
      // The handler is detached while the stored value is set, so loading neither opens the
      // confirmation dialog nor overwrites RetourenStartdate. TryUtils then attaches it again.
      cheRetourenAnMPUebertragen.CheckedChanged -= CheRetourenAnMPUebertragenOnCheckedChanged;
      cheRetourenAnMPUebertragen.Checked = settings.RetourenAnMPUebertragen;
      TryUtils.DoCatched(() => { cheRetourenAnMPUebertragen.CheckedChanged += CheRetourenAnMPUebertragenOnCheckedChanged; });
      // The start date is kept only when the box ended up checked; otherwise it is null.
      _retourStartDate = cheRetourenAnMPUebertragen.Checked == false
        ? default(DateTime?)
        : settings.RetourenStartdate;
      // NoPdf marketplaces show an informational message on every load; no control is changed.
      if (_marketplace.Supports(Features.NoPdf))
      {
        MessageBoxUnicorn.Show(true, "Der Marktplatz stellt die Rechnung selbst an den Kunden.\r\n" +
                                     "Daher ist eine Rechnungsstellung in Wawi nicht erlaubt und nicht möglich.");
      }
      // The two error push buttons follow the stored PushErrorToWawi flag.
      chePushErrorToWawi.Checked = settings.PushErrorToWawi;
      btnErrorPushRunTime.Enabled = settings.PushErrorToWawi;
      btnErrorsPushReset.Enabled = settings.PushErrorToWawi;

      txbOrderSuffix.Text = settings.ExternalMarketplaceOrderIdSuffix;

      // The box shows the inverse of EnableRequestHash: checked means the request hash is
      // disabled.
      cheDeactivateRequestHash.Checked = !settings.EnableRequestHash;

      // From here on, the handlers that check this flag react to user changes.
      _initialLoaded = true;
    }

    /// <summary>
    /// Asks for confirmation when the returns transfer is switched on. Refusing unchecks the box
    /// and clears both start dates. Accepting writes the current time into the settings and into
    /// _retourStartDate. Unchecking does nothing here.
    /// </summary>
    private void CheRetourenAnMPUebertragenOnCheckedChanged(object sender, EventArgs e)
    {
      try
      {
        if (cheRetourenAnMPUebertragen.Checked)
        {
          var res = MessageBoxUnicornWithButtons.Show(true, "Ja", "Nein", "Retouren übertragen",
            "Bitte beachten Sie, dass in JTL-Wawi hinterlegte Retouren\r\n" +
            "bei den meisten Marktplätzen eine direkte Gutschrift auslösen,\r\n" +
            "auch wenn in Wawi von Ihnen keine Gutschrift zu dem Auftrag\r\n" +
            "hinterlegt wurde.\r\n" +
            "Soll die automatisch Retourenübertragung dennoch von JTL-Wawi\r\n" +
            "an den Marktplatz aktiviert werden?");
          if (res != DialogResult.OK)
          {
            // Setting Checked to false raises this handler again, but the Checked test above ends
            // that call at once.
            cheRetourenAnMPUebertragen.Checked = false;
            _shop.Settings.RetourenStartdate = null;
            _retourStartDate = null;
          }
          else
          {
            _shop.Settings.RetourenStartdate = DateTime.Now;
            _retourStartDate = DateTime.Now;
          }
        }
      }
      catch (Exception exception)
      {
        Log.Warning(exception);
      }
    }

    /// <summary>
    /// Replaces the marketplace-specific sub-panel: the old one is removed from the group and
    /// disposed, then the factory builds a new one for _shop. If the factory returns null, no panel
    /// is shown and the group keeps its current height.
    /// </summary>
    private void ShowMarketSettings()
    {
      if (panelMarketSettings != null)
      {
        grpMarketplaceSettings.Controls.Remove(panelMarketSettings);
        panelMarketSettings.Dispose();
      }
      // ReSharper disable once RedundantAssignment
      panelMarketSettings = null;
      try
      {
        panelMarketSettings = MarketSettingsFactory.CreatePanel(_shop);
        if (panelMarketSettings == null)
          return;

        // Settings are loaded into the new panel before it is added to the group and docked.
        panelMarketSettings.LoadSettings(_shop.Settings);

        grpMarketplaceSettings.Controls.Add(panelMarketSettings);
        // The group height is the original group height plus the panel height plus 20. Example:
        // 100 + 180 + 20 = 300.
        grpMarketplaceSettings.Height = _originalGrpMarketplaceSettingsSize.Height + panelMarketSettings.Height + 20;
        panelMarketSettings.Dock = DockStyle.Fill;
        panelMarketSettings.Visible = true;
      }
      catch (Exception ex)
      {
        Log.Warning(ex);
      }
    }

    /// <summary>
    /// Order sync also enables or disables the order group and both document groups.
    /// </summary>
    private void cheShopSyncModeOrder_CheckedChanged(object sender, EventArgs e)
    {
      grpBestellungen.Enabled = cheShopSyncModeOrder.Checked;
      grpDocumentUpload.Enabled = cheShopSyncModeOrder.Checked;
      grpDocumentDownload.Enabled = cheShopSyncModeOrder.Checked;
    }

    /// <summary>
    /// Opens the fallback shipping form modally for the loaded shop.
    /// </summary>
    private void btnFallbackVersandart_Click(object sender, EventArgs e)
    {
      var frm = new FormFallbackVersandart(_shop);
      frm.ShowDialog();
    }
    /// <summary>
    /// Opens the runtime settings form modally for the loaded shop.
    /// </summary>
    private void btnRunTime_Click(object sender, EventArgs e)
    {
      var frm = new FormRuntimeSettings(_shop);
      frm.ShowDialog();
    }
  }
}
