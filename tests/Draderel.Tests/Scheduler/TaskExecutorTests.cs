/*
 * Drives a three-worker TaskExecutor with a task type that logs a "+" and a "-" entry around its
 * work. It checks three things: a second task with a running task's name is refused, two tasks
 * sharing a Group object run one after the other while the first task overlaps them, and the name
 * can be queued again once its task has finished.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Draderel.Scheduler.Executor;
using Draderel.Tests.Database;
using Xunit;

namespace Draderel.Tests.Scheduler
{
	[Collection("SqlServer")]
	public class TaskExecutorTests
	{
		private class RecordingTask : Task
		{
			public static readonly List<string> Log = new List<string>();
			public ManualResetEventSlim Release = new ManualResetEventSlim(true);

			public RecordingTask(string name, object group = null)
			{
				TaskIdentifierName = name;
				if (group != null)
					Group = group;
			}

			protected override int DoWork()
			{
				lock (Log)
					Log.Add(TaskIdentifierName + "+");
				// Release starts set, so most tasks pass straight through; the first task is built
				// with it unset and waits here, which keeps it running while the duplicate is
				// offered.
				Release.Wait(5000);
				Thread.Sleep(100);
				lock (Log)
					Log.Add(TaskIdentifierName + "-");
				return 1;
			}
		}

		public TaskExecutorTests(SqlServerFixture server)
		{
		}

		[Fact]
		public void RunsQueuedTasksRefusesADuplicateAndSerialisesAGroup()
		{
			var executor = new TaskExecutor("TestExecutor", 3);
			var first = new RecordingTask("first") { Release = new ManualResetEventSlim(false) };
			executor.StartUp();
			Assert.True(executor.AddTask(first));
			Assert.False(executor.AddTask(new RecordingTask("first")));

			var group = new object();
			Assert.True(executor.AddTask(new RecordingTask("g1", group)));
			Assert.True(executor.AddTask(new RecordingTask("g2", group)));
			first.Release.Set();
			for (int i = 0; i < 100 && (executor.QueuedCount > 0 || executor.RunningCount > 0); i++)
				Thread.Sleep(100);
			executor.Shutdown();

			var log = RecordingTask.Log;
			// Three accepted tasks, each logging one "+" and one "-", give six entries; the
			// refused duplicate adds none.
			Assert.Equal(6, log.Count);
			Assert.True(log.IndexOf("g1+") < log.IndexOf("g1-") && log.IndexOf("g1-") < log.IndexOf("g2+"));
			Assert.True(log.IndexOf("g1+") < log.IndexOf("first-"));
			Assert.True(executor.AddTask(new RecordingTask("first")));
		}
	}
}
