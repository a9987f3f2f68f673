/*
 * Pairs an item to upload with callbacks for its outcome: OnSuccess passes on the shop id it
 * receives, OnError the item errors, and a null callback is skipped.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Exceptions;

namespace Draderel.Marketplace
{
	public class ResultTask<T>
	{
		private readonly Action<string> _onSuccess;
		private readonly Action<List<ItemError>> _onError;

		public ResultTask(T item, Action<string> onSuccess, Action<List<ItemError>> onError)
		{
			Item = item;
			_onSuccess = onSuccess;
			_onError = onError;
		}

		public T Item { get; }

		public void OnSuccess(string shopId) => _onSuccess?.Invoke(shopId);

		public void OnError(List<ItemError> errors) => _onError?.Invoke(errors);
	}
}
