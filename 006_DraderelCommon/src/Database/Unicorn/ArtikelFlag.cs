using System;

namespace Draderel.Common.Database.Unicorn
{
	/// <summary>
	/// Marks of an article row (tArtikel.cFlags) for exports and uploads done apart from the sync.
	/// </summary>
	[Flags]
	public enum ArtikelFlag
	{
		None = 0,
		Synced = 1,
		ProductData = 2,
		ProductDataInProcess = 4,
		CdiscountProductData = 8,
		CdiscountSyncTicket = 16,
		CdiscountSyncComplet = 32,
		ExportJobAdded = 64,
		ExportSuspended = 128,
		ReExport = 256,
		DeleteExport = 512,
		ErrorExport = 1024
	}

	/// <summary>
	/// Kind of the last failure of a row (cError).
	/// </summary>
	public enum ErrorValue
	{
		Data,
		Assert,
		NotTriggered,
		Artikel_NotSupported,
		Artikel_NotValid
	}
}
