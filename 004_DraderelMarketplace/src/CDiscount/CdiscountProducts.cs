/*
 * Builds the Products.xml of a product package and records each article's product package id in
 * its Cdiscount option. Save and per-article failures are logged and not thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.Cdiscount
{
	public class CdiscountProducts
	{
		/// <summary>
		/// Writes Products.xml of a product package (ProductPackage/ProductCollection) around the given
		/// Product elements; failures are logged.
		/// </summary>
		public static void CreateXmlProductsFile(List<XElement> productList, string tempPath, UShop shop)
		{
			XNamespace root = XNamespace.Get("clr-namespace:Cdiscount.Service.ProductIntegration.Pivot;assembly=Cdiscount.Service.ProductIntegration");
			XNamespace xaml = XNamespace.Get("http://schemas.microsoft.com/winfx/2006/xaml");
			var xDoc = new XDocument(
				new XElement(root + "ProductPackage",
					new XAttribute("Name", "ProductPackage"),
					new XAttribute(XNamespace.Xmlns + "x", xaml),
					new XElement("ProductPackage.Products",
						new XElement("ProductCollection",
							new XAttribute("Capacity", $"{productList.Count}"),
							productList))));
			try
			{
				// Descendants run in document order, so each parent is renamed before its
				// children. The package's root namespace therefore passes down to every
				// unqualified element, including the Product elements passed in.
				foreach (var element in xDoc.Root.Descendants().Where(n => n.Name.NamespaceName == ""))
				{
					element.Attributes("xmlns").Remove();
					if (element.Parent != null)
						element.Name = element.Parent.Name.Namespace + element.Name.LocalName;
				}
				xDoc.Save(tempPath, SaveOptions.OmitDuplicateNamespaces);
			}
			catch (Exception e)
			{
				Log.Warning(e, shop);
			}
		}

		/// <summary>
		/// Keeps the offer package id of each article and records the product package id beside it.
		/// </summary>
		public static void SetProductPackageId(DatabaseConnector unicorn, UShop shop, List<Artikel> artikelList, CdiscountOption newState)
		{
			foreach (var artikel in artikelList)
			{
				try
				{
					// The stored option is read first, and a new one is used when none exists.
					var option = UArtikel.GetOption<CdiscountOption>(new CdiscountOption(), unicorn, shop, artikel, UArtikel.OptionNumber.Cdiscount) ?? new CdiscountOption();
					// The stored offer PackageId is kept. The product package id is taken from
					// newState.PackageId, not from its ProductPackageId. A failure only skips that
					// article.
					UArtikel.SetOption(unicorn, shop, artikel, UArtikel.OptionNumber.Cdiscount,
						new CdiscountOption { PackageId = option.PackageId, ProductPackageId = newState.PackageId });
				}
				catch (Exception e)
				{
					Log.Warning(e, shop);
				}
			}
		}
	}
}
