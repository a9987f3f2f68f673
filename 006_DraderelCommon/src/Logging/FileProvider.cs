/*
 * Appends formatted Exception- and Wtf-level lines to a text file, opening the file lazily on the
 * first qualifying message. Lines produced while no writer can be opened are kept in a
 * StringBuilder capped at 4096 characters. They are written ahead of the next line once the file
 * opens. A static lock shared by all instances guards both opening and writing.
 */
namespace Draderel.Common.Logging
{
	using System;
	using System.Text;
	using System.IO;

	using Newtonsoft.Json;
	
	using Draderel.Utils;

	public class FileProvider : LogProvider
	{
		private readonly StringBuilder builder = new StringBuilder();

		private readonly string logfile;

		/// <summary>
		/// Monitor locks are re-entrant, so OnHandle can set LogFile while it already holds this
		/// lock.
		/// </summary>
		private volatile static object locker = new object();

		private StreamWriter writer;

		public FileProvider(string logFile)
			: base(false)
		{
			this.logfile = logFile;
		}

		/// <summary>
		/// Setting only opens a writer for the given path; the getter still returns the path passed
		/// to the constructor.
		/// </summary>
		public string LogFile
		{
			get => logfile;
			set
			{
				lock (locker)
				{
					try
					{
						//Attempt to create directory first
						var dir = Path.GetDirectoryName(value);
						if (TextUtils.HasContent(dir) && !Directory.Exists(dir))
						{
							Directory.CreateDirectory(dir);
						}

						// Append opens or creates the file and starts writing at its end, so
						// existing content is kept.
						writer = new StreamWriter(new FileStream(value, FileMode.Append));
						log.Verbose("Opened log file " + value);
					}
					catch (Exception e)
					{
						log.Error("Could not open log file {0}", value);
						log.Error(e);
					}
				}
			}
		}

		/// <inheritdoc />
		protected override LogMessage OnHandle(LogMessage message, bool writeLive = false)
		{
			// ThreadAbortException text is filtered out case-insensitively. The line starts with
			// the first three letters of the level name, e.g. Exc or Wtf.
			if (message.Level >= Log.LogLevel.Exception && !message.Message.ToLower().Contains("threadabortexception"))
			{
				string txt = string.Format("{0} {1,-20} {2,-15} {3,-25} [{4}] {5}\r\n", message.Level.ToString().Substring(0, 3), message.Class, message.Method, message.Thread, message.TimeStamp, message.Message);
				foreach (var replacement in LogProvider.StringsToHide)
				{
					txt = txt.Replace(replacement, string.Empty);
				}

				lock (locker)
				{
					// A null writer means the file was never opened or a write failed, so each
					// qualifying message retries the open.
					if (writer == null)
					{
						this.LogFile = this.logfile;
					}

					if (writer != null)
					{
						try
						{
							if (builder.Length > 0)
							{
								writer.Write(builder);
								writer.Flush();
								builder.Clear();
							}

							writer.Write(txt);
							writer.Flush();
						}
						catch (Exception e)
						{
							// Dropping the writer makes the next message reopen the file; the line
							// that failed is not put into the buffer.
							writer = null;
							log.Error("Could not write to log file");
							log.Error(e);
						}
					}
					else
					{
						builder.Append(txt);

						// Example: 4000 buffered characters plus a 200-character line make 4200,
						// which is cut to the first 4096, so the newest text is lost.
						if (builder.Length > 4096)
						{
							var s = builder.ToString().Substring(0, 4096);
							builder.Clear();
							builder.Append(s);
						}
					}
				}
			}

			return message;
		}


		public void Dispose()
		{
			if (this.writer != null)
			{
				try
				{
					writer.Close();
				}
				catch
				{
					// Do not do anything if close operation fails. Just ensure you dispose the stream after.
				}

				writer.Dispose();
				writer = null;
			}
		}
	}
}
