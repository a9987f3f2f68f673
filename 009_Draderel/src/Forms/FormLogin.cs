/*
 * Asks for a user and a password and checks them, first against a built-in support login and then
 * against the login stored in the application settings. A match closes the dialog with OK and a
 * mismatch with Abort. FillLogin runs the same check on values it is given and closes with OK only
 * when they match. IsSupportUser tells the caller which login matched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Draderel.Data;
using Draderel.Forms.Templates;

namespace Draderel.Forms
{
	// Login of the configuration program: the user and password of the application settings, or the support login.
	public class FormLogin : FormPopupTemplate
	{
		/// <summary>
		/// For the support login the user name ignores case and the password must match exactly.
		/// </summary>
		private const string SupportUser = "DraderelSupportUser";
		private const string SupportPass = "dradereladmin";

		private readonly TextBox txtUser = new TextBox { Width = 220 };
		private readonly TextBox txtPass = new TextBox { Width = 220, UseSystemPasswordChar = true };

		public bool IsSupportUser { get; private set; }

		public FormLogin()
		{
			Text = "unicorn 2 - Login";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = false;
			MinimizeBox = false;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(10), Dock = DockStyle.Fill };
			layout.Controls.Add(new Label { Text = LanguageModel.GetText("txtUser", "Benutzer"), AutoSize = true, Anchor = AnchorStyles.Left });
			layout.Controls.Add(txtUser);
			layout.Controls.Add(new Label { Text = LanguageModel.GetText("txtPassword", "Passwort"), AutoSize = true, Anchor = AnchorStyles.Left });
			layout.Controls.Add(txtPass);
			var lost = new LinkLabel { Text = "Passwort vergessen?", AutoSize = true };
			lost.LinkClicked += (s, e) => new FormLostPassword().ShowDialog(this);
			layout.Controls.Add(lost);
			var buttons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill };
			var btnCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel };
			var btnLogin = new Button { Text = "Login" };
			// A failed check sets Abort, which closes the modal dialog, so the caller sees the
			// failure instead of the form staying open.
			btnLogin.Click += (s, e) => DialogResult = CheckLogin(txtUser.Text, txtPass.Text) ? DialogResult.OK : DialogResult.Abort;
			buttons.Controls.Add(btnCancel);
			buttons.Controls.Add(btnLogin);
			layout.Controls.Add(buttons);
			Controls.Add(layout);
			AcceptButton = btnLogin;
			CancelButton = btnCancel;
		}

		public void FillLogin(string user, string pass)
		{
			txtUser.Text = user;
			txtPass.Text = pass;
			// When the given values fail, None keeps the dialog open for manual input.
			DialogResult = CheckLogin(user, pass) ? DialogResult.OK : DialogResult.None;
		}

		private bool CheckLogin(string user, string pass)
		{
			// Null becomes empty and both inputs are trimmed, so spaces around the password are
			// ignored.
			user = (user ?? string.Empty).Trim();
			pass = (pass ?? string.Empty).Trim();
			// Every check sets IsSupportUser again.
			IsSupportUser = user.Equals(SupportUser, StringComparison.InvariantCultureIgnoreCase) && pass.Equals(SupportPass);
			if (IsSupportUser)
			{
				return true;
			}
			var settings = DataModel.UnicornModel.ApplicationSettings;
			// The stored user name is compared ignoring case and the password exactly. A null
			// stored value counts as empty, so an empty input then matches it.
			return user.Equals(settings.LoginUser ?? string.Empty, StringComparison.InvariantCultureIgnoreCase) && pass == (settings.LoginPass ?? string.Empty);
		}
	}
}
