/*
 * Lists the sections of the shop's Etsy shop, lets the user pick one or create one, and leaves the
 * choice in the public id and name fields. The constructor creates the connector, reads the Etsy
 * shop id from the settings and loads the sections. _sections and the list box keep the same
 * order, so a selected index maps directly to a section. An error while loading is logged and
 * shown, and the dialog is closed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Shops;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Marketplace;
using Draderel.Marketplace.Etsy;
using Draderel.Marketplace.Etsy.Models;
using Shop = Draderel.Data.Shop;

namespace Draderel.Forms
{
	// Picks (or creates) the Etsy shop section a category is mapped to; id and name hold the choice, empty when none.
	public class FormEtsyShopCategories : FormPopupTemplate
	{
		private readonly ListBox lsbSections = new ListBox { Dock = DockStyle.Fill };
		private readonly EtsyConnector _connector;
		private readonly long _etsyShopId;
		private List<ShopSection> _sections = new List<ShopSection>();

		public string id = string.Empty;
		public string name = string.Empty;

		public FormEtsyShopCategories(Shop shop)
		{
			Text = "Etsy Shop-Kategorien";
			ClientSize = new System.Drawing.Size(420, 480);
			var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
			var btnCancel = new Button { Text = LanguageModel.GetText("txtCancel"), DialogResult = DialogResult.Cancel };
			var btnOk = new Button { Text = LanguageModel.GetText("txtOk") };
			var btnNew = new Button { Text = LanguageModel.GetText("txtAdd", "Neu"), AutoSize = true };
			btnOk.Click += (s, e) => Choose();
			lsbSections.DoubleClick += (s, e) => Choose();
			btnNew.Click += (s, e) => CreateSection();
			bottom.Controls.Add(btnCancel);
			bottom.Controls.Add(btnOk);
			bottom.Controls.Add(btnNew);
			Controls.Add(lsbSections);
			Controls.Add(bottom);
			CancelButton = btnCancel;
			try
			{
				_connector = (EtsyConnector)MarketplaceConnectors.Create(shop.UnicornShop);
				_etsyShopId = shop.Settings.To<EtsyShopSettings>().EtsyShopId;
				var result = ShopSection.FindAllShopSections(_connector, _etsyShopId);
				// Item1 carries an error message. A non-null message is raised as an exception so
				// the catch block reports it.
				if (result?.Item1 != null)
				{
					throw new InvalidOperationException(result.Item1);
				}
				// A null result leaves an empty list.
				_sections = result?.Item2 ?? new List<ShopSection>();
				foreach (var section in _sections)
				{
					lsbSections.Items.Add(section.title);
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
				MessageBoxUnicorn.Show(true, ex.Message);
				Close();
				Dispose();
			}
		}

		private void Choose()
		{
			// With nothing selected the dialog stays open.
			if (lsbSections.SelectedIndex < 0)
			{
				return;
			}
			var section = _sections[lsbSections.SelectedIndex];
			id = section.shop_section_id.ToString();
			name = section.title;
			// The OK button has no DialogResult of its own, so this assignment is what closes the
			// dialog with OK.
			DialogResult = DialogResult.OK;
		}

		private void CreateSection()
		{
			var title = MessageBoxUnicornWithInput.Show(true, string.Empty, Text, LanguageModel.GetText("txtName", "Name"));
			// Blank or whitespace-only input creates nothing.
			if (string.IsNullOrWhiteSpace(title))
			{
				return;
			}
			var section = ShopSection.CreateShopSection(_connector, _etsyShopId, title.Trim());
			// A null section, returned when creation fails, leaves the list unchanged.
			if (section != null)
			{
				_sections.Add(section);
				// Items.Add returns the new index, which equals the section's index in _sections,
				// and that item is selected.
				lsbSections.SelectedIndex = lsbSections.Items.Add(section.title);
			}
		}
	}
}
