/*
 * Lets the user choose, for each unmatched marketplace article, whether it is deleted from the
 * marketplace or ignored, and then saves the mapping of the matched articles. The constructor
 * stores the matched list, the undecided list, a marketplace connector, two database connectors
 * and the shop. On Shown, the grid gets one row per undecided article in list order; if there are
 * no undecided articles, Save runs at once. The row checkboxes and the two bulk buttons only set
 * cell values. Save reads the delete column by row position, optionally exports the ignored
 * articles as a semicolon CSV, writes the matched articles with their images and variants through
 * _unicorn and _wawi, asks once per kind whether texts and attributes should be imported, deletes
 * the chosen articles through the connector and closes the form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Marketplace;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Constants = Draderel.Common.Interface.Constants;
using Environment = System.Environment;
using WawiArtikel = Draderel.Common.Artikel;
using WawiMarketplaceAttribute = Draderel.Common.Interface.MarketplaceAttribute;
using WawiVakoArtikel = Draderel.Common.Interface.VakoArtikel;

namespace Draderel.Forms;

public partial class FormArticleMapperDeletion : FormPopupTemplate
{

    /// <summary>
    /// Filled by Save with the articles whose delete checkbox is set, plus any ignored ones the
    /// user then agrees to delete. It is created in Save through ??=, so it stays null until Save
    /// runs.
    /// </summary>
    private List<WawiArtikel> _deleteArtikelList;

    /// <summary>
    /// Articles already matched to a marketplace entry. Save writes each of them into both
    /// databases and links them to the shop.
    /// </summary>
    private readonly List<WawiArtikel> _readyToSaveArtikelList;
    private readonly List<WawiVakoArtikel> _readyToSaveVakoList;

    /// <summary>
    /// Filled by Save with the articles whose delete checkbox is not set. These are offered for CSV
    /// export and are not deleted unless the user's answer to the warning dialog moves them.
    /// </summary>
    private List<WawiArtikel> _ignoreArtikelList;

    /// <summary>
    /// Undecided articles shown in the grid. Save pairs grid row i with element i of this list, so
    /// the list order and the row order must stay the same.
    /// </summary>
    private readonly List<WawiArtikel> _deleteOrIgnoreArtikelList;

    /// <summary>
    /// Supplies the supported languages, the ImportCategory feature check, the category attributes
    /// and the delete call used at the end of Save.
    /// </summary>
    private readonly MarketplaceConnector _connector;
    /// <summary>
    /// UArtikel and UVariant records are saved through _unicorn, while categories, attributes,
    /// texts and shop links are written through _wawi; AddKategorien and AddArtikelToShop receive
    /// both connectors.
    /// </summary>
    private readonly DatabaseConnector _unicorn;
    private readonly DatabaseConnector _wawi;

    /// <summary>
    /// Provides the shop Id, UnicornShop, Settings and the market names used to key records, name
    /// the CSV file and label created attributes.
    /// </summary>
    private readonly Shop _shop;

    /// <summary>
    /// Import choices for names, descriptions, short descriptions and attributes. Null means the
    /// user has not been asked yet, so each question appears at most once per form instance and the
    /// answer applies to every later article. If the dialog throws, the value stays null and the
    /// question is asked again for the next article.
    /// </summary>
    private bool? saveArtikelName;
    private bool? saveArtikelBeschreibung;
    private bool? saveArtikelKurzBeschreibung;
    private bool? saveArtikelAttribute;

    /// <summary>
    /// Stores the references only and copies no list. InitializeComponent must run before
    /// InitializeLanguage, because InitializeLanguage writes to btnFinish, which the designer code
    /// creates.
    /// </summary>
    public FormArticleMapperDeletion(List<WawiArtikel> readyToSafeArtikelList, List<WawiArtikel> deleteOrIgnoreArtikelList, MarketplaceConnector connector, DatabaseConnector unicorn, DatabaseConnector wawi, Shop shop)
    {
        _readyToSaveArtikelList = readyToSafeArtikelList;
        _deleteOrIgnoreArtikelList = deleteOrIgnoreArtikelList;

        _connector = connector;
        _unicorn = unicorn;
        _wawi = wawi;
        _shop = shop;

        InitializeComponent();
        InitializeLanguage();
    }

    private void InitializeLanguage()
    {
        Text = LanguageModel.GetText("txtFinishArticleMapping", "Artikelzuordnung abschließen");
        btnFinish.Text = LanguageModel.GetText("txtFinish", "Fertigstellen");
    }

    /// <summary>
    /// Runs after the form is first displayed. If there is nothing to decide, the grid is never
    /// built and Save runs straight away: it saves the matched articles and closes the form without
    /// user input.
    /// </summary>
    private void FormArticleMapperDeletion_Shown(object sender, EventArgs e)
    {
        if (_deleteOrIgnoreArtikelList.Count == 0)
        {
            Save();
            return;
        }

        // The columns must exist before the rows are added, since each row carries three cells
        // that line up with the three columns.
        CreateDataGridViews();
        FillDataGridViews();
    }

    /// <summary>
    /// Adds one row per undecided article in list order: a read-only name cell, a delete checkbox
    /// set to true and an ignore checkbox set to false. By default every article is therefore
    /// marked for deletion. Both checkboxes are two-state and start as plain bools, which
    /// InvertCheckboxValues and Save cast directly.
    /// </summary>
    private void FillDataGridViews()
    {
        foreach (var item in _deleteOrIgnoreArtikelList)
        {      
            var row = new DataGridViewRow();

            var cell_Name = new DataGridViewTextBoxCell
            {
                Value = item.DisplayName
            };
            row.Cells.Add(cell_Name);
            row.Cells[0].ReadOnly = true;

            var cell_Delete = new DataGridViewCheckBoxCell
            {
                ThreeState = false, 
                Value = true
            };
            row.Cells.Add(cell_Delete);

            var cell_Ignore = new DataGridViewCheckBoxCell
            {
                ThreeState = false, 
                Value = false
            };
            row.Cells.Add(cell_Ignore);

            dgvArticlesToDeleteOrIgnore.Rows.Add(row);
        }
    }

    /// <summary>
    /// Sets up the grid as a fixed three-column table. Users cannot add, delete or resize rows or
    /// columns, and no column is sortable, which keeps row i aligned with element i of
    /// _deleteOrIgnoreArtikelList for Save.
    /// </summary>
    private void CreateDataGridViews()
    {
        dgvArticlesToDeleteOrIgnore.AllowUserToAddRows = false;
        dgvArticlesToDeleteOrIgnore.AllowUserToDeleteRows = false;
        dgvArticlesToDeleteOrIgnore.RowHeadersVisible = false;
        dgvArticlesToDeleteOrIgnore.AllowUserToResizeColumns = false;
        dgvArticlesToDeleteOrIgnore.AllowUserToResizeRows = false;
        dgvArticlesToDeleteOrIgnore.ColumnCount = 3;

        dgvArticlesToDeleteOrIgnore.Columns.Clear();
        // The Name column fills the remaining width. The two decision columns keep a fixed width
        // of 80 with centred content.
        dgvArticlesToDeleteOrIgnore.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Name",
            AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
            SortMode = DataGridViewColumnSortMode.NotSortable
        });

        dgvArticlesToDeleteOrIgnore.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Löschen",
            Width = 80,
            SortMode = DataGridViewColumnSortMode.NotSortable,
            DefaultCellStyle = new DataGridViewCellStyle
            {
                Alignment = DataGridViewContentAlignment.MiddleCenter
            }
        });

        dgvArticlesToDeleteOrIgnore.Columns.Add(new DataGridViewTextBoxColumn
        {
            HeaderText = "Ignorieren",
            Width = 80,
            SortMode = DataGridViewColumnSortMode.NotSortable,
            DefaultCellStyle = new DataGridViewCellStyle
            {
                Alignment = DataGridViewContentAlignment.MiddleCenter
            }
        });
    }

    /// <summary>
    /// Turns the grid decisions into delete and ignore lists, handles the ignored articles, saves
    /// the matched articles, runs the deletions and closes the form. Errors are logged as warnings
    /// and do not stop the run. Each matched article has its own try block, so a failure skips only
    /// the rest of that one article.
    /// </summary>
    private void Save()
    {
        // Serves as the index into _deleteOrIgnoreArtikelList for the current row. It is raised
        // for every row, including skipped ones, so row and list element stay paired. Example: row
        // 2 maps to element 2 even if row 0 had no name.
        int invisibleRows = 0;

        _deleteArtikelList ??= new List<WawiArtikel>();
        _ignoreArtikelList ??= new List<WawiArtikel>();

        foreach (DataGridViewRow row in dgvArticlesToDeleteOrIgnore.Rows)
        {
            // A row whose name cell has no content goes into neither list but still advances the
            // index.
            if (!row.Cells[0].Value.HasContent())
            {
                invisibleRows++;
                continue;
            }

            // Only the delete column is read. A null or false delete value puts the article in the
            // ignore list, so the ignore checkbox itself plays no part here.
            if (row.Cells[1].Value != null && (bool)row.Cells[1].Value)
                _deleteArtikelList.Add(_deleteOrIgnoreArtikelList[invisibleRows]);
            else
                _ignoreArtikelList.Add(_deleteOrIgnoreArtikelList[invisibleRows]);

            invisibleRows++;
        }
        
        // If there are ignored articles and the user answers this warning with OK, all of them are
        // moved to the delete list and the ignore list is emptied, which also skips the CSV
        // export.
        if (_ignoreArtikelList.Count > 0 && MessageBoxUnicornWithButtons.Show(true,"Bitte löschen","Dennoch ignorieren", "Ignorieren","Ignorierte Artikel können nicht von unicorn 2 synchronisiert werden,\r\nwir empfehlen daher, diese vom Markplatz zu löschen.") == DialogResult.OK)
        {
            _deleteArtikelList.AddRange(_ignoreArtikelList);
            _ignoreArtikelList.Clear();
        }

        // Optional export of the articles that are still ignored. On OK, the CSV text is built in
        // memory and written to a file the user picks. Any exception here is logged, and Save goes
        // on with the matched articles.
        if (_ignoreArtikelList.Count > 0)
        {
            try
            {
                if (MessageBoxUnicornWithButtons.Show(true, "CSV erstellen", "Ignorieren", "CSV für Ameise erstellen", "Soll unicorn eine CSV-Datei der ignoriereten Artikel erstellen,\r\nsodass Sie diese zum Import via JTL-Ameise nutzen können?") == DialogResult.OK)
                {
                    // Template for one data row: six quoted fields separated by semicolons, with
                    // every field except Ean passed through the escape filter.
                    var csvTemplate = new Draderel.Marketplace.DotLiquid(
                        """
                        "{{ArtikelNummer| escape}}";"{{Ean}}";"{{Name| escape}}";"{{Mpn| escape}}";"{{KurzBeschreibung| escape}}";"{{Beschreibung| escape}}"
                        """, "");

                    var stringBuilder = new StringBuilder();
                    stringBuilder.AppendLine("\"Artikelnummer\";\"EAN/Barcode\";\"Artikelname\";\"HAN\";\"Kurzbeschreibung\";\"Beschreibung\";");

                    // One list per text kind, collecting the per-language placeholder strings from
                    // the Constants helpers. The Contains checks drop duplicates when several
                    // languages yield the same string.
                    var languageNameStrings = new List<string>();
                    var languageKurzBeschreibungStrings = new List<string>();
                    var languageBeschreibungStrings = new List<string>();
                    var languageBeschreibungMidStrings = new List<string>();
                    var languageBeschreibungLongStrings = new List<string>();

                    foreach (var sprache in Sprache.AlleSprachen)
                    {
                        var language = Constants.NameFolgt(sprache);
                        if(!languageNameStrings.Contains(language))
                            languageNameStrings.Add(language);

                        language = Constants.KurzBeschreibungFolgt(sprache);
                        if(!languageKurzBeschreibungStrings.Contains(language))
                            languageKurzBeschreibungStrings.Add(language);
                        
                        language = Constants.BeschreibungFolgt(sprache);
                        if(!languageBeschreibungStrings.Contains(language))
                            languageBeschreibungStrings.Add(language);
                        
                        language = Constants.BeschreibungFolgtMiddle(sprache);
                        if(!languageBeschreibungMidStrings.Contains(language))
                            languageBeschreibungMidStrings.Add(language);
                        
                        language = Constants.BeschreibungFolgtLong(sprache);
                        if(!languageBeschreibungLongStrings.Contains(language))
                            languageBeschreibungLongStrings.Add(language);
                    }

                    // Removes every collected placeholder from the name, short description and
                    // description before rendering. This changes the article objects themselves,
                    // not copies of them.
                    foreach (var item in _ignoreArtikelList)
                    {
                        foreach (var language in languageNameStrings)
                        {
                            item.Name = item.Name.Replace(language, ""); 
                        }

                        foreach (var language in languageKurzBeschreibungStrings)
                        {
                            item.KurzBeschreibung = item.KurzBeschreibung.Replace(language, "");                       
                        }
                        
                        foreach (var language in languageBeschreibungStrings)
                        {
                            item.Beschreibung = item.Beschreibung.Replace(language,""); 
                        }
                        
                        foreach (var language in languageBeschreibungMidStrings)
                        {
                            item.Beschreibung = item.Beschreibung.Replace(language,""); 
                        }
                        
                        foreach (var language in languageBeschreibungLongStrings)
                        {
                            item.Beschreibung = item.Beschreibung.Replace(language,""); 
                        }

                        // Environment.NewLine is replaced before the lone "\n", so on Windows
                        // "a\r\nb" becomes "a<br />b" and leaves no stray carriage return. This
                        // keeps each description on a single CSV line.
                        item.Beschreibung = item.Beschreibung.Replace(Environment.NewLine, "<br />").Replace("\n", "<br />");
                        stringBuilder.AppendLine(csvTemplate.Render(item));
                    }

                    // The default file name is the marketplace name, then "-Export-", then the
                    // current time in the pattern yyyy-MM-dd-hh-mm-ss. The filter offers CSV files
                    // first and all files second.
                    var fileDialog = new SaveFileDialog
                    {
                        FileName = $"{_shop.Market.MarketplaceName}-Export-{DateTime.Now:yyyy-MM-dd-hh-mm-ss}.csv",
                        Filter = "CSV Dateien (*.csv)|*.csv|Alle Dateien (*.*)|*.*",
                    };

                    // Nothing is written if the dialog is cancelled. The using declaration
                    // disposes the writer, and with it flushes the file, when this block ends.
                    if (fileDialog.ShowDialog() == DialogResult.OK)
                    {
                        using var writer = new StreamWriter(fileDialog.FileName);
                        writer.WriteLine(stringBuilder.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, _shop.UnicornShop);
            }
        }

        // The shop settings supply ShopInsteadOfTrigger, which every WawiShop built in this method
        // receives.
        var shopSettings = ShopSettings.Load(_unicorn, _shop.UnicornShop);

        var wawiShop = new WawiShop(shopSettings.ShopInsteadOfTrigger, "");
        // Sets the language for texts and attributes written through _wawi: the connector's first
        // supported language, or German when the connector is null or lists no languages.
        var bestLanguage = Sprache.Deutsch;
        if (_connector?.SupportedLanguages != null && _connector.SupportedLanguages.Any())
            bestLanguage = _connector.SupportedLanguages[0];

        wawiShop.MarketplaceName = _shop.Market.MarketplaceName.ToString();

        // Holds the PortalIds whose category attributes have already been fetched in this run, so
        // each category is queried only once even when many articles share it.
        List<string> portalIdAlreadyImported = new();

        // Set when a category attribute creation call returns without throwing. It triggers the
        // closing notice and the help form.
        bool createdAttribute = false;

        // For each article: get or create its _unicorn record and mark it synced with an empty
        // action, copy the shop ids and options, optionally import category data, save the record,
        // add image and variant records, link the article and its variants to the shop, and
        // finally offer to import texts and attributes.
        foreach (var artikel in _readyToSaveArtikelList)
        {
            try
            {

                var newUnicornArtikel = UArtikel.GetOrCreate(_unicorn, _shop.UnicornShop, artikel);
                newUnicornArtikel.ShopArtId = artikel.ShopId;
                newUnicornArtikel.ShopArtSku = artikel.ShopSku;
                newUnicornArtikel.Action = ActionValue.Empty;
                newUnicornArtikel.Status = StatusValue.Synced;

                // Only non-null options are written. A null option leaves whatever value the
                // record already holds.
                if (artikel.Option1 != null)
                    newUnicornArtikel.Option1 = artikel.Option1.ToString();

                if (artikel.Option2 != null)
                    newUnicornArtikel.Option2 = artikel.Option2.ToString();

                if (artikel.Option3 != null)
                    newUnicornArtikel.Option3 = artikel.Option3.ToString();

                // Importiere Unterkategorien des Shops usw. in unicorn 2 
                if (artikel.PortalId.HasContent() && _connector.Supports(Features.ImportCategory))
                {
                    newUnicornArtikel.PortalId = artikel.PortalId;
                    var artikelSettings = Data.DataModel.UnicornModel.LoadSettings(_shop.UnicornShop, artikel);
                    // The stored settings are rewritten only when their PortalId differs, and
                    // PortalName is overwritten only with a non-empty value.
                    if (artikelSettings != null && artikelSettings.PortalId != artikel.PortalId)
                    {
                        artikelSettings.PortalId = artikel.PortalId;

                        if (artikel.PortalName.HasContent())
                            artikelSettings.PortalName = artikel.PortalName;

                        Data.DataModel.UnicornModel.Save(_shop.UnicornShop, artikel, artikelSettings);
                    }

                    TKategorie.AddKategorien(_wawi, _unicorn, artikel, _shop.UnicornShop, _shop.Settings); // Neu anlegen von Unterkategorien, die bisher nicht im Wawi angelegt worden sind.
                    // Categories without a Portalkategorie get the article's PortalId and
                    // PortalName as user values and are saved. A failure for one category is
                    // logged, and the loop goes on.
                    foreach (var kategorie in artikel.Kategorien)
                    {
                        try
                        {
                            var kategorieSettings = Data.DataModel.UnicornModel.LoadSettings(_shop.UnicornShop, kategorie);
                            if (kategorie.Portalkategorie == null)
                            {
                                kategorie.MultiPortalId.ValueUser = artikel.PortalId;
                                kategorie.MultiPortalName.ValueUser = artikel.PortalName;
                                kategorieSettings.Set(kategorie);
                                Data.DataModel.UnicornModel.Save(_shop.UnicornShop, kategorie, kategorieSettings);
                            }
                        }
                        catch (Exception ex)
                        { Log.Warning(ex); }
                    }

                    try
                    {

                        // The PortalId is recorded before the fetch, so a fetch that throws is not
                        // retried for later articles with the same PortalId.
                        if (artikel.PortalId.HasContent() && !portalIdAlreadyImported.Contains(artikel.PortalId))
                        {
                            ExceptionUtils.DoCatched(() => { portalIdAlreadyImported.Add(artikel.PortalId); });
                            // GetAttributesOld is tried first; only when it returns null or an
                            // empty collection does GetAttributes supply the attributes. Each
                            // attribute is created in its own try block, so one failure does not
                            // stop the others.
                            var categorieAttributes = _connector.GetAttributesOld(artikel.PortalId);
                            if (categorieAttributes != null && categorieAttributes.Count > 0)
                            {
                                foreach (var attribute in categorieAttributes)
                                {
                                    try
                                    {
                                        if (attribute.Key != null && attribute.Key.HasContent())
                                        {
                                            TAttribut.CreateNewWawiAttribute(_wawi, wawiShop, attribute.Key, _shop.Market.Name + " Attribut " + attribute.Key, attribute.Value, "unicorn 2: " + _shop.Market.Name, bestLanguage);
                                            createdAttribute = true;
                                        }
                                    }
                                    catch (Exception e)
                                    { Log.Warning(e, _shop.UnicornShop); }
                                }
                            }
                            else
                            {
                                var categorieAttributesNew = _connector.GetAttributes(artikel.PortalId);
                                if (categorieAttributesNew != null)
                                {
                                    foreach (WawiMarketplaceAttribute attribute in categorieAttributesNew)
                                    {
                                        try
                                        {
                                            TAttribut.CreateNewWawiAttribute(_wawi, wawiShop, attribute, "unicorn 2: " + _shop.Market.Name, bestLanguage);
                                            createdAttribute = true;
                                        }
                                        catch (Exception e)
                                        { Log.Warning(e, _shop.UnicornShop); }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, _shop.UnicornShop);
                    }
                }

                _unicorn.Save(newUnicornArtikel);

                foreach (ArtikelBild img in artikel.ArtikelBilder)
                {
                    // Each image gets its own record of type ArtikelBild, keyed by the article's
                    // WawiId and the image's WawiId and marked as existing and synced.
                    var newUnicornImg = new UArtikel
                    {
                        Playground = false,
                        WawiArtId = artikel.WawiId,
                        SubWawiArtId = img.WawiId,
                        ShopId = _shop.Id,
                        ShopArtId = img.ShopId,
                        ShopArtSku = artikel.ShopSku,
                        Type = nameof(ArtikelBild),
                        Condition = Condition.Existing,
                        Status = StatusValue.Synced,
                        Action = ActionValue.None
                    };

                    _unicorn.Save(newUnicornImg);
                }

                //If everything is right, save the Product
                TArtikelShop.AddArtikelToShop(_wawi, _unicorn, new WawiShop(shopSettings.ShopInsteadOfTrigger, ""), artikel, _shop.UnicornShop);


                // Each variant gets its record from UVariant.GetOrCreate, with shop ids, SKUs and
                // the parent's WawiId copied over and only non-null options applied. After saving,
                // its status is set to synced and the variant is linked to the shop like its
                // parent.
                foreach (WawiVakoArtikel variation in artikel.VakoArtikel)
                {
                    var newUnicornVariant = UVariant.GetOrCreate(_unicorn, _shop.UnicornShop, variation, true);

                    newUnicornVariant.ShopArtId = variation.ShopId;
                    newUnicornVariant.ShopSku = variation.ShopSku;
                    newUnicornVariant.ShopSubId = variation.ShopSubId;
                    newUnicornVariant.ShopSubSku = variation.ShopSubSku;
                    newUnicornVariant.SubWawiArtId = variation.WawiId;
                    newUnicornVariant.WawiArtId = variation.Parent.WawiId;
                    newUnicornVariant.Action = ActionValue.Empty;

                    if (variation.Option1 != null)
                        newUnicornVariant.Option1 = variation.Option1.ToString();

                    if (variation.Option2 != null)
                        newUnicornVariant.Option2 = variation.Option2.ToString();

                    _unicorn.Save(newUnicornVariant);

                    UVariant.SaveStatus(_unicorn, _shop.UnicornShop, variation, StatusValue.Synced);
                    TArtikelShop.AddArtikelToShop(_wawi, _unicorn, new WawiShop(shopSettings.ShopInsteadOfTrigger, ""), variation, _shop.UnicornShop);
                }

                // Skips the text and attribute import when the name, description and short
                // description are each empty or equal to the default placeholder and no attributes
                // exist. Because && binds tighter than ||, each field check is paired correctly.
                // Example: an article whose Name equals Constants.NameFolgt(), with empty
                // descriptions and null ArtikelAttribute, goes straight to the next article.
                if ((artikel.Name.HasContent() && artikel.Name != Constants.NameFolgt() || artikel.Beschreibung.HasContent() && artikel.Beschreibung != Constants.BeschreibungFolgt() ||
                     artikel.KurzBeschreibung.HasContent() && artikel.KurzBeschreibung != Constants.KurzBeschreibungFolgt() ||
                     artikel.ArtikelAttribute != null && artikel.ArtikelAttribute.Count > 0) == false) continue;
                {
                    if (artikel.Name.HasContent() && artikel.Name != Constants.NameFolgt())
                    {
                        try
                        {
                            // The question is asked only while saveArtikelName is null. OK counts
                            // as yes, and the answer is kept for the rest of this form's life.
                            if (!saveArtikelName.HasValue)
                            {
                                var dialogResult2 = MessageBoxUnicornWithButtons.Show(true,"Übernehmen", "Verwerfen",
                                    "Artikelnamen übernehmen",
                                    $"Sollen die Artikelnamen vom Marktplatz importiert werden ?\r\n\r\nEs werden KEINE Namen noch andere Daten überschrieben,\r\nsondern lediglich im Artikel für den Ausgabeweg {wawiShop.MarketplaceName} ergänzt.");
                                saveArtikelName = dialogResult2 == DialogResult.OK;
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e, _shop.UnicornShop);
                        }

                        try
                        {
                            if (saveArtikelName != null && saveArtikelName == true)
                            {
                                TArtikelBeschreibung.InsertOrUpdateText(_wawi, artikel, bestLanguage,
                                    ArtikelBeschreibungType.Name, artikel.Name, wawiShop);
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e, _shop.UnicornShop);
                        }
                    }

                    if (artikel.Beschreibung.HasContent() && artikel.Beschreibung != Constants.BeschreibungFolgt())
                    {
                        try
                        {
                            if (!saveArtikelBeschreibung.HasValue)
                            {
                                var dialogResult3 = MessageBoxUnicornWithButtons.Show(true,"Übernehmen",
                                    "Verwerfen", "Beschreibungen übernehmen",
                                    $"Sollen die Artikelbeschreibungen vom Marktplatz importiert werden ?\r\n\r\nEs werden KEINE Beschreibungen noch andere Daten überschrieben,\r\nsondern lediglich im Artikel für den Ausgabeweg {wawiShop.MarketplaceName} ergänzt.");
                                saveArtikelBeschreibung = dialogResult3 == DialogResult.OK;
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e, _shop.UnicornShop);
                        }

                        try
                        {
                            if (saveArtikelBeschreibung != null && saveArtikelBeschreibung == true)
                            {
                                // Line breaks become <br /> tags, with "\r\n" replaced before "\n"
                                // as in the CSV export.
                                TArtikelBeschreibung.InsertOrUpdateText(_wawi, artikel, bestLanguage,
                                    ArtikelBeschreibungType.Beschreibung,
                                    artikel.Beschreibung.Replace(Environment.NewLine, "<br />").Replace("\n", "<br />"),
                                    wawiShop);
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e, _shop.UnicornShop);
                        }
                    }

                    if (artikel.KurzBeschreibung.HasContent() && artikel.KurzBeschreibung !=
                        Constants.KurzBeschreibungFolgt())
                    {
                        try
                        {
                            if (!saveArtikelKurzBeschreibung.HasValue)
                            {
                                var dialogResult4 = MessageBoxUnicornWithButtons.Show(true,"Übernehmen",
                                    "Verwerfen", "Kurzbeschreibungen übernehmen",
                                    $"Sollen die Artikelkurzbeschreibungen vom Marktplatz importiert werden ?\r\n\r\nEs werden KEINE Kurzbeschreibungen noch andere Daten überschrieben,\r\nsondern lediglich im Artikel für den Ausgabeweg {wawiShop.MarketplaceName} ergänzt.");
                                saveArtikelKurzBeschreibung = dialogResult4 == DialogResult.OK;
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e, _shop.UnicornShop);
                        }
                        try
                        {
                            if (saveArtikelKurzBeschreibung != null && saveArtikelKurzBeschreibung == true)
                            {
                                // For short descriptions, only Environment.NewLine is converted.
                                TArtikelBeschreibung.InsertOrUpdateText(_wawi, artikel, bestLanguage,
                                    ArtikelBeschreibungType.KurzBeschreibung,
                                    artikel.KurzBeschreibung.Replace(Environment.NewLine, "<br />"), wawiShop);
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e, _shop.UnicornShop);
                        }
                    }

                    // The attribute question is asked only when the article actually has
                    // attributes. With an empty list, the stored choice is left as it is.
                    if (artikel.ArtikelAttribute != null)
                    {
                        try
                        {
                            if (artikel.ArtikelAttribute.Count > 0 && !saveArtikelAttribute.HasValue)
                            {
                                var dialogResult5 = MessageBoxUnicornWithButtons.Show(true,"Übernehmen", "Verwerfen",
                                    "Attribute übernehmen",
                                    $"Sollen die Artikelattribute vom Marktplatz importiert werden ?\r\n\r\nEs werden KEINE Artikelattribute noch andere Daten überschrieben,\r\nsondern lediglich im Artikel für den Shop {wawiShop.MarketplaceName} ergänzt.");
                                saveArtikelAttribute = dialogResult5 == DialogResult.OK;
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e, _shop.UnicornShop);
                        }

                        if (saveArtikelAttribute != null && saveArtikelAttribute == true)
                        {
                            foreach (var attribut in artikel.ArtikelAttribute)
                            {
                                try
                                {
                                    // An attribute needs both a title and a value. A definition
                                    // with the allowed values is created first, but only when
                                    // MöglicheWerte has entries; then the title and the value are
                                    // set on the article in two separate calls.
                                    if (attribut.Titel.HasContent() && attribut.Wert.HasContent())
                                    {
                                        if (attribut.MöglicheWerte != null && attribut.MöglicheWerte.Count > 0)
                                        {
                                            TAttribut.CreateNewWawiAttribute(_wawi, wawiShop, attribut.Titel,
                                                "durch unicorn 2 automatisch importiertes Attribut vom Marktplatz " +
                                                wawiShop.MarketplaceName, attribut.MöglicheWerte,
                                                "unicorn 2: " + wawiShop.MarketplaceName, bestLanguage);
                                        }

                                        TArtikelAttribut.SetAttributInWawiArticle(_wawi, wawiShop, artikel, attribut, attribut.Titel, bestLanguage);
                                        TArtikelAttribut.SetAttributInWawiArticle(_wawi, wawiShop, artikel, attribut, attribut.Wert, bestLanguage, artikelAttributTye: ArtikelAttributType.Wert);
                                    }
                                }
                                catch (Exception e)
                                {
                                    Log.Warning(e);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any other failure for this article is logged without shop context, and the loop
                // continues with the next article.
                Log.Warning(e);
            }
        }

        // Deletion runs only after all matched articles have been processed. Each delete call goes
        // through ExceptionUtils.DoCatched with empty callbacks, so results are not reported here.
        foreach (var artikel in _deleteArtikelList)
        {
            ExceptionUtils.DoCatched(() =>
            {
                _connector.DeleteeArtikel(artikel, x => { }, x => { });
            });
        }

        // Shown once per run when any category attribute was created: first a notice about
        // assigning the new attribute group, then a modal help form.
        if (createdAttribute)
        {
            try
            {
                MessageBoxUnicorn.Show(true,
                    "Es wurden kategoriespezifische Attribute in Wawi importiert.\r\n\r\nBitte ordnen Sie daher die Attribute der Gruppe\r\nunicorn 2: " + _shop.Market.Name + "\r\nbzw. ggf. auch bereits in anderen Gruppen vorher vorhandene Attribute\r\nim Anschluß umgehend Ihren Artikeln in Wawi zu\r\nund füllen Sie diese mit Werten.\r\n\r\nAndernfalls kann unicorn nicht abgleichen!");
                new FormHelp("Bitte lesen Sie nachfolgende Erkärung zur Attributszuordnung!", "http://help.example/attributzuordnen").ShowDialog();
            }
            catch (Exception e)
            {
                Log.Warning(e, _shop?.UnicornShop);
            }
        }

        // The form is closed on every path, including the immediate Save from the Shown handler.
        Close();
    }

    /// <summary>
    /// Flips both checkboxes of a row together, which keeps delete and ignore opposite. Example:
    /// delete true and ignore false become false and true. The casts rely on both cells holding
    /// bools, as FillDataGridViews and the bulk buttons set them.
    /// </summary>
    private void InvertCheckboxValues(int rowIndex)
    {
        dgvArticlesToDeleteOrIgnore.Rows[rowIndex].Cells[1].Value = !(bool)dgvArticlesToDeleteOrIgnore.Rows[rowIndex].Cells[1].Value;
        dgvArticlesToDeleteOrIgnore.Rows[rowIndex].Cells[2].Value = !(bool)dgvArticlesToDeleteOrIgnore.Rows[rowIndex].Cells[2].Value;
    }

    /// <summary>
    /// RowIndex -1 is the header row. Clicks in column 0 change nothing, and a click in either
    /// checkbox column flips the pair through InvertCheckboxValues.
    /// </summary>
    private void dgvArticlesToDeleteOrIgnore_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
        if (e.RowIndex == -1)
            return;

        if (e.ColumnIndex is 1 or 2)
            InvertCheckboxValues(e.RowIndex);
    }

    /// <summary>
    /// Starts Save with the current checkbox values; Save ends by closing the form.
    /// </summary>
    private void btnFinish_Click(object sender, EventArgs e)
    {
        Save();
    }

    /// <summary>
    /// Marks every row for deletion. Since Save reads only the delete column, this decides the
    /// outcome for every row that has a name.
    /// </summary>
    private void btnDeleteAll_Click(object sender, EventArgs e)
    {
        foreach (DataGridViewRow r in dgvArticlesToDeleteOrIgnore.Rows)
        {
            ((DataGridViewCheckBoxCell)r.Cells[1]).Value = true;
            ((DataGridViewCheckBoxCell)r.Cells[2]).Value = false;
        }
    }

    /// <summary>
    /// Marks every row as ignored, which sends all named articles down the ignore path in Save,
    /// where the follow-up warning can still move them to deletion.
    /// </summary>
    private void btnIgnoreAll_Click(object sender, EventArgs e)
    {
        foreach (DataGridViewRow r in dgvArticlesToDeleteOrIgnore.Rows)
        {
            ((DataGridViewCheckBoxCell)r.Cells[1]).Value = false;
            ((DataGridViewCheckBoxCell)r.Cells[2]).Value = true;
        }
    }
}
