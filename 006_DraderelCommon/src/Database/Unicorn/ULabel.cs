/*
 * Records the label printing state of a document for each shop and WawiId in tLabel rows, and
 * offers cleanup of tLabel and tMonitor through stored procedures. Each Set method and
 * RemoveInProcess first calls GetOrCreate, which reuses the first matching row or builds a new one
 * and clears all four state flags. The method then sets at most one flag and saves, logging save
 * failures as warnings instead of throwing. The Is methods count rows that have a given flag for
 * the same shop and WawiId, and GetPrint reads the stored label bytes.
 */
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Windows.Forms;

namespace Draderel.Common.Database.Unicorn
{
    [Serializable]
    public class ULabel : UnicornTable
    {
        /// <summary>
        /// The ordinals index the row's values and are bound to column names in RegisterColumns, so
        /// both must change together.
        /// </summary>
        public enum Columns
        {
            ID = 0,
            ShopId = 1,
            WawiId = 2,
            LieferscheinNr = 3,
            Datetime = 4,
            ComputerName = 5,
            InProcess = 6,
            Abort = 7,
            Print = 8,
            Error = 9,
            Label = 10,
            Message = 11
        }



        public ULabel() : base(typeof(Columns)) { }

        public override string TableName { get => "tLabel"; }

        /// <summary>
        /// Write-only; it is set when GetOrCreate or GetPrint builds a new row.
        /// </summary>
        long ShopId { set => this[(int)Columns.ShopId] = value; }

        public long WawiId { get => GetValue<long>((int)Columns.WawiId); private set => this[(int)Columns.WawiId] = value; }

        public string LieferscheinNr { get => (string)this[(int)Columns.LieferscheinNr]; set => this[(int)Columns.LieferscheinNr] = value; }

        public DateTime? Datetime { get => (DateTime?)this[(int)Columns.Datetime]; set => this[(int)Columns.Datetime] = value; }

        public string ComputerName { get => (string)this[(int)Columns.ComputerName]; set => this[(int)Columns.ComputerName] = value; }

        /// <summary>
        /// A null or non-bool column value reads as false, and the same holds for Abort, Print and
        /// Error.
        /// </summary>
        public bool InProcess { get => this[(int)Columns.InProcess] as bool? ?? false; private set => this[(int)Columns.InProcess] = value; }

        public bool Abort { get => this[(int)Columns.Abort] as bool? ?? false; private set => this[(int)Columns.Abort] = value; }

        public bool Print { get => this[(int)Columns.Print] as bool? ?? false; private set => this[(int)Columns.Print] = value; }

        public bool Error { get => this[(int)Columns.Error] as bool? ?? false; private set => this[(int)Columns.Error] = value; }

        public byte[] Label { get => (byte[])this[(int)Columns.Label]; private set => this[(int)Columns.Label] = value; }

        public string Message { get => (string)this[(int)Columns.Message]; private set => this[(int)Columns.Message] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int)Columns.WawiId, "kWawiId");
            RegisterColumn((int)Columns.LieferscheinNr, "cLieferscheinNr");
            RegisterColumn((int)Columns.Datetime, "dDateTime");
            RegisterColumn((int)Columns.ComputerName, "cComputerName");
            RegisterColumn((int)Columns.InProcess, "bInProcess");
            RegisterColumn((int)Columns.Abort, "bAbort");
            RegisterColumn((int)Columns.Print, "bPrint");
            RegisterColumn((int)Columns.Error, "bError");
            RegisterColumn((int)Columns.Label, "xLabel");
            RegisterColumn((int)Columns.Message, "cMessage");
        }


        public static void DeleteOldLabels(DatabaseConnector unicorn)
        {
            // The stored procedure takes no arguments here, so which rows count as old is decided
            // inside it.
            unicorn.Execute("draderel_spDeleteOldLabels");
        }

        /// <summary>
        /// True when at least one row for this shop and WawiId has Abort set; IsPrinted and IsError
        /// follow the same pattern with their own flags.
        /// </summary>
        public static bool IsAborted(DatabaseConnector unicorn, UShop shop, long wawiId)
        {
            return unicorn.AggregateFunction<ULabel>(0).Count(Columns.ID).Where(Columns.ShopId, shop.Id).Where(Columns.WawiId, wawiId).Where(Columns.Abort, true).ExecuteInt64() > 0;
        }

        public static bool IsPrinted(DatabaseConnector unicorn, UShop shop, long wawiId)
        {
            return unicorn.AggregateFunction<ULabel>(0).Count(Columns.ID).Where(Columns.ShopId, shop.Id).Where(Columns.WawiId, wawiId).Where(Columns.Print, true).ExecuteInt64() > 0;
        }

        public static bool IsError(DatabaseConnector unicorn, UShop shop, long wawiId)
        {
            return unicorn.AggregateFunction<ULabel>(0).Count(Columns.ID).Where(Columns.ShopId, shop.Id).Where(Columns.WawiId, wawiId).Where(Columns.Error, true).ExecuteInt64() > 0;
        }

        /// <summary>
        /// Only rows stamped within the last hour of local time count. A row stamped 09:30 and
        /// checked at 10:45 falls before the 09:45 cutoff, so the result is false.
        /// </summary>
        public static bool IsInProcess(DatabaseConnector unicorn, UShop shop, long wawiId)
        {
            return unicorn.AggregateFunction<ULabel>(0).Count(Columns.ID)
                .Where(Columns.ShopId, shop.Id).Where(Columns.WawiId, wawiId).Where(Columns.InProcess, true).Where(Columns.Datetime, ">=", DateTime.Now.AddHours(-1))
                .ExecuteInt64() > 0;
        }

        /// <summary>
        /// Rows come back newest first by Datetime. If the query throws, the error is logged and an
        /// empty list is returned.
        /// </summary>
        public static List<ULabel> GetAll(DatabaseConnector unicorn, UShop shop)
        {
            var ret = new List<ULabel>();

            try
            {
                ret = unicorn.Select<ULabel>().Where(Columns.ShopId, shop.Id).OrderBy(Columns.Datetime, "DESC").Execute();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return ret;
        }

        /// <summary>
        /// Deletes the row by its ID, whatever its flags are.
        /// </summary>
        public static void DeleteAbortOrError(DatabaseConnector unicorn, long id)
        {
            unicorn.Delete<ULabel>().Where(Columns.ID, id).Execute();
        }

        /// <summary>
        /// Tries SystemInformation.ComputerName first. When that gives no content or "unknown", it
        /// tries the current Windows account name, and finally falls back to "unknown". Errors in
        /// either lookup are only logged verbosely.
        /// </summary>
        public static string GetComputerName()
        {
            var computer = "unknown";

            try
            {
                computer = SystemInformation.ComputerName;
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }

            if (!computer.HasContent() || computer.Equals("unknown"))
            {
                try
                {
                    var identity = WindowsIdentity.GetCurrent();
                    if (identity != null)
                    {
                        computer = identity.Name;
                    }
                }
                catch (Exception ex)
                {
                    Log.Verbose(ex);
                }
            }

            if (!computer.HasContent())
            {
                computer = "unknown";
            }

            return computer;
        }

        static ULabel GetOrCreate(DatabaseConnector unicorn, UShop shop, long wawiId)
        {
            // Only the first row for this shop and WawiId is reused; a new row is built when none
            // exists.
            var label = unicorn.Select<ULabel>().Where(Columns.ShopId, shop.Id).Where(Columns.WawiId, wawiId).ExecuteFirst() ?? new ULabel { ShopId = shop.Id, WawiId = wawiId };
            // Clearing every flag here means a saved row carries at most the flag the caller sets
            // next. Message is not cleared.
            label.InProcess = false;
            label.Abort = false;
            label.Print = false;
            label.Error = false;
            label.Datetime = DateTime.Now;
            label.ComputerName = GetComputerName();
            // Label is replaced by a single random byte, so label bytes stored by an earlier print
            // are lost unless SetPrint passes new ones.
            label.Label = new byte[1];
            new Random().NextBytes(label.Label);
            return label;
        }

        /// <summary>
        /// Without a delivery note number, the row stores "unknown".
        /// </summary>
        public static void SetInProcess(DatabaseConnector unicorn, UShop shop, long wawiId, string lieferscheinNr = "unknown")
        {
            var label = GetOrCreate(unicorn, shop, wawiId);
            label.InProcess = true;
            label.LieferscheinNr = lieferscheinNr;

            try
            {
                unicorn.Save(label);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        public static void SetAbort(DatabaseConnector unicorn, UShop shop, long wawiId)
        {
            var label = GetOrCreate(unicorn, shop, wawiId);
            label.Abort = true;

            try
            {
                unicorn.Save(label);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        public static void SetPrint(DatabaseConnector unicorn, UShop shop, long wawiId, byte[] labelBytes)
        {
            var label = GetOrCreate(unicorn, shop, wawiId);
            label.Print = true;
            label.Message = string.Empty;

            // With null labelBytes, the single random byte from GetOrCreate is saved as the label.
            if (labelBytes != null)
            {
                label.Label = labelBytes;
            }

            try
            {
                unicorn.Save(label);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        public static byte[] GetPrint(DatabaseConnector unicorn, UShop shop, long wawiId)
        {
            // A missing row gives the Label of a new unsaved row, and nothing is written.
            var label = unicorn.Select<ULabel>().Where(Columns.ShopId, shop.Id).Where(Columns.WawiId, wawiId).ExecuteFirst() ?? new ULabel { ShopId = shop.Id, WawiId = wawiId };
            return label.Label;
        }

        public static void SetError(DatabaseConnector unicorn, UShop shop, long wawiId, string message = null)
        {
            var label = GetOrCreate(unicorn, shop, wawiId);
            label.Error = true;

            // Without a message, the row keeps whatever Message it had before.
            if (message.HasContent())
            {
                label.Message = message;
            }

            try
            {
                unicorn.Save(label);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        public static void RemoveInProcess(DatabaseConnector unicorn, UShop shop, long wawiId, string message = null)
        {
            try
            {
                // Saving the row as GetOrCreate returns it clears all four flags and refreshes the
                // time, the computer name and the label byte.
                unicorn.Save(GetOrCreate(unicorn, shop, wawiId));
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }
    }

    /// <summary>
    /// Maps tMonitor rows by shop, count and time; the only operation offered here is deleting old
    /// rows through a stored procedure.
    /// </summary>
    [Serializable]
    public class UMonitor : UnicornTable
    {
        public enum Columns
        {
            ShopId = 0,
            Count = 1,
            Datetime = 2
        }



        public UMonitor() : base(typeof(Columns)) { }

        public override string TableName { get => "tMonitor"; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int)Columns.Count, "kCount");
            RegisterColumn((int)Columns.Datetime, "dDatetime");
        }

        public static void DeleteOldMonitor(DatabaseConnector unicorn)
        {
            unicorn.Execute("draderel_spDeleteOldMonitor");
        }
    }
}
