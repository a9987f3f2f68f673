/*
 * Logs the configured Action text through the method logger on each run and always reports 0.
 */
using Draderel.Common.Logging;
using Draderel.Scheduler.Executor;

namespace Draderel.Scheduler.Tasks
{
    public class DummyTask : Task
    {
        public string Action { get; set; }

        protected override int DoWork()
        {
            Log.Method(Action);
            return 0;
        }
    }
}
