using System;

namespace Draderel.Marketplace.RicardoSecurity
{
	// A temporary credential of the Ricardo security service: the user confirms it on ValidationUrl.
	public class TemporaryCredentialResult
	{
		public Guid TemporaryCredentialKey { get; set; }

		public string ValidationUrl { get; set; }
	}

	// The token credential created from a confirmed temporary credential.
	public class TokenCredentialResult
	{
		public Guid TokenCredentialKey { get; set; }

		public DateTime TokenExpirationDate { get; set; }

		public bool HasContent() => TokenCredentialKey != Guid.Empty;
	}
}
