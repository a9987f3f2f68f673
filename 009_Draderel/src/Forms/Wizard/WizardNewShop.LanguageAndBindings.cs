/*
 * Fills the new-shop wizard's pages, buttons, check boxes, labels, grid columns and progress
 * panels with text looked up by key through LanguageModel.GetText. It also binds two lookup
 * editors to read-only string dictionaries from PanelAdvancedShopSettings, so that each entry's
 * key becomes the stored value and its value the text the user sees. When the form loads, the
 * drop-down columns of both editors are built from that bound data, and the header and key column
 * are hidden. The binding must therefore be in place before OnLoad runs, because the column step
 * reads the data source and the ValueMember set during binding.
 */
using System;
using Draderel.Controls;
using Draderel.Data;
using Draderel.Forms.Templates;

namespace Draderel.Forms.Wizard
{
    public partial class WizardNewShop : FormPopupTemplate
    {
        /// <summary>
        /// Assigns every user-facing caption from a language key in one pass, so switching the
        /// language model changes the whole wizard without touching the designer layout; only these
        /// assignments set the texts, so a control missing here keeps its designer text.
        /// </summary>
        private void InitializeLanguage()
        {
            Text = LanguageModel.GetText("txtAddShop");
            // The leading line break pushes the introduction below the page's title area; the same
            // value is assigned again further down, and that later assignment is the one that
            // remains.
            welcomeWizardPage1.IntroductionText = $"\r\n{LanguageModel.GetText("txtWizardShopIntroductionText")}";
            btnArtikelFilter.Text = LanguageModel.GetText("txtConfigFilter");
            btnBenachrichtigungEMailSettings.Text = LanguageModel.GetText("txtMailSettings");
            // The five shipping-cost-group buttons share one translated label and differ only by
            // the number appended after a space, e.g. a label of "Shipping cost group" yields
            // "Shipping cost group 1" through "Shipping cost group 5".
            btnShippingGroup1.Text = $"{LanguageModel.GetText("txtShippingcostgroup")} 1";
            btnShippingGroup2.Text = $"{LanguageModel.GetText("txtShippingcostgroup")} 2";
            btnShippingGroup3.Text = $"{LanguageModel.GetText("txtShippingcostgroup")} 3";
            btnShippingGroup4.Text = $"{LanguageModel.GetText("txtShippingcostgroup")} 4";
            btnShippingGroup5.Text = $"{LanguageModel.GetText("txtShippingcostgroup")} 5";
            btnTemplate.Text = LanguageModel.GetText("txtConfigTemplate");
            // Check boxes take their text from Properties.Caption rather than Text, which is where
            // these editors display the label beside the box.
            cheAddMarketplaceName.Properties.Caption = LanguageModel.GetText("txtAddMarketplaceName");
            cheArtikelPortalkat.Properties.Caption = LanguageModel.GetText("txtAskAutomaticPortalcategoryFinder");
            cheBenachrichtigungUseEMail.Properties.Caption = LanguageModel.GetText("txtSendSMS1");
            cheBenachrichtigungUseSms.Properties.Caption = LanguageModel.GetText("txtSendSMS1");
            cheBestellNr.Properties.Caption = LanguageModel.GetText("txtTakeMarketplaceOrderNumber");
            cheCheckLieferadressen.Properties.Caption = LanguageModel.GetText("txtValidateDeliveryAddress");
            cheCurrency.Properties.Caption = LanguageModel.GetText("txtConvertCurrencyAutomatic");
            cheEANVerwaltung.Properties.Caption = LanguageModel.GetText("txtUseEanVerwaltungShort");
            cheEditable.Properties.Caption = LanguageModel.GetText("txtJustEditableOrders");
            cheFunctionArticle.Properties.Caption = LanguageModel.GetText("txtArticles");
            cheFunctionCategories.Properties.Caption = LanguageModel.GetText("txtCategories");
            cheFunctionOrder.Properties.Caption = LanguageModel.GetText("txtOrders");
            cheHTMLErase.Properties.Caption = LanguageModel.GetText("txtRemoveHTMLFromDescription");
            cheKatalogdaten.Properties.Caption = LanguageModel.GetText("txtUseKatalogdatenShort");
            chePending.Properties.Caption = LanguageModel.GetText("txtPendingAndEditableOrders");
            cheShopAktiv.Properties.Caption = LanguageModel.GetText("txtChooseShopActiveShort");
            cheSuppressActualyze.Properties.Caption = LanguageModel.GetText("txtSuppressArticleActualisation");
            cheTextspinning.Properties.Caption = LanguageModel.GetText("txtUseTextspinningShort");
            cheTranslate.Properties.Caption = LanguageModel.GetText("txtTranslateAutomatic");
            colLieferzeitWawi.HeaderText = LanguageModel.GetText("txtDeliveryTimeWawi");
            colMapping.HeaderText = "Versandkostengruppe / Versandgruppe";
            colVersandklasseWawi.HeaderText = LanguageModel.GetText("txtShippingClassWawi");
            // Ends with a colon and two line breaks so that any summary text appended after this
            // prefix starts on its own paragraph below the heading.
            completionWizardPage1.FinishText = $"{LanguageModel.GetText("txtWizardShopFinishHereIsSummary")}:\r\n\r\n";
            completionWizardPage1.Text = $"{LanguageModel.GetText("txtFertig")}!";
            dataGridViewComboBoxColumn1.HeaderText = LanguageModel.GetText("txtMinDeliveryTime");
            grpArtikelPortalkat.Text = LanguageModel.GetText("txtPortalcategory");
            grpBestellnummer.Text = LanguageModel.GetText("txtOrderNumber");
            grpEMail.Text = LanguageModel.GetText("txtMail");
            grpIcecat.Text = LanguageModel.GetText("txtIceCatOptional");
            grpMarketname.Text = LanguageModel.GetText("txtMarketplaceName");
            grpOrderState.Text = LanguageModel.GetText("txtOrderState");
            grpSMS.Text = LanguageModel.GetText("txtSMS");
            grpSuppressActualyze.Text = LanguageModel.GetText("txtArticleActualyze");
            // Labels that introduce an input or a list get a colon appended after the translated
            // text, so the language entries themselves are expected to carry no trailing colon.
            label1.Text = $"{LanguageModel.GetText("txtPleaseConfigMarketplaceSettings")}:";
            label2.Text = $"{LanguageModel.GetText("txtPleaseMapShippingClasses")}:";
            label3.Text = LanguageModel.GetText("txtWizardShopVersandkostengruppeInfo");
            label4.Text = LanguageModel.GetText("txtStandard");
            label5.Text = LanguageModel.GetText("txtWizardShopPaymentmethodInfo");
            label6.Text = LanguageModel.GetText("txtPleaseMapCategories");
            label7.Text = LanguageModel.GetText("txtSendSMS2_YES");
            lblArtikel1.Text = LanguageModel.GetText("txtWizardShopArticle1");
            lblArtikel2.Text = LanguageModel.GetText("txtWizardShopPriceAdaptionInfo");
            lblArtikel3.Text = LanguageModel.GetText("txtWizardShopArticle3");
            lblArtikel4.Text = LanguageModel.GetText("txtAskRemoveHtml");
            lblArtikel5.Text = LanguageModel.GetText("txtWizardShopArticle5");
            lblArtikel6.Text = LanguageModel.GetText("txtWizardShopArticle6");
            lblArtikel7.Text = LanguageModel.GetText("txtWizardShopArticle7");
            lblArtikel8.Text = LanguageModel.GetText("txtWizardShopArticle8");
            lblBenachrichtigung.Text = LanguageModel.GetText("txtAddonBenachrichtigung");
            // Each add-on page reuses the same "not ordered" short text, so changing that one
            // language entry updates the notice on every add-on page at once.
            lblBenachrichtigung2.Text = LanguageModel.GetText("txtAddonNotOrderedShort");
            lblBenachrichtigung3.Text = LanguageModel.GetText("txtWizardShopBenachrichtigung3");
            lblBenachrichtigung4.Text = LanguageModel.GetText("txtSMSCost");
            lblBenachrichtigung5.Text = LanguageModel.GetText("txtSendSMS2_NO");
            lblBeschreibung4.Text = LanguageModel.GetText("txtWizardShopBenachrichtigung4");
            lblBeschreibung5.Text = LanguageModel.GetText("txtWizardShopBenachrichtigung5");
            lblBestellung1.Text = LanguageModel.GetText("txtAskTakeMarketplaceOrderNumber");
            lblBestellung2.Text = LanguageModel.GetText("txtWizardShopBenachrichtigung2");
            lblBestellung3.Text = LanguageModel.GetText("txtWizardShopBestellung3");
            lblDifferenceLimit.Text = LanguageModel.GetText("txtDifferenceLimitWizard");
            lblEANVerwaltung.Text = LanguageModel.GetText("txtAddonEANVerwaltung");
            lblEANVerwaltung2.Text = LanguageModel.GetText("txtAddonNotOrderedShort");
            lblEANVerwaltung3.Text = LanguageModel.GetText("txtAskUseEANVerwaltung");
            lblEnabledFunctionsDescription.Text = LanguageModel.GetText("txtChooseSyncmode");
            lblIcecatPass.Text = $"{LanguageModel.GetText("txtPass")}:";
            lblIcecatUser.Text = $"{LanguageModel.GetText("txtUser")}:";
            lblIcecatlanguage.Text = $"{LanguageModel.GetText("txtMainLanguage")}:";
            lblKatalogdaten.Text = LanguageModel.GetText("txtAddonKatalogdaten");
            lblKatalogdaten2.Text = LanguageModel.GetText("txtAddonNotOrderedShort");
            lblKatalogdaten3.Text = LanguageModel.GetText("txtAskUseKatalogdaten");
            lblKatalogdaten4.Text = $"{LanguageModel.GetText("txtIceCatCredentials")}:";
            lblKatalogdatenIntervall.Text = $"{LanguageModel.GetText("txtSearchIntervall")}:";
            lblLieferzeiten1.Text = LanguageModel.GetText("txtPleaseMapLieferzeiten");
            lblMarketplaceHeader.Text = $"{LanguageModel.GetText("txtPleaseMapShopToMarketplaceCredentials")}:";
            lblPortalkat1.Text = LanguageModel.GetText("txtPleaseMapPortalcategories");
            lblPortalkat2.Text = LanguageModel.GetText("txtPleaseMapOptionalPortalcategories");
            lblSMSSender.Text = $"{LanguageModel.GetText("txtSMSSender")}:";
            lblSMSSenderMaxChars.Text = LanguageModel.GetText("txtMax11CharsShort");
            lblShopAktivDescription.Text = LanguageModel.GetText("txtChooseShopActive");
            lblShopname.Text = $"{LanguageModel.GetText("txtShopname")}:";
            lblShopnameDescription.Text = LanguageModel.GetText("txtChooseShopname");
            lblSuppressAcutalyze.Text = LanguageModel.GetText("txtArticleOnlyActualyze1");
            lblSuppressAcutalyzeDo.Text = LanguageModel.GetText("txtArticleOnlyActualyze2");
            lblTextspining2.Text = LanguageModel.GetText("txtAddonNotOrderedShort");
            lblTextspinning.Text = LanguageModel.GetText("txtAddonTextspinning");
            lblTextspinning3.Text = LanguageModel.GetText("txtAskUserTextspinning");
            lblWawiZugangDescription.Text = LanguageModel.GetText("txtWawiZugangDescription");
            lblWelcome4.Text = LanguageModel.GetText("txtWizardShopWelcome4");
            lblWelcome5.Text = LanguageModel.GetText("txtWizardIntro5");
            lblWelcome6.Text = LanguageModel.GetText("txtWizardIntro8");
            lblwelcome2.Text = LanguageModel.GetText("txtWizardIntro6");
            lblwelcome3.Text = LanguageModel.GetText("txtWizardIntro7");
            // Each loading panel shows a shared "please wait" caption with a description naming
            // what is being fetched; the three category panels use identical texts.
            pbLoadCategories.Caption = LanguageModel.GetText("txtPleaseWait");
            pbLoadCategories.Description = LanguageModel.GetText("txtCategoriesLoading");
            pbLoadCategories2.Caption = LanguageModel.GetText("txtPleaseWait");
            pbLoadCategories2.Description = LanguageModel.GetText("txtCategoriesLoading");
            pbLoadCategories3.Caption = LanguageModel.GetText("txtPleaseWait");
            pbLoadCategories3.Description = LanguageModel.GetText("txtCategoriesLoading");
            pbLoadLieferzeiten.Caption = LanguageModel.GetText("txtPleaseWait");
            pbLoadLieferzeiten.Description = LanguageModel.GetText("txtDeliveryTimeLoading");
            // NullValuePrompt is the grey hint shown while the editor is empty, so the Icecat
            // credential and SMS sender boxes carry no label text inside them once a value is
            // entered.
            txtIcecatFullPassword.Properties.NullValuePrompt = LanguageModel.GetText("txtIceCatPassword");
            txtIcecatFullUsername.Properties.NullValuePrompt = LanguageModel.GetText("txtIceCatUsername");
            txtSmsAbsender.Properties.NullValuePrompt = LanguageModel.GetText("txtSMSSender");
            welcomeWizardPage1.IntroductionText = $"\r\n{LanguageModel.GetText("txtWizardShopIntroductionText")}";
            welcomeWizardPage1.Text = LanguageModel.GetText("txtWizardShop");
            wpAllgemein.DescriptionText = LanguageModel.GetText("txtConfigGenerelSettings");
            wpAllgemein.Text = LanguageModel.GetText("txtGeneral");
            wpArtikelAllgemein.DescriptionText = LanguageModel.GetText("txtConfigArticlesStep4");
            wpArtikelAllgemein.Text = LanguageModel.GetText("txtArticles");
            wpArtikelAllgemein2.DescriptionText = LanguageModel.GetText("txtConfigArticlesStep5");
            wpArtikelAllgemein2.Text = LanguageModel.GetText("txtArticles");
            // The four add-on pages are labelled with step texts one to four in the order
            // Textspinning, Katalogdaten, EAN management and notification, which should match the
            // order in which they appear in the wizard.
            wpBenachrichtigung.DescriptionText = LanguageModel.GetText("txtStep4of4");
            wpBenachrichtigung.Text = LanguageModel.GetText("txtAddons");
            wpBestellungen1.DescriptionText = LanguageModel.GetText("txtConfigOrdersStep1");
            wpBestellungen1.Text = LanguageModel.GetText("txtOrders");
            wpBestellungen2.DescriptionText = LanguageModel.GetText("txtConfigOrdersStep2");
            wpBestellungen2.Text = LanguageModel.GetText("txtOrders");
            wpEANVerwaltung.DescriptionText = LanguageModel.GetText("txtStep3of4");
            wpEANVerwaltung.Text = LanguageModel.GetText("txtAddons");
            wpKatalogdaten.DescriptionText = LanguageModel.GetText("txtStep2of4");
            wpKatalogdaten.Text = LanguageModel.GetText("txtAddons");
            wpKategorieMapping.DescriptionText = LanguageModel.GetText("txtMapCategories");
            wpKategorieMapping.Text = LanguageModel.GetText("txtCategoryMapping");
            wpLieferzeiten.DescriptionText = LanguageModel.GetText("txtMapDeliveryTime");
            wpLieferzeiten.Text = LanguageModel.GetText("txtDeliveryTimeMapping");
            wpMarktplatzEinstellungen.DescriptionText = LanguageModel.GetText("txtConfigMarketplaceSettings");
            wpMarktplatzEinstellungen.Text = LanguageModel.GetText("txtMarketplaceSettings");
            wpMarktplatzZugang.DescriptionText = LanguageModel.GetText("txtPleaseConfigMarketplaceConnection");
            wpMarktplatzZugang.Text = LanguageModel.GetText("txtMarketplaceConnection");
            wpPortalOptional.DescriptionText = LanguageModel.GetText("txtMapPortalcategoriesStep2");
            wpPortalOptional.Text = LanguageModel.GetText("txtPortalcategories");
            wpPortalRequired.DescriptionText = LanguageModel.GetText("txtMapPortalcategoriesStep1");
            wpPortalRequired.Text = LanguageModel.GetText("txtPortalcategories");
            wpTemplates.DescriptionText = LanguageModel.GetText("txtConfigArticlesStep3");
            wpTemplates.Text = LanguageModel.GetText("txtArticles");
            wpTextspinning.DescriptionText = LanguageModel.GetText("txtStep1of4");
            wpTextspinning.Text = LanguageModel.GetText("txtAddons");
            wpVersandklassenMapping.DescriptionText = LanguageModel.GetText("txtMapShippingclasses");
            wpVersandklassenMapping.Text = LanguageModel.GetText("txtShippingClassMapping");
            wpVersandkosten.DescriptionText = LanguageModel.GetText("txtPleaseDefineStandardShippingcosts");
            wpVersandkosten.Text = LanguageModel.GetText("txtShippingcosts");
            wpWawiZugang.DescriptionText = LanguageModel.GetText("txtPleaseConfigWawiConnection");
            wpWawiZugang.Text = LanguageModel.GetText("txtWawiConnection");
            wpZahlungsarten.DescriptionText = LanguageModel.GetText("txtPleaseChoosePaymentmethods");
            wpZahlungsarten.Text = LanguageModel.GetText("txtPaymentmethods");
        }
        /// <summary>
        /// Connects the Icecat language and the catalogue-data update interval editors to their
        /// option dictionaries; this has to happen before OnLoad, whose column setup depends on the
        /// bound data and on ValueMember.
        /// </summary>
        private void InitDataBindings()
        {
            InitDataBinding(cbeIcecatPreferedLanguage, PanelAdvancedShopSettings.IcecatLanguage);
            InitDataBinding(cbeKatalogdatenUpdateIntervall, PanelAdvancedShopSettings.KatalogdatenUpdateIntervall);
        }

        /// <summary>
        /// Wraps the dictionary in a BindingSource so the editor lists its KeyValuePair entries;
        /// for a duplicate-free dictionary each key appears once, and an empty dictionary leaves
        /// the drop-down without rows.
        /// </summary>
        private static void InitDataBinding(DevExpress.XtraEditors.LookUpEdit lookUpEdit, System.Collections.Generic.IReadOnlyDictionary<string, string> dictionary)
        {
            // A null DataMember binds the BindingSource to the dictionary itself rather than to a
            // property of it.
            lookUpEdit.Properties.DataSource = new System.Windows.Forms.BindingSource(dictionary, null);
            // "Key" and "Value" are the property names of KeyValuePair, so the editor's EditValue
            // holds the dictionary key, e.g. an entry with key "de" and value "Deutsch" stores
            // "de".
            lookUpEdit.Properties.ValueMember = "Key";
            // The same entry shows its value, "Deutsch" in the example above, as the text in the
            // editor and in the drop-down.
            lookUpEdit.Properties.DisplayMember = "Value";
        }

        /// <summary>
        /// Base loading runs first so the form's Load handlers execute before the lookup columns
        /// are generated.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Both editors get the same column treatment; any further LookUpEdit bound through
            // InitDataBinding would need its own call here to hide its key column.
            LookUpEditLoad(cbeIcecatPreferedLanguage);
            LookUpEditLoad(cbeKatalogdatenUpdateIntervall);
        }

        /// <summary>
        /// Turns the bound key-value data into drop-down columns and leaves only the display text
        /// visible to the user.
        /// </summary>
        private static void LookUpEditLoad(DevExpress.XtraEditors.LookUpEdit lookUpEdit)
        {
            // PopulateColumns creates one column per public property of the bound items, which for
            // KeyValuePair gives a Key and a Value column; calling it before a data source is set
            // would produce no such columns.
            lookUpEdit.Properties.PopulateColumns();
            // With a single visible column a header row adds nothing, so it is switched off.
            lookUpEdit.Properties.ShowHeader = false;
            // Looks up the generated column by the ValueMember name, "Key", and hides it so users
            // pick by display text only; this relies on PopulateColumns having created a column
            // with exactly that name.
            lookUpEdit.Properties.Columns[lookUpEdit.Properties.ValueMember].Visible = false;
        }
    }
}
