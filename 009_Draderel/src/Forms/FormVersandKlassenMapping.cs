/*
 * Builds an editable grid that maps each shipping class passed in to a marketplace shipping class,
 * a delivery-time increase and, when the marketplace connector supports them, a cost group, a
 * "Bis" delivery-time addition and a freight flag. The constructor stores the caller's
 * dictionaries, asks the connector which optional features it supports, and then calls
 * LoadVersand, which builds one row per shipping class and records the column index of each
 * optional column. Save clears those same dictionaries and refills them from the grid, so the
 * caller's own dictionary objects are changed in place. Accept and Cancel both put the
 * dictionaries into a VersandKlassenMappingResult before closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Marketplace;

namespace Draderel.Forms;

public partial class FormVersandKlassenMapping : FormPopupTemplate
{
  /// <summary>
  /// Its Market is checked in Save before the warning message, and its UnicornShop selects the
  /// connector and is used when articles are rescheduled.
  /// </summary>
  private readonly Shop _shop;

  /// <summary>
  /// These five dictionaries are keyed by Versandklasse.WawiId. They are the caller's own
  /// instances, and Save refills them in place.
  /// </summary>
  private readonly Dictionary<long, string> _versandKlassenMapping;
  private readonly Dictionary<long, long> _lieferzeitAddMapping;
  private readonly Dictionary<long, string> _versandklassenVersandkostenMapping;
  private readonly Dictionary<long, long> _versandklassenLieferzeitAdditionMapping;
  private readonly Dictionary<long, bool> _versandklassenSpeditionMapping;

  /// <summary>
  /// Row i of the grid belongs to _versandklassen[i]. Save relies on this, and it holds because
  /// rows are added in list order and the grid forbids adding or deleting rows.
  /// </summary>
  private readonly List<Versandklasse> _versandklassen;
  /// <summary>
  /// This stays null when the connector fails in the constructor. btnAccept_Click checks for that
  /// case.
  /// </summary>
  private readonly List<string> _marketplaceVersandklassen;
  private readonly List<string> _lieferzeitAdditions;

  private readonly bool _extraVersandkostenMapping;
  private readonly bool _lieferzeitBisAddition;
  private readonly bool _speditionsAuswahl;

  private bool _hasChanged;

  /// <summary>
  /// Each position stays -1 while its feature is off. LoadVersand sets it to the index of the
  /// column it appends.
  /// </summary>
  private int _extraVersandkostenMappingPosition = -1;
  private int _lieferzeitBisAdditionPosition = -1;
  private int _speditionsAuswahlPosition = -1;

  public FormVersandKlassenMapping(List<Versandklasse> versandklassen, Dictionary<long, string> mapping, Shop shop,
    Dictionary<long, long> lieferzeitMapping, Dictionary<long, string> versandklassenVersandkostenMapping,
    Dictionary<long, long> versandklassenLieferzeitAdditionMapping, Dictionary<long, bool> versandklassenSpeditionMapping
  )
  {
    // If the form cannot initialize, a message is shown and Close is requested, but construction
    // continues with the field assignments below.
    try
    {
      InitializeComponent();
      InitializeLanguage();
    }
    catch (Exception ex)
    {
      Log.Warning(ex);
      ExceptionUtils.DoCatched(() =>
      {
        MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
      }, false, Log.LogLevel.Error);
      ExceptionUtils.DoCatched(Close, false, Log.LogLevel.Error);
    }

    _versandklassen = versandklassen;
    _versandKlassenMapping = mapping;
    _lieferzeitAddMapping = lieferzeitMapping;
    _versandklassenVersandkostenMapping = versandklassenVersandkostenMapping;
    _versandklassenLieferzeitAdditionMapping = versandklassenLieferzeitAdditionMapping;
    _versandklassenSpeditionMapping = versandklassenSpeditionMapping;
    _shop = shop;

    // These are the delivery-time increase choices "0" to "99", so each list index equals its
    // numeric value.
    _lieferzeitAdditions =
      new List<string>(from x in Enumerable.Range(0, 100)
        select x.ToString());

    var marketplaceConnector = MarketplaceConnectors.Create(shop.UnicornShop);
    try
    {
      marketplaceConnector.OnCreate();
    }
    catch (ItemException)
    {
      MessageBoxUnicorn.Show("txtInvalidMarketplaceAccess");
      // Returning here skips LoadVersand and leaves every feature flag false and
      // _marketplaceVersandklassen null.
      return;
    }
    catch (Exception)
    {
      MessageBoxUnicorn.Show(LanguageModel.GetText("txtNoPlugin"));
      return;
    }

    _extraVersandkostenMapping = marketplaceConnector.Supports(Features.HasExtraVersandkostenMapping);
    _lieferzeitBisAddition = marketplaceConnector.Supports(Features.ShippingItemLieferzeitBisOption);
    _speditionsAuswahl = marketplaceConnector.Supports(Features.ShippingShippingClassSpedition);
    _marketplaceVersandklassen = marketplaceConnector.VersandKlassen ?? new List<string>();
    // For Kaufland, an empty list, or a list holding only one of the two placeholder entries,
    // means no real shipping groups exist yet, so the user is warned. The form still loads.
    if(shop.UnicornShop.Marketplace is Marketplaces.Kaufland)
    {
      if (_marketplaceVersandklassen.Count==0 || 
          (_marketplaceVersandklassen.Count==1 && _marketplaceVersandklassen[0].EqualsAny(new[] {"customstring","auto_freeshipping"}, StringComparison.OrdinalIgnoreCase))
         )
      {
        var text = LanguageModel.GetText("txtRealNoShippingGroups", 
"Es wurden bisher noch keine Versandgruppen bei Kaufland angelegt!\r\n\r\nBitte öffnen Sie jetzt (!) www.kaufland.de und loggen sich ein,\r\nwählen danach links im Menü unter \"Händlereinstellungen\" den Punkt \"Versandeinstellungen\" aus,\r\nund legen dort mindestens eine (weitere) Versandgruppe vollständig an.\r\n\r\nAnschließend öffnen Sie das Versandklassenmapping erneut in unicorn 2,\r\num den Wawi Versandklassen die passenden Kaufland Versandgruppen zuzuordnen.");
        MessageBoxUnicornWithAlert.Show(true, text);
      }
    }
    LoadVersand();
  }

  private void InitializeLanguage()
  {
    btnAccept.Text = LanguageModel.GetText("txtOk");
    btnCancel.Text = LanguageModel.GetText("txtCancel");
    Text = LanguageModel.GetText("txtShippingClassMapping");
  }

  private void LoadVersand()
  {
    dgvVersandKlassenMapping.Rows.Clear();
    dgvVersandKlassenMapping.Columns.Clear();

    // Columns 0 to 2 are always present. The optional columns are appended after them in a fixed
    // order (cost, Bis, freight), and each row below adds its cells in that same order so that
    // cell indices match column indices.
    dgvVersandKlassenMapping.Columns.Add(new DataGridViewColumn());
    dgvVersandKlassenMapping.Columns[0].HeaderText = LanguageModel.GetText("txtShippingClassWawi",
      "Versandklasse Wawi");
    dgvVersandKlassenMapping.Columns.Add(new DataGridViewColumn());
    dgvVersandKlassenMapping.Columns[1].HeaderText = LanguageModel.GetText("txtShippingGroup",
      "Versandgruppe");
    dgvVersandKlassenMapping.Columns.Add(new DataGridViewColumn());
    dgvVersandKlassenMapping.Columns[2].HeaderText = LanguageModel.GetText("txtIncreaseShippingTime",
      "Lieferzeit Erhöhung");

    if (_extraVersandkostenMapping)
    {
      dgvVersandKlassenMapping.Columns.Add(new DataGridViewColumn());
      _extraVersandkostenMappingPosition = dgvVersandKlassenMapping.Columns.Count - 1;

      dgvVersandKlassenMapping.Columns[_extraVersandkostenMappingPosition].HeaderText = LanguageModel.GetText("txtShippingCostsFromGroup",
        "Versandkosten aus Gruppe");
    }

    if (_lieferzeitBisAddition)
    {
      dgvVersandKlassenMapping.Columns.Add(new DataGridViewColumn());
      _lieferzeitBisAdditionPosition = dgvVersandKlassenMapping.Columns.Count - 1;

      dgvVersandKlassenMapping.Columns[_lieferzeitBisAdditionPosition].HeaderText =
        "Lieferzeit \"Bis\" Addition";
    }

    if (_speditionsAuswahl)
    {
      dgvVersandKlassenMapping.Columns.Add(new DataGridViewColumn());
      _speditionsAuswahlPosition = dgvVersandKlassenMapping.Columns.Count - 1;
      dgvVersandKlassenMapping.Columns[_speditionsAuswahlPosition].HeaderText = "Speditionslieferung";
    }

    // Scrollbars stay hidden while rows are added and are restored at the end of the method.
    dgvVersandKlassenMapping.ScrollBars = ScrollBars.None;


    foreach (var versandklasse in _versandklassen)
    {
      var zeile = new DataGridViewRow();
      var textCell = new DataGridViewTextBoxCell
      {
        Value = versandklasse.Name
      };
      zeile.Cells.Add(textCell);
      zeile.Cells[0].ReadOnly = true;

      // A single "CUSTOMSTRING" entry means the marketplace takes free text, so the user gets an
      // editable text cell holding the stored mapping instead of a drop-down.
      if (_marketplaceVersandklassen.Count == 1
          && _marketplaceVersandklassen[0].Equals("CUSTOMSTRING", StringComparison.OrdinalIgnoreCase))
      {
        var textCell2 = new DataGridViewTextBoxCell();
        var mapping = string.Empty;
        if (_versandKlassenMapping != null
            && _versandKlassenMapping.Count > 0
            && _versandKlassenMapping.ContainsKey(versandklasse.WawiId))
          mapping = _versandKlassenMapping[versandklasse.WawiId];

        textCell2.Value = mapping;
        zeile.Cells.Add(textCell2);
        zeile.Cells[1].ReadOnly = false;
      }
      else
      {
        var cell = new DataGridViewComboBoxCell();
        cell.Items.Add(LanguageModel.GetText("txtBitteAuswählen"));
        var mapping = string.Empty;
        if (_versandKlassenMapping != null
            && _versandKlassenMapping.Count > 0
            && _versandKlassenMapping.ContainsKey(versandklasse.WawiId))
          mapping = _versandKlassenMapping[versandklasse.WawiId];

        // Index 0 is the "please choose" entry, so marketplace names sit at 1..n. For example,
        // with names ["A","B"] and a stored mapping "B", count reaches 2 on "B" and index becomes
        // 2. If nothing matches, the placeholder stays selected. If a name appears twice, the last
        // match wins.
        var index = 0;
        var count = 0;
        foreach (var name in _marketplaceVersandklassen)
        {
          count++;
          cell.Items.Add(name);

          if (name.Equals(mapping))
            index = count;
        }

        cell.Value = cell.Items[index];
        cell.MaxDropDownItems = 3;
        zeile.Cells.Add(cell);
        zeile.Cells[1].ReadOnly = false;
      }

      var combo = new DataGridViewComboBoxCell();
      var lz = string.Empty;

      if (_lieferzeitAddMapping != null
          && _lieferzeitAddMapping.Count > 0
          && _lieferzeitAddMapping.ContainsKey(versandklasse.WawiId))
        lz = _lieferzeitAddMapping[versandklasse.WawiId].ToString();

      // Here countLz is incremented after the comparison, so the selected index equals the stored
      // value. For example, a stored value of 5 selects "5". A value outside 0–99, or a missing
      // entry, falls back to "0".
      var indexLz = 0;
      var countLz = 0;
      foreach (var name in _lieferzeitAdditions)
      {
        combo.Items.Add(name);

        if (name.Equals(lz))
          indexLz = countLz;
        countLz++;
      }

      combo.Value = combo.Items[indexLz];
      combo.MaxDropDownItems = 3;
      zeile.Cells.Add(combo);
      zeile.Cells[2].ReadOnly = false;

      if (_extraVersandkostenMapping)
      {
        var kostenCell = new DataGridViewComboBoxCell();
        kostenCell.Items.Add(LanguageModel.GetText("txtBitteAuswählen"));
        var kosten = string.Empty;
        if (_versandklassenVersandkostenMapping != null
            && _versandklassenVersandkostenMapping.Count > 0
            && _versandklassenVersandkostenMapping.ContainsKey(versandklasse.WawiId))
          kosten = _versandklassenVersandkostenMapping[versandklasse.WawiId];

        // The choices are the placeholder followed by groups "1" to "5". A stored "3" selects
        // index 3, and any other value leaves the placeholder selected.
        var kostenIndex = 0;
        var kostenCount = 0;
        var kostenGruppen = new List<string> { "1", "2", "3", "4", "5" };
        foreach (var gruppe in kostenGruppen)
        {
          kostenCount++;
          kostenCell.Items.Add(gruppe);

          if (gruppe.Equals(kosten))
            kostenIndex = kostenCount;
        }

        kostenCell.Value = kostenCell.Items[kostenIndex];
        kostenCell.MaxDropDownItems = 3;
        zeile.Cells.Add(kostenCell);
        zeile.Cells[_extraVersandkostenMappingPosition].ReadOnly = false;
      }

      if (_lieferzeitBisAddition)
      {
        var laengeCell = new DataGridViewComboBoxCell();
        // A shipping class without an entry defaults to 3. A stored value outside 0–7 selects "0",
        // because laengeIndex stays 0.
        var laenge = 3L;
        if (_versandklassenLieferzeitAdditionMapping != null
            && _versandklassenLieferzeitAdditionMapping.Count > 0
            && _versandklassenLieferzeitAdditionMapping.ContainsKey(versandklasse.WawiId))
          laenge = _versandklassenLieferzeitAdditionMapping[versandklasse.WawiId];

        var laengeIndex = 0;
        var laengeCount = 0;
        var laengen = new List<string> { "0", "1", "2", "3", "4", "5", "6", "7" };
        foreach (var name in laengen)
        {
          laengeCell.Items.Add(name);

          if (name.Equals(laenge.ToString()))
            laengeIndex = laengeCount;
          laengeCount++;
        }

        laengeCell.Value = laengeCell.Items[laengeIndex];
        laengeCell.MaxDropDownItems = 8;
        zeile.Cells.Add(laengeCell);
        zeile.Cells[_lieferzeitBisAdditionPosition].ReadOnly = false;
      }

      if (_speditionsAuswahl)
      {
        var speditionCell = new DataGridViewCheckBoxCell();
        var spedition = false;
        // A shipping class without an entry is shown unchecked.
        if (_versandklassenSpeditionMapping != null
            && _versandklassenSpeditionMapping.Count > 0
            && _versandklassenSpeditionMapping.ContainsKey(versandklasse.WawiId))
          spedition = _versandklassenSpeditionMapping[versandklasse.WawiId];

        speditionCell.Value = spedition;
        zeile.Cells.Add(speditionCell);
        zeile.Cells[_speditionsAuswahlPosition].ReadOnly = false;
      }

      dgvVersandKlassenMapping.Rows.Add(zeile);
    }

    dgvVersandKlassenMapping.ScrollBars = ScrollBars.Vertical;
  }

  /// <summary>
  /// Refills the drop-down in column 1 of row i with the placeholder and the marketplace names, and
  /// selects mapping the same way LoadVersand does. Rows that hold a free-text cell in column 1 are
  /// left unchanged.
  /// </summary>
  private void fillVersandklassen(int i, string mapping)
  {
    var c = dgvVersandKlassenMapping.Rows[i].Cells[1] as DataGridViewComboBoxCell;
    if (c == null)
      return;
    c.Items.Add(LanguageModel.GetText("txtBitteAuswählen"));

    var index = 0;
    int count = 0;
    foreach (var name in _marketplaceVersandklassen)
    {
      count++;
      c.Items.Add(name);

      if (name.Equals(mapping))
        index = count;
    }

    c.Value = c.Items[index];
    c.MaxDropDownItems = 3;
  }

  private void Save()
  {
    // The fallback is the first marketplace class. When the list is empty, First throws, the
    // exception is logged, and the fallback remains the placeholder text.
    var unknown = LanguageModel.GetText("txtBitteAuswählen");
    try
    {
      unknown = _marketplaceVersandklassen.First();
    }
    catch (Exception ex)
    {
      Log.Warning(ex);
    }

    // Clearing and re-adding replaces all earlier entries. Dictionary.Add throws if two shipping
    // classes share a WawiId.
    _versandKlassenMapping.Clear();
    _lieferzeitAddMapping.Clear();
    _versandklassenVersandkostenMapping.Clear();
    _versandklassenLieferzeitAdditionMapping.Clear();
    _versandklassenSpeditionMapping.Clear();
    foreach (DataGridViewRow zeile in dgvVersandKlassenMapping.Rows)
    {
      // A row left on the placeholder is given the fallback. So when marketplace classes exist,
      // every row gets a mapping, and only when there are none is a row left out of
      // _versandKlassenMapping.
      if (zeile.Cells[1].Value.ToString().Equals(LanguageModel.GetText("txtBitteAuswählen")))
        zeile.Cells[1].Value = unknown;

      if (!zeile.Cells[1].Value.ToString().Equals(LanguageModel.GetText("txtBitteAuswählen")))
      {
        _versandKlassenMapping.Add(_versandklassen[zeile.Index].WawiId, zeile.Cells[1].Value.ToString());
      }

      // The delivery-time increase is stored for every row, including rows that have no
      // marketplace mapping.
      _lieferzeitAddMapping.Add(_versandklassen[zeile.Index].WawiId, Convert.ToInt64(zeile.Cells[2].Value));

      if (_extraVersandkostenMapping)
      {
        // Cost is always the first optional column, so Cells[3] is the same cell as
        // _extraVersandkostenMappingPosition. A placeholder becomes "1" and is then stored by the
        // check below.
        if (zeile.Cells[_extraVersandkostenMappingPosition].Value.ToString()
            .Equals(LanguageModel.GetText("txtBitteAuswählen")))
          zeile.Cells[3].Value = "1";

        if (!zeile.Cells[_extraVersandkostenMappingPosition].Value.ToString()
            .Equals(LanguageModel.GetText("txtBitteAuswählen")))
        {
          _versandklassenVersandkostenMapping.Add(
            _versandklassen[zeile.Index].WawiId,
            zeile.Cells[_extraVersandkostenMappingPosition].Value.ToString());
        }
      }

      if (_lieferzeitBisAddition)
      {
        _versandklassenLieferzeitAdditionMapping.Add(
          _versandklassen[zeile.Index].WawiId,
          Convert.ToInt64(zeile.Cells[_lieferzeitBisAdditionPosition].Value));
      }

      if (_speditionsAuswahl)
      {
        _versandklassenSpeditionMapping.Add(
          _versandklassen[zeile.Index].WawiId,
          Convert.ToBoolean(zeile.Cells[_speditionsAuswahlPosition].Value));
      }
    }

    // Every marketplace except Unicorn shows a reminder to select only shipping classes that are
    // already configured on the marketplace.
    if (_shop.Market.MarketplaceName != Marketplaces.Unicorn)
      MessageBoxUnicorn.Show(true,
        "WICHTIG:\r\n\r\nBitte wählen Sie nur Versandklassen aus,\r\ndie im Marktplatz bereits vorher (!) durch Sie fertig konfiguriert wurden.\r\nBitte wählen Sie nicht einfach \"irgend welche\" Versandklassen aus,\r\nda sonst ein reibungsloser Artikelabgleich nicht gewährleistet werden kann.");

    // When a change is flagged, the shop's essential settings are marked as changed and its
    // articles are rescheduled under a wait form. Failures in the wait form and in the database
    // call are only logged, so saving still completes.
    if (_hasChanged)
    {
      try
      {
        SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
        SplashScreenManager.Default.SetWaitFormCaption(
          LanguageModel.GetText("txtBitteWarten"));
        SplashScreenManager.Default.SetWaitFormDescription(
          LanguageModel.GetText("txtArticlesWillBeFlaged"));
      }
      catch (Exception e)
      {
        Log.Verbose(e);
      }

      _shop.EssentialSettingChanged = true;

      try
      {
        DatabaseConnector.DoWith(
          unicorn => { UArtikel.ReSchedule(unicorn, _shop.UnicornShop, ActionValue.ST, "FormVersandKlassenMapping.Save"); },
          new UnicornLogin());
      }
      catch (Exception e)
      {
        Log.Warning(e);
      }

      try
      {
        ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false), false, Log.LogLevel.Error);
      }
      catch (Exception e)
      {
        Log.Warning(e);
      }
    }

    // The result holds the same dictionary instances that were just refilled.
    returnValue = new VersandKlassenMappingResult
    {
      VersandKlassenMapping = _versandKlassenMapping,
      LieferzeitAddMapping = _lieferzeitAddMapping,
      VersandklassenVersandkostenMapping = _versandklassenVersandkostenMapping,
      VersandklassenLieferzeitAdditionMapping = _versandklassenLieferzeitAdditionMapping,
      VersandklassenSpeditionMapping = _versandklassenSpeditionMapping
    };
  }

  private void btnAccept_Click(object sender, EventArgs e)
  {
    // When the connector failed in the constructor, there is nothing to save, so accepting behaves
    // like cancelling.
    if (_marketplaceVersandklassen == null)
    {
      btnCancel_Click(sender, e);
      return;
    }

    Save();

    Close();
  }

  /// <summary>
  /// Save is not called here, so the dictionaries keep their contents as passed in, and the result
  /// returns them unchanged.
  /// </summary>
  private void btnCancel_Click(object sender, EventArgs e)
  {
    returnValue = new VersandKlassenMappingResult
    {
      VersandKlassenMapping = _versandKlassenMapping,
      LieferzeitAddMapping = _lieferzeitAddMapping,
      VersandklassenVersandkostenMapping = _versandklassenVersandkostenMapping,
      VersandklassenLieferzeitAdditionMapping = _versandklassenLieferzeitAdditionMapping,
      VersandklassenSpeditionMapping = _versandklassenSpeditionMapping
    };

    Close();
  }

  private void FormVersandKlassenMapping_Shown(object sender, EventArgs e)
  {
    // The grid width is the sum of the column widths, plus the row headers if visible (they are
    // hidden), plus 3, plus the scrollbar width. For example, columns of 120+150+100 with a
    // 17-pixel scrollbar give 390.
    dgvVersandKlassenMapping.Width = (from DataGridViewColumn x in dgvVersandKlassenMapping.Columns
      select x.Width).Sum()
                                     + (dgvVersandKlassenMapping.RowHeadersVisible
                                       ? dgvVersandKlassenMapping.RowHeadersWidth
                                       : 0)
                                     + 3
                                     + SystemInformation.VerticalScrollBarWidth;

    // Widths below 415, such as the 390 above, are raised to 415, and Fill mode stretches the
    // columns to use the extra space.
    if (dgvVersandKlassenMapping.Width < 415)
    {
      dgvVersandKlassenMapping.Width = 415;
      dgvVersandKlassenMapping.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
    }

    dgvVersandKlassenMapping.PerformLayout();
    // The form is made 16 pixels wider than the grid.
    Width = dgvVersandKlassenMapping.Width + 16;
    Refresh();
  }
}

/// <summary>
/// Carries the five mappings, keyed by WawiId, back to the code that opened the form. Accept and
/// Cancel both fill every property.
/// </summary>
public class VersandKlassenMappingResult
{
  public Dictionary<long, string> VersandKlassenMapping { get; set; }
  public Dictionary<long, long> LieferzeitAddMapping { get; set; }
  public Dictionary<long, string> VersandklassenVersandkostenMapping { get; set; }
  public Dictionary<long, long> VersandklassenLieferzeitAdditionMapping { get; set; }
  public Dictionary<long, bool> VersandklassenSpeditionMapping { get; set; }
}
