/*
 * Triggers JTL Wawi workflows for order and customer events by calling the external workflow
 * assembly through X86Caller. The constructor takes the assembly path and database access from the
 * shop settings and resolves the Wawi user ID to act as. Auftrag and Kunde pass these values, the
 * record's WawiId and the event number in a fixed argument order.
 */
using System;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Wawi.JTL.Workflow 
{
    public class JTLWorkflow
    {
        /// <summary>
        /// File name of the external assembly; the path actually passed to the calls comes from the
        /// shop settings.
        /// </summary>
        public const string AssemblyName = "JTLwawiExtern.dll";

        private readonly string assemblyPath;

        private readonly JTLAccess jtlAccess;

        /// <summary>
        /// Stays 1 if the unicorn user cannot be resolved in the constructor.
        /// </summary>
        private readonly int benutzerId = 1;

        /// <summary>
        /// A failure to get or create the unicorn Wawi user is logged, and the object is still
        /// built with user ID 1.
        /// </summary>
        public JTLWorkflow(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings)
        {
            this.assemblyPath = shopSettings.JTLWorkflowAssemblyPath;
            this.jtlAccess = shopSettings.JtlAccess;
            try
            {
                TBenutzer tbenutzer = TBenutzer.GetOrCreateUnicornBenutzer(unicorn, shop);
                this.benutzerId = (int)tbenutzer.Id;
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }
        }

        /// <summary>
        /// Failures in the external call are logged and not rethrown, so a workflow error never
        /// interrupts the caller.
        /// </summary>
        public void Auftrag(Bestellung bestellung, AuftragEvent eventId)
        {
            try
            {
                X86Caller.Call("Workflow", "JTL_WorkflowAuftrag", new object[]
                {
                    this.assemblyPath,
                    this.jtlAccess.Instance,
                    this.jtlAccess.Database,
                    this.jtlAccess.User,
                    this.jtlAccess.Password,
                    this.benutzerId,
                    bestellung.WawiId,
                    (int)eventId
                });
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }
        }

        public void Kunde(Kunde kunde, KundeEvent eventId)
        {
            try
            {
                X86Caller.Call("Workflow", "JTL_WorkflowKunde", new object[]
                {
                    this.assemblyPath,
                    this.jtlAccess.Instance,
                    this.jtlAccess.Database,
                    this.jtlAccess.User,
                    this.jtlAccess.Password,
                    this.benutzerId,
                    kunde.WawiId,
                    (int)eventId
                });
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }
        }

        /// <summary>
        /// The enum values are passed as integers to the workflow call: AuftragErstellt is 1, the
        /// following entries count up to AuftragAbgesplittet at 7, and
        /// AuftragOhneVersandAbgeschlossen is set to 9, so 8 is unused and AuftragKomplettBezahlt
        /// is 10.
        /// </summary>
        public enum AuftragEvent
        {
            AuftragErstellt = 1,
            AuftragGelöscht,
            AuftragGeändert,
            AuftragAusgeliefert,
            AuftragStorniert,
            AuftragZusammengefasst,
            AuftragAbgesplittet,
            AuftragOhneVersandAbgeschlossen = 9,
            AuftragKomplettBezahlt
        }

        public enum KundeEvent
        {
            KundeErstellt = 1,
            KundeGeändert
        }
    }
}
