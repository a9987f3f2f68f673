/*
 * Settings panel for DeepL translation. LoadSettings fills three drop-downs and a grid of
 * stopwords from the given ShopSettings. The drop-downs are the target language from
 * DeepL.SupportedLanguages, and the source and destination shops from the Wawi shop list with a
 * leading "Wawi Global" entry of id 0. SaveSettings writes the selections and the cleaned stopword
 * list back into the DeepLShopSettings object kept by LoadSettings, so LoadSettings must run
 * first. Stopwords enter the grid from the text box, from the manufacturer list or from saved
 * settings, and leave through a confirmed click on a row's delete button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Draderel.Addon.Translator;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Wawi.JTL.NewTable;
using THersteller = Draderel.Wawi.JTL.Table.THersteller;

namespace Draderel.Controls.MarketSettings
{
  internal partial class DeepLSettingsPanel : MarketSpecificSettingsPanel
  {
    /// <summary>
    /// Set by LoadSettings; SaveSettings writes into this same object.
    /// </summary>
    private DeepLShopSettings        _settings;
    private readonly Shop            _shop;
    /// <summary>
    /// Manufacturer id to name, null until FetchHersteller first runs.
    /// </summary>
    private Dictionary<long, string> _hersteller;
    
    /// <summary>
    /// Maps each shop name shown in both shop drop-downs to its id. The items are added by
    /// enumerating it, and the indices counted while filling it assume entries come back in the
    /// order they were added.
    /// </summary>
    private readonly Dictionary<string, long> _shopIdDictionary = new Dictionary<string, long>();

    /// <summary>
    /// Caption of every delete button, static and so shared by all panels; reset by
    /// InitializeLanguage on each construction.
    /// </summary>
    private static string _remove;

    public override Marketplaces Market { get; } = Marketplaces.DeepL;

    internal DeepLSettingsPanel(Shop shop)
    {
      _shop = shop;
      // If initialization fails, the error is logged, a message is shown and the application
      // exits.
      try
      {
        InitializeComponent();
        InitializeLanguage();
      }
      catch (Exception ex)
      {
        ExceptionUtils.DoCatched(() => { Log.Warning(ex, _shop?.UnicornShop); });
        ExceptionUtils.DoCatched(() =>
                                 {
                                   MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                                 });
        Application.Exit();
      }

      cbxSpracheDestination.MouseWheel += comboBoxIgnoreMouseWheel_MouseWheel;
      cbxShopSource.MouseWheel         += comboBoxIgnoreMouseWheel_MouseWheel;
      cbxShopDestination.MouseWheel    += comboBoxIgnoreMouseWheel_MouseWheel;
    }

    /// <summary>
    /// While the drop-down is closed, the wheel event is marked handled so scrolling over the panel
    /// does not change the selection; when it is open the wheel scrolls the list as usual.
    /// </summary>
    private void comboBoxIgnoreMouseWheel_MouseWheel(object                       sender,
                                                     System.Windows.Forms.MouseEventArgs e)
    {
      if (!((ComboBox) sender).DroppedDown)
        ((System.Windows.Forms.HandledMouseEventArgs)e).Handled = true;
    }

    private void InitializeLanguage()
    {
      _remove = LanguageModel.GetText("txtDelete");

      txeStopWord.Text                      = "";
      txeStopWord.Properties.NullValuePrompt = "";
    }

    /// <summary>
    /// Loads only on the first call, keeping manufacturers with a positive WawiId and a non-blank
    /// name; ToDictionary throws if two share a WawiId.
    /// </summary>
    private void FetchHersteller()
    {
      if (_hersteller != null) return;

      _hersteller = _shop.Wawi.GetOldOrNew<THersteller,
                                       Draderel.Wawi.JTL.NewTable.THersteller,
                                       Common.Interface.Hersteller>()
                         .Where(x => x.WawiId > 0 && !string.IsNullOrWhiteSpace(x.Name))
                         .Select(x => new
                                      {
                                        WawiId = x.WawiId,
                                        Name   = x.Name
                                      }).ToDictionary(k => k.WawiId,
                                v => v.Name);
    }

    public override void LoadSettings(ShopSettings settings)
    {
      _settings = settings.To<DeepLShopSettings>();

      FetchHersteller();

      cbxSpracheDestination.Items.Clear();
      // Stays 0 when no target language is saved or it is not in the list, so the first language
      // is selected; if a name repeats, the last match wins.
      var doNotSelectIndex = 0;
      var iDestination = 0;
      foreach (var sprache in DeepL.SupportedLanguages)
      {
        cbxSpracheDestination.Items.Add(sprache.Name);
        if (_settings.SpracheTarget.HasContent() && _settings.SpracheTarget == sprache.Name)
        {
          doNotSelectIndex = iDestination;
        }
        ++iDestination;
      }

      cbxSpracheDestination.SelectedIndex = doNotSelectIndex;

      _shopIdDictionary.Clear();
      cbxShopDestination.Items.Clear();
      cbxShopSource.Items.Clear();

      var selectedIndexShopDestination = 0;
      var selectedIndexShopSource      = 0;

      // Starts at 1 because index 0 is "Wawi Global". Example: shops A (id 5) and B (id 7) with
      // ShopTarget 7 give items "Wawi Global", "A", "B" and destination index 2. Shops with an
      // empty or already-present name are skipped without counting, so indices stay aligned. An
      // unknown or zero target selects "Wawi Global".
      var iShop = 1;
      _shopIdDictionary.Add("Wawi Global", 0);
      
      DatabaseConnector.DoWithWawi(_shop.UnicornShop, wawi =>
                                                      {
                                                        foreach (var item in TShop.FindAllShops(wawi))
                                                        {
                                                          if (item.Name.HasContent() &&
                                                              !_shopIdDictionary.ContainsKey(item.Name))
                                                          {
                                                            _shopIdDictionary.Add(item.Name, item.Id);
                                                            if (_settings.ShopTarget == item.Id)
                                                              selectedIndexShopDestination = iShop;
                                                            if (_settings.ArticleDetailsFromShop
                                                              == item.Id)
                                                              selectedIndexShopSource = iShop;
                                                            ++iShop;
                                                          }
                                                        }
                                                      });
      
      foreach (var item in _shopIdDictionary)
      {
        cbxShopDestination.Items.Add(item.Key);
        cbxShopSource.Items.Add(item.Key);
      }

      cbxShopDestination.SelectedIndex = selectedIndexShopDestination;
      cbxShopSource.SelectedIndex      = selectedIndexShopSource;

      dgvDeepLStopwords.Rows.Clear();
      // Rebuilds the grid from the stopwords in the passed settings, discarding unsaved rows.
      foreach (var stopword in settings.DeepLStopwords) AddSelfHerstellerToDgv(stopword);
    }

    public override void SaveSettings()
    {
      // Each field is set in its own guarded call, so a missing selection skips only that field;
      // shop names are mapped back to ids through _shopIdDictionary.
      ExceptionUtils.DoCatched(() => { _settings.SpracheTarget = cbxSpracheDestination.SelectedItem.ToString(); });
      ExceptionUtils.DoCatched(() => { _settings.ShopTarget = _shopIdDictionary[cbxShopDestination.SelectedItem.ToString()]; });
      ExceptionUtils.DoCatched(() => { _settings.ArticleDetailsFromShop = _shopIdDictionary[cbxShopSource.SelectedItem.ToString()]; });

      try
      {
        // Reads the value at the stopword column's DisplayIndex. Blank rows, rows equal to
        // DeepL.StopWordPrefix or StopWordSuffix, and exact repeats are dropped, keeping the first
        // occurrence; ["Foo", "Foo", ""] saves as ["Foo"]. A null cell value throws, which the
        // catch logs, leaving DeepLStopwords unchanged.
        var iSelfHersteller = -1;
        if (dgvDeepLStopwords.Columns.Contains("SelfHersteller") && dgvDeepLStopwords.Columns["SelfHersteller"] != null)
          iSelfHersteller = dgvDeepLStopwords.Columns["SelfHersteller"].DisplayIndex;
        if (iSelfHersteller >= 0)
        {
          var stopwords = new List<string>();
          foreach (DataGridViewRow row in dgvDeepLStopwords.Rows)
          {
            var stopword = row.Cells[iSelfHersteller].Value.ToString();
            if (!stopword.HasContent() ||
                stopword.Equals(DeepL.StopWordPrefix) || 
                stopword.Equals(DeepL.StopWordSuffix) || 
                stopwords.Contains(stopword))
              continue;
            stopwords.Add(stopword);
          }

          _settings.DeepLStopwords = stopwords;
        }
      }
      catch (Exception ex)
      {
        Log.Warning(ex, _shop?.UnicornShop);
      }
    }

    /// <summary>
    /// Appends every manufacturer name without checking the grid, so repeats can appear;
    /// SaveSettings drops them.
    /// </summary>
    private void btnAddHerstellerAsStopwords_Click(object sender, EventArgs e)
    {
      foreach (var hersteller in _hersteller)
      {
        AddSelfHerstellerToDgv(hersteller.Value);
      }
    }
    
    /// <summary>
    /// Builds the row by hand: a text cell, then a button cell captioned _remove, matching the
    /// grid's two columns in order.
    /// </summary>
    private void AddSelfHerstellerToDgv(string hersteller)
    {
      var newRow = new DataGridViewRow();

      var cell2Delete = new DataGridViewTextBoxCell {Value = hersteller};
      newRow.Cells.Add(cell2Delete);

      var cell2DeleteButton = new DataGridViewButtonCell()
                              {
                                Value = _remove
                              };
      newRow.Cells.Add(cell2DeleteButton);

      dgvDeepLStopwords.Rows.Add(newRow);
    }

    private void btnAddStopWord_Click(object sender, EventArgs e)
    {
      // Blank input is ignored; the box is cleared after adding.
      if (txeStopWord.Text.HasContent())
      {
        AddSelfHerstellerToDgv(txeStopWord.Text);
        txeStopWord.Text = "";
      }
    }

    private void dgvDeepLStopwords_CellContentClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
    {
      // Only clicks on a button cell in a data row count; a RowIndex of -1 is the header.
      if (!(((DataGridView) sender).Columns[e.ColumnIndex] is DataGridViewButtonColumn) || e.RowIndex < 0)
        return;

      var iSelfHersteller = -1;
      if (dgvDeepLStopwords.Columns.Contains("SelfHersteller") && dgvDeepLStopwords.Columns["SelfHersteller"] != null)
        iSelfHersteller = dgvDeepLStopwords.Columns["SelfHersteller"].DisplayIndex;
      if (iSelfHersteller == -1)
        return;
      try
      {
        var stopword = dgvDeepLStopwords.Rows[e.RowIndex].Cells[iSelfHersteller].Value.ToString();

        // The row is removed only if the user confirms; any failure is logged.
        var dialogResult = MessageBoxUnicornWithButtons.Show(true,
                                                          "Entfernen",
                                                          "Abbrechen",
                                                          stopword + " entfernen",
                                                          "Möchten Sie " + stopword + " nicht mehr\r\nvon der Übersetzung ausschließen ?");
        if (dialogResult == DialogResult.OK)
        {
          dgvDeepLStopwords.Rows.Remove(dgvDeepLStopwords.Rows[e.RowIndex]);
        }
      }
      catch (Exception ex)
      {
        Log.Warning(ex, _shop?.UnicornShop);
      }
    }
  }
}
