/*
 * Copies the shop-settings panel's editor values into the shop's Settings object when the user
 * saves, then returns the same Shop instance. Along the way it may rename the shop in the Wawi
 * database and write customer-group assignments there. A local needFlaging flag collects changes
 * that affect articles, such as source shops, customer groups and stock limits. If any are found,
 * all articles of the shop are rescheduled for a refresh behind a wait screen. Three static
 * InitControl overloads set a button, combo box or check box's enabled state and tooltip in one
 * call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Utils;
using JTL = Draderel.Wawi.JTL;

namespace Draderel.Controls
{
    public partial class PanelShopSettings : UserControl
    {
        #region methods

        /// <summary>
        /// Writes the settings in place and returns _shop whether or not anything changed.
        /// ShopNeedsRefresh is set by comparing against the _original fields, while needFlaging
        /// compares against the values held in settings before this call.
        /// </summary>
        public Shop Save()
        {
            // With a wrong Wawi database or version, no setting is touched and the shop comes back
            // unchanged.
            if (_shop.WawiDbWrong || _shop.WawiVersionWrong)
            {
                return _shop;
            }

            var settings = _shop.Settings;

            var shopGuiName = txbShopOverviewShopName.Text;
            // An empty name box, or a name equal to the current one, skips both the Wawi rename
            // and the in-memory rename.
            if (shopGuiName.HasContent() && _shop.Name != shopGuiName)
            {
                var id = settings.ShopInsteadOfTrigger;
                // The Wawi TShop row is renamed only when ShopInsteadOfTrigger holds a positive
                // id. The Unicorn name below is updated either way.
                if (id > 0)
                {
                    using (var wawi = new DatabaseConnector(settings.JtlAccess))
                    {
                        JTL.NewTable.TShop.Rename(wawi, id, "unicorn 2: " + shopGuiName);
                    }
                }

                _shop.UnicornShop.Name = shopGuiName;
            }

            settings.ShopAktiv = cheShopActive.Checked;
            // Both flags take the same checkbox value.
            settings.CredentialFailureShopWasActiveBefore = cheShopActive.Checked;

            // Set to true unconditionally; no editor controls it.
            settings.UseZahlungsartFromMarketplace = true;
            settings.ZahlungUebernehmen = cheUseMarketplaceZahlung.Checked;

            settings.ZahlungsartNichtAendern = cheZahlungsartNichtAendern.Checked;
            settings.SyncArtikel = cheShopSyncModeArticle.Checked;
            // Searching for new articles follows the article-sync checkbox.
            settings.SearchNewArtikel = settings.SyncArtikel;
            settings.SyncKategorien = cheShopSyncModeCategory.Checked;
            settings.SyncBestellungen = cheShopSyncModeOrder.Checked;

            settings.InvoiceUpload = cheInvoiceUpload.Checked;
            settings.RefundUpload = cheRefundUpload.Checked;
            settings.FileWatcherPatch = txeDocumentPathUpload.Text;

            settings.RechnungInWawiErzeugen = cheInvoiceDataDownload.Checked;
            settings.RechnungsFileHerunterladen = cheInvoiceFileDownload.Checked;
            settings.RechnungsDateiLokalPathToStore = txeDocumentPathDownload.Text;

            settings.BestellungArt = (ShopSettings.BestellungArtEnum)gbxBestellungArtChoice.EditValue;
            // Unboxing to long succeeds only if EditValue holds a boxed long; any other boxed type
            // throws InvalidCastException.
            settings.BestellungZeitraum = (long)gbxOrderLookupIntervall.EditValue;

            settings.UseMarketplaceOrderId = cheUseMarketplaceOrderId.Checked;
            settings.UseMarketplaceOrderIdStrategy = cheUseMarketplaceOrderIdStrategy.Checked
                ? ShopSettings.UseMarketplaceOrderIdStrategyEnum.One2Many
                : ShopSettings.UseMarketplaceOrderIdStrategyEnum.One2One;
            settings.UseMarketplaceCustomerId = cheUseMarketplaceCustomerId.Checked;

            var needFlaging = false;
            if (cbxGetArticleDetails.Enabled && cbxGetArticleDetails.SelectedItem != null)
            {
                // Maps the displayed name back to its id. The first entry with that name wins; if
                // none matches, Key is the key type's default value.
                var id = _dictShopIdName.FirstOrDefault(x => x.Value.Equals(cbxGetArticleDetails.SelectedItem.ToString())).Key;

                if (settings.ArticleDetailsFromShop != id)
                {
                    needFlaging = true;
                }

                settings.ArticleDetailsFromShop = id;

                // needFlaging above reacts to any change against the current setting, while this
                // compares with the value recorded in _originalArticleDetailsFromShop.
                if (_originalArticleDetailsFromShop != settings.ArticleDetailsFromShop)
                {
                    ShopNeedsRefresh = true;
                }
            }

            if (cbxOrderAsShop.Enabled && cbxOrderAsShop.SelectedItem != null)
            {
                var id = _dictShopIdName.FirstOrDefault(x =>
                    x.Value.Equals(cbxOrderAsShop.SelectedItem.ToString())).Key;

                if (settings.OrderAsShop != id)
                {
                    needFlaging = true;
                }

                settings.OrderAsShop = id;

                if (_originalOrderAsShop != settings.OrderAsShop)
                {
                    ShopNeedsRefresh = true;
                }
            }

            // First() needs at least one customer group in the dictionary. Its key is kept only
            // when the lookup below throws, e.g. on a null SelectedItem; an unmatched name yields
            // the default key instead.
            var newPreisAusKundengruppe = _dictKundengruppeIdName.First().Key;
            try
            {
                newPreisAusKundengruppe = _dictKundengruppeIdName.FirstOrDefault(x =>
                    x.Value.Equals(cbxPreisAusKundengruppe.SelectedItem.ToString())).Key;
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
            if (settings.PreisAusKundengruppe != newPreisAusKundengruppe)
            {
                // The group is written for the shop whose id is ArticleDetailsFromShop, the value
                // assigned earlier in this method.
                DatabaseConnector.DoWithWawi(_shop.UnicornShop, wawi =>
                {
                    JTL.NewTable.TShopKundenGruppe.SetSpecificGroupToShop(wawi,
                        new JTL.NewTable.TShop { Id = settings.ArticleDetailsFromShop },
                        newPreisAusKundengruppe);
                });

                needFlaging = true;
            }
            settings.PreisAusKundengruppe = newPreisAusKundengruppe;

            var newNeukundenKundengruppe = _dictKundengruppeIdName.First().Key;
            try
            {
                newNeukundenKundengruppe = _dictKundengruppeIdName.FirstOrDefault(x =>
                    x.Value.Equals(cbxNeukundenKundengruppe.SelectedItem.ToString())).Key;
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
            if (settings.NeukundenKundengruppe != newNeukundenKundengruppe)
            {
                // Uses the same call and shop id as the price group above, passing the
                // new-customer group instead.
                DatabaseConnector.DoWithWawi(_shop.UnicornShop, wawi =>
                {
                    JTL.NewTable.TShopKundenGruppe.SetSpecificGroupToShop(wawi,
                        new JTL.NewTable.TShop { Id = settings.ArticleDetailsFromShop },
                        newNeukundenKundengruppe);
                });

                needFlaging = true;
            }
            settings.NeukundenKundengruppe = newNeukundenKundengruppe;

            // Only the price group sets ShopNeedsRefresh; a changed new-customer group only
            // triggers flagging.
            if (_originalPreisAusKundengruppe != settings.PreisAusKundengruppe)
            {
                ShopNeedsRefresh = true;
            }

            settings.UsePlayground = cheUsePlayground.Checked;

            // The marketplace sub-panel saves its own settings first and is then detached from its
            // group box.
            panelMarketSettings?.SaveSettings();
            if (panelMarketSettings != null)
            {
                grpMarketplaceSettings.Controls.Remove(panelMarketSettings);
            }

            // The selected text is compared with localized captions, mapping them in order to 0, 1
            // and 2. Any other text throws here, after the settings above have already been
            // written.
            var cbxSelectedItem = cbxPayment.SelectedItem.ToString();
            if (cbxSelectedItem == LanguageModel.GetText("txtTakeFromMP"))
            {
                settings.Zahlungsart = 0L;
            }
            else if (cbxSelectedItem == LanguageModel.GetText("txtUseMpSpecific"))
            {
                settings.Zahlungsart = 1L;
            }
            else if (cbxSelectedItem == LanguageModel.GetText("txtUseJustMP"))
            {
                settings.Zahlungsart = 2L;
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }

            try
            {
                // If the color conversion throws, a fixed default value is stored instead.
                settings.OrderColor = cpeOrderColor.Color.ToDec();
            }
            catch (Exception e)
            {
                Log.Warning(e);
                settings.OrderColor = 16777215L;
            }

            long lMaximumStock = 0;
            try
            {
                // Text that is not an integer, e.g. "abc" or an empty box, leaves the value at 0;
                // "25" gives 25.
                lMaximumStock = Convert.ToInt64(txeMaximumStock.Text);
            }
            catch
            {
                // wurscht
            }

            // A changed maximum stock requires reflagging, because the articles sent to the shop
            // depend on it.
            if (settings.MaximumStock != lMaximumStock)
            {
                needFlaging = true;
            }

            settings.MaximumStock = lMaximumStock;

            long lDefautStock = 0;
            try
            {
                // Parsed the same way as the maximum stock: text that is not an integer becomes 0.
                lDefautStock = Convert.ToInt64(txeDefaultStock.Text);
            }
            catch
            {
                // wurscht
            }

            if (settings.NoStockPolicyDefaultStock != lDefautStock)
            {
                needFlaging = true;
            }

            settings.NoStockPolicyDefaultStock = lDefautStock;


            // The selected index is cast directly, so the combo items must be in enum order. With
            // nothing selected, -1 is stored.
            settings.CompleteUpdateIntervall = (ShopSettings.CompleteUpdateIntervallEnum)cbxAutoCompleteUpdate.SelectedIndex;
            settings.KonfigartikelMode = (ShopSettings.KonfigartikelModeEnum)cbxKonfigArticleMode.SelectedIndex;

            settings.InheritAttributeToParent = cheInheritAttributes.Checked;

            // The old connector always disables the workflow and clears its assembly path.
            if (_shop.Wawi.IsOldConnector)
            {
                settings.UseJTLWorkflow = false;
                settings.JTLWorkflowAssemblyPath = string.Empty;
            }
            else
            {
                try
                {
                    // The checkbox counts only when a non-blank path points to an existing file.
                    // Otherwise, or if the check throws, the workflow is turned off and the path
                    // cleared.
                    if (!string.IsNullOrWhiteSpace(settings.JTLWorkflowAssemblyPath) &&
                        File.Exists(settings.JTLWorkflowAssemblyPath))
                    {
                        settings.UseJTLWorkflow = cheUseWorkflow.Checked;
                    }
                    else
                    {
                        settings.UseJTLWorkflow = false;
                        settings.JTLWorkflowAssemblyPath = string.Empty;
                    }
                }
                catch
                {
                    settings.UseJTLWorkflow = false;
                    settings.JTLWorkflowAssemblyPath = string.Empty;
                }
            }

            // Flagging runs before the remaining settings below are assigned. Failures of the wait
            // screen or of the reschedule are logged and the save carries on.
            if (needFlaging)
            {
                try
                {
                    FormWaitScreen.Show(text: LanguageModel.GetText("txtArticlesWillBeFlaged"));
                }
                catch (Exception e)
                {
                    Log.Verbose(e);
                }

                try
                {
                    DatabaseConnector.DoWith(unicorn =>
                    {
                        // Reschedules the shop's articles with RefreshToShop, using
                        // "PanelShopSettings.Save" as the caller tag.
                        UArtikel.ReSchedule(unicorn,
                            _shop.UnicornShop,
                            ActionValue.RefreshToShop,
                            "PanelShopSettings.Save"
                        );
                    }, new UnicornLogin());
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
            }

            settings.ForceSerial = cheForceSerial.Checked;
            settings.AutoStornoOnStockout = cheAutoStorno.Checked;
            settings.UseBestellHinweisInsteadOfAnmerkung = cheHinweisInsteadOfAnmerkung.Checked;

            settings.LoadMerkmale = cheLoadMerkmale.Checked;
            settings.DontSendStorno = cheDontSendStorno.Checked;

            settings.ForwardPriorityOrders = cheForwardPriority.Checked;
            settings.UseShopBackgroundWorker = cheUseShopBackgroundWorker.Checked;

            settings.ConsiderStockPolicy = cheConsiderStockPolicy.Checked;

            // Unlike the stock fields, these limits are parsed without a catch, so text that is
            // not an integer throws out of Save.
            settings.ShopDeactivationLimit = Convert.ToInt32(txeShopDeactivationLimit.Text);
            settings.ShopActivationLimit = Convert.ToInt32(txeShopActivationLimit.Text);

            settings.PushErrorToWawi = chePushErrorToWawi.Checked;
            settings.RetourenAnMPUebertragen = cheRetourenAnMPUebertragen.Checked;
            settings.RetourenStartdate = _retourStartDate;
            settings.OnlySetCompleteVersendetOrders = cheOnlySetCompleteVersendetOrders.Checked;
            settings.AlwaysSetAsCompleteVersendet = cheAlwaysSetAsCompleteVersendet.Checked;

            settings.ExternalMarketplaceOrderIdSuffix = txbOrderSuffix.Text;
            // The checkbox is phrased as deactivation, so its value is inverted.
            settings.EnableRequestHash = !cheDeactivateRequestHash.Checked;


            TryUtils.DoCatched(() =>
            {
                // Detaches the returns checkbox handler as the save finishes. Any error from the
                // removal is left to TryUtils.DoCatched.
                cheRetourenAnMPUebertragen.CheckedChanged -= CheRetourenAnMPUebertragenOnCheckedChanged;
            });

            return _shop;
        }

        /// <summary>
        /// A button's tooltip is shown only when the button is disabled and tooltip text is given.
        /// In every other case the tooltip is cleared.
        /// </summary>
        private static void InitControl(SimpleButton control, bool enable, string toolTip = "")
        {
            control.Enabled = enable;
            if (!enable && !string.IsNullOrEmpty(toolTip))
            {
                control.ToolTip = toolTip;
                control.ShowToolTips = true;
            }
            else
            {
                control.ToolTip = "";
                control.ShowToolTips = false;
            }
        }

        /// <summary>
        /// Unlike the button overload, a non-empty tooltip is shown whether the combo box is
        /// enabled or not.
        /// </summary>
        private static void InitControl(ComboBoxEdit control, bool enable, string toolTip = "")
        {
            control.Enabled = enable;
            if (!string.IsNullOrEmpty(toolTip))
            {
                control.ToolTip = toolTip;
                control.ShowToolTips = true;
            }
            else
            {
                control.ToolTip = "";
                control.ShowToolTips = false;
            }
        }

        private static void InitControl(CheckEdit control, bool enable, bool check = false, string toolTip = "")
        {
            // A disabled check box is always unchecked, so its saved value reads false. When
            // enabled, it takes the check argument.
            if (enable)
            {
                control.Enabled = true;
                control.Checked = check;
            }
            else
            {
                control.Checked = false;
                control.Enabled = false;
            }

            // As with the combo box, the tooltip is shown whenever text is given, regardless of
            // the enabled state.
            if (!string.IsNullOrEmpty(toolTip))
            {
                control.ToolTip = toolTip;
                control.ShowToolTips = true;
            }
            else
            {
                control.ToolTip = "";
                control.ShowToolTips = false;
            }
        }

        #endregion
    }
}
