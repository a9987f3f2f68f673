using System;

namespace Draderel.Utils
{
	/// <summary>
	/// Reads the answer of HttpUtils.Post&lt;T&gt;. Returning true from Read or Error makes Post send the
	/// request again.
	/// </summary>
	public interface IResponseReader
	{
		bool Read(string url, string response, object shop);

		bool Error(string url, Exception exception);
	}
}
