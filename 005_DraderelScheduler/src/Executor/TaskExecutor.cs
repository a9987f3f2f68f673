using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Draderel.Common.Database;
using Draderel.Common.Settings;
using static Draderel.Common.Logging.Log;

namespace Draderel.Scheduler.Executor
{
    /// <summary>
    /// A named pool of worker threads that runs queued tasks. A task equal to one already queued or
    /// running is refused; tasks of one Group never run at the same time; a task that stopped
    /// checking for its interrupt flag is interrupted and its worker replaced.
    /// </summary>
    public class TaskExecutor
    {
        public static readonly TimeSpan HangingAfter = TimeSpan.FromMinutes(30);

        private readonly string name;
        private readonly bool isBackground;
        private readonly object locker = new object();
        private readonly LinkedList<Task> queue = new LinkedList<Task>();
        private readonly Dictionary<Thread, Task> running = new Dictionary<Thread, Task>();
        private readonly List<Thread> workers = new List<Thread>();
        private int workerCount;
        private int surplus;
        private bool shutdown = true;
        private int threadNumber;

        public TaskExecutor(string name, int workers, bool isBackground = true)
        {
            this.name = name;
            this.workerCount = Math.Max(1, workers);
            this.isBackground = isBackground;
        }

        public string Name => name;

        public int QueuedCount
        {
            get { lock (locker) return queue.Count; }
        }

        public int RunningCount
        {
            get { lock (locker) return running.Count; }
        }

        public bool AddTask(Task task)
        {
            lock (locker)
            {
                if (queue.Contains(task) || running.Values.Contains(task))
                {
                    Verbose("{0}: {1} is already queued or running", name, task);
                    return false;
                }
                task.AddTime = DateTime.Now;
                queue.AddLast(task);
                Monitor.PulseAll(locker);
                return true;
            }
        }

        /// <summary>
        /// Queues the task and records it as added in the unicorn database.
        /// </summary>
        public bool AddTask(DatabaseConnector unicorn, Task task)
        {
            if (!AddTask(task))
                return false;
            task.Save(unicorn, name, "Added");
            return true;
        }

        public void StartUp()
        {
            lock (locker)
            {
                if (!shutdown)
                    return;
                shutdown = false;
                for (int i = workers.Count; i < workerCount; i++)
                    StartWorker();
            }
        }

        /// <summary>
        /// Empties the queue, interrupts the running tasks and waits a little for the workers.
        /// </summary>
        public void Shutdown()
        {
            List<Thread> threads;
            lock (locker)
            {
                shutdown = true;
                queue.Clear();
                // Idle workers wake on the pulse; only the threads of running tasks are interrupted (an interrupt
                // reaching a worker as it ends would surface as an unhandled exception).
                foreach (var entry in running)
                {
                    entry.Value.Interrupt();
                    entry.Key.Interrupt();
                }
                threads = workers.ToList();
                Monitor.PulseAll(locker);
            }
            foreach (var thread in threads)
                thread.Join(TimeSpan.FromSeconds(5));
        }

        /// <summary>
        /// Interrupts tasks that have not checked their interrupt flag for HangingAfter; a worker that
        /// still does not come back is aborted and replaced.
        /// </summary>
        public void KillHangingThreads()
        {
            List<KeyValuePair<Thread, Task>> hanging;
            lock (locker)
                hanging = running.Where(r => r.Value.StartTime.HasValue && DateTime.Now - r.Value.StartTime.Value > HangingAfter
                    && r.Value.TimeSinceLastInterruptCheck > HangingAfter).ToList();
            foreach (var entry in hanging)
            {
                Warning("{0}: task {1} hangs, interrupting it", name, entry.Value);
                entry.Value.Interrupt();
                entry.Key.Interrupt();
                if (entry.Key.Join(TimeSpan.FromSeconds(10)))
                    continue;
                entry.Value.DestroyInactiveTask((int)entry.Value.TimeSinceLastInterruptCheck.TotalMinutes);
                lock (locker)
                {
                    running.Remove(entry.Key);
                    workers.Remove(entry.Key);
                    if (!shutdown)
                        StartWorker();
                }
                try
                {
                    entry.Key.Abort();
                }
                catch (Exception e)
                {
                    Warning(e);
                }
            }
        }

        /// <summary>
        /// Sets the number of workers. More workers start at once; with fewer, the surplus workers end
        /// after their current task, or at once with their task interrupted when the throttle says so.
        /// </summary>
        public void ModifyWorkerCount(int count, ThrottleType throttle)
        {
            count = Math.Max(1, count);
            lock (locker)
            {
                workerCount = count;
                if (shutdown)
                    return;
                var diff = count - (workers.Count - surplus);
                if (diff > 0)
                {
                    var revived = Math.Min(diff, surplus);
                    surplus -= revived;
                    for (int i = revived; i < diff; i++)
                        StartWorker();
                }
                else if (diff < 0)
                {
                    surplus -= diff;
                    if (throttle == ThrottleType.Interrupt)
                        foreach (var task in running.Values.Take(-diff))
                            task.Interrupt();
                    Monitor.PulseAll(locker);
                }
            }
        }

        private void StartWorker()
        {
            var thread = new Thread(Work)
            {
                IsBackground = isBackground,
                Name = name + "-" + (++threadNumber)
            };
            workers.Add(thread);
            thread.Start();
        }

        private Task Take()
        {
            lock (locker)
            {
                while (true)
                {
                    if (shutdown || surplus > 0)
                    {
                        if (surplus > 0)
                            surplus--;
                        workers.Remove(Thread.CurrentThread);
                        return null;
                    }
                    var busyGroups = running.Values.Select(t => t.Group).ToList();
                    var task = queue.FirstOrDefault(t => !busyGroups.Any(g => Equals(g, t.Group)));
                    if (task != null)
                    {
                        queue.Remove(task);
                        running[Thread.CurrentThread] = task;
                        return task;
                    }
                    Monitor.Wait(locker);
                }
            }
        }

        private void Work()
        {
            try
            {
                WorkOnQueue();
            }
            catch (ThreadInterruptedException)
            {
            }
            // An interrupt still pending as the worker ends is taken here.
            try
            {
                Thread.Sleep(0);
            }
            catch (ThreadInterruptedException)
            {
            }
        }

        private void WorkOnQueue()
        {
            while (true)
            {
                Task task;
                try
                {
                    task = Take();
                }
                catch (ThreadInterruptedException)
                {
                    continue;
                }
                if (task == null)
                    return;
                try
                {
                    task.SetWorker(Thread.CurrentThread);
                    task.Start();
                }
                catch (ThreadInterruptedException)
                {
                    Verbose("{0}: task {1} was interrupted", name, task);
                }
                catch (Exception e)
                {
                    Error("{0}: task {1} failed", name, task);
                    Error(e);
                }
                finally
                {
                    lock (locker)
                    {
                        running.Remove(Thread.CurrentThread);
                        Monitor.PulseAll(locker);
                    }
                    task.Dispose();
                }
            }
        }
    }
}
