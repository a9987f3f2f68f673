using System;

namespace Draderel.Common.Upload
{
	/// <summary>
	/// One log line as it is sent in a batch to the log collector.
	/// </summary>
	[Serializable]
	public class LogUploadBatchEntity
	{
		public int ShopId { get; set; }
		public int LogType { get; set; }
		public int Marketplace { get; set; }
		public string Message { get; set; }
		public string ShopName { get; set; }
		public string Occurred { get; set; }
	}

	/// <summary>
	/// One portal-category assignment (EAN to portal category) as sent in a batch.
	/// </summary>
	[Serializable]
	public class PortalUploadBatchEntity
	{
		public string ean { get; set; }
		public string marketplace { get; set; }
		public string portalkategorie { get; set; }
	}
}
