/*
 * Manages the list of Rakuten API keys for one shop. LoadSettings fills the grid and the parallel
 * keys list from the shop's RakutenAccess and tries to create a marketplace connector. The add
 * button rejects duplicates and, when a connector exists, checks the key online behind a wait form
 * before adding it. The delete button column removes a row after the user confirms. SaveSettings
 * compares the grid with the stored keys and applies the additions and removals, so LoadSettings
 * must run first or saving returns false.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;

using DevExpress.XtraSplashScreen;

namespace Draderel.Controls.MarketAccess
{
  public partial class RakutenAccessPanel : MarketSpecificAccessPanel
  {
    private RakutenAccess _access;
    private ShopSettings _shopSettings;
    private MarketplaceConnector _connector;
    private List<string> keys;

    /// <summary>
    /// Equals the number of keys, because users cannot add grid rows directly.
    /// </summary>
    public int KeyCount => dgvApiKeys.Rows.Count;

    public override Marketplaces Market { get; } = Marketplaces.Rakuten;

    public RakutenAccessPanel() : base()
    {
      try
      {
        InitializeComponent();
        InitializeLanguage();
      }
      catch (Exception ex)
      {
        Log.Warning(ex);
        ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")));
        Application.Exit();
      }

      // Mirrors column 0 of the grid and is only used for duplicate checks when adding a key, so
      // both must be changed together.
      keys = new List<string>();
      dgvApiKeys.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.Orange;
    }

    private void InitializeLanguage()
    {
      btnAdd.Text = LanguageModel.GetText("txtAdd");
      lblHinweis.Text = LanguageModel.GetText("txtKeyEvery5000");
    }

    public override void LoadSettings(Shop shop)
    {
      _shopSettings = shop.Settings;
      _access = shop.Settings.Access.To<RakutenAccess>();

      foreach (string key in _access.Keys)
      {
        dgvApiKeys.Rows.Add(key, LanguageModel.GetText("txtDelete"));
        keys.Add(key);
      }
      // Leaves no row highlighted in the orange selection colour when the panel first appears.
      dgvApiKeys.ClearSelection();

      // A failure here is only logged; _connector then stays null and btnAdd_Click adds keys
      // without validating them.
      try
      {
        _connector = MarketplaceConnectors.Create(shop.UnicornShop);
        _connector.OnCreate();
      }
      catch(Exception e)
      {
        Log.Verbose(e);
      }
    }

    public override bool SaveSettings()
    {
      if (_access == null)
        return false;

      // Column 0 holds the key text; column 1 holds the delete button caption.
      List<string> apiKeys = dgvApiKeys.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()).ToList();

      // Example: stored {A, B} and grid {B, C} give newKeys {C} and oldKeys {A}, leaving the
      // stored keys as {B, C}.
      var newKeys = apiKeys.Except(_access.Keys).ToList();
      // ToList computes both differences before the loops below change _access.
      var oldKeys = _access.Keys.Except(apiKeys).ToList();

      foreach (var newKey in newKeys)
      {
        _access.Add(newKey);
      }
      foreach (var oldKey in oldKeys)
      {
        _access.Remove(oldKey);
      }
      return true;
    }

    private void btnAdd_Click(object sender, EventArgs e)
    {
      // Empty input is ignored without a message.
      if (txeApiKey.Text.Length > 0)
      {
        // Uses case-sensitive ordinal string equality, so keys that differ only in case count as
        // different.
        if (keys.Contains(txeApiKey.Text))
        {
          MessageBoxUnicorn.Show(LanguageModel.GetText("txtKeyAlreadyExists"));
          return;
        }

        if(_connector != null)
        {
          // Errors while setting up the wait form are only logged, so validation still runs.
          try
          {
            SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
            SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
            SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtCheckAPIKey"));
            SplashScreenManager.Default.SplashFormStartPosition = DevExpress.XtraSplashScreen.SplashFormStartPosition.CenterParent;
            SplashScreenManager.Default.SplashFormLocation = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
          }
          catch(Exception ex)
          {
            Log.Verbose(ex);
          }
          // Only the API key is passed; every other credential argument is null.
          if (!_connector.ValidateCredentials(txeApiKey.Text, null, null, null, null, null, null, null, null, null))
          {
            ExceptionUtils.DoCatched(() =>SplashScreenManager.CloseForm(false));
            MessageBoxUnicorn.Show(LanguageModel.GetText("txtApiKeyInvalid"));
            return;
          }

          // A successful check resets the shop's stored credential failure counter.
          _shopSettings.MarketCredentialFailureCount = 0;

          ExceptionUtils.DoCatched(() =>SplashScreenManager.CloseForm(false));
        }

        dgvApiKeys.Rows.Add(txeApiKey.Text, LanguageModel.GetText("txtDelete"));
        keys.Add(txeApiKey.Text);
        // Clearing the box readies it for the next key.
        txeApiKey.Text = string.Empty;
      }
    }

    private void dgvApiKeys_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
      // Only clicks in the button column (index 1) are handled; clicks on the key text do nothing.
      if (e.ColumnIndex == 1)
      {
        DialogResult result = MessageBoxUnicornWithButtons.Show(LanguageModel.GetText("txtDelete"), LanguageModel.GetText("txtNo"),
          LanguageModel.GetText("txtRemoveKey"), 
          String.Format(LanguageModel.GetText("txtQuestionRemoveRakutenKey") + "\r\n\r\n", dgvApiKeys.Rows[e.RowIndex].Cells[0].Value));

        // Any result other than OK keeps the key.
        if (result != DialogResult.OK)
          return;

        // The key is read from the row before the row is removed.
        keys.Remove(dgvApiKeys.Rows[e.RowIndex].Cells[0].Value.ToString());
        dgvApiKeys.Rows.Remove(dgvApiKeys.Rows[e.RowIndex]);
      }
    }
  }
}
