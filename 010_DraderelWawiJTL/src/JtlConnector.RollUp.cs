/*
 * Undoes a partly written order by deleting the rows whose ids were collected in a dictionary
 * keyed by a fixed table or role name. Each present key triggers one deletion, either a direct
 * table delete through the connector or a helper procedure for order positions and the order
 * itself. The steps run in a fixed sequence: payment data, then order positions and order
 * attributes, then the order, then address, bank and customer rows. Each deletion sits in its own
 * ExceptionUtils.DoCatched call. After the deletions, an order rollup log entry is written when an
 * order object is passed.
 */
using System;
using System.Collections.Generic;

using Draderel.Common.Database;
using Draderel.Common.Exceptions;
using Draderel.Common.Utils;
using Draderel.Common.Logging;
using Draderel.Common.Enums;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL
{
    /// <summary>
    /// Connector to JTL
    /// </summary>
    public partial class JtlConnector
    {

        #region private functions

        /// <summary>
        /// Calls for rollup assurance of an order
        /// ALWAYS CALL IN DATABASE CONTEXT
        /// </summary>
        /// <param name="wawi">DB Connector</param>
        /// <param name="rollupDic">Rollup key value pairs</param>
        /// <param name="bestellung">[Optional] Order for which rollup is done</param>
        private void RollUp(DatabaseConnector wawi, Dictionary<string, long> rollupDic, Bestellung bestellung)
        {
            // A null or empty dictionary returns at once, so neither the start and finish log
            // lines nor the order rollup entry are written, even when an order is given.
            if (rollupDic == null || rollupDic.Count == 0)
            {
                return;
            }
            Log.Info("Start rollup process");

            if (rollupDic.ContainsKey("TBestellungEckDaten"))
            {
                // This is the only key whose long id is narrowed with Convert.ToInt32. A value
                // such as 3,000,000,000 throws OverflowException inside the lambda, so the failure
                // goes to DoCatched and the remaining steps still run.
                ExceptionUtils.DoCatched(() => { wawi.Delete(new NewTable.TBestellungEckDaten { Id = Convert.ToInt32(rollupDic["TBestellungEckDaten"]) }).Execute(); }, false, Log.LogLevel.Error);
            }

            if (rollupDic.ContainsKey("TInetzahlungsinfo"))
            {
                // Ids are not checked beyond key presence, so a stored 0 or negative id is still
                // sent as a delete.
                ExceptionUtils.DoCatched(() => { wawi.Delete(new NewTable.TInetzahlungsinfo { Id = rollupDic["TInetzahlungsinfo"] }).Execute(); }, false, Log.LogLevel.Error);
            }

            if (rollupDic.ContainsKey("TZahlung"))
            {
                ExceptionUtils.DoCatched(() => { wawi.Delete(new NewTable.TZahlung { Id = rollupDic["TZahlung"] }).Execute(); }, false, Log.LogLevel.Error);
            }

            if (rollupDic.ContainsKey("TBestellposVersand"))
            {
                // Order positions are removed through a procedure helper instead of a direct row
                // delete. The shipping and coupon positions each have their own key and use the
                // same helper.
                ExceptionUtils.DoCatched(() => { Procedures.Wawi.BestellposLoeschen(wawi, rollupDic["TBestellposVersand"]); }, false, Log.LogLevel.Error);
            }

            if (rollupDic.ContainsKey("TBestellposCoupon"))
            {
                ExceptionUtils.DoCatched(() => { Procedures.Wawi.BestellposLoeschen(wawi, rollupDic["TBestellposCoupon"]); }, false, Log.LogLevel.Error);
            }

            if (rollupDic.ContainsKey("TBestellungAttribute"))
            {
                // The attribute keys here and below each hold a separate row id in the same
                // attribute table. A key that is absent is skipped, so only the attribute rows
                // actually written are removed.
                ExceptionUtils.DoCatched(() => { wawi.Delete(new Table.TBestellungAttribute { Id = rollupDic["TBestellungAttribute"] }).Execute(); }, false, Log.LogLevel.Error);
            }

            if (rollupDic.ContainsKey("TBestellungAttributeOriginalReMail"))
            {
                ExceptionUtils.DoCatched(() => { wawi.Delete(new Table.TBestellungAttribute { Id = rollupDic["TBestellungAttributeOriginalReMail"] }).Execute(); }, false, Log.LogLevel.Error);
            }

            if (rollupDic.ContainsKey("TBestellungAttributeOriginalLiMail"))
            {
                ExceptionUtils.DoCatched(() => { wawi.Delete(new Table.TBestellungAttribute { Id = rollupDic["TBestellungAttributeOriginalLiMail"] }).Execute(); }, false, Log.LogLevel.Error);
            }

            if (rollupDic.ContainsKey("TBestellungAttributeOriginalAdresse"))
            {
                ExceptionUtils.DoCatched(() => { wawi.Delete(new Table.TBestellungAttribute { Id = rollupDic["TBestellungAttributeOriginalAdresse"] }).Execute(); }, false, Log.LogLevel.Error);
            }

            if (rollupDic.ContainsKey("TBestellungAttributAddressChanges"))
            {
                ExceptionUtils.DoCatched(() => { wawi.Delete(new Table.TBestellungAttribute { Id = rollupDic["TBestellungAttributAddressChanges"] }).Execute(); }, false, Log.LogLevel.Error);
            }

            if (rollupDic.ContainsKey("TBestellungAttributOriginalWaehrung"))
            {
                ExceptionUtils.DoCatched(() => { wawi.Delete(new Table.TBestellungAttribute { Id = rollupDic["TBestellungAttributOriginalWaehrung"] }).Execute(); }, false, Log.LogLevel.Error);
            }

            if (rollupDic.ContainsKey("TBestellungAttributOriginalGesamtkosten"))
            {
                ExceptionUtils.DoCatched(() => { wawi.Delete(new Table.TBestellungAttribute { Id = rollupDic["TBestellungAttributOriginalGesamtkosten"] }).Execute(); }, false, Log.LogLevel.Error);
            }

            if (rollupDic.ContainsKey("TBestellung"))
            {
                // The order is removed only after the steps above have handled its positions,
                // attributes and payment rows. Keep new order-linked keys before this step.
                ExceptionUtils.DoCatched(() => { Procedures.Wawi.BestellungLoeschen(wawi, rollupDic["TBestellung"]); }, false, Log.LogLevel.Error);
            }

            if (rollupDic.ContainsKey("TLieferadresse"))
            {
                // Delivery, general and billing address rows follow the order deletion and come
                // before the customer-side rows.
                ExceptionUtils.DoCatched(() => { wawi.Delete(new NewTable.TLieferadresse { Id = rollupDic["TLieferadresse"] }).Execute(); }, false, Log.LogLevel.Error);
            }

            if (rollupDic.ContainsKey("TAdresse"))
            {
                ExceptionUtils.DoCatched(() => { wawi.Delete(new NewTable.TAdresse { Id = rollupDic["TAdresse"] }).Execute(); }, false, Log.LogLevel.Error);
            }

            if (rollupDic.ContainsKey("TRechnungsadresse"))
            {
                ExceptionUtils.DoCatched(() => { wawi.Delete(new NewTable.TRechnungsadresse { Id = rollupDic["TRechnungsadresse"] }).Execute(); }, false, Log.LogLevel.Error);
            }

            if (rollupDic.ContainsKey("TKontodaten"))
            {
                ExceptionUtils.DoCatched(() => { wawi.Delete(new NewTable.TKontodaten { Id = rollupDic["TKontodaten"] }).Execute(); }, false, Log.LogLevel.Error);
            }

            if (rollupDic.ContainsKey("TKundenAttributMarktplatz"))
            {
                // Both customer attribute rows are deleted before the customer row at the end of
                // the sequence.
                ExceptionUtils.DoCatched(() => { wawi.Delete(new Table.TKundenAttribut { Id = rollupDic["TKundenAttributMarktplatz"] }).Execute(); }, false, Log.LogLevel.Error);
            }

            if (rollupDic.ContainsKey("TKundenAttribut"))
            {
                ExceptionUtils.DoCatched(() => { wawi.Delete(new Table.TKundenAttribut { Id = rollupDic["TKundenAttribut"] }).Execute(); }, false, Log.LogLevel.Error);
            }

            if (rollupDic.ContainsKey("TKunde"))
            {
                ExceptionUtils.DoCatched(() => { wawi.Delete(new NewTable.TKunde { Id = rollupDic["TKunde"] }).Execute(); }, false, Log.LogLevel.Error);
            }


            // This line is reached whether or not any single deletion failed, because each step
            // handles its own exception.
            Log.Info("Finished rollup process");

            // The order is optional. Without it, the deletions still run, but no rollup is
            // recorded for an order.
            if (bestellung != null)
            {
                // The entry is written through the same connector as the deletions, after all of
                // them, together with the connector's shop and the given order.
                Table.TLog.OrderRollup(wawi, this.Shop, bestellung, null);
            }
        }

        #endregion
    }
}
