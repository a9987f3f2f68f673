using Newtonsoft.Json;

namespace Draderel.Addon.Translator
{
	public enum DeepLEndpoint
	{
		Translation,
		Status
	}

	public enum DeepLType
	{
		success,
		error
	}

	/// <summary>
	/// Reply of the translation service: {"type": "success"|"error", "details": {"text": ..., "code": ...}}.
	/// </summary>
	public class DeepLResponse
	{
		[JsonProperty("type")]
		public DeepLType Type { get; set; }

		[JsonProperty("details")]
		public DeepLDetails Details { get; set; }

		public class DeepLDetails
		{
			[JsonProperty("text")]
			public string Text { get; set; }

			[JsonProperty("code")]
			public int? Code { get; set; }
		}
	}
}
