// Stand-in for the vendor's portal service that collects EAN-to-portal-category assignments;
// it cannot be reached from here. Sync sends nothing and reports every batch as failed through
// onError, so the callers keep the rows unsynced. Compiled into 006_DraderelCommon.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Draderel.Common.Upload
{
	public static class PortalUploadTask
	{
		public static void Sync(List<PortalUploadBatchEntity> entities, string licenceKey, Action<string> onSuccess, Action<Exception> onError)
		{
			Trace.WriteLine($"[portal upload, not sent] {entities?.Count ?? 0} assignments");
			onError?.Invoke(new InvalidOperationException("The portal service is not reachable"));
		}
	}
}
