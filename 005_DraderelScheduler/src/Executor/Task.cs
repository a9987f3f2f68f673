/*
 * Base lifecycle for scheduler tasks. Start records a status before each phase, then runs
 * OnCreate, DoWork and OnDestroy, and finally deletes the task's database row. Interruption is
 * cooperative: Interrupt runs DeleteJob and sets a volatile flag. Worker code polls the flag
 * through CheckForInterruptFlag, which stamps the time and throws ThreadInterruptedException with
 * a short caller trace. Status rows go through UTask keyed by the concrete type, and the last
 * executor is remembered for saves that don't name one.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Utils;
using static Draderel.Common.Logging.Log;

namespace Draderel.Scheduler.Executor
{
    public abstract class Task : ILifecycle, IDisposable
    {
        /// <summary>
        /// By default each concrete type is its own lock type; SyncTask overrides this to share
        /// one.
        /// </summary>
        protected virtual Type TypeLock => GetType();

        public Thread Worker { get; private set; }
        /// <summary>
        /// Volatile because Interrupt may set it from another thread while the worker polls it.
        /// </summary>
        private volatile bool interrupted;
        public DateTime LastInterruptCheck { get; private set; }

        protected string lastExecutor;

        /// <summary>
        /// Before the first check LastInterruptCheck is DateTime.MinValue, so this span is huge.
        /// </summary>
        public TimeSpan TimeSinceLastInterruptCheck => DateTime.Now - LastInterruptCheck;

        protected Task()
        {
            // A task is its own group unless a caller assigns another one.
            Group = this;
        }

        public void SetWorker(Thread thread)
        {
            // A worker can be set only once; a second call throws even with the same thread.
            if (Worker != null)
                throw new InvalidOperationException("Worker already set");
            Worker = thread;
        }


        public DateTime? AddTime { get; set; } = null;

        public DateTime? StartTime { get; private set; } = null;

        public DateTime? EndTime { get; private set; } = null;
        public string CheckTrace { get; private set; }

        public object Group { get; set; }

        public long Id { get; set; } = 0;

        public string TaskIdentifierName { get; set; }

        public virtual void Delete()
        {
            try
            {
                // Opens its own Unicorn connection and runs the connector overload on it.
                DatabaseConnector.DoWith(Delete, new UnicornLogin());
            }
            catch (Exception e)
            {
                Warning("Could not delete task form database");
                Warning(e);
            }
        }

        public virtual void Delete(DatabaseConnector unicorn)
        {
            try
            {
                // The row is found by the task's type, not by Id.
                UTask.Delete(unicorn, GetType());
            }
            catch (Exception e)
            {
                Warning("Could not delete task form database");
                Warning(e);
            }
        }

        public virtual void Save(string status)
        {
            try
            {
                DatabaseConnector.DoWith(unicorn =>
                {
                    // Uses lastExecutor, which is null until an executor-taking overload has run
                    // or after Dispose.
                    Save(unicorn, lastExecutor, status);
                }, new UnicornLogin());
            }
            catch (Exception e)
            {
                Warning("Could not save task status {0} to database", status);
                Warning(e);
            }
        }

        public virtual void Save(string executor, string status)
        {
            try
            {
                DatabaseConnector.DoWith(unicorn =>
                {
                    Save(unicorn, executor, status);
                }, new UnicornLogin());
            }
            catch (Exception e)
            {
                Warning("Could not save task status {0} to database", status);
                Warning(e);
            }
        }

        public virtual void Save(DatabaseConnector unicorn, string status)
        {
            try
            {
                // Unlike the executor overload, this one leaves Id and lastExecutor unchanged.
                UTask.Save(unicorn, GetType(), lastExecutor, status);
            }
            catch (Exception e)
            {
                Warning("Could not save task status {0} to database", status);
                Warning(e);
            }
        }

        public virtual void Save(DatabaseConnector unicorn, string executor, string status)
        {
            try
            {
                // Set before saving, so the executor is kept even if the save throws.
                this.lastExecutor = executor;
                var uTask = UTask.Save(unicorn, GetType(), executor, status);
                // Id changes only when UTask.Save returns a record.
                if (uTask != null)
                    Id = uTask.Id;
            }
            catch (Exception e)
            {
                Warning("Could not save task status {0} to database", status);
                Warning(e);
            }
        }

        public virtual void DeleteJob()
        {

        }

        public void Interrupt()
        {
            // DeleteJob runs first and its failures are swallowed; the flag is set in every case.
            ExceptionUtils.DoCatched(DeleteJob);
            interrupted = true;
        }

        public bool IsInterrupted()
        {
            return interrupted;
        }

        protected void CheckForInterruptFlag()
        {
            LastInterruptCheck = DateTime.Now;
            if (interrupted)
            {
                // Frame 1 is CheckForInterruptFlag itself, so the trace starts there and walks
                // four callers outward.
                CheckTrace = GetMethodName(1) + "<-" + GetMethodName(2) + "<-" + GetMethodName(3) + "<-" + GetMethodName(4) + "<-" + GetMethodName(5);
                throw new ThreadInterruptedException();
            }
        }

        private string GetMethodName(int offset)
        {
            StackFrame sf = new StackFrame(offset);
            var mb = sf.GetMethod();
            var name = mb.Name;
            ExceptionUtils.DoCatched(() => { sf = null; });
            ExceptionUtils.DoCatched(() => { mb = null; });
            return name;
        }

        public virtual int Start()
        {
            int ret = -1;
            try
            {
                // Each status is a separate Save call that opens its own connection; failed saves
                // are only logged.
                Save("Started");
                Verbose("Creating {0}", this);
                Save("Creating");
                OnCreate();
                Save("Created");
                Verbose("Working {0}", this);
                Save("Working");
                // StartTime and EndTime are only set around DoWork, so they stay null if OnCreate
                // throws.
                ExceptionUtils.DoCatched(() =>
                {
                    StartTime = DateTime.Now;
                });
                // ret stays -1 when OnCreate or DoWork throws an ordinary exception, which is
                // logged and not rethrown.
                ret = DoWork();
                ExceptionUtils.DoCatched(() =>
                {
                    EndTime = DateTime.Now;
                });
                Save("Worked");
            }
            catch (ThreadInterruptedException)
            {
                // Interrupt and abort propagate to the caller, but the finally block below still
                // runs teardown and Delete.
                throw;
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Error(ex);
            }
            finally
            {
                try
                {
                    Verbose("Destroying {0}", this);
                    Save("Destroying");
                    OnDestroy();
                }
                catch (ThreadInterruptedException)
                {
                    throw;
                }
                catch (ThreadAbortException)
                {
                    throw;
                }
                catch (NullReferenceException)
                {
                    //Ignore
                }
                catch (Exception ex)
                {
                    Error("Could not destroy task");
                    Error(ex);
                }
                finally
                {
                    // Runs after every outcome, so the task's row is removed even after a failure
                    // or interrupt.
                    Delete();
                }
            }
            Verbose("Returning {0}: {1}", this, ret);
            return ret;
        }
        
        protected abstract int DoWork();

        /// <summary>
        /// Runs the work for every shop that is active and syncs articles; a shop's failure is logged and the next
        /// shop follows.
        /// </summary>
        protected void ForEachSyncingShop(DatabaseConnector unicorn, Action<UShop, Draderel.Common.Settings.ShopSettings> work)
        {
            foreach (var shop in UShop.GetShops(unicorn))
            {
                // This check sits outside the try, so it propagates. An interrupt raised inside
                // work is caught and logged by the per-shop catch, and the flag, still set, then
                // throws here on the next shop.
                CheckForInterruptFlag();
                try
                {
                    var shopSettings = Draderel.Common.Settings.ShopSettings.Load(unicorn, shop);
                    // Shops that are inactive or not syncing articles are skipped without logging.
                    if (shopSettings.ShopAktiv && shopSettings.SyncArtikel)
                        work(shop, shopSettings);
                }
                catch (Exception e)
                {
                    Warning(e);
                }
            }
        }

        public virtual void OnCreate()
        {

        }

        public virtual void OnDestroy()
        {

        }

        public override bool Equals(object obj)
        {
            // Only tasks of the exact same runtime type can be equal.
            if (!(obj != null && GetType() == obj.GetType()))
                return false;

            // Names decide only when both tasks have one: "A" vs "B" is unequal, while "A" vs no
            // name is equal.
            if (TextUtils.HasContent(TaskIdentifierName))
            {
                Task task = null;
                try
                {
                    task = obj as Task;
                } catch { }
                if (task != null && TextUtils.HasContent(task.TaskIdentifierName))
                    return TaskIdentifierName.Equals(task.TaskIdentifierName);
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Hashes only the type name, which stays consistent with Equals because equal tasks
            // share a type.
            return GetType().Name.GetHashCode();
        }

        public void Dispose()
        {
            // Only clears the remembered executor; there are no connections to release here.
            lastExecutor = null;
        }
        
        public void DestroyInactiveTask(int minutes)
        {
            // The minutes value is only logged; this repeats Start's teardown: status save,
            // OnDestroy, then Delete.
            Warning("Destroy task because of {0} minutes inactivity!", minutes);
            try
            {
                Verbose("Destroying {0}", this);
                Save("Destroying");
                OnDestroy();
            }
            catch (ThreadInterruptedException)
            {
                throw;
            }
            catch (NullReferenceException)
            {
                //Ignore
            }
            catch (Exception ex)
            {
                Error("Could not destroy task");
                Error(ex);
            }
            finally
            {
                Delete();
            }
        }
    }
}
