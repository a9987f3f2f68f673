/*
 * Fills the premium shipping dialog. Twenty-five combo boxes, five numbered slots in each of the
 * groups De, Au, Ch, Eu and Wo, all get the same list of shipping methods read from the Wawi. Then
 * each box's selection and its matching weight text box are set from _shop.Settings.
 * _versandartDic links the two steps: it maps a Wawi ID to a display name, and key 0 is held for
 * "keine". A stored ID is turned into a selection by reading its name from the dictionary and
 * finding that name's index in the box. So all items must be added before any selection is set.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;

namespace Draderel.Forms
{
    public partial class FormPremiumVersandart : Templates.FormPopupTemplate
    {

        /// <summary>
        /// Rebuilds every list from scratch, so it can run again without stacking up entries. All
        /// thirty selection and weight assignments read _shop.Settings, so the settings object must
        /// already be loaded on _shop.
        /// </summary>
        private void LoadSettings()
        {
            // With no shop, the method returns before clearing anything, so the controls keep
            // whatever they showed before.
            if (_shop == null)
                return;

            // Clearing first keeps a second call from meeting key 0 and the earlier IDs again when
            // Add runs below.
            _versandartDic.Clear();

            // Old items are removed so that reloading does not append a second copy of every name
            // to each box.
            cbxDeVersandart1.Properties.Items.Clear();
            cbxDeVersandart2.Properties.Items.Clear();
            cbxDeVersandart3.Properties.Items.Clear();
            cbxDeVersandart4.Properties.Items.Clear();
            cbxDeVersandart5.Properties.Items.Clear();

            cbxAuVersandart1.Properties.Items.Clear();
            cbxAuVersandart2.Properties.Items.Clear();
            cbxAuVersandart3.Properties.Items.Clear();
            cbxAuVersandart4.Properties.Items.Clear();
            cbxAuVersandart5.Properties.Items.Clear();

            cbxChVersandart1.Properties.Items.Clear();
            cbxChVersandart2.Properties.Items.Clear();
            cbxChVersandart3.Properties.Items.Clear();
            cbxChVersandart4.Properties.Items.Clear();
            cbxChVersandart5.Properties.Items.Clear();

            cbxEuVersandart1.Properties.Items.Clear();
            cbxEuVersandart2.Properties.Items.Clear();
            cbxEuVersandart3.Properties.Items.Clear();
            cbxEuVersandart4.Properties.Items.Clear();
            cbxEuVersandart5.Properties.Items.Clear();

            cbxWoVersandart1.Properties.Items.Clear();
            cbxWoVersandart2.Properties.Items.Clear();
            cbxWoVersandart3.Properties.Items.Clear();
            cbxWoVersandart4.Properties.Items.Clear();
            cbxWoVersandart5.Properties.Items.Clear();



            // Key 0 is the "no shipping method" entry. Slots 2 to 5 fall back to it when their
            // stored ID is 0 or negative. Because it is in the dictionary, the ContainsKey check
            // below also rejects any Wawi entry whose ID is 0.
            _versandartDic.Add(0, "keine");

            // "keine" is added before any real method, so it sits at index 0 in every box.
            cbxDeVersandart1.Properties.Items.Add("keine");
            cbxDeVersandart2.Properties.Items.Add("keine");
            cbxDeVersandart3.Properties.Items.Add("keine");
            cbxDeVersandart4.Properties.Items.Add("keine");
            cbxDeVersandart5.Properties.Items.Add("keine");

            cbxAuVersandart1.Properties.Items.Add("keine");
            cbxAuVersandart2.Properties.Items.Add("keine");
            cbxAuVersandart3.Properties.Items.Add("keine");
            cbxAuVersandart4.Properties.Items.Add("keine");
            cbxAuVersandart5.Properties.Items.Add("keine");

            cbxChVersandart1.Properties.Items.Add("keine");
            cbxChVersandart2.Properties.Items.Add("keine");
            cbxChVersandart3.Properties.Items.Add("keine");
            cbxChVersandart4.Properties.Items.Add("keine");
            cbxChVersandart5.Properties.Items.Add("keine");

            cbxEuVersandart1.Properties.Items.Add("keine");
            cbxEuVersandart2.Properties.Items.Add("keine");
            cbxEuVersandart3.Properties.Items.Add("keine");
            cbxEuVersandart4.Properties.Items.Add("keine");
            cbxEuVersandart5.Properties.Items.Add("keine");

            cbxWoVersandart1.Properties.Items.Add("keine");
            cbxWoVersandart2.Properties.Items.Add("keine");
            cbxWoVersandart3.Properties.Items.Add("keine");
            cbxWoVersandart4.Properties.Items.Add("keine");
            cbxWoVersandart5.Properties.Items.Add("keine");


            // The list comes back already mapped to the shared Versandart type from either the old
            // or the new table layout. This call is outside the try block, so an exception thrown
            // here is not caught or logged by this method.
            List<Versandart> versandartList = _shop.Wawi.GetOldOrNew<Wawi.JTL.Table.TVersandart, Wawi.JTL.NewTable.TVersandart, Common.Interface.Versandart>();
            try
            {
                // Counts only the methods that pass the filter, not the raw list size. A Wawi that
                // returns entries which all fail the filter still counts as empty.
                int aktivCount = 0;
                foreach (Versandart versandart in versandartList)
                {
                    // A method is offered only if it is active, is its own method, has
                    // MainVersandart 0, has priority above 0, and its ID is not already in the
                    // dictionary. A repeated ID therefore appears once. Two different IDs with the
                    // same name both get added, but IndexOf will later only ever find the first of
                    // them.
                    if (versandart.Aktiv && versandart.EigeneVersandart && versandart.MainVersandart == 0 && versandart.Priorität > 0 && !_versandartDic.ContainsKey(versandart.WawiId))
                    {
                        aktivCount++;
                        // Each name goes into the dictionary and into the combo boxes together, so
                        // every name a stored ID resolves to is also present as a combo item.
                        _versandartDic.Add(versandart.WawiId, versandart.Name);

                        // Every box, in every group and slot, gets the identical item list, so any
                        // method can be chosen for any slot.
                        cbxDeVersandart1.Properties.Items.Add(versandart.Name);
                        cbxDeVersandart2.Properties.Items.Add(versandart.Name);
                        cbxDeVersandart3.Properties.Items.Add(versandart.Name);
                        cbxDeVersandart4.Properties.Items.Add(versandart.Name);
                        cbxDeVersandart5.Properties.Items.Add(versandart.Name);

                        cbxAuVersandart1.Properties.Items.Add(versandart.Name);
                        cbxAuVersandart2.Properties.Items.Add(versandart.Name);
                        cbxAuVersandart3.Properties.Items.Add(versandart.Name);
                        cbxAuVersandart4.Properties.Items.Add(versandart.Name);
                        cbxAuVersandart5.Properties.Items.Add(versandart.Name);

                        cbxChVersandart1.Properties.Items.Add(versandart.Name);
                        cbxChVersandart2.Properties.Items.Add(versandart.Name);
                        cbxChVersandart3.Properties.Items.Add(versandart.Name);
                        cbxChVersandart4.Properties.Items.Add(versandart.Name);
                        cbxChVersandart5.Properties.Items.Add(versandart.Name);

                        cbxEuVersandart1.Properties.Items.Add(versandart.Name);
                        cbxEuVersandart2.Properties.Items.Add(versandart.Name);
                        cbxEuVersandart3.Properties.Items.Add(versandart.Name);
                        cbxEuVersandart4.Properties.Items.Add(versandart.Name);
                        cbxEuVersandart5.Properties.Items.Add(versandart.Name);

                        cbxWoVersandart1.Properties.Items.Add(versandart.Name);
                        cbxWoVersandart2.Properties.Items.Add(versandart.Name);
                        cbxWoVersandart3.Properties.Items.Add(versandart.Name);
                        cbxWoVersandart4.Properties.Items.Add(versandart.Name);
                        cbxWoVersandart5.Properties.Items.Add(versandart.Name);
                    }
                }

                // When no method passed the filter, the user is told to give at least one method a
                // raised priority in the Wawi. Close is then called, but execution still goes on
                // to the selection and weight steps below.
                if (aktivCount == 0)
                {
                    MessageBoxUnicorn.Show(true, "Es wurden in JTL Wawi noch keine Versandarten mit Priorität angelegt.\r\nBitte zuerst mindestens einer Versandart in der JTL Wawi\r\neine erhöhte Priorität geben.");
                    Close();
                }
            }
            catch (Exception ex)
            {
                // An exception inside the loop is only logged. The boxes keep whatever items were
                // added before it, and the selection steps still run against that partial list.
                Log.Warning(ex);
            }

            // Slot 1 defaults to a real method, not "keine". With a stored value of 0 or less, it
            // takes the first dictionary entry whose name has content and is not "keine". Example:
            // the dictionary holds {0:"keine", 12:"Express A", 15:"Express B"}, so the items are
            // ["keine","Express A","Express B"]. A stored 0 gives "Express A" and index 1; a
            // stored 15 gives "Express B" and index 2. A stored ID missing from the dictionary
            // makes the indexer throw inside the lambda passed to DoCatched.
            ExceptionUtils.DoCatched(() => { cbxDeVersandart1.SelectedIndex = _shop.Settings.PremiumShippingDe1 <= 0 ? cbxDeVersandart1.Properties.Items.IndexOf(_versandartDic.Where(kvp => kvp.Value.HasContent(false) && !kvp.Value.Equals("keine")).FirstOrDefault().Value) : cbxDeVersandart1.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingDe1]); });
            // Slots 2 to 5 fall back to _versandartDic[0], which is "keine" at index 0. With the
            // sample data above, a stored -1 or 0 selects index 0, and a stored 12 selects index
            // 1.
            ExceptionUtils.DoCatched(() => { cbxDeVersandart2.SelectedIndex = _shop.Settings.PremiumShippingDe2 <= 0 ? cbxDeVersandart2.Properties.Items.IndexOf(_versandartDic[0]) : cbxDeVersandart2.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingDe2]); });
            ExceptionUtils.DoCatched(() => { cbxDeVersandart3.SelectedIndex = _shop.Settings.PremiumShippingDe3 <= 0 ? cbxDeVersandart3.Properties.Items.IndexOf(_versandartDic[0]) : cbxDeVersandart3.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingDe3]); });
            ExceptionUtils.DoCatched(() => { cbxDeVersandart4.SelectedIndex = _shop.Settings.PremiumShippingDe4 <= 0 ? cbxDeVersandart4.Properties.Items.IndexOf(_versandartDic[0]) : cbxDeVersandart4.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingDe4]); });
            ExceptionUtils.DoCatched(() => { cbxDeVersandart5.SelectedIndex = _shop.Settings.PremiumShippingDe5 <= 0 ? cbxDeVersandart5.Properties.Items.IndexOf(_versandartDic[0]) : cbxDeVersandart5.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingDe5]); });

            // Same rules for the Au group: slot 1 falls back to the first real method, and slots 2
            // to 5 fall back to "keine".
            ExceptionUtils.DoCatched(() => { cbxAuVersandart1.SelectedIndex = _shop.Settings.PremiumShippingAu1 <= 0 ? cbxAuVersandart1.Properties.Items.IndexOf(_versandartDic.Where(kvp => kvp.Value.HasContent(false) && !kvp.Value.Equals("keine")).FirstOrDefault().Value) : cbxAuVersandart1.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingAu1]); });
            ExceptionUtils.DoCatched(() => { cbxAuVersandart2.SelectedIndex = _shop.Settings.PremiumShippingAu2 <= 0 ? cbxAuVersandart2.Properties.Items.IndexOf(_versandartDic[0]) : cbxAuVersandart2.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingAu2]); });
            ExceptionUtils.DoCatched(() => { cbxAuVersandart3.SelectedIndex = _shop.Settings.PremiumShippingAu3 <= 0 ? cbxAuVersandart3.Properties.Items.IndexOf(_versandartDic[0]) : cbxAuVersandart3.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingAu3]); });
            ExceptionUtils.DoCatched(() => { cbxAuVersandart4.SelectedIndex = _shop.Settings.PremiumShippingAu4 <= 0 ? cbxAuVersandart4.Properties.Items.IndexOf(_versandartDic[0]) : cbxAuVersandart4.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingAu4]); });
            ExceptionUtils.DoCatched(() => { cbxAuVersandart5.SelectedIndex = _shop.Settings.PremiumShippingAu5 <= 0 ? cbxAuVersandart5.Properties.Items.IndexOf(_versandartDic[0]) : cbxAuVersandart5.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingAu5]); });

            // Same rules for the Ch group. Every box holds the same items, so a given ID resolves
            // to the same index as in the other groups.
            ExceptionUtils.DoCatched(() => { cbxChVersandart1.SelectedIndex = _shop.Settings.PremiumShippingCh1 <= 0 ? cbxChVersandart1.Properties.Items.IndexOf(_versandartDic.Where(kvp => kvp.Value.HasContent(false) && !kvp.Value.Equals("keine")).FirstOrDefault().Value) : cbxChVersandart1.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingCh1]); });
            ExceptionUtils.DoCatched(() => { cbxChVersandart2.SelectedIndex = _shop.Settings.PremiumShippingCh2 <= 0 ? cbxChVersandart2.Properties.Items.IndexOf(_versandartDic[0]) : cbxChVersandart2.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingCh2]); });
            ExceptionUtils.DoCatched(() => { cbxChVersandart3.SelectedIndex = _shop.Settings.PremiumShippingCh3 <= 0 ? cbxChVersandart3.Properties.Items.IndexOf(_versandartDic[0]) : cbxChVersandart3.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingCh3]); });
            ExceptionUtils.DoCatched(() => { cbxChVersandart4.SelectedIndex = _shop.Settings.PremiumShippingCh4 <= 0 ? cbxChVersandart4.Properties.Items.IndexOf(_versandartDic[0]) : cbxChVersandart4.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingCh4]); });
            ExceptionUtils.DoCatched(() => { cbxChVersandart5.SelectedIndex = _shop.Settings.PremiumShippingCh5 <= 0 ? cbxChVersandart5.Properties.Items.IndexOf(_versandartDic[0]) : cbxChVersandart5.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingCh5]); });

            // Same rules for the Eu group. Each slot has its own lambda, so an unknown ID in one
            // slot does not stop the later assignments from being attempted.
            ExceptionUtils.DoCatched(() => { cbxEuVersandart1.SelectedIndex = _shop.Settings.PremiumShippingEu1 <= 0 ? cbxEuVersandart1.Properties.Items.IndexOf(_versandartDic.Where(kvp => kvp.Value.HasContent(false) && !kvp.Value.Equals("keine")).FirstOrDefault().Value) : cbxEuVersandart1.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingEu1]); });
            ExceptionUtils.DoCatched(() => { cbxEuVersandart2.SelectedIndex = _shop.Settings.PremiumShippingEu2 <= 0 ? cbxEuVersandart2.Properties.Items.IndexOf(_versandartDic[0]) : cbxEuVersandart2.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingEu2]); });
            ExceptionUtils.DoCatched(() => { cbxEuVersandart3.SelectedIndex = _shop.Settings.PremiumShippingEu3 <= 0 ? cbxEuVersandart3.Properties.Items.IndexOf(_versandartDic[0]) : cbxEuVersandart3.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingEu3]); });
            ExceptionUtils.DoCatched(() => { cbxEuVersandart4.SelectedIndex = _shop.Settings.PremiumShippingEu4 <= 0 ? cbxEuVersandart4.Properties.Items.IndexOf(_versandartDic[0]) : cbxEuVersandart4.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingEu4]); });
            ExceptionUtils.DoCatched(() => { cbxEuVersandart5.SelectedIndex = _shop.Settings.PremiumShippingEu5 <= 0 ? cbxEuVersandart5.Properties.Items.IndexOf(_versandartDic[0]) : cbxEuVersandart5.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingEu5]); });

            // Same rules for the Wo group, the last of the five. With no real method loaded,
            // FirstOrDefault yields a default pair whose Value is null, and slot 1 is given that
            // null to look up.
            ExceptionUtils.DoCatched(() => { cbxWoVersandart1.SelectedIndex = _shop.Settings.PremiumShippingWo1 <= 0 ? cbxWoVersandart1.Properties.Items.IndexOf(_versandartDic.Where(kvp => kvp.Value.HasContent(false) && !kvp.Value.Equals("keine")).FirstOrDefault().Value) : cbxWoVersandart1.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingWo1]); });
            ExceptionUtils.DoCatched(() => { cbxWoVersandart2.SelectedIndex = _shop.Settings.PremiumShippingWo2 <= 0 ? cbxWoVersandart2.Properties.Items.IndexOf(_versandartDic[0]) : cbxWoVersandart2.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingWo2]); });
            ExceptionUtils.DoCatched(() => { cbxWoVersandart3.SelectedIndex = _shop.Settings.PremiumShippingWo3 <= 0 ? cbxWoVersandart3.Properties.Items.IndexOf(_versandartDic[0]) : cbxWoVersandart3.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingWo3]); });
            ExceptionUtils.DoCatched(() => { cbxWoVersandart4.SelectedIndex = _shop.Settings.PremiumShippingWo4 <= 0 ? cbxWoVersandart4.Properties.Items.IndexOf(_versandartDic[0]) : cbxWoVersandart4.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingWo4]); });
            ExceptionUtils.DoCatched(() => { cbxWoVersandart5.SelectedIndex = _shop.Settings.PremiumShippingWo5 <= 0 ? cbxWoVersandart5.Properties.Items.IndexOf(_versandartDic[0]) : cbxWoVersandart5.Properties.Items.IndexOf(_versandartDic[_shop.Settings.PremiumShippingWo5]); });


            // The "##.###" custom format has only optional digits. A weight of 0 becomes an empty
            // string, 0.25 becomes ".25", 2.5 becomes "2.5", and 12.3456 is rounded to "12.346".
            // Digits to the left of the separator are never cut, so 123.4 stays "123.4". The
            // decimal separator follows the current culture.
            ExceptionUtils.DoCatched(() => { txeDeGewicht1.Text = _shop.Settings.PremiumShippingDe1UpTo.ToString("##.###"); });
            ExceptionUtils.DoCatched(() => { txeDeGewicht2.Text = _shop.Settings.PremiumShippingDe2UpTo.ToString("##.###"); });
            ExceptionUtils.DoCatched(() => { txeDeGewicht3.Text = _shop.Settings.PremiumShippingDe3UpTo.ToString("##.###"); });
            ExceptionUtils.DoCatched(() => { txeDeGewicht4.Text = _shop.Settings.PremiumShippingDe4UpTo.ToString("##.###"); });
            ExceptionUtils.DoCatched(() => { txeDeGewicht5.Text = _shop.Settings.PremiumShippingDe5UpTo.ToString("##.###"); });

            // Au weight limits use the same format, so a limit of 0 leaves the text box empty.
            ExceptionUtils.DoCatched(() => { txeAuGewicht1.Text = _shop.Settings.PremiumShippingAu1UpTo.ToString("##.###"); });
            ExceptionUtils.DoCatched(() => { txeAuGewicht2.Text = _shop.Settings.PremiumShippingAu2UpTo.ToString("##.###"); });
            ExceptionUtils.DoCatched(() => { txeAuGewicht3.Text = _shop.Settings.PremiumShippingAu3UpTo.ToString("##.###"); });
            ExceptionUtils.DoCatched(() => { txeAuGewicht4.Text = _shop.Settings.PremiumShippingAu4UpTo.ToString("##.###"); });
            ExceptionUtils.DoCatched(() => { txeAuGewicht5.Text = _shop.Settings.PremiumShippingAu5UpTo.ToString("##.###"); });

            // Ch weight limits use the same format. The text box and the combo box with the same
            // slot number read the same numbered setting pair.
            ExceptionUtils.DoCatched(() => { txeChGewicht1.Text = _shop.Settings.PremiumShippingCh1UpTo.ToString("##.###"); });
            ExceptionUtils.DoCatched(() => { txeChGewicht2.Text = _shop.Settings.PremiumShippingCh2UpTo.ToString("##.###"); });
            ExceptionUtils.DoCatched(() => { txeChGewicht3.Text = _shop.Settings.PremiumShippingCh3UpTo.ToString("##.###"); });
            ExceptionUtils.DoCatched(() => { txeChGewicht4.Text = _shop.Settings.PremiumShippingCh4UpTo.ToString("##.###"); });
            ExceptionUtils.DoCatched(() => { txeChGewicht5.Text = _shop.Settings.PremiumShippingCh5UpTo.ToString("##.###"); });

            // Eu weight limits use the same format, each in its own DoCatched lambda like the
            // selections.
            ExceptionUtils.DoCatched(() => { txeEuGewicht1.Text = _shop.Settings.PremiumShippingEu1UpTo.ToString("##.###"); });
            ExceptionUtils.DoCatched(() => { txeEuGewicht2.Text = _shop.Settings.PremiumShippingEu2UpTo.ToString("##.###"); });
            ExceptionUtils.DoCatched(() => { txeEuGewicht3.Text = _shop.Settings.PremiumShippingEu3UpTo.ToString("##.###"); });
            ExceptionUtils.DoCatched(() => { txeEuGewicht4.Text = _shop.Settings.PremiumShippingEu4UpTo.ToString("##.###"); });
            ExceptionUtils.DoCatched(() => { txeEuGewicht5.Text = _shop.Settings.PremiumShippingEu5UpTo.ToString("##.###"); });

            // Wo weight limits use the same format. These are the last fields filled, after every
            // selection has been set.
            ExceptionUtils.DoCatched(() => { txeWoGewicht1.Text = _shop.Settings.PremiumShippingWo1UpTo.ToString("##.###"); });
            ExceptionUtils.DoCatched(() => { txeWoGewicht2.Text = _shop.Settings.PremiumShippingWo2UpTo.ToString("##.###"); });
            ExceptionUtils.DoCatched(() => { txeWoGewicht3.Text = _shop.Settings.PremiumShippingWo3UpTo.ToString("##.###"); });
            ExceptionUtils.DoCatched(() => { txeWoGewicht4.Text = _shop.Settings.PremiumShippingWo4UpTo.ToString("##.###"); });
            ExceptionUtils.DoCatched(() => { txeWoGewicht5.Text = _shop.Settings.PremiumShippingWo5UpTo.ToString("##.###"); });
        }
    }
}
