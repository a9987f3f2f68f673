/*
 * Article and variant calls are recorded as ResultTask entries with their callbacks instead of
 * running at once, and nothing is sent and no callback fires until Flush. Flush swaps each queue
 * for an empty list and passes what it took to the list overloads, which subclasses override to
 * send in bulk. The default list forms call the base single-item methods one item at a time.
 * Variant calls are grouped into runs that share a parent article. Finish always flushes before
 * the base class finishes, so queued work is not left behind.
 */
using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;

namespace Draderel.Marketplace
{
	/// <summary>
	/// Queues the single-item calls and hands them over as lists on Flush/Finish. Connectors either
	/// override the list forms (sent in one go) or the single-item forms (never queued).
	/// </summary>
	public abstract class BatchMarketplaceConnector : MarketplaceConnector
	{
		private List<ResultTask<Artikel>> _addArtikel = new List<ResultTask<Artikel>>();
		private List<ResultTask<Artikel>> _setArtikel = new List<ResultTask<Artikel>>();
		private List<ResultTask<Artikel>> _setArtikelQuick = new List<ResultTask<Artikel>>();
		private List<ResultTask<Artikel>> _deleteArtikel = new List<ResultTask<Artikel>>();
		private List<Tuple<Artikel, List<ResultTask<VakoArtikel>>>> _addVako = new List<Tuple<Artikel, List<ResultTask<VakoArtikel>>>>();
		private List<Tuple<Artikel, List<ResultTask<VakoArtikel>>>> _setVako = new List<Tuple<Artikel, List<ResultTask<VakoArtikel>>>>();
		private List<Tuple<Artikel, List<ResultTask<VakoArtikel>>>> _deleteVako = new List<Tuple<Artikel, List<ResultTask<VakoArtikel>>>>();

		protected BatchMarketplaceConnector(UShop shop, string name, params Features[] features) : base(shop, name, features)
		{
			// Flush is added to the features the subclass passes in, so every batching connector
			// reports it.
			SupportedFeatures.Add(Features.Flush);
		}

		/// <summary>
		/// Groups consecutive calls for the same parent, compared by reference, into one entry. A
		/// different parent starts a new group, so the parent sequence A, A, B, A gives three
		/// groups: A with two tasks, B with one, then A with one. Two equal but distinct Artikel
		/// objects also start separate groups.
		/// </summary>
		private static void Queue(List<Tuple<Artikel, List<ResultTask<VakoArtikel>>>> queue, Artikel parent, ResultTask<VakoArtikel> task)
		{
			var last = queue.Count > 0 ? queue[queue.Count - 1] : null;
			if (last == null || !ReferenceEquals(last.Item1, parent))
			{
				last = Tuple.Create(parent, new List<ResultTask<VakoArtikel>>());
				queue.Add(last);
			}
			last.Item2.Add(task);
		}

		/// <summary>
		/// These single-item overrides only record the call. Sending happens in Flush, which passes
		/// each queue to the matching list overload.
		/// </summary>
		public override void AddArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError) => _addArtikel.Add(new ResultTask<Artikel>(artikel, onSuccess, onError));
		public override void SetArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError) => _setArtikel.Add(new ResultTask<Artikel>(artikel, onSuccess, onError));
		public override void SetArtikelQuick(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError) => _setArtikelQuick.Add(new ResultTask<Artikel>(artikel, onSuccess, onError));
		public override void DeleteArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError) => _deleteArtikel.Add(new ResultTask<Artikel>(artikel, onSuccess, onError));
		public override void AddVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError) => Queue(_addVako, artikel, new ResultTask<VakoArtikel>(vako, onSuccess, onError));
		public override void SetVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError) => Queue(_setVako, artikel, new ResultTask<VakoArtikel>(vako, onSuccess, onError));
		public override void DeleteVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError) => Queue(_deleteVako, artikel, new ResultTask<VakoArtikel>(vako, onSuccess, onError));

		// Defaults for connectors that override neither form: each item goes to the plain base call.
		public virtual void AddArtikel(List<ResultTask<Artikel>> artikelList) => artikelList.ForEach(t => base.AddArtikel(t.Item, t.OnSuccess, t.OnError));
		public virtual void SetArtikel(List<ResultTask<Artikel>> artikelList) => artikelList.ForEach(t => base.SetArtikel(t.Item, t.OnSuccess, t.OnError));
		public virtual void SetArtikelQuick(List<ResultTask<Artikel>> artikelList) => artikelList.ForEach(t => base.SetArtikelQuick(t.Item, t.OnSuccess, t.OnError));
		public virtual void DeleteArtikel(List<ResultTask<Artikel>> artikelList) => artikelList.ForEach(t => base.DeleteArtikel(t.Item, t.OnSuccess, t.OnError));
		public virtual void AddVako(Artikel parent, List<ResultTask<VakoArtikel>> vakoArtikelList) => vakoArtikelList.ForEach(t => base.AddVako(parent, t.Item, t.OnSuccess, t.OnError));
		public virtual void SetVako(Artikel parent, List<ResultTask<VakoArtikel>> vakoArtikelList) => vakoArtikelList.ForEach(t => base.SetVako(parent, t.Item, t.OnSuccess, t.OnError));
		public virtual void DeleteVako(Artikel parent, List<ResultTask<VakoArtikel>> vakoArtikelList) => vakoArtikelList.ForEach(t => base.DeleteVako(parent, t.Item, t.OnSuccess, t.OnError));

		/// <summary>
		/// Returns the current list and puts a fresh one in the field. Anything queued while the
		/// taken list is being processed goes to the new list and is sent on the next Flush, and
		/// the list being iterated is never changed.
		/// </summary>
		private static List<T> Take<T>(ref List<T> queue)
		{
			var taken = queue;
			queue = new List<T>();
			return taken;
		}

		/// <summary>
		/// The fixed order is: article adds, full updates, quick updates, then variant adds,
		/// updates and deletes per parent group, and article deletes last. Empty article lists are
		/// skipped. Every variant group holds at least one task, because Queue only creates a group
		/// when it adds one.
		/// </summary>
		public override void Flush()
		{
			var add = Take(ref _addArtikel);
			if (add.Count > 0) AddArtikel(add);
			var set = Take(ref _setArtikel);
			if (set.Count > 0) SetArtikel(set);
			var quick = Take(ref _setArtikelQuick);
			if (quick.Count > 0) SetArtikelQuick(quick);
			foreach (var v in Take(ref _addVako)) AddVako(v.Item1, v.Item2);
			foreach (var v in Take(ref _setVako)) SetVako(v.Item1, v.Item2);
			foreach (var v in Take(ref _deleteVako)) DeleteVako(v.Item1, v.Item2);
			var delete = Take(ref _deleteArtikel);
			if (delete.Count > 0) DeleteArtikel(delete);
		}

		/// <summary>
		/// Queued calls are sent before the base Finish runs.
		/// </summary>
		public override void Finish()
		{
			Flush();
			base.Finish();
		}
	}
}
