/*
 * Derived panels call AddField in their constructors, once per value, with a getter and a setter
 * on their access type; the order of those calls sets the row order. LoadSettings supplies the
 * access object that both the boxes and the save share, so it must run before SaveSettings. The
 * save button calls SaveSettings directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common.Settings.Access;
using Draderel.Data;

namespace Draderel.Controls.MarketAccess
{
	// Access panel built in code: one text box per access value; SaveSettings writes the boxes into the shop's access.
	public abstract class CredentialsAccessPanel<TAccess> : MarketSpecificAccessPanel where TAccess : Common.Settings.Access.MarketAccess, new()
	{
		/// <summary>
		/// Column 0 holds the labels, column 1 the boxes and the save button.
		/// </summary>
		private readonly TableLayoutPanel layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Top, Padding = new Padding(10) };
		/// <summary>
		/// Each entry ties a box to the getter that fills it on load and the setter that copies its
		/// text back on save.
		/// </summary>
		private readonly List<(TextBox box, Func<TAccess, string> get, Action<TAccess, string> set)> fields = new List<(TextBox, Func<TAccess, string>, Action<TAccess, string>)>();
		protected TAccess _access;

		// True when every box holds more than whitespace.
		public bool filled;

		protected CredentialsAccessPanel()
		{
			Controls.Add(layout);
			var btnSafe = new Button { Text = LanguageModel.GetText("btnSave"), AutoSize = true };
			btnSafe.Click += (s, e) => SaveSettings();
			// Row 99 keeps the button below the field rows, which are numbered 0, 1, 2 and so on.
			layout.Controls.Add(btnSafe, 1, 99);
		}

		protected void AddField(string textKey, Func<TAccess, string> get, Action<TAccess, string> set, bool password = false)
		{
			var box = new TextBox { Width = 260, UseSystemPasswordChar = password };
			box.TextChanged += (s, e) => filled = fields.All(f => f.box.Text.Trim().Length > 0);
			// fields.Count is read before the new entry is added, so the label and box share the
			// next free row: the third call lands in row 2.
			layout.Controls.Add(new Label { Text = LanguageModel.GetText(textKey) + ":", AutoSize = true, Anchor = AnchorStyles.Left }, 0, fields.Count);
			layout.Controls.Add(box, 1, fields.Count);
			fields.Add((box, get, set));
		}

		public override void LoadSettings(Shop shop)
		{
			_access = shop.Settings.Access.To<TAccess>();
			foreach (var field in fields)
			{
				field.box.Text = field.get(_access);
			}
		}

		public override bool SaveSettings()
		{
			// Without a loaded shop there is no access to write into, so the save reports false.
			if (_access == null)
			{
				return false;
			}
			foreach (var field in fields)
			{
				field.set(_access, field.box.Text);
			}
			return true;
		}
	}
}
