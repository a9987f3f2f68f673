/*
 * Shows the state of the Wish access token and lets the user get a token through a login form
 * instead of typing values. LoadSettings keeps the shop and reads its Wish access. Each later
 * click opens the form on that access and then reads the token state back from it. Success tells
 * whether the access holds a token that has not expired.
 */
using System;
using System.Windows.Forms;
using Draderel.Common.Interface;
using Draderel.Common.Settings.Access;
using Draderel.Data;
using Draderel.Forms;

namespace Draderel.Controls.MarketAccess
{
	// The Wish token comes from FormWishLogin, which writes it into the access.
	public class WishAccessPanel : MarketSpecificAccessPanel
	{
		private readonly Button btnCreateToken = new Button { AutoSize = true, Location = new System.Drawing.Point(10, 10) };
		private readonly Label lblState = new Label { AutoSize = true, Location = new System.Drawing.Point(10, 45) };
		private WishAccess _access;
		private Shop _shop;

		public bool Success { get; private set; }

		public override Marketplaces Market { get; } = Marketplaces.Wish;

		public WishAccessPanel()
		{
			btnCreateToken.Text = LanguageModel.GetText("txtGenerateToken");
			btnCreateToken.Click += (s, e) =>
			{
				// The alternative method runs to its end in the form's constructor, which closes (disposes) the form.
				var login = new FormWishLogin(_access);
				// The dialog is shown only when the form is still open after its constructor.
				if (!login.IsDisposed)
					login.ShowDialog();
				ShowState();
				if (Success)
				{
					// A valid token resets the shop's count of credential failures to zero.
					_shop.Settings.MarketCredentialFailureCount = 0;
				}
			};
			Controls.Add(btnCreateToken);
			Controls.Add(lblState);
		}

		private void ShowState()
		{
			Success = !string.IsNullOrEmpty(_access.AccessToken) && _access.TokenExpirationDate > DateTime.Now;
			lblState.Text = Success ? _access.MerchantId + " - " + _access.TokenExpirationDate : string.Empty;
		}

		public override void LoadSettings(Shop shop)
		{
			_shop = shop;
			_access = shop.Settings.Access.To<WishAccess>();
			ShowState();
		}

		public override bool SaveSettings()
		{
			// The panel has no boxes to copy from, so saving always reports success.
			return true;
		}
	}
}
