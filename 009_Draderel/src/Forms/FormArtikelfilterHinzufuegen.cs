/*
 * Builds a single article filter in a popup and appends it to the owning FormArticleFilter's
 * filterList. The constructor fills the type box with FormFilterHinzu entries and the action box
 * with an activate entry and a deactivate entry. The handlers run as a fixed chain: picking a type
 * resets everything below it, picking an action fills the option-1 list, and picking option 1
 * either enables Add or opens the option-2 box, whose KeyUp handler checks the typed number.
 * btnAdd_Click turns the current selections into filter values through the parent's helper
 * methods, appends the filter and closes the form. Every step reads from or writes to the parent
 * held in the parent field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Utils;

namespace Draderel.Forms
{
	public partial class FormArtikelfilterHinzufuegen : FormPopupTemplate
    {
        /// <summary>
        /// Owning filter form. It supplies every option list (manufacturers, webshops, warehouses
        /// and so on) and every text-to-value converter (the ...Cbx methods). It also receives the
        /// finished filter. The constructor dereferences it immediately, so a null argument throws
        /// a NullReferenceException while the type list is being built.
        /// </summary>
        public FormArticleFilter parent = null;
        /// <summary>
        /// The caller passes the form whose filterList will receive the new filter. Nothing is
        /// returned to the caller. The result is only visible through parent.filterList and
        /// parent.filterAdded after this dialog closes.
        /// </summary>
        public FormArtikelfilterHinzufuegen(FormArticleFilter parent)
        {
            try
            {
                // InitializeComponent must run first because every later line uses the controls it
                // creates. InitializeLanguage then sets the localized captions again from
                // LanguageModel.
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception p)
            {
                // A failure while the controls are built is logged as a warning, and the user sees
                // the localized txtProblemOnFormInitialize message.
                Log.Warning(p);
                // Showing the message and closing the form are both passed to
                // ExceptionUtils.DoCatched instead of being called directly. This keeps a second
                // failure inside this catch block away from the caller, who is still constructing
                // the form.
                ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")), false, Log.LogLevel.Info);
                ExceptionUtils.DoCatched(Close, false, Log.LogLevel.Info);
            }

            // The parent is stored before the type list is built, because the item initializers
            // below call several of its methods.
            this.parent = parent;

            // Clears the designer's placeholder caption. The description area stays blank until a
            // type is chosen.
            lblDescription.Text = string.Empty;
            // BeginUpdate/EndUpdate group the list additions into one update. The finally block
            // makes sure EndUpdate runs even if one of the parent calls inside the initializers
            // throws.
            cbxTyp.Properties.Items.BeginUpdate();
            try
            {
                // Each entry wraps a FormFilter, and the handlers read only its Typ. The Action
                // and Option values here are computed from cbxAction, cbxOption1 and txtOption2
                // while those controls are still empty. btnAdd_Click overwrites Action, Option1
                // and Option2 for every type added here, so these initial values never reach the
                // parent.
                cbxTyp.Properties.Items.Add(new FormFilterHinzu() { formFilter = new FormFilter() { Typ = FilterTyp.AllArticle, Action = parent.deAktivirenCbx(cbxAction.Text), Option1 = null, Option2 = null } });
                // The manufacturer key is found by matching the display text (here still empty)
                // against the values of parent.getHersteller() with FirstOrDefault. The key's
                // string form is then passed to herstellerCbx.
                cbxTyp.Properties.Items.Add(new FormFilterHinzu() { formFilter = new FormFilter() { Typ = FilterTyp.Hersteller, Action = parent.deAktivirenCbx(cbxAction.Text), Option1 = parent.herstellerCbx(parent.getHersteller().FirstOrDefault(x => x.Value == cbxOption1.Text).Key.ToString()), Option2 = null } });
                // Preis and PreisDifferenz both use priceCbx for option 1. Option 2 carries the
                // amount typed into txtOption2.
                cbxTyp.Properties.Items.Add(new FormFilterHinzu() { formFilter = new FormFilter() { Typ = FilterTyp.Preis, Action = parent.deAktivirenCbx(cbxAction.Text), Option1 = parent.priceCbx(cbxOption1.Text), Option2 = txtOption2.Text } });
                cbxTyp.Properties.Items.Add(new FormFilterHinzu() { formFilter = new FormFilter() { Typ = FilterTyp.PreisDifferenz, Action = parent.deAktivirenCbx(cbxAction.Text), Option1 = parent.priceCbx(cbxOption1.Text), Option2 = txtOption2.Text } });
                cbxTyp.Properties.Items.Add(new FormFilterHinzu() { formFilter = new FormFilter() { Typ = FilterTyp.Dropshipping, Action = parent.deAktivirenCbx(cbxAction.Text), Option1 = null, Option2 = null } });
                cbxTyp.Properties.Items.Add(new FormFilterHinzu() { formFilter = new FormFilter() { Typ = FilterTyp.Stock, Action = parent.deAktivirenCbx(cbxAction.Text), Option1 = parent.stockCbx(cbxOption1.Text), Option2 = txtOption2.Text } });
                // The Webshop and WebshopInvert entries leave Action null. The selection handlers
                // keep grpAction disabled for these two types, and btnAdd_Click stores a null
                // Action for them as well.
                cbxTyp.Properties.Items.Add(new FormFilterHinzu() { formFilter = new FormFilter() { Typ = FilterTyp.Webshop, Action = null, Option1 = parent.webshopCbx(parent.getWebshops().FirstOrDefault(x => x.Value == cbxOption1.Text).Key.ToString()), Option2 = null } });
                cbxTyp.Properties.Items.Add(new FormFilterHinzu() { formFilter = new FormFilter() { Typ = FilterTyp.WebshopInvert, Action = null, Option1 = parent.webshopCbx(parent.getWebshops().FirstOrDefault(x => x.Value == cbxOption1.Text).Key.ToString()), Option2 = null } });
                cbxTyp.Properties.Items.Add(new FormFilterHinzu() { formFilter = new FormFilter() { Typ = FilterTyp.Pictures, Action = parent.deAktivirenCbx(cbxAction.Text), Option1 = parent.picturesCbx(cbxOption1.Text), Option2 = txtOption2.Text } });
                cbxTyp.Properties.Items.Add(new FormFilterHinzu() { formFilter = new FormFilter() { Typ = FilterTyp.VariantenVakos, Action = parent.deAktivirenCbx(cbxAction.Text), Option1 = parent.vakoCbx(cbxOption1.Text), Option2 = txtOption2.Text } });
                // Unlike the manufacturer, webshop and warehouse lookups, the dynamic-property key
                // goes to dynCbx as it is, without a ToString call.
                cbxTyp.Properties.Items.Add(new FormFilterHinzu() { formFilter = new FormFilter() { Typ = FilterTyp.DynamischerText, Action = parent.deAktivirenCbx(cbxAction.Text), Option1 = parent.dynCbx(parent.getDynProperties().FirstOrDefault(x => x.Value == cbxOption1.Text).Key), Option2 = txtOption2.Text } });
                cbxTyp.Properties.Items.Add(new FormFilterHinzu() { formFilter = new FormFilter() { Typ = FilterTyp.Lieferstatus, Action = parent.deAktivirenCbx(cbxAction.Text), Option1 = parent.lieferstatusCbx(cbxOption1.Text), Option2 = null } });
                // The warehouse entry uses the same value-to-key lookup as the manufacturer entry,
                // with parent.getLager() and lagerCbx.
                cbxTyp.Properties.Items.Add(new FormFilterHinzu() { formFilter = new FormFilter() { Typ = FilterTyp.Lager, Action = parent.deAktivirenCbx(cbxAction.Text), Option1 = parent.lagerCbx(parent.getLager().FirstOrDefault(x => x.Value == cbxOption1.Text).Key.ToString()), Option2 = null } });
                cbxTyp.Properties.Items.Add(new FormFilterHinzu() { formFilter = new FormFilter() { Typ = FilterTyp.Versandklasse, Action = parent.deAktivirenCbx(cbxAction.Text), Option1 = parent.versandklasseCbx(cbxOption1.Text), Option2 = null } });
                cbxTyp.Properties.Items.Add(new FormFilterHinzu() { formFilter = new FormFilter() { Typ = FilterTyp.Artikelgewicht, Action = parent.deAktivirenCbx(cbxAction.Text), Option1 = parent.artikelgewichtCbx(cbxOption1.Text), Option2 = txtOption2.Text } });
                cbxTyp.Properties.Items.Add(new FormFilterHinzu() { formFilter = new FormFilter() { Typ = FilterTyp.Versandgewicht, Action = parent.deAktivirenCbx(cbxAction.Text), Option1 = parent.versandgewichtCbx(cbxOption1.Text), Option2 = txtOption2.Text } });
                cbxTyp.Properties.Items.Add(new FormFilterHinzu() { formFilter = new FormFilter() { Typ = FilterTyp.Zustand, Action = parent.deAktivirenCbx(cbxAction.Text), Option1 = parent.zustandCbx(cbxOption1.Text), Option2 = null } });
                // EanNichtVorhanden has neither option. Like AllArticle and Dropshipping, it
                // becomes ready to add as soon as an action is chosen.
                cbxTyp.Properties.Items.Add(new FormFilterHinzu() { formFilter = new FormFilter() { Typ = FilterTyp.EanNichtVorhanden, Action = parent.deAktivirenCbx(cbxAction.Text), Option1 = null, Option2 = null } });
            }
            finally
            {
                // Runs in the finally block, so the combo box's update state is always closed
                // again.
                cbxTyp.Properties.Items.EndUpdate();
            }
            // No type is selected at first. The localized "please choose" text is shown instead.
            cbxTyp.SelectedIndex = -1;
            // Every handler compares cbxTyp.Text with this exact localized string and stops on a
            // match. The placeholder therefore means "nothing chosen", and it must stay identical
            // to LanguageModel.GetText("txtBitteAuswählen").
            cbxTyp.Text = LanguageModel.GetText("txtBitteAuswählen");

            // The action list always has exactly two FormFilterAction entries, activate first and
            // deactivate second. Their order gives index 0 as the default below.
            cbxAction.Properties.Items.BeginUpdate();
            try
            {
                // aktivieren = true marks the activate entry. Handlers branch on this flag, not on
                // the displayed text.
                cbxAction.Properties.Items.Add(new FormFilterAction() { aktivieren = true });
                cbxAction.Properties.Items.Add(new FormFilterAction() { aktivieren = false });
            }
            finally
            {
                // Inside finally, so the action list also leaves update mode if adding an entry
                // throws.
                cbxAction.Properties.Items.EndUpdate();
            }
            // Preselects the activate entry. If SelectedIndexChanged fires here,
            // cbxAction_SelectedIndexChanged returns at its placeholder check, because cbxTyp
            // still shows the "please choose" text.
            cbxAction.SelectedIndex = 0;
        }

        /// <summary>
        /// Sets every group caption, both button captions and the window title from LanguageModel.
        /// Changing a text key here or in the designer changes only the visible label, not any
        /// handler logic.
        /// </summary>
        private void InitializeLanguage()
        {
            btnCancel.Text = LanguageModel.GetText("txtCancel");
            btnAdd.Text = LanguageModel.GetText("txtAdd");
            grpTyp.Text = LanguageModel.GetText("txtTyp");
            grpAction.Text = LanguageModel.GetText("txtAktion");
            // Both option groups share the txtOption caption key and are told apart by the
            // appended " 1" or " 2".
            grpOption1.Text = LanguageModel.GetText("txtOption") + " 1";
            grpOption2.Text = LanguageModel.GetText("txtOption") + " 2";
            grpDescription.Text = LanguageModel.GetText("txtDescription");
            Text = LanguageModel.GetText("txtAddArticleFilter");
        }

        /// <summary>
        /// Closes without touching the parent. filterList and filterAdded keep their earlier
        /// values, so cancelling adds nothing.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Builds the final filter from the current control state. Add is enabled only after the
        /// handler chain has accepted every required input, so the switch below assumes that the
        /// selections needed for the chosen type exist.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Without a FormFilterHinzu in the type box (for example, while the placeholder is
            // showing), nothing is added and the form stays open.
            if (!(cbxTyp.SelectedItem is FormFilterHinzu item))
                return;

            // The action is passed to the parent as localized text. The selected entry's flag
            // becomes the txtAktivieren or txtDeaktivieren string, which deAktivirenCbx then
            // converts. If no action entry is selected, the text stays empty.
            string action = String.Empty;
            if (cbxAction.SelectedItem is FormFilterAction filterAction)
                action = filterAction.aktivieren ? LanguageModel.GetText("txtAktivieren") : LanguageModel.GetText("txtDeaktivieren");

            // Option 1 is taken as the visible text of cbxOption1, such as a manufacturer name or
            // the localized over/under word. The parent's ...Cbx methods convert that text into
            // the stored value.
            string option1 = cbxOption1.Text;

            // The FormFilter held by the chosen type entry is filled in here and later appended to
            // the parent's list.
            FormFilter filterCopy = item.formFilter;

            // Each case sets all three of Action, Option1 and Option2. A type without an option
            // gets null, so values from the constructor's initializers never survive. A type
            // missing from this switch would keep those initial values.
            switch (filterCopy.Typ)
            {
                case FilterTyp.AllArticle:
                    filterCopy.Action = parent.deAktivirenCbx(action);
                    filterCopy.Option1 = null;
                    filterCopy.Option2 = null;
                    break;
                // Kundengruppe is handled here and in the selection handlers, though the
                // constructor adds no entry of this type to cbxTyp.
                case FilterTyp.Kundengruppe:
                    filterCopy.Action = parent.deAktivirenCbx(action);
                    filterCopy.Option1 = parent.kundengruppeCbx(option1);
                    filterCopy.Option2 = null;
                    break;
                case FilterTyp.Hersteller:
                    filterCopy.Action = parent.deAktivirenCbx(action);
                    filterCopy.Option1 = parent.herstellerCbx(option1);
                    filterCopy.Option2 = null;
                    break;
                // For Preis, Option2 is the text left in txtOption2 after the KeyUp handler's
                // changes. For example, typing "12.5" arrives here as "12,5", and a leading plus
                // sign has been removed.
                case FilterTyp.Preis:
                    filterCopy.Action = parent.deAktivirenCbx(action);
                    filterCopy.Option1 = parent.priceCbx(option1);
                    filterCopy.Option2 = txtOption2.Text;
                    break;
                case FilterTyp.PreisDifferenz:
                    filterCopy.Action = parent.deAktivirenCbx(action);
                    filterCopy.Option1 = parent.priceCbx(option1);
                    filterCopy.Option2 = txtOption2.Text;
                    break;
                case FilterTyp.Dropshipping:
                    filterCopy.Action = parent.deAktivirenCbx(action);
                    filterCopy.Option1 = null;
                    filterCopy.Option2 = null;
                    break;
                // Webshop filters carry no action: grpAction is disabled for them and Action is
                // stored as null. Only the selected webshop name, converted by webshopCbx, goes
                // into Option1.
                case FilterTyp.Webshop:
                    filterCopy.Action = null;
                    filterCopy.Option1 = parent.webshopCbx(option1);
                    filterCopy.Option2 = null;
                    break;
                // WebshopInvert is stored exactly like Webshop. The two differ only in their Typ.
                case FilterTyp.WebshopInvert:
                    filterCopy.Action = null;
                    filterCopy.Option1 = parent.webshopCbx(option1);
                    filterCopy.Option2 = null;
                    break;
                case FilterTyp.Stock:
                    filterCopy.Action = parent.deAktivirenCbx(action);
                    filterCopy.Option1 = parent.stockCbx(option1);
                    filterCopy.Option2 = txtOption2.Text;
                    break;
                // Pictures and VariantenVakos store a whole-number count in Option2. Their KeyUp
                // checks use Convert.ToInt32, so a decimal such as "1,5" would already have been
                // cleared.
                case FilterTyp.Pictures:
                    filterCopy.Action = parent.deAktivirenCbx(action);
                    filterCopy.Option1 = parent.picturesCbx(option1);
                    filterCopy.Option2 = txtOption2.Text;
                    break;
                case FilterTyp.VariantenVakos:
                    filterCopy.Action = parent.deAktivirenCbx(action);
                    filterCopy.Option1 = parent.vakoCbx(option1);
                    filterCopy.Option2 = txtOption2.Text;
                    break;
                // For DynamischerText, Option1 is the property name as displayed, converted by
                // dynCbx. Option2 is free text that the KeyUp handler leaves unchanged apart from
                // its content check.
                case FilterTyp.DynamischerText:
                    filterCopy.Action = parent.deAktivirenCbx(action);
                    filterCopy.Option1 = parent.dynCbx(option1);
                    filterCopy.Option2 = txtOption2.Text;
                    break;
                case FilterTyp.Lieferstatus:
                    filterCopy.Action = parent.deAktivirenCbx(action);
                    filterCopy.Option1 = parent.lieferstatusCbx(option1);
                    filterCopy.Option2 = null;
                    break;
                // Here lagerCbx receives the visible warehouse name.
                case FilterTyp.Lager:
                    filterCopy.Action = parent.deAktivirenCbx(action);
                    filterCopy.Option1 = parent.lagerCbx(option1);
                    filterCopy.Option2 = null;
                    break;
                case FilterTyp.Versandklasse:
                    filterCopy.Action = parent.deAktivirenCbx(action);
                    filterCopy.Option1 = parent.versandklasseCbx(option1);
                    filterCopy.Option2 = null;
                    break;
                case FilterTyp.Artikelgewicht:
                    filterCopy.Action = parent.deAktivirenCbx(action);
                    filterCopy.Option1 = parent.artikelgewichtCbx(option1);
                    filterCopy.Option2 = txtOption2.Text;
                    break;
                case FilterTyp.Versandgewicht:
                    filterCopy.Action = parent.deAktivirenCbx(action);
                    filterCopy.Option1 = parent.versandgewichtCbx(option1);
                    filterCopy.Option2 = txtOption2.Text;
                    break;
                case FilterTyp.Zustand:
                    filterCopy.Action = parent.deAktivirenCbx(action);
                    filterCopy.Option1 = parent.zustandCbx(option1);
                    filterCopy.Option2 = null;
                    break;
                // EanNichtVorhanden has no options, so only the action is stored.
                case FilterTyp.EanNichtVorhanden:
                    filterCopy.Action = parent.deAktivirenCbx(action);
                    filterCopy.Option1 = null;
                    filterCopy.Option2 = null;
                    break;
            }

            // Every new filter starts active.
            filterCopy.Active = true;
            // Position is the list's count before the append, so the filter lands at the end with
            // a zero-based index. With three filters already in the list, it gets Position 3.
            filterCopy.Position = parent.filterList.Count;
            // New filters always get Id -1 here.
            filterCopy.Id = -1;

            // The flag is set before the filter is appended. The form then closes, so one click
            // adds at most one filter and a second click cannot happen.
            parent.filterAdded = true;
            parent.filterList.Add(filterCopy);
            this.Close();
        }

        /// <summary>
        /// First step of the chain. Choosing a type shows that type's description, disables Add and
        /// option 2, empties the option-1 list and option-2 text, and resets the action box to its
        /// placeholder. Earlier choices cannot carry over to a new type.
        /// </summary>
        private void cbxTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The next three checks stop the handler when the type box is empty, shows the
            // placeholder, or holds something that is not a FormFilterHinzu. All later steps use
            // the same checks.
            if (cbxTyp.Text == String.Empty)
                return;
            if (cbxTyp.Text == LanguageModel.GetText("txtBitteAuswählen"))
                return;

            if (!(cbxTyp.SelectedItem is FormFilterHinzu item))
                return;

            // Every case except the two webshop cases enables only grpAction and waits for an
            // action. The cases differ only in their description key.
            switch(item.formFilter.Typ)
            {
                case FilterTyp.AllArticle:
                    lblDescription.Text = LanguageModel.GetText("txtFilterAllArticleDescription");

                    grpAction.Enabled = true;
                    grpOption1.Enabled = false;
                    grpOption2.Enabled = false;

                    // Add stays disabled until a later step accepts a complete input for the new
                    // type.
                    btnAdd.Enabled = false;
                    cbxOption1.Properties.Items.Clear();
                    txtOption2.Text = String.Empty;
                    // Showing the placeholder in the action box makes
                    // cbxAction_SelectedIndexChanged return early until the user actually picks an
                    // action again.
                    cbxAction.Text = LanguageModel.GetText("txtBitteAuswählen");
                    break;
                case FilterTyp.Hersteller:
                    lblDescription.Text = LanguageModel.GetText("txtFilterHerstellerDescription");

                    grpAction.Enabled = true;
                    grpOption1.Enabled = false;
                    grpOption2.Enabled = false;

                    btnAdd.Enabled = false;
                    cbxOption1.Properties.Items.Clear();
                    txtOption2.Text = String.Empty;
                    cbxAction.Text = LanguageModel.GetText("txtBitteAuswählen");
                    break;
                // Kundengruppe is handled like the other action-first types. Its description key
                // is spelled Descpription, and that spelling must match the language entries.
                case FilterTyp.Kundengruppe:
                    lblDescription.Text = LanguageModel.GetText("txtFilterKundengruppeDescpription");

                    grpAction.Enabled = true;
                    grpOption1.Enabled = false;
                    grpOption2.Enabled = false;

                    btnAdd.Enabled = false;
                    cbxOption1.Properties.Items.Clear();
                    txtOption2.Text = String.Empty;
                    cbxAction.Text = LanguageModel.GetText("txtBitteAuswählen");
                    break;
                case FilterTyp.Preis:
                    lblDescription.Text = LanguageModel.GetText("txtFilterPreisDescription");

                    grpAction.Enabled = true;
                    grpOption1.Enabled = false;
                    grpOption2.Enabled = false;

                    btnAdd.Enabled = false;
                    cbxOption1.Properties.Items.Clear();
                    txtOption2.Text = String.Empty;
                    cbxAction.Text = LanguageModel.GetText("txtBitteAuswählen");
                    break;
                case FilterTyp.PreisDifferenz:
                    lblDescription.Text = LanguageModel.GetText("txtFilterPreisDifferenzDescription");

                    grpAction.Enabled = true;
                    grpOption1.Enabled = false;
                    grpOption2.Enabled = false;

                    btnAdd.Enabled = false;
                    cbxOption1.Properties.Items.Clear();
                    txtOption2.Text = String.Empty;
                    cbxAction.Text = LanguageModel.GetText("txtBitteAuswählen");
                    break;
                case FilterTyp.Dropshipping:
                    lblDescription.Text = LanguageModel.GetText("txtFilterDropshippingDescription");

                    grpAction.Enabled = true;
                    grpOption1.Enabled = false;
                    grpOption2.Enabled = false;
                    
                    btnAdd.Enabled = false;
                    cbxOption1.Properties.Items.Clear();
                    txtOption2.Text = String.Empty;
                    cbxAction.Text = LanguageModel.GetText("txtBitteAuswählen");
                    break;
                // Webshop skips the action step entirely: grpAction is disabled and the option-1
                // list is filled with the parent's webshop names at once.
                case FilterTyp.Webshop:
                    lblDescription.Text = LanguageModel.GetText("txtFilterWebshopDescription");

                    grpAction.Enabled = false;
                    grpOption1.Enabled = true;
                    // The second assignment to grpOption1.Enabled sets the same value again and
                    // changes nothing.
                    grpOption1.Enabled = true;
                    grpOption2.Enabled = false;

                    btnAdd.Enabled = false;
                    cbxOption1.Properties.Items.Clear();
                    // The list is cleared before AddRange, so switching between the two webshop
                    // types does not duplicate names.
                    cbxOption1.Properties.Items.AddRange(parent.getWebshopsString());
                    txtOption2.Text = String.Empty;
                    // The action text is emptied instead of set to the placeholder.
                    // cbxOption1_SelectedIndexChanged then stops at its empty-action check right
                    // after finishing the webshop description.
                    cbxAction.Text = String.Empty;
                    // Option 1 shows the placeholder until a webshop is picked. That pick is what
                    // enables Add.
                    cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                    break;
                case FilterTyp.WebshopInvert:
                    lblDescription.Text = LanguageModel.GetText("txtFilterWebshopInvertDescription");

                    grpAction.Enabled = false;
                    grpOption1.Enabled = true;
                    grpOption1.Enabled = true;
                    grpOption2.Enabled = false;

                    btnAdd.Enabled = false;
                    cbxOption1.Properties.Items.Clear();
                    cbxOption1.Properties.Items.AddRange(parent.getWebshopsString());
                    txtOption2.Text = String.Empty;
                    cbxAction.Text = String.Empty;
                    cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                    break;
                // Stock uses the txtFilterLagerbestand keys, while Lager uses the txtFilterLager
                // keys. The two must not be confused when changing texts.
                case FilterTyp.Stock:
                    lblDescription.Text = LanguageModel.GetText("txtFilterLagerbestandDescription");

                    grpAction.Enabled = true;
                    grpOption1.Enabled = false;
                    grpOption2.Enabled = false;

                    btnAdd.Enabled = false;
                    cbxOption1.Properties.Items.Clear();
                    txtOption2.Text = String.Empty;
                    cbxAction.Text = LanguageModel.GetText("txtBitteAuswählen");
                    break;
                case FilterTyp.Pictures:
                    lblDescription.Text = LanguageModel.GetText("txtFilterPicturesDescription");

                    grpAction.Enabled = true;
                    grpOption1.Enabled = false;
                    grpOption2.Enabled = false;

                    btnAdd.Enabled = false;
                    cbxOption1.Properties.Items.Clear();
                    txtOption2.Text = String.Empty;
                    cbxAction.Text = LanguageModel.GetText("txtBitteAuswählen");
                    break;
                case FilterTyp.VariantenVakos:
                    lblDescription.Text = LanguageModel.GetText("txtFilterVariantVakoDescription");

                    grpAction.Enabled = true;
                    grpOption1.Enabled = false;
                    grpOption2.Enabled = false;

                    btnAdd.Enabled = false;
                    cbxOption1.Properties.Items.Clear();
                    txtOption2.Text = String.Empty;
                    cbxAction.Text = LanguageModel.GetText("txtBitteAuswählen");
                    break;
                case FilterTyp.DynamischerText:
                    lblDescription.Text = LanguageModel.GetText("txtFilterDynTextDescription");

                    grpAction.Enabled = true;
                    grpOption1.Enabled = false;
                    grpOption2.Enabled = false;

                    btnAdd.Enabled = false;
                    cbxOption1.Properties.Items.Clear();
                    txtOption2.Text = String.Empty;
                    cbxAction.Text = LanguageModel.GetText("txtBitteAuswählen");
                    break;
                case FilterTyp.Lieferstatus:
                    lblDescription.Text = LanguageModel.GetText("txtFilterLieferstatusDescpription");

                    grpAction.Enabled = true;
                    grpOption1.Enabled = false;
                    grpOption2.Enabled = false;
                    
                    btnAdd.Enabled = false;
                    cbxOption1.Properties.Items.Clear();
                    txtOption2.Text = String.Empty;
                    cbxAction.Text = LanguageModel.GetText("txtBitteAuswählen");
                    break;
                case FilterTyp.Lager:
                    lblDescription.Text = LanguageModel.GetText("txtFilterLagerDescpription");

                    grpAction.Enabled = true;
                    grpOption1.Enabled = false;
                    grpOption2.Enabled = false;
                    
                    btnAdd.Enabled = false;
                    cbxOption1.Properties.Items.Clear();
                    txtOption2.Text = String.Empty;
                    cbxAction.Text = LanguageModel.GetText("txtBitteAuswählen");
                    break;
                case FilterTyp.Versandklasse:
                    lblDescription.Text = LanguageModel.GetText("txtFilterVersandklasseDescpription");

                    grpAction.Enabled = true;
                    grpOption1.Enabled = false;
                    grpOption2.Enabled = false;
                    
                    btnAdd.Enabled = false;
                    cbxOption1.Properties.Items.Clear();
                    txtOption2.Text = String.Empty;
                    cbxAction.Text = LanguageModel.GetText("txtBitteAuswählen");
                    break;
                case FilterTyp.Artikelgewicht:
                    lblDescription.Text = LanguageModel.GetText("txtFilterArtikelgewichtDescription");

                    grpAction.Enabled = true;
                    grpOption1.Enabled = false;
                    grpOption2.Enabled = false;
                    
                    btnAdd.Enabled = false;
                    cbxOption1.Properties.Items.Clear();
                    txtOption2.Text = String.Empty;
                    cbxAction.Text = LanguageModel.GetText("txtBitteAuswählen");
                    break;
                case FilterTyp.Versandgewicht:
                    lblDescription.Text = LanguageModel.GetText("txtFilterVersandgewichtDescription");

                    grpAction.Enabled = true;
                    grpOption1.Enabled = false;
                    grpOption2.Enabled = false;
                    
                    btnAdd.Enabled = false;
                    cbxOption1.Properties.Items.Clear();
                    txtOption2.Text = String.Empty;
                    cbxAction.Text = LanguageModel.GetText("txtBitteAuswählen");
                    break;
                case FilterTyp.Zustand:
                    lblDescription.Text = LanguageModel.GetText("txtFilterZustandDescpription");

                    grpAction.Enabled = true;
                    grpOption1.Enabled = false;
                    grpOption2.Enabled = false;
                    
                    btnAdd.Enabled = false;
                    cbxOption1.Properties.Items.Clear();
                    txtOption2.Text = String.Empty;
                    cbxAction.Text = LanguageModel.GetText("txtBitteAuswählen");
                    break;
                case FilterTyp.EanNichtVorhanden:
                    lblDescription.Text = LanguageModel.GetText("txtFilterBarcodeDescription");

                    grpAction.Enabled = true;
                    grpOption1.Enabled = false;
                    grpOption2.Enabled = false;

                    btnAdd.Enabled = false;
                    cbxOption1.Properties.Items.Clear();
                    txtOption2.Text = String.Empty;
                    cbxAction.Text = LanguageModel.GetText("txtBitteAuswählen");
                    break;
            }
        }

        /// <summary>
        /// Second step of the chain. When a real action is picked for a real type, this fills or
        /// clears option 1 for that type and decides whether Add can be enabled at once.
        /// </summary>
        private void cbxAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxTyp.Text == String.Empty)
                return;
            if (cbxTyp.Text == LanguageModel.GetText("txtBitteAuswählen"))
                return;

            if (!(cbxTyp.SelectedItem is FormFilterHinzu item))
                return;

            // The empty-text and placeholder checks make this handler ignore the resets done by
            // cbxTyp_SelectedIndexChanged. It only acts on a real selection.
            if (cbxAction.Text == String.Empty)
                return;

            if (String.Equals(cbxAction.Text, LanguageModel.GetText("txtBitteAuswählen")))
                return;

            // The activate flag of the chosen entry decides which branch runs. The two branches
            // set the controls the same way and differ only in their description keys.
            if (!(cbxAction.SelectedItem is FormFilterAction action))
                return;

           if(action.aktivieren)
            {
                switch (item.formFilter.Typ)
                {
                    // AllArticle needs no option, so Add is enabled at once and option 1 is
                    // emptied. grpOption1 stays disabled from the type step.
                    case FilterTyp.AllArticle:
                        lblDescription.Text = LanguageModel.GetText("txtFilterAllActive");

                        btnAdd.Enabled = true;
                        grpOption2.Enabled = false;

                        cbxOption1.Properties.Items.Clear();
                        txtOption2.Text = String.Empty;
                        break;
                    case FilterTyp.Hersteller:
                        lblDescription.Text = LanguageModel.GetText("txtFilterHerstellerActive");
                        
                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.AddRange(parent.getHerstellerString());
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    case FilterTyp.Kundengruppe:
                        lblDescription.Text = LanguageModel.GetText("txtFilterKundengruppeActive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.AddRange(parent.getKundengruppenString());
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    // Numeric types (Preis, PreisDifferenz, Stock, Pictures, VariantenVakos,
                    // Artikelgewicht, Versandgewicht) get the same two localized choices, txtÜber
                    // and txtUnter. The amount itself is entered later in option 2.
                    case FilterTyp.Preis:
                        lblDescription.Text = LanguageModel.GetText("txtFilterPreisActive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtÜber"));
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtUnter"));
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    case FilterTyp.PreisDifferenz:
                        lblDescription.Text = LanguageModel.GetText("txtFilterPreisDifferenzActive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtÜber"));
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtUnter"));
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    // Dropshipping, like AllArticle and EanNichtVorhanden, is complete once the
                    // action is chosen.
                    case FilterTyp.Dropshipping:
                        lblDescription.Text = LanguageModel.GetText("txtFilterDropshippingActive");

                        btnAdd.Enabled = true;
                        grpOption2.Enabled = false;

                        cbxOption1.Properties.Items.Clear();
                        txtOption2.Text = String.Empty;
                        break;
                    // The webshop types do nothing here, because their action box is disabled and
                    // their path runs from option 1.
                    case FilterTyp.Webshop:
                        break;
                    case FilterTyp.WebshopInvert:
                        break;
                    case FilterTyp.Stock:
                        lblDescription.Text = LanguageModel.GetText("txtFilterLagerbestandActive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtÜber"));
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtUnter"));
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    case FilterTyp.Pictures:
                        lblDescription.Text = LanguageModel.GetText("txtFilterPicturesActive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtÜber"));
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtUnter"));
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    case FilterTyp.VariantenVakos:
                        lblDescription.Text = LanguageModel.GetText("txtFilterVariantVakoActive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtÜber"));
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtUnter"));
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    // DynamischerText offers the parent's dynamic property names in option 1. Its
                    // value is later entered as free text in option 2.
                    case FilterTyp.DynamischerText:
                        lblDescription.Text = LanguageModel.GetText("txtFilterTynTextActive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.AddRange(parent.getDynPropertiesString());
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    // Delivery states come from parent.getLieferProperties().
                    case FilterTyp.Lieferstatus:
                        lblDescription.Text = LanguageModel.GetText("txtFilterLieferstatusActive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.AddRange(parent.getLieferProperties());
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    // Warehouse names come from parent.getLagerString(). btnAdd_Click later passes
                    // the chosen name to lagerCbx.
                    case FilterTyp.Lager:
                        lblDescription.Text = LanguageModel.GetText("txtFilterLagerActive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.AddRange(parent.getLagerString());
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    // Shipping classes come from parent.getVersandklassenString().
                    case FilterTyp.Versandklasse:
                        lblDescription.Text = LanguageModel.GetText("txtFilterVersandklasseActive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.AddRange(parent.getVersandklassenString());
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    case FilterTyp.Artikelgewicht:
                        lblDescription.Text = LanguageModel.GetText("txtFilterArtikelgewichtActive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtÜber"));
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtUnter"));
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    case FilterTyp.Versandgewicht:
                        lblDescription.Text = LanguageModel.GetText("txtFilterVersandgewichtActive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtÜber"));
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtUnter"));
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    // Condition names come from parent.getZuständeString().
                    case FilterTyp.Zustand:
                        lblDescription.Text = LanguageModel.GetText("txtFilterZustandActive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.AddRange(parent.getZuständeString());
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    case FilterTyp.EanNichtVorhanden:
                        lblDescription.Text = LanguageModel.GetText("txtFilterBarcodeActive");

                        btnAdd.Enabled = true;
                        grpOption2.Enabled = false;

                        cbxOption1.Properties.Items.Clear();
                        txtOption2.Text = String.Empty;
                        break;
                }
            }
           else
            {
                // The deactivate branch repeats the activate branch with "Inactive" description
                // keys. Its key spellings vary (Incative, InActive, Inactive), and each must exist
                // in the language data exactly as written.
                switch (item.formFilter.Typ)
                {
                    case FilterTyp.AllArticle:
                        lblDescription.Text = LanguageModel.GetText("txtFilterAllInactive");

                        btnAdd.Enabled = true;
                        grpOption2.Enabled = false;

                        cbxOption1.Properties.Items.Clear();
                        txtOption2.Text = String.Empty;
                        break;
                    case FilterTyp.Hersteller:
                        lblDescription.Text = LanguageModel.GetText("txtFilterHerstellerInactive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.AddRange(parent.getHerstellerString());
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    case FilterTyp.Kundengruppe:
                        lblDescription.Text = LanguageModel.GetText("txtFilterKundengruppeInactive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.AddRange(parent.getKundengruppenString());
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    case FilterTyp.Preis:
                        lblDescription.Text = LanguageModel.GetText("txtFilterPreisIncative");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtÜber"));
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtUnter"));
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    case FilterTyp.PreisDifferenz:
                        lblDescription.Text = LanguageModel.GetText("txtFilterPreisDifferenzInactive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtÜber"));
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtUnter"));
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    // As in the activate branch, Dropshipping becomes addable at once.
                    case FilterTyp.Dropshipping:
                        lblDescription.Text = LanguageModel.GetText("txtFilterDropshippingInactive");

                        btnAdd.Enabled = true;
                        grpOption2.Enabled = false;

                        cbxOption1.Properties.Items.Clear();
                        txtOption2.Text = String.Empty;
                        break;
                    case FilterTyp.Stock:
                        lblDescription.Text = LanguageModel.GetText("txtFilterLagerbestandInactive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtÜber"));
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtUnter"));
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    case FilterTyp.Pictures:
                        lblDescription.Text = LanguageModel.GetText("txtFilterPicturesInActive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtÜber"));
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtUnter"));
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    case FilterTyp.VariantenVakos:
                        lblDescription.Text = LanguageModel.GetText("txtFilterVariantVakoInActive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtÜber"));
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtUnter"));
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break; 
                    case FilterTyp.DynamischerText:
                        lblDescription.Text = LanguageModel.GetText("txtFilterTynTextInActive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.AddRange(parent.getDynPropertiesString());
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    case FilterTyp.Lieferstatus:
                        lblDescription.Text = LanguageModel.GetText("txtFilterLieferstatusInactive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.AddRange(parent.getLieferProperties());
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    case FilterTyp.Lager:
                        lblDescription.Text = LanguageModel.GetText("txtFilterLagerInactive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.AddRange(parent.getLagerString());
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    case FilterTyp.Versandklasse:
                        lblDescription.Text = LanguageModel.GetText("txtFilterVersandklasseInactive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.AddRange(parent.getVersandklassenString());
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    case FilterTyp.Artikelgewicht:
                        lblDescription.Text = LanguageModel.GetText("txtFilterArtikelgewichtInActive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtÜber"));
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtUnter"));
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    case FilterTyp.Versandgewicht:
                        lblDescription.Text = LanguageModel.GetText("txtFilterVersandgewichtInActive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtÜber"));
                        cbxOption1.Properties.Items.Add(LanguageModel.GetText("txtUnter"));
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    case FilterTyp.Zustand:
                        lblDescription.Text = LanguageModel.GetText("txtFilterZustandInActive");

                        grpOption1.Enabled = true;
                        grpOption2.Enabled = false;
                        btnAdd.Enabled = false;
                        txtOption2.Text = String.Empty;

                        cbxOption1.Properties.Items.Clear();
                        cbxOption1.Properties.Items.AddRange(parent.getZuständeString());
                        cbxOption1.Text = LanguageModel.GetText("txtBitteAuswählen");
                        break;
                    case FilterTyp.EanNichtVorhanden:
                        lblDescription.Text = LanguageModel.GetText("txtFilterBarcodeInactive");

                        btnAdd.Enabled = true;
                        grpOption2.Enabled = false;

                        cbxOption1.Properties.Items.Clear();
                        txtOption2.Text = String.Empty;
                        break;
                }
            }
        }

        /// <summary>
        /// Third step of the chain. After a real option-1 choice, this either finishes the filter
        /// (list-based types, which enable Add) or asks for a value (numeric and text types, which
        /// open option 2 with a sample text and keep Add disabled).
        /// </summary>
        private void cbxOption1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxTyp.Text == String.Empty)
                return;
            if (cbxTyp.Text == LanguageModel.GetText("txtBitteAuswählen"))
                return;

            if (!(cbxTyp.SelectedItem is FormFilterHinzu item))
                return;

           // The empty-text and placeholder checks ignore the resets made by the earlier handlers,
           // which set cbxOption1 to the placeholder.
           if(cbxOption1.Text == String.Empty)
                return;

           if(cbxOption1.Text == LanguageModel.GetText("txtBitteAuswählen"))
                return;

            // The webshop types are handled before the action checks, because they have no action.
            // Choosing a webshop name completes the filter.
            if(item.formFilter.Typ == FilterTyp.Webshop)
            {
                // The selected webshop name is inserted as {0} into the localized sentence.
                lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterGetWebshopState"), cbxOption1.Text);
                btnAdd.Enabled = true;
                grpOption2.Enabled = false;
                txtOption2.Text = String.Empty;
            }

            if (item.formFilter.Typ == FilterTyp.WebshopInvert)
            {
                lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterGetWebshopStateInvert"), cbxOption1.Text);
                btnAdd.Enabled = true;
                grpOption2.Enabled = false;
                txtOption2.Text = String.Empty;
            }

            // For the webshop types the action text was emptied by the type step, so the handler
            // ends here after their description is set.
            if (cbxAction.Text == String.Empty)
                return;

            if (cbxAction.Text == LanguageModel.GetText("txtBitteAuswählen"))
                return;

            if (!(cbxAction.SelectedItem is FormFilterAction action))
                return;

            if (action.aktivieren)
            {
                // This switch has no webshop cases. Any type not listed leaves the controls as
                // they are.
                switch (item.formFilter.Typ)
                {
                    case FilterTyp.Hersteller:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterHerstellerActiveExplizit"), cbxOption1.Text);
                        
                        btnAdd.Enabled = true;
                        grpOption2.Enabled = false;
                        txtOption2.Text = String.Empty;
                        break;
                    case FilterTyp.Kundengruppe:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterKundengruppeActiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = true;
                        grpOption2.Enabled = false;
                        txtOption2.Text = String.Empty;
                        break;
                    // Preis needs an amount: option 2 is enabled with "x.xx" as sample text, and
                    // Add stays off until txtOption2_KeyUp accepts a number.
                    case FilterTyp.Preis:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterPreisActiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = false;
                        grpOption2.Enabled = true;
                        txtOption2.Text = "x.xx";
                        break;
                    case FilterTyp.PreisDifferenz:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterPreisDifferenzActiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = false;
                        grpOption2.Enabled = true;
                        txtOption2.Text = "x.xx";
                        break;
                    case FilterTyp.Stock:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterLagerbestandActiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = false;
                        grpOption2.Enabled = true;
                        txtOption2.Text = "x";
                        break;
                    case FilterTyp.Pictures:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterPicturesActiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = false;
                        grpOption2.Enabled = true;
                        txtOption2.Text = "x";
                        break;
                    case FilterTyp.VariantenVakos:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterVariantVakoActiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = false;
                        grpOption2.Enabled = true;
                        txtOption2.Text = "x";
                        break;
                    // DynamischerText also gets "x". Its KeyUp check treats exactly "x" as not yet
                    // entered.
                    case FilterTyp.DynamischerText:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterDynTextActiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = false;
                        grpOption2.Enabled = true;
                        txtOption2.Text = "x";
                        break;
                    // Lieferstatus, Lager, Versandklasse, Zustand, Hersteller and Kundengruppe are
                    // complete with the option-1 choice, so Add is enabled at once.
                    case FilterTyp.Lieferstatus:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterLieferstatusActiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = true;
                        grpOption2.Enabled = false;
                        txtOption2.Text = String.Empty;
                        break;
                    case FilterTyp.Lager:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterLagerActiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = true;
                        grpOption2.Enabled = false;
                        txtOption2.Text = String.Empty;
                        break;
                    case FilterTyp.Versandklasse:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterVersandklasseActiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = true;
                        grpOption2.Enabled = false;
                        txtOption2.Text = String.Empty;
                        break;
                    case FilterTyp.Artikelgewicht:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterArtikelgewichtActiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = false;
                        grpOption2.Enabled = true;
                        txtOption2.Text = "x.xx";
                        break;
                    case FilterTyp.Versandgewicht:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterVersandgewichtActiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = false;
                        grpOption2.Enabled = true;
                        txtOption2.Text = "x.xx";
                        break;
                    case FilterTyp.Zustand:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterZustandActiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = true;
                        grpOption2.Enabled = false;
                        txtOption2.Text = String.Empty;
                        break;
                }
            }
            else
            {
                // The deactivate branch enables the same controls as the activate branch. Only the
                // description keys differ.
                switch (item.formFilter.Typ)
                {
                    case FilterTyp.Hersteller:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterHerstellerInactiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = true;
                        grpOption2.Enabled = false;
                        txtOption2.Text = String.Empty;
                        break;
                    case FilterTyp.Kundengruppe:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterKundengruppeInactiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = true;
                        grpOption2.Enabled = false;
                        txtOption2.Text = String.Empty;
                        break;
                    case FilterTyp.Preis:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterPreisInactiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = false;
                        grpOption2.Enabled = true;
                        txtOption2.Text = "x.xx";
                        break;
                    case FilterTyp.PreisDifferenz:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterPreisDifferenzInactiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = false;
                        grpOption2.Enabled = true;
                        txtOption2.Text = "x.xx";
                        break;
                    case FilterTyp.Stock:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterLagerbestandInactiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = false;
                        grpOption2.Enabled = true;
                        txtOption2.Text = "x";
                        break;
                    case FilterTyp.Pictures:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterPicturesInActiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = false;
                        grpOption2.Enabled = true;
                        txtOption2.Text = "x";
                        break;
                    case FilterTyp.VariantenVakos:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterVariantVakoInActiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = false;
                        grpOption2.Enabled = true;
                        txtOption2.Text = "x";
                        break;
                    case FilterTyp.DynamischerText:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterDynTextInActiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = false;
                        grpOption2.Enabled = true;
                        txtOption2.Text = "x";
                        break;
                    case FilterTyp.Lieferstatus:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterLieferstatusInactiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = true;
                        grpOption2.Enabled = false;
                        txtOption2.Text = String.Empty;
                        break;
                    case FilterTyp.Lager:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterLagerInactiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = true;
                        grpOption2.Enabled = false;
                        txtOption2.Text = String.Empty;
                        break;
                    case FilterTyp.Versandklasse:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterVersandklasseInactiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = true;
                        grpOption2.Enabled = false;
                        txtOption2.Text = String.Empty;
                        break;
                    case FilterTyp.Artikelgewicht:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterArtikelgewichtInactiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = false;
                        grpOption2.Enabled = true;
                        txtOption2.Text = "x.xx";
                        break;
                    case FilterTyp.Versandgewicht:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterVersandgewichtInactiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = false;
                        grpOption2.Enabled = true;
                        txtOption2.Text = "x.xx";
                        break;
                    case FilterTyp.Zustand:
                        lblDescription.Text = String.Format(LanguageModel.GetText("txtFilterZustandInActiveExplizit"), cbxOption1.Text);

                        btnAdd.Enabled = true;
                        grpOption2.Enabled = false;
                        txtOption2.Text = String.Empty;
                        break;
                }
            }
        }

        /// <summary>
        /// Last step of the chain, run after every key release in option 2, including navigation
        /// keys. It normalizes the text, checks it for the current type, sets Add, and rewrites the
        /// summary sentence.
        /// </summary>
        private void txtOption2_KeyUp(object sender, KeyEventArgs e)
        {
            // The same type checks as in the other handlers. grpOption2 is only enabled by
            // cbxOption1_SelectedIndexChanged after a type and an action have been chosen, which
            // the casts below rely on.
            if (cbxTyp.Text == string.Empty)
                return;
            if (cbxTyp.Text == LanguageModel.GetText("txtBitteAuswählen"))
                return;

            // DynamischerText is the only free-text type. Its input is not changed by the dot or
            // plus handling below.
            bool freeText = cbxTyp.SelectedItem is FormFilterHinzu typItem && typItem.formFilter.Typ == FilterTyp.DynamischerText;
            // Dots become commas for numeric types. For example, typing "2.5" gives "2,5".
            if (!freeText && txtOption2.Text.Contains('.'))
            {
                txtOption2.Text = txtOption2.Text.Replace('.', ',');
                // Assigning Text moves the caret, so it is put back just after the first comma.
                // For "2,5" that is index 2, where typing continues.
                txtOption2.Select(txtOption2.Text.IndexOf(',') + 1, 0);
            }

            // Outside free text, a "+" anywhere in the text is removed, so "+5" becomes "5".
            if (!freeText)
                txtOption2.Text = txtOption2.Text.Replace("+", "");

            // Every type check below uses its own if, not else-if, but each type matches only one
            // of them.
            if (((FormFilterHinzu)cbxTyp.SelectedItem).formFilter.Typ == FilterTyp.Preis)
            {
                // A lone "-" is let through without conversion and with Add disabled, so a minus
                // sign can be typed first without the box being cleared. The sample text is
                // likewise not converted.
                if (!String.Equals(txtOption2.Text, "x.xx") && !String.Equals(txtOption2.Text, "-"))
                {
                    try
                    {
                        Convert.ToDouble(txtOption2.Text);
                        btnAdd.Enabled = true;
                    }
                    catch
                    {
                        // Text that does not convert is wiped, not left for editing. An empty box
                        // after backspacing also fails conversion and ends here with Add disabled.
                        // For example, a key typed after the "x" sample of Stock gives "x5", which
                        // is cleared.
                        txtOption2.Text = "";
                        btnAdd.Enabled = false;
                    }
                }
                else
                {
                    btnAdd.Enabled = false;
                }
                // The summary fills {0} with the option-1 word, {1} with the current amount text
                // (empty after clearing), and {2} with the localized activated or deactivated
                // word.
                lblDescription.Text = string.Format(LanguageModel.GetText("txtFilterPreisFinish"), cbxOption1.Text, txtOption2.Text, ((FormFilterAction)cbxAction.SelectedItem).aktivieren ? LanguageModel.GetText("txtAktiviert") : LanguageModel.GetText("txtDeaktiviert"));
            }

            // PreisDifferenz is checked exactly like Preis. Only the summary key differs.
            if (((FormFilterHinzu)cbxTyp.SelectedItem).formFilter.Typ == FilterTyp.PreisDifferenz)
            {
                if (!String.Equals(txtOption2.Text, "x.xx") && !String.Equals(txtOption2.Text, "-"))
                {
                    try
                    {
                        Convert.ToDouble(txtOption2.Text);
                        btnAdd.Enabled = true;
                    }
                    catch
                    {
                        txtOption2.Text = "";
                        btnAdd.Enabled = false;
                    }
                }
                else
                {
                    btnAdd.Enabled = false;
                }

                lblDescription.Text = string.Format(LanguageModel.GetText("txtFilterPreisDifferenzFinish"), cbxOption1.Text, txtOption2.Text, ((FormFilterAction)cbxAction.SelectedItem).aktivieren ? LanguageModel.GetText("txtAktiviert") : LanguageModel.GetText("txtDeaktiviert"));

            }

            if (((FormFilterHinzu)cbxTyp.SelectedItem).formFilter.Typ == FilterTyp.Stock)
            {
                if (!String.Equals(txtOption2.Text, "x") && !String.Equals(txtOption2.Text, "-"))
                {
                    try
                    {
                        Convert.ToDouble(txtOption2.Text);
                        btnAdd.Enabled = true;
                    }
                    catch
                    {
                        txtOption2.Text = "";
                        btnAdd.Enabled = false;
                    }
                }
                else
                {
                    btnAdd.Enabled = false;
                }

                lblDescription.Text = string.Format(LanguageModel.GetText("txtFilterLagerbestandFinish"), cbxOption1.Text, txtOption2.Text, ((FormFilterAction)cbxAction.SelectedItem).aktivieren ? LanguageModel.GetText("txtAktiviert") : LanguageModel.GetText("txtDeaktiviert"));

            }

            // Pictures needs a whole number. Convert.ToInt32 rejects "1,5", and a value beyond the
            // Int32 range throws an OverflowException. The catch clears the box in both cases.
            if (((FormFilterHinzu)cbxTyp.SelectedItem).formFilter.Typ == FilterTyp.Pictures)
            {
                if (!String.Equals(txtOption2.Text, "x") && !String.Equals(txtOption2.Text, "-"))
                {
                    try
                    {
                        Convert.ToInt32(txtOption2.Text);
                        btnAdd.Enabled = true;
                    }
                    catch
                    {
                        txtOption2.Text = "";
                        btnAdd.Enabled = false;
                    }
                }
                else
                {
                    btnAdd.Enabled = false;
                }
                lblDescription.Text = string.Format(LanguageModel.GetText("txtFilterPicturesFinish"), cbxOption1.Text, txtOption2.Text, ((FormFilterAction)cbxAction.SelectedItem).aktivieren ? LanguageModel.GetText("txtAktiviert") : LanguageModel.GetText("txtDeaktiviert"));
            }

            // VariantenVakos uses the same whole-number check as Pictures.
            if (((FormFilterHinzu)cbxTyp.SelectedItem).formFilter.Typ == FilterTyp.VariantenVakos)
            {
                if (!String.Equals(txtOption2.Text, "x") && !String.Equals(txtOption2.Text, "-"))
                {
                    try
                    {
                        Convert.ToInt32(txtOption2.Text);
                        btnAdd.Enabled = true;
                    }
                    catch
                    {
                        txtOption2.Text = "";
                        btnAdd.Enabled = false;
                    }
                }
                else
                {
                    btnAdd.Enabled = false;
                }

                lblDescription.Text = string.Format(LanguageModel.GetText("txtFilterVariantVakoFinish"), cbxOption1.Text, txtOption2.Text, ((FormFilterAction)cbxAction.SelectedItem).aktivieren ? LanguageModel.GetText("txtAktiviert") : LanguageModel.GetText("txtDeaktiviert"));
            }

            // Free-text check: Add is enabled only when the text is not the "x" sample and
            // TextUtils.HasContent accepts it. Nothing is cleared here.
            if (((FormFilterHinzu)cbxTyp.SelectedItem).formFilter.Typ == FilterTyp.DynamischerText)
            {
                if (!String.Equals(txtOption2.Text, "x") && TextUtils.HasContent(txtOption2.Text))
                    btnAdd.Enabled = true;
                else
                {
                    btnAdd.Enabled = false;
                }
                lblDescription.Text = string.Format(LanguageModel.GetText("txtFilterDynTextFinish"), cbxOption1.Text, txtOption2.Text, ((FormFilterAction)cbxAction.SelectedItem).aktivieren ? LanguageModel.GetText("txtAktiviert") : LanguageModel.GetText("txtDeaktiviert"));
            }

            if (((FormFilterHinzu)cbxTyp.SelectedItem).formFilter.Typ == FilterTyp.Artikelgewicht)
            {
                if (!String.Equals(txtOption2.Text, "x.xx") && !String.Equals(txtOption2.Text, "-"))
                {
                    try
                    {
                        Convert.ToDouble(txtOption2.Text);
                        btnAdd.Enabled = true;
                    }
                    catch
                    {
                        txtOption2.Text = "";
                        btnAdd.Enabled = false;
                    }
                }
                else
                {
                    btnAdd.Enabled = false;
                }

                lblDescription.Text = string.Format(LanguageModel.GetText("txtFilterArtikelgewichtFinish"), cbxOption1.Text, txtOption2.Text, ((FormFilterAction)cbxAction.SelectedItem).aktivieren ? LanguageModel.GetText("txtAktiviert") : LanguageModel.GetText("txtDeaktiviert"));

            }

            // Versandgewicht uses the same decimal check as Artikelgewicht, with its own summary
            // key.
            if (((FormFilterHinzu)cbxTyp.SelectedItem).formFilter.Typ == FilterTyp.Versandgewicht)
            {
                if (!String.Equals(txtOption2.Text, "x.xx") && !String.Equals(txtOption2.Text, "-"))
                {
                    try
                    {
                        Convert.ToDouble(txtOption2.Text);
                        btnAdd.Enabled = true;
                    }
                    catch
                    {
                        txtOption2.Text = "";
                        btnAdd.Enabled = false;
                    }
                }
                else
                {
                    btnAdd.Enabled = false;
                }

                lblDescription.Text = string.Format(LanguageModel.GetText("txtFilterVersandgewichtFinish"), cbxOption1.Text, txtOption2.Text, ((FormFilterAction)cbxAction.SelectedItem).aktivieren ? LanguageModel.GetText("txtAktiviert") : LanguageModel.GetText("txtDeaktiviert"));

            }
        }
    }
}
