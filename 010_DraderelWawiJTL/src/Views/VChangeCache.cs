/*
 * Shared base for the change-cache views: each row names a Wawi record by kWawiId together with a
 * pending action in cStatus. GetAll reads every row uncached and pairs valid rows with their
 * action as objects of the requested type. It passes the row IDs of invalid rows to
 * DeleteNonValid, which removes them in chunks through Procedures.Unicorn with retries. The Delete
 * overloads remove processed entries the same way, either by an ID list or for a single object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;
using Draderel.Wawi.JTL.Procedures;

namespace Draderel.Wawi.JTL.Views
{
    [Serializable]
    public abstract class VChangeCache : global::Draderel.Wawi.JTL.Table.WawiTable
    {
        public enum Columns
        {
            Id,
            WawiId,
            Status,
            ChangedDate
        }

        /// <summary>
        /// IDs are sent to the procedures in lists of at most this many, joined with ", ".
        /// </summary>
        public const int Chunksize = 50;

        protected VChangeCache() : base(typeof(Columns))
        {
        }

        public override bool AllowCaching => false;

        public long? WawiId
        {
            get
            {
                return GetValue<long>(1);
            }
            set
            {
                // A null ID is stored as 0, which GetAll treats as invalid and queues for
                // deletion.
                base[1] = value ?? 0L;
            }
        }

        public ActionValue? Status
        {
            get
            {
                // The stored text is decoded to ActionValue with Unknown as fallback and wrapped
                // in a new nullable, so this getter never returns null.
                return new ActionValue?(TextUtils.DecodeEnum<ActionValue>(TextUtils.ToString(base[2]), ActionValue.Unknown));
            }
            set
            {
                // A null status is written as an empty string, because ToString on an empty
                // nullable returns "".
                base[2] = value.ToString();
            }
        }

        public DateTime? Erstelldatum
        {
            get
            {
                return (DateTime?)base[3];
            }
            set
            {
                base[3] = value;
            }
        }

        protected override void RegisterColumns()
        {
            RegisterColumn(0, "kId");
            RegisterColumn(1, "kWawiId");
            RegisterColumn(2, "cStatus");
            RegisterColumn(3, "dChangedDate");
        }

        /// <summary>
        /// Only the first known action per key is kept. A key that is still Unknown, or absent,
        /// takes the current row's status, while a key already holding New, Insert, Change, Clear
        /// or Delete ignores later rows. Whether two objects count as the same key depends on
        /// TObject's equality. Rows with a missing or non-positive WawiId are collected and deleted
        /// after the loop.
        /// </summary>
        protected static Dictionary<TObject, ActionValue> GetAll<TTable, TObject>(DatabaseConnector wawi) where TTable : VChangeCache, new() where TObject : WawiObject, new()
        {
            var result = new Dictionary<TObject, ActionValue>();
            List<long> list = new List<long>();

            // WithoutCache forces a fresh read, so pending changes are not taken from an older
            // cached result.
            foreach (TTable ttable in wawi.Select<TTable>().WithoutCache().Execute())
            {
                if (ttable.WawiId > 0L)
                {
                    TObject tobject = Activator.CreateInstance<TObject>();
                    tobject.WawiId = ttable.WawiId ?? 0L;
                    TObject key = tobject;
                    ActionValue actionValue = result.Get(key, ActionValue.Unknown);

                    switch (actionValue)
                    {
                        case ActionValue.New:
                        case ActionValue.Insert:
                        case ActionValue.Change:
                        case ActionValue.Clear:
                        case ActionValue.Delete:
                            break;
                        case ActionValue.Unknown:
                            result[key] = ttable.Status ?? ActionValue.Unknown;
                            break;
                    }
                }
                else
                {
                    list.Add(ttable.Id);
                }
            }
            DeleteNonValid(wawi, list);
            return result;
        }

        /// <summary>
        /// Each chunk is tried up to 10 times and stops at the first success. After a failed
        /// attempt i it sleeps i*i*10 ms (0, 10, 40, 90 … ms), and only the fifth failure is
        /// logged. A chunk that fails every attempt is given up, and the next chunk still runs.
        /// </summary>
        public static void DeleteNonValid(DatabaseConnector wawi, List<long> idList)
        {
            if (idList != null && idList.Count != 0)
            {
                // The flag is true only for the first chunk. Every attempt for a later chunk,
                // retries included, waits one second first.
                bool flag = true;
                foreach (List<long> list in idList.Split(Chunksize))
                {
                    try
                    {
                        string idsString = list.Implode(", ", false);

                        for (int i = 0; i < 10; i++)
                        {
                            try
                            {
                                if (!flag)
                                {
                                    Thread.Sleep(1000);
                                }
                                global::Draderel.Wawi.JTL.Procedures.Unicorn.DeleteNonValid(wawi, idsString);
                                break;
                            }
                            catch (Exception exception)
                            {
                                Thread.Sleep(i * i * 10);
                                if (i == 4)
                                {
                                    Log.Warning(exception);
                                }
                            }
                        }
                    }
                    catch (Exception exception2)
                    {
                        Log.Warning(exception2);
                    }
                    flag = false;
                }
            }
        }

        /// <summary>
        /// Follows the same chunking, retry and pause rules as DeleteNonValid, but calls
        /// Procedures.Unicorn.Delete for the IDs.
        /// </summary>
        public static void Delete(DatabaseConnector wawi, List<long> idList)
        {
            if (idList != null && idList.Count != 0)
            {
                bool flag = true;
                foreach (List<long> list in idList.Split(Chunksize))
                {
                    try
                    {
                        string idsString = list.Implode(", ", false);

                        for (int i = 0; i < 10; i++)
                        {
                            try
                            {
                                if (!flag)
                                {
                                    Thread.Sleep(1000);
                                }
                                global::Draderel.Wawi.JTL.Procedures.Unicorn.Delete(wawi, idsString);
                                break;
                            }
                            catch (Exception exception)
                            {
                                Thread.Sleep(i * i * 10);
                                if (i == 4)
                                {
                                    Log.Warning(exception);
                                }
                            }
                        }
                    }
                    catch (Exception exception2)
                    {
                        Log.Warning(exception2);
                    }
                    flag = false;
                }
            }
        }

        /// <summary>
        /// Removes the entry for one object by its WawiId with up to 10 attempts and the same
        /// growing sleep, but without the one-second pause. After ten failures it returns quietly,
        /// having logged only the fifth.
        /// </summary>
        public static void Delete(DatabaseConnector wawi, WawiObject wawiObject)
        {
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    global::Draderel.Wawi.JTL.Procedures.Unicorn.Delete(wawi, wawiObject.WawiId);
                    break;
                }
                catch (Exception exception)
                {
                    Thread.Sleep(i * i * 10);
                    if (i == 4)
                    {
                        Log.Warning(exception);
                    }
                }
            }
        }
    }
}
