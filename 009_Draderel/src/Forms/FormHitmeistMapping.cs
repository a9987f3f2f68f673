/*
 * Edits the shop's VakoNameMapping, which maps Wawi attribute names to the names the marketplace
 * expects. The grid lists the stored entries and then each Wawi attribute name not yet mapped,
 * with an empty second cell. OK writes every row back and saves the shop.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Utils;

namespace Draderel.Forms
{
	// Maps the Wawi's attribute names to the attribute names the marketplace expects (shop's VakoNameMapping).
	public class FormHitmeistMapping : FormPopupTemplate
	{
		public FormHitmeistMapping(Shop shop)
		{
			Text = LanguageModel.GetText("txtAttributMapping", "Attributzuordnung");
			ClientSize = new System.Drawing.Size(520, 520);
			var grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
			grid.Columns.Add("colWawi", "JTL-Wawi");
			grid.Columns.Add("colMarket", shop.Market.Name);
			grid.Columns[0].ReadOnly = true;
			// A copy, so adding the unmapped names changes nothing in the settings until OK is
			// pressed.
			var map = new Dictionary<string, string>(shop.Settings.VakoNameMapping);
			foreach (var attr in shop.Wawi.Eigenschaften)
			{
				// Names already in the mapping are not added a second time.
				if (attr.Name.HasContent(true) && !map.ContainsKey(attr.Name))
				{
					map.Add(attr.Name, null);
				}
			}
			foreach (var item in map)
			{
				grid.Rows.Add(item.Key, item.Value);
			}
			var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
			var btnClose = new Button { Text = LanguageModel.GetText("txtClose"), DialogResult = DialogResult.Cancel };
			var btnOk = new Button { Text = LanguageModel.GetText("txtOk"), DialogResult = DialogResult.OK };
			btnOk.Click += (s, e) =>
			{
				foreach (DataGridViewRow row in grid.Rows)
				{
					var value = System.Convert.ToString(row.Cells[1].Value);
					// The key is trimmed. A value that fails HasContent(true) is stored as null,
					// so an untouched row adds its attribute with no mapping.
					shop.Settings.VakoNameMapping[((string)row.Cells[0].Value).Trim()] = value.HasContent(true) ? value.Trim() : null;
				}
				DataModel.SaveShop(shop);
			};
			bottom.Controls.Add(btnClose);
			bottom.Controls.Add(btnOk);
			Controls.Add(grid);
			Controls.Add(bottom);
			CancelButton = btnClose;
		}
	}
}
