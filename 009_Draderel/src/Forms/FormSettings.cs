/*
 * Lets the user choose the interface language from a fixed list and saves the choice in the
 * application settings. The caller reads newLanguage afterwards.
 */
using System.Linq;
using System.Windows.Forms;
using Draderel.Data;
using Draderel.Forms.Templates;

namespace Draderel.Forms
{
	// Global settings of the program: the language of the interface.
	public class FormSettings : FormPopupTemplate
	{
		/// <summary>
		/// Pairs of code and display name. The combo index equals the array index, so a selection
		/// maps back to its code.
		/// </summary>
		private static readonly string[][] Languages = { new[] { "de", "Deutsch" }, new[] { "en", "English" }, new[] { "fr", "Français" }, new[] { "es", "Español" } };
		private readonly ComboBox cbxLanguage = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };

		// The language chosen; stays the stored one when the dialog is cancelled.
		public string newLanguage;

		public FormSettings(FormMain father)
		{
			// The main form becomes the owner of the dialog.
			Owner = father;
			Text = LanguageModel.GetText("txtSettings", "Einstellungen");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			var settings = DataModel.UnicornModel.ApplicationSettings;
			// With no stored language, "de" is used.
			newLanguage = settings.Language ?? "de";
			cbxLanguage.Items.AddRange(Languages.Select(l => (object)l[1]).ToArray());
			// FindIndex returns -1 for an unknown code, and Max turns that into 0, the first
			// entry.
			cbxLanguage.SelectedIndex = System.Math.Max(0, System.Array.FindIndex(Languages, l => l[0] == newLanguage));
			var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(10), Dock = DockStyle.Fill };
			layout.Controls.Add(new Label { Text = LanguageModel.GetText("txtLanguage", "Sprache") + ":", AutoSize = true, Anchor = AnchorStyles.Left });
			layout.Controls.Add(cbxLanguage);
			var btnCancel = new Button { Text = LanguageModel.GetText("txtCancel"), DialogResult = DialogResult.Cancel };
			var btnOk = new Button { Text = LanguageModel.GetText("txtOk") };
			// OK stores the code, saves the application settings and only then closes with OK.
			btnOk.Click += (s, e) =>
			{
				newLanguage = Languages[cbxLanguage.SelectedIndex][0];
				settings.Language = newLanguage;
				DataModel.UnicornModel.Save(settings);
				DialogResult = DialogResult.OK;
			};
			layout.Controls.Add(btnOk);
			layout.Controls.Add(btnCancel);
			Controls.Add(layout);
			AcceptButton = btnOk;
			CancelButton = btnCancel;
		}
	}
}
