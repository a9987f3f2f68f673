/*
 * Writes the premium shipping choices from this popup form into the current shop's settings and
 * stores the shop. It covers five groups (De, Au, Ch, Eu, Wo) of five slots each. For every slot,
 * the combo box text is turned back into a key through `_versandartDic`, and the weight text box
 * becomes an upper-limit number. When a group has exactly one chosen slot, that slot's weight box
 * is forced to "999,99" before it is parsed. The save button runs the save and then closes the
 * form; cancel only closes it. A Validating handler makes the first De weight box use a decimal
 * comma and a positive value.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Forms.Templates;
using Draderel.Data;

namespace Draderel.Forms
{
    public partial class FormPremiumVersandart : FormPopupTemplate
    {
        /// <summary>
        /// Handles all 25 slots in one fixed order per group: look up every key, count the chosen
        /// slots, possibly overwrite one weight box, then parse the weight boxes. The parse step
        /// reads the text boxes after the overwrite, so the "999,99" value reaches the settings.
        /// Moving the parse before the count would save the user's typed weight instead. After the
        /// five groups, the shop is persisted once and a confirmation box is shown. The method
        /// needs all combo boxes to have a selected item, since each one's `ToString()` is called.
        /// </summary>
        private void SaveSettings( )
        {
            // Without a loaded shop nothing is written, persisted or confirmed. `btnSave_Click`
            // still closes the form afterwards.
            if ( _shop == null )
                return;

            // PremiumShipping DE
            _shop.Settings.PremiumShippingDe1 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxDeVersandart1.SelectedItem.ToString()))
                                                                    .Key;
            // Each lookup does a reverse search in `_versandartDic`: it takes the first entry
            // whose value equals the selected item's text and keeps that entry's key. If no value
            // matches, `FirstOrDefault` returns a default pair, so the setting gets the key type's
            // default value. For the numeric keys compared with `> 0` below, that is 0, the same
            // as an unchosen slot. If two entries share the same text, only the first one in
            // enumeration order can ever be stored.
            _shop.Settings.PremiumShippingDe2 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxDeVersandart2.SelectedItem.ToString()))
                                                                    .Key;
            _shop.Settings.PremiumShippingDe3 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxDeVersandart3.SelectedItem.ToString()))
                                                                    .Key;
            _shop.Settings.PremiumShippingDe4 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxDeVersandart4.SelectedItem.ToString()))
                                                                    .Key;
            _shop.Settings.PremiumShippingDe5 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxDeVersandart5.SelectedItem.ToString()))
                                                                    .Key;
            // PremiumShipping kleinste Gewchtsstufe auf 999,99 (max) setzen, wenn es die einzige ist.
            int x1 = 0;
            // Counts how many of the five De slots hold a key above zero. A slot whose key is 0 or
            // negative, including an unmatched lookup, is not counted.
            if ( _shop.Settings.PremiumShippingDe1 > 0 )
                x1++;
            if ( _shop.Settings.PremiumShippingDe2 > 0 )
                x1++;
            if ( _shop.Settings.PremiumShippingDe3 > 0 )
                x1++;
            if ( _shop.Settings.PremiumShippingDe4 > 0 )
                x1++;
            if ( _shop.Settings.PremiumShippingDe5 > 0 )
                x1++;
            // Only a count of exactly one triggers the override. For example, if only slot 3 has a
            // key above zero, `x1` is 1, `txeDeGewicht3` gets "999,99", and slot 3 is later saved
            // as the weight limit 999.99. With two or more chosen slots, every typed weight is
            // kept as it is. With none chosen, nothing is overwritten.
            if ( x1 == 1 )
            {
                // Because exactly one slot passed the `> 0` test, exactly one of these five
                // assignments runs. This also changes the visible text in the form, not just the
                // saved value.
                if ( _shop.Settings.PremiumShippingDe1 > 0 )
                    txeDeGewicht1.Text = "999,99";
                if ( _shop.Settings.PremiumShippingDe2 > 0 )
                    txeDeGewicht2.Text = "999,99";
                if ( _shop.Settings.PremiumShippingDe3 > 0 )
                    txeDeGewicht3.Text = "999,99";
                if ( _shop.Settings.PremiumShippingDe4 > 0 )
                    txeDeGewicht4.Text = "999,99";
                if ( _shop.Settings.PremiumShippingDe5 > 0 )
                    txeDeGewicht5.Text = "999,99";
            }

            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingDe1UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingDe1 > 0
                                                                                                      ? txeDeGewicht1.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);
            // Each slot sits in its own `DoCatched` call. A failed parse in one slot does not stop
            // the remaining slots from being converted.
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingDe2UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingDe2 > 0
                                                                                                      ? txeDeGewicht2.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingDe3UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingDe3 > 0
                                                                                                      ? txeDeGewicht3.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingDe4UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingDe4 > 0
                                                                                                      ? txeDeGewicht4.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);
            // Example for an unchosen slot: if `PremiumShippingDe5` is 0, `PremiumShippingDe5UpTo`
            // becomes 0.0 even when `txeDeGewicht5` still shows an old weight.
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingDe5UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingDe5 > 0
                                                                                                      ? txeDeGewicht5.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);

            // PremiumShipping AU
            _shop.Settings.PremiumShippingAu1 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxAuVersandart1.SelectedItem.ToString()))
                                                                    .Key;
            // The Au group repeats the De steps with its own five combo boxes. Any text not found
            // in `_versandartDic` again yields the default key.
            _shop.Settings.PremiumShippingAu2 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxAuVersandart2.SelectedItem.ToString()))
                                                                    .Key;
            _shop.Settings.PremiumShippingAu3 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxAuVersandart3.SelectedItem.ToString()))
                                                                    .Key;
            _shop.Settings.PremiumShippingAu4 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxAuVersandart4.SelectedItem.ToString()))
                                                                    .Key;
            _shop.Settings.PremiumShippingAu5 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxAuVersandart5.SelectedItem.ToString()))
                                                                    .Key;
            // PremiumShipping kleinste Gewchtsstufe auf 999,99 (max) setzen, wenn es die einzige ist.
            int x2 = 0;
            // The Au count is kept separate from the De count, so the single-slot rule is decided
            // per group. One chosen Au slot triggers the override even if De has several chosen
            // slots.
            if ( _shop.Settings.PremiumShippingAu1 > 0 )
                x2++;
            if ( _shop.Settings.PremiumShippingAu2 > 0 )
                x2++;
            if ( _shop.Settings.PremiumShippingAu3 > 0 )
                x2++;
            if ( _shop.Settings.PremiumShippingAu4 > 0 )
                x2++;
            if ( _shop.Settings.PremiumShippingAu5 > 0 )
                x2++;
            // With exactly one chosen Au slot, its weight box is set to "999,99", so the parse
            // below stores 999.99 for it.
            if ( x2 == 1 )
            {
                if ( _shop.Settings.PremiumShippingAu1 > 0 )
                    txeAuGewicht1.Text = "999,99";
                if ( _shop.Settings.PremiumShippingAu2 > 0 )
                    txeAuGewicht2.Text = "999,99";
                if ( _shop.Settings.PremiumShippingAu3 > 0 )
                    txeAuGewicht3.Text = "999,99";
                if ( _shop.Settings.PremiumShippingAu4 > 0 )
                    txeAuGewicht4.Text = "999,99";
                if ( _shop.Settings.PremiumShippingAu5 > 0 )
                    txeAuGewicht5.Text = "999,99";
            }
            // The Au weights are parsed only after the Au override, in the same way as for De.
            // Chosen slots take their box text; the others take "0,0".
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingAu1UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingAu1 > 0
                                                                                                      ? txeAuGewicht1.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingAu2UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingAu2 > 0
                                                                                                      ? txeAuGewicht2.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingAu3UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingAu3 > 0
                                                                                                      ? txeAuGewicht3.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingAu4UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingAu4 > 0
                                                                                                      ? txeAuGewicht4.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingAu5UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingAu5 > 0
                                                                                                      ? txeAuGewicht5.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);

            // PremiumShipping SCH
            _shop.Settings.PremiumShippingCh1 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxChVersandart1.SelectedItem.ToString()))
                                                                    .Key;
            // The Ch group maps its five combo boxes to keys through the same reverse search in
            // `_versandartDic`.
            _shop.Settings.PremiumShippingCh2 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxChVersandart2.SelectedItem.ToString()))
                                                                    .Key;
            _shop.Settings.PremiumShippingCh3 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxChVersandart3.SelectedItem.ToString()))
                                                                    .Key;
            _shop.Settings.PremiumShippingCh4 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxChVersandart4.SelectedItem.ToString()))
                                                                    .Key;
            _shop.Settings.PremiumShippingCh5 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxChVersandart5.SelectedItem.ToString()))
                                                                    .Key;
            // PremiumShipping kleinste Gewchtsstufe auf 999,99 (max) setzen, wenn es die einzige ist.
            int x3 = 0;
            // Counts the Ch slots whose key is above zero. This count alone decides the Ch
            // override.
            if ( _shop.Settings.PremiumShippingCh1 > 0 )
                x3++;
            if ( _shop.Settings.PremiumShippingCh2 > 0 )
                x3++;
            if ( _shop.Settings.PremiumShippingCh3 > 0 )
                x3++;
            if ( _shop.Settings.PremiumShippingCh4 > 0 )
                x3++;
            if ( _shop.Settings.PremiumShippingCh5 > 0 )
                x3++;
            // If only one Ch slot is chosen, for example slot 1, then `txeChGewicht1` becomes
            // "999,99" and `PremiumShippingCh1UpTo` becomes 999.99.
            if ( x3 == 1 )
            {
                if ( _shop.Settings.PremiumShippingCh1 > 0 )
                    txeChGewicht1.Text = "999,99";
                if ( _shop.Settings.PremiumShippingCh2 > 0 )
                    txeChGewicht2.Text = "999,99";
                if ( _shop.Settings.PremiumShippingCh3 > 0 )
                    txeChGewicht3.Text = "999,99";
                if ( _shop.Settings.PremiumShippingCh4 > 0 )
                    txeChGewicht4.Text = "999,99";
                if ( _shop.Settings.PremiumShippingCh5 > 0 )
                    txeChGewicht5.Text = "999,99";
            }

            // Each Ch weight conversion runs on its own. Unchosen slots store 0.0, and a parse
            // that throws leaves that slot's earlier UpTo value in place.
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingCh1UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingCh1 > 0
                                                                                                      ? txeChGewicht1.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingCh2UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingCh2 > 0
                                                                                                      ? txeChGewicht2.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingCh3UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingCh3 > 0
                                                                                                      ? txeChGewicht3.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingCh4UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingCh4 > 0
                                                                                                      ? txeChGewicht4.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingCh5UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingCh5 > 0
                                                                                                      ? txeChGewicht5.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);

            // PremiumShipping EU
            _shop.Settings.PremiumShippingEu1 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxEuVersandart1.SelectedItem.ToString()))
                                                                    .Key;
            // The Eu group gets its keys the same way. An empty or unmatched selection text
            // results in the default key, which counts as unchosen.
            _shop.Settings.PremiumShippingEu2 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxEuVersandart2.SelectedItem.ToString()))
                                                                    .Key;
            _shop.Settings.PremiumShippingEu3 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxEuVersandart3.SelectedItem.ToString()))
                                                                    .Key;
            _shop.Settings.PremiumShippingEu4 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxEuVersandart4.SelectedItem.ToString()))
                                                                    .Key;
            _shop.Settings.PremiumShippingEu5 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxEuVersandart5.SelectedItem.ToString()))
                                                                    .Key;
            // PremiumShipping kleinste Gewchtsstufe auf 999,99 (max) setzen, wenn es die einzige ist.
            int x4 = 0;
            // Counts the chosen Eu slots for the single-slot rule.
            if ( _shop.Settings.PremiumShippingEu1 > 0 )
                x4++;
            if ( _shop.Settings.PremiumShippingEu2 > 0 )
                x4++;
            if ( _shop.Settings.PremiumShippingEu3 > 0 )
                x4++;
            if ( _shop.Settings.PremiumShippingEu4 > 0 )
                x4++;
            if ( _shop.Settings.PremiumShippingEu5 > 0 )
                x4++;
            // The Eu override follows the same rule. Exactly one chosen slot gets "999,99";
            // otherwise the typed weights stay.
            if ( x4 == 1 )
            {
                if ( _shop.Settings.PremiumShippingEu1 > 0 )
                    txeEuGewicht1.Text = "999,99";
                if ( _shop.Settings.PremiumShippingEu2 > 0 )
                    txeEuGewicht2.Text = "999,99";
                if ( _shop.Settings.PremiumShippingEu3 > 0 )
                    txeEuGewicht3.Text = "999,99";
                if ( _shop.Settings.PremiumShippingEu4 > 0 )
                    txeEuGewicht4.Text = "999,99";
                if ( _shop.Settings.PremiumShippingEu5 > 0 )
                    txeEuGewicht5.Text = "999,99";
            }

            // The Eu weights are converted after the Eu override so the forced value is the one
            // saved.
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingEu1UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingEu1 > 0
                                                                                                      ? txeEuGewicht1.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingEu2UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingEu2 > 0
                                                                                                      ? txeEuGewicht2.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingEu3UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingEu3 > 0
                                                                                                      ? txeEuGewicht3.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingEu4UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingEu4 > 0
                                                                                                      ? txeEuGewicht4.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingEu5UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingEu5 > 0
                                                                                                      ? txeEuGewicht5.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);

            // PremiumShipping Welt
            _shop.Settings.PremiumShippingWo1 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxWoVersandart1.SelectedItem.ToString()))
                                                                    .Key;
            // The Wo group is the last of the five and uses the same reverse lookup on its own
            // combo boxes.
            _shop.Settings.PremiumShippingWo2 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxWoVersandart2.SelectedItem.ToString()))
                                                                    .Key;
            _shop.Settings.PremiumShippingWo3 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxWoVersandart3.SelectedItem.ToString()))
                                                                    .Key;
            _shop.Settings.PremiumShippingWo4 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxWoVersandart4.SelectedItem.ToString()))
                                                                    .Key;
            _shop.Settings.PremiumShippingWo5 = _versandartDic.FirstOrDefault(
                                                        x => x.Value.Equals(cbxWoVersandart5.SelectedItem.ToString()))
                                                                    .Key;
            // PremiumShipping kleinste Gewchtsstufe auf 999,99 (max) setzen, wenn es die einzige ist.
            int x5 = 0;
            // Counts the chosen Wo slots independently of the other groups.
            if ( _shop.Settings.PremiumShippingWo1 > 0 )
                x5++;
            if ( _shop.Settings.PremiumShippingWo2 > 0 )
                x5++;
            if ( _shop.Settings.PremiumShippingWo3 > 0 )
                x5++;
            if ( _shop.Settings.PremiumShippingWo4 > 0 )
                x5++;
            if ( _shop.Settings.PremiumShippingWo5 > 0 )
                x5++;
            // A single chosen Wo slot gets the "999,99" weight before conversion.
            if ( x5 == 1 )
            {
                if ( _shop.Settings.PremiumShippingWo1 > 0 )
                    txeWoGewicht1.Text = "999,99";
                if ( _shop.Settings.PremiumShippingWo2 > 0 )
                    txeWoGewicht2.Text = "999,99";
                if ( _shop.Settings.PremiumShippingWo3 > 0 )
                    txeWoGewicht3.Text = "999,99";
                if ( _shop.Settings.PremiumShippingWo4 > 0 )
                    txeWoGewicht4.Text = "999,99";
                if ( _shop.Settings.PremiumShippingWo5 > 0 )
                    txeWoGewicht5.Text = "999,99";
            }


            // Converts the Wo weights. Chosen slots parse their box text; unchosen slots store
            // 0.0.
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingWo1UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingWo1 > 0
                                                                                                      ? txeWoGewicht1.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingWo2UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingWo2 > 0
                                                                                                      ? txeWoGewicht2.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingWo3UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingWo3 > 0
                                                                                                      ? txeWoGewicht3.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingWo4UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingWo4 > 0
                                                                                                      ? txeWoGewicht4.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(
                                     ( ) =>
                                         _shop.Settings.PremiumShippingWo5UpTo = Convert.ToDouble(_shop.Settings.PremiumShippingWo5 > 0
                                                                                                      ? txeWoGewicht5.Text
                                                                                                      : "0,0"),
                                     false,
                                     Log.LogLevel.Warning);


            // Persists the shop only once, after all 25 keys and weights have been written into
            // `_shop.Settings`. Values from failed parses are whatever the settings already held.
            DataModel.SaveShop(_shop);
            // Shown after every save that reaches this point, including when some weight
            // conversions failed inside their `DoCatched` wrappers.
            MessageBoxUnicorn.Show("Die Versandart - Einstellungen wurden gespeichert.");
        }

        /// <summary>
        /// Closes the form without calling `SaveSettings`, so nothing on the screen is written to
        /// the shop.
        /// </summary>
        private void btnCancel_Click( object sender, EventArgs e )
        {
            Close();
        }

        /// <summary>
        /// Saves first and closes second, so the form is still open while `SaveSettings` reads its
        /// combo and text boxes.
        /// </summary>
        private void btnSave_Click( object sender, EventArgs e )
        {
            SaveSettings();
            // Runs even when `SaveSettings` returned early because `_shop` was null.
            Close();
        }

        /// <summary>
        /// Normalizes what was typed into the first De weight box and rejects values that are not
        /// positive. `e.Cancel` is never set, so focus always moves on, even after a warning.
        /// </summary>
        private void txeDeGewicht1_Validating( object sender, System.ComponentModel.CancelEventArgs e )
        {
            // The sender is cast directly to the DevExpress `TextEdit`. The handler therefore has
            // to be attached only to `TextEdit` controls.
            TextEdit edit = (TextEdit) sender;
            // An unchanged box is left alone, so an untouched "0,0" or "999,99" never triggers the
            // warning below.
            if ( !edit.IsModified ) return;
            // Swaps every '.' for ',' so that, for example, "2.5" becomes "2,5", matching the
            // comma form that `SaveSettings` parses.
            txeDeGewicht1.Text = edit.Text.Replace( '.', ',' );
            edit.Text = edit.Text.Replace( '.', ',' );
            double weight;
            if ( !double.TryParse( edit.Text, out weight ) ) return;
            // Zero and negative weights are rejected. For example, "0.0" becomes "0,0", parses to
            // 0, shows the localized warning, and the box is reset to "0,001".
            if ( weight <= 0 )
            {
                MessageBoxUnicorn.Show( LanguageModel.GetText("txtWeightMustBeHeigher0") );
                // Replaces the rejected value with the smallest positive weight used here, written
                // with a decimal comma like the other weight literals.
                txeDeGewicht1.Text = "0,001";
            }
        }
    }
}
