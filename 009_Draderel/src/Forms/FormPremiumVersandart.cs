/*
 * Sets up a popup form where premium shipping methods are configured per delivery region: Germany,
 * Austria, Switzerland, Europe and World. Each region has a group box with five rows, and each row
 * pairs a shipping-method combo box with a weight text edit. The constructor builds the controls,
 * then localizes their captions, then stores the shop, then calls LoadSettings. That order lets
 * LoadSettings rely on both the finished controls and the stored shop.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Controls;
using Draderel.Data;
using Draderel.Forms.Templates;

namespace Draderel.Forms
{
    public partial class FormPremiumVersandart : FormPopupTemplate
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblFallback;
        /// <summary>
        /// Each region group holds five rows numbered 1 to 5: a Versandart combo box, a Gewicht
        /// text edit and a row label. The De, Au, Ch, Eu and Wo prefixes tie a control to its
        /// group, and the row labels run label1–5, label6–10, label13–17, label20–24 and
        /// label27–31.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl grpDeutschland;
        private System.Windows.Forms.Label lblWeight1;
        private DevExpress.XtraEditors.ComboBoxEdit cbxDeVersandart5;
        private DevExpress.XtraEditors.TextEdit txeDeGewicht5;
        private System.Windows.Forms.Label label5;
        private DevExpress.XtraEditors.ComboBoxEdit cbxDeVersandart4;
        private DevExpress.XtraEditors.TextEdit txeDeGewicht4;
        private System.Windows.Forms.Label label4;
        private DevExpress.XtraEditors.ComboBoxEdit cbxDeVersandart3;
        private DevExpress.XtraEditors.TextEdit txeDeGewicht3;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.ComboBoxEdit cbxDeVersandart2;
        private DevExpress.XtraEditors.TextEdit txeDeGewicht2;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.ComboBoxEdit cbxDeVersandart1;
        private DevExpress.XtraEditors.TextEdit txeDeGewicht1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblShippingMethod1;
        private DevExpress.XtraEditors.GroupControl grpÖsterreich;
        private DevExpress.XtraEditors.ComboBoxEdit cbxAuVersandart5;
        private DevExpress.XtraEditors.TextEdit txeAuGewicht5;
        private System.Windows.Forms.Label label6;
        private DevExpress.XtraEditors.ComboBoxEdit cbxAuVersandart4;
        private DevExpress.XtraEditors.TextEdit txeAuGewicht4;
        private System.Windows.Forms.Label label7;
        private DevExpress.XtraEditors.ComboBoxEdit cbxAuVersandart3;
        private DevExpress.XtraEditors.TextEdit txeAuGewicht3;
        private System.Windows.Forms.Label label8;
        private DevExpress.XtraEditors.ComboBoxEdit cbxAuVersandart2;
        private DevExpress.XtraEditors.TextEdit txeAuGewicht2;
        private System.Windows.Forms.Label label9;
        private DevExpress.XtraEditors.ComboBoxEdit cbxAuVersandart1;
        private DevExpress.XtraEditors.TextEdit txeAuGewicht1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblShippingMethod2;
        private System.Windows.Forms.Label lblWeight2;
        private DevExpress.XtraEditors.GroupControl grpSchweiz;
        private DevExpress.XtraEditors.ComboBoxEdit cbxChVersandart5;
        private DevExpress.XtraEditors.TextEdit txeChGewicht5;
        private System.Windows.Forms.Label label13;
        private DevExpress.XtraEditors.ComboBoxEdit cbxChVersandart4;
        private DevExpress.XtraEditors.TextEdit txeChGewicht4;
        private System.Windows.Forms.Label label14;
        private DevExpress.XtraEditors.ComboBoxEdit cbxChVersandart3;
        private DevExpress.XtraEditors.TextEdit txeChGewicht3;
        private System.Windows.Forms.Label label15;
        private DevExpress.XtraEditors.ComboBoxEdit cbxChVersandart2;
        private DevExpress.XtraEditors.TextEdit txeChGewicht2;
        private System.Windows.Forms.Label label16;
        private DevExpress.XtraEditors.ComboBoxEdit cbxChVersandart1;
        private DevExpress.XtraEditors.TextEdit txeChGewicht1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label lblShippingMethod3;
        private System.Windows.Forms.Label lblWeight3;
        private DevExpress.XtraEditors.GroupControl grpEuropa;
        private DevExpress.XtraEditors.ComboBoxEdit cbxEuVersandart5;
        private DevExpress.XtraEditors.TextEdit txeEuGewicht5;
        private System.Windows.Forms.Label label20;
        private DevExpress.XtraEditors.ComboBoxEdit cbxEuVersandart4;
        private DevExpress.XtraEditors.TextEdit txeEuGewicht4;
        private System.Windows.Forms.Label label21;
        private DevExpress.XtraEditors.ComboBoxEdit cbxEuVersandart3;
        private DevExpress.XtraEditors.TextEdit txeEuGewicht3;
        private System.Windows.Forms.Label label22;
        private DevExpress.XtraEditors.ComboBoxEdit cbxEuVersandart2;
        private DevExpress.XtraEditors.TextEdit txeEuGewicht2;
        private System.Windows.Forms.Label label23;
        private DevExpress.XtraEditors.ComboBoxEdit cbxEuVersandart1;
        private DevExpress.XtraEditors.TextEdit txeEuGewicht1;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label lblShippingMethod4;
        private System.Windows.Forms.Label lblWeight4;
        private DevExpress.XtraEditors.GroupControl grpWelt;
        private DevExpress.XtraEditors.ComboBoxEdit cbxWoVersandart5;
        private DevExpress.XtraEditors.TextEdit txeWoGewicht5;
        private System.Windows.Forms.Label label27;
        private DevExpress.XtraEditors.ComboBoxEdit cbxWoVersandart4;
        private DevExpress.XtraEditors.TextEdit txeWoGewicht4;
        private System.Windows.Forms.Label label28;
        private DevExpress.XtraEditors.ComboBoxEdit cbxWoVersandart3;
        private DevExpress.XtraEditors.TextEdit txeWoGewicht3;
        private System.Windows.Forms.Label label29;
        private DevExpress.XtraEditors.ComboBoxEdit cbxWoVersandart2;
        private DevExpress.XtraEditors.TextEdit txeWoGewicht2;
        private System.Windows.Forms.Label label30;
        private DevExpress.XtraEditors.ComboBoxEdit cbxWoVersandart1;
        private DevExpress.XtraEditors.TextEdit txeWoGewicht1;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label lblShippingMethod5;
        private System.Windows.Forms.Label lblWeight5;
        /// <summary>
        /// Both captions come from the language texts txtSave and txtCancel in InitializeLanguage,
        /// not from the designer.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnSafe;
        private DevExpress.XtraEditors.SimpleButton btnCancel;

        /// <summary>
        /// Assigned once in the constructor, after the controls are built and localized, so
        /// InitializeComponent and InitializeLanguage run while it is still null.
        /// </summary>
        private readonly Shop _shop;
        /// <summary>
        /// Maps long keys to strings. It is created empty with each form instance, and nothing in
        /// the constructor or InitializeLanguage adds to it.
        /// </summary>
        private readonly Dictionary<long, string> _versandartDic = new Dictionary<long, string>();

        /// <summary>
        /// The shop passed in is kept for the form's lifetime and read after the UI is ready.
        /// </summary>
        public FormPremiumVersandart(Shop shop)
        {
            try
            {
                // InitializeComponent must run first, because InitializeLanguage writes Text on
                // the group, label and button fields that it creates.
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                // The user sees the localized txtProblemOnFormInitialize text after the exception
                // has been logged as a warning.
                ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")));
                // Application.Exit asks the message loops to close and then returns, so the
                // constructor still goes on to store the shop and call LoadSettings.
                Application.Exit();
            }
            _shop = shop;
            // Runs after _shop is set, so the loaded settings can depend on the shop passed in.
            LoadSettings();
        }

        /// <summary>
        /// Sets every visible caption from LanguageModel texts, so switching the language only
        /// changes the lookups, not the layout.
        /// </summary>
        private void InitializeLanguage()
        {
            // The group caption joins two lookups with a colon and space. For example, "Delivery
            // land" and "Germany" give "Delivery land: Germany".
            grpDeutschland.Text = LanguageModel.GetText("txtDeliveryLand") + @": " + LanguageModel.GetText("txtGermany");
            // All five groups reuse the same txtShippingMethod and txtWeightUpTo keys for their
            // column headers; only the country key changes per group.
            lblShippingMethod1.Text = LanguageModel.GetText("txtShippingMethod");
            lblWeight1.Text = LanguageModel.GetText("txtWeightUpTo");

            grpÖsterreich.Text = LanguageModel.GetText("txtDeliveryLand") + @": " + LanguageModel.GetText("txtAustria");
            lblShippingMethod2.Text = LanguageModel.GetText("txtShippingMethod");
            lblWeight2.Text = LanguageModel.GetText("txtWeightUpTo");

            grpSchweiz.Text = LanguageModel.GetText("txtDeliveryLand") + @": " + LanguageModel.GetText("txtSwiss");
            lblShippingMethod3.Text = LanguageModel.GetText("txtShippingMethod");
            lblWeight3.Text = LanguageModel.GetText("txtWeightUpTo");

            grpEuropa.Text = LanguageModel.GetText("txtDeliveryLand") + @": " + LanguageModel.GetText("txtEurope");
            lblShippingMethod4.Text = LanguageModel.GetText("txtShippingMethod");
            lblWeight4.Text = LanguageModel.GetText("txtWeightUpTo");

            grpWelt.Text = LanguageModel.GetText("txtDeliveryLand") + @": " + LanguageModel.GetText("txtWorld");
            lblShippingMethod5.Text = LanguageModel.GetText("txtShippingMethod");
            lblWeight5.Text = LanguageModel.GetText("txtWeightUpTo");

            btnSafe.Text = LanguageModel.GetText("txtSave");
            btnCancel.Text = LanguageModel.GetText("txtCancel");

        }
    }
}
