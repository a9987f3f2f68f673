using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Upload
{
	public enum MediaFileType { Jpeg, Png, Gif, Bmp, Tiff }

	public enum PictureFileSize { Undefined, Small, Medium, Large }

	/// <summary>
	/// Image bytes with the file type read from their first bytes (JPEG when unknown).
	/// </summary>
	public class MediaFile
	{
		public MediaFile(byte[] data)
		{
			Data = data;
			Type = Detect(data);
		}

		public byte[] Data { get; }
		public MediaFileType Type { get; }
		public string Extension => Type == MediaFileType.Jpeg ? "jpg" : Type.ToString().ToLowerInvariant();

		private static MediaFileType Detect(byte[] d)
		{
			if (d.Length >= 4 && d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47) return MediaFileType.Png;
			if (d.Length >= 3 && d[0] == 0x47 && d[1] == 0x49 && d[2] == 0x46) return MediaFileType.Gif;
			if (d.Length >= 2 && d[0] == 0x42 && d[1] == 0x4D) return MediaFileType.Bmp;
			if (d.Length >= 4 && ((d[0] == 0x49 && d[1] == 0x49 && d[2] == 0x2A) || (d[0] == 0x4D && d[1] == 0x4D && d[3] == 0x2A))) return MediaFileType.Tiff;
			return MediaFileType.Jpeg;
		}
	}

	/// <summary>
	/// Work that puts media into the public picture store. OnCreate runs it at once; UploadManager
	/// runs queued tasks on its worker threads.
	/// </summary>
	public abstract class MediaUploadTask
	{
		public bool Finished { get; protected set; }

		public abstract void Execute();

		public void OnCreate()
		{
			try
			{
				Execute();
			}
			finally
			{
				Finished = true;
			}
		}

		public static string GetStringHash(string text) => Hex(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)));

		public static string GetFileHash(byte[] data) => data == null ? null : Hex(MD5.Create().ComputeHash(data));

		private static string Hex(byte[] hash) => string.Concat(hash.Select(b => b.ToString("x2")));
	}

	/// <summary>
	/// Uploads the bytes of an article picture under its hash and sets the picture's Url and Hash.
	/// </summary>
	public class ArtikelBildUploadTask : MediaUploadTask
	{
		private readonly ArtikelBild bild;
		private readonly string folder;

		public ArtikelBildUploadTask(ArtikelBild bild, string folder, PictureFileSize size = PictureFileSize.Undefined)
		{
			this.bild = bild;
			this.folder = folder;
			Size = size;
		}

		public PictureFileSize Size { get; }

		public override void Execute()
		{
			var file = bild.ToFile();
			if (file == null)
				return;
			var hash = GetFileHash(file.Data);
			var url = UploadManager.Store(folder, hash + "." + file.Extension, file.Data);
			if (url == null)
				return;
			bild.Hash = hash;
			bild.Url = url;
		}
	}

	/// <summary>
	/// Several tasks run one after the other as one task; Finished turns true after the last.
	/// </summary>
	public class LinkedUploadTask : MediaUploadTask
	{
		private readonly List<MediaUploadTask> tasks;

		private LinkedUploadTask(List<MediaUploadTask> tasks)
		{
			this.tasks = tasks;
		}

		public static MediaUploadTask LinkNodes(List<MediaUploadTask> tasks) => new LinkedUploadTask(new List<MediaUploadTask>(tasks));

		public override void Execute()
		{
			foreach (var task in tasks)
				task.OnCreate();
		}
	}

	/// <summary>
	/// Queue of upload tasks worked off by background threads, and the picture store: the collector
	/// when CollectorUrl is set, else a blob container with public read access under BlobBaseUrl.
	/// </summary>
	public static class UploadManager
	{
		private static readonly Queue<MediaUploadTask> Tasks = new Queue<MediaUploadTask>();
		private static readonly List<Thread> Workers = new List<Thread>();
		private static volatile bool running;

		public static string BlobBaseUrl { get; set; } = System.Configuration.ConfigurationManager.AppSettings["MediaBlobBaseUrl"] ?? "https://examplestorageaccount.blob.core.windows.net";

		public static string Container { get; set; } = "media";

		/// <summary>
		/// Starts threadCount workers; speed is the upload speed in KB/s, 0 for unlimited, and is
		/// kept for the workers' pause between tasks.
		/// </summary>
		public static void Init(int threadCount, long speed)
		{
			Stop();
			running = true;
			Speed = speed;
			for (var i = 0; i < Math.Max(1, threadCount); i++)
			{
				var worker = new Thread(Work) { IsBackground = true, Name = "UploadManager" + i };
				Workers.Add(worker);
				worker.Start();
			}
		}

		public static long Speed { get; private set; }

		/// <summary>
		/// Queues the task; without running workers it runs at once on the calling thread.
		/// </summary>
		public static void Addd(MediaUploadTask task)
		{
			if (!running)
			{
				task.OnCreate();
				return;
			}
			lock (Tasks)
			{
				Tasks.Enqueue(task);
				Monitor.Pulse(Tasks);
			}
		}

		public static void Stop()
		{
			running = false;
			lock (Tasks)
				Monitor.PulseAll(Tasks);
			foreach (var worker in Workers)
				worker.Join(1000);
			Workers.Clear();
		}

		private static void Work()
		{
			while (running)
			{
				MediaUploadTask task;
				lock (Tasks)
				{
					while (running && Tasks.Count == 0)
						Monitor.Wait(Tasks);
					if (!running)
						return;
					task = Tasks.Dequeue();
				}
				TryUtils.DoCatched(task.OnCreate);
			}
		}

		/// <summary>
		/// Puts the bytes into the store as folder/name and returns their public URL, or null when
		/// the upload failed.
		/// </summary>
		public static string Store(string folder, string name, byte[] data)
		{
			var target = (folder.HasContent() ? folder.Trim('/') + "/" : string.Empty) + name;
			if (Collector.Configured)
			{
				try
				{
					return Collector.PutMedia(target, data);
				}
				catch (Exception e)
				{
					Log.Warning("Upload of {0} failed: {1}", target, e.Message);
					return null;
				}
			}
			var tempFile = Path.GetTempFileName();
			try
			{
				File.WriteAllBytes(tempFile, data);
				if (!AzureUtils.UploadFileToMarcosstorage1(tempFile, Container, target, true))
				{
					Log.Warning("Upload of {0} failed.", target);
					return null;
				}
				return $"{BlobBaseUrl.TrimEnd('/')}/{Container}/{target}";
			}
			finally
			{
				TryUtils.DoCatched(() => File.Delete(tempFile));
			}
		}
	}
}
