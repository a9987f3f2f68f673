/*
 * Builds an exchange Artikel from a wawi TArtikel row and fills it step by step from both
 * databases: basic properties, customer groups, media, categories, images, links, attributes,
 * Merkmale, a minimal parent and minimal children. Filters and per-article settings are applied at
 * the end. A knownArtikel dictionary keyed by wawi id is created by each public entry point and
 * handed down the private overloads, so parents and children reuse instances already built in the
 * same run. Parents are built with isParent true. Full variation data is loaded later by
 * LoadVakoDetails, which checks the VakoDetailsLoaded flag set by AddMinimumChildren.
 */
using Draderel.Common;
using System.Collections.Generic;
using System.Linq;
using System;
using Draderel.Common.Logging;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Exchange;
using Draderel.Common.Database.Unicorn;
using System.Data;
using Draderel.Common.Database;
using System.Data.Common;

namespace Draderel.Wawi.JTL.NewTable
{
	public partial class TArtikel : WawiTable
	{
		/// <summary>
		/// Each call starts an empty knownArtikel, so no instances are shared between separate
		/// calls.
		/// </summary>
		public static Artikel CreateArtikel( DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, TArtikel artikel, List<Sprache> supportedLanguages, List<Features> supportedFeatures, int maxPictures, Land steuerRelevantesLand )
		{
			return artikel.CreateArtikel( wawi, unicorn, shop, supportedLanguages, new Dictionary<long, Artikel>(), supportedFeatures, maxPictures, steuerRelevantesLand );
		}

		public Artikel CreateArtikel( DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, List<Features> supportedFeatures, int maxPictures, Land steuerRelevantesLand )
		{
			return this.CreateArtikel( wawi, unicorn, shop, supportedLanguages, new Dictionary<long, Artikel>(), supportedFeatures, maxPictures, steuerRelevantesLand );
		}

		private Artikel CreateArtikel( DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, Dictionary<long, Artikel> knownArtikel, List<Features> supportedFeatures, int maxPictures, Land steuerRelevantesLand )
		{
			if (knownArtikel.ContainsKey( this.Id ))
			{
				Log.Verbose( "Returning artikel for {0}", this );
				return knownArtikel[this.Id];
			}

			Log.Verbose( "Creating artikel for {0}", this );

			
			Artikel artikel = new Artikel();
			// The instance is registered before it is filled, so any lookup of the same id during
			// UpdateArtikel gets this object instead of starting a second build.
			knownArtikel[this.Id] = artikel;

			this.UpdateArtikel( wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, supportedFeatures, maxPictures, steuerRelevantesLand, false, false );

			return artikel;
		}

		/// <summary>
		/// Refreshes an existing Artikel with a fresh knownArtikel, then, for VariationsMapping
		/// only, rebuilds its existing children from their current wawi rows.
		/// </summary>
		public void UpdateArtikel( DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, Artikel artikel, List<Features> supportedFeatures, int maxPictures, Land steuerRelevantesLand )
		{
			this.UpdateArtikel( wawi, unicorn, shop, supportedLanguages, new Dictionary<long,Artikel>(), artikel, supportedFeatures, maxPictures, steuerRelevantesLand, false, false );

			// With a null supportedFeatures the ?. gives null, which is not true, so the method
			// returns here.
			if (supportedFeatures?.Contains( Features.VariationsMapping ) != true)
			{
				return;
			}

			if (artikel.VakoArtikel == null)
			{
				return;
			}
			
			// One WhereIn query loads all child rows; children whose row is not returned are
			// skipped below and keep their old Eigenschaften.
			var vakos = wawi.Select<TArtikel>().WhereIn( Wawi.JTL.NewTable.TArtikel.Columns.ID, artikel.VakoArtikel.Select( x => x.WawiId ) ).Execute();
			// This map is shared by all children in the loop and is separate from the knownArtikel
			// used in the call above.
			var childContainerMap = new Dictionary<long, Artikel>();
			foreach (var vako in artikel.VakoArtikel)
			{
				var tchild = vakos.FirstOrDefault( x => x.Id == vako.WawiId );
				if (tchild == null) continue;
				vako.Eigenschaften.Clear();
				UpdateVako( wawi, unicorn, shop, supportedLanguages, childContainerMap, artikel, vako, tchild, supportedFeatures, maxPictures, steuerRelevantesLand );
			}
		}

		/// <summary>
		/// isVako only reaches AddBasicProperties; isParent true skips images, cross references,
		/// the parent lookup, the children and the minimum-price step.
		/// </summary>
		private void UpdateArtikel( DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, Dictionary<long, Artikel> knownArtikel, Artikel artikel, List<Features> supportedFeatures, int maxPictures, Land steuerRelevantesLand, bool isVako, bool isParent )
		{
			ShopSettings shopSettings = SettingsConnector.LoadSettings( unicorn, shop );

			// Filter may be null, so both uses below check for it.
			var Filter = UFilterArtikel.Get( unicorn, shop );

			this.AddBasicProperties( wawi, unicorn, shop, artikel, supportedLanguages, supportedFeatures, maxPictures, Filter, steuerRelevantesLand, isVako );

			if (Filter != null)
			{
				if (Filter.Any( filter => filter.Type == (int)FilterType.Kundengruppe ))
				{
					TKundenGruppe.AddKundenGruppen( wawi, artikel );
				}
			}

			Wawi.JTL.Table.TMedienDatei.AddMedienDateien( wawi, unicorn, shop, artikel );

			TKategorie.AddKategorien( wawi, unicorn, artikel, shop, shopSettings );

			// The keinuvp function attribute (value "ja" in any case) or the shop-wide NoUvp
			// setting sets PreisUvp to 0.
			if (artikel.FunktionsAttribute != null && artikel.FunktionsAttribute.ContainsKey("keinuvp") && artikel.FunktionsAttribute["keinuvp"].ToLower().Equals("ja"))
			{
				artikel.PreisUvp = 0;
			}

			if ((shopSettings != null) && (shopSettings.NoUvp == true))
			{
				artikel.PreisUvp = 0;
			}

			if (isParent == false)
			{
				// Like the other steps, this tolerates a null shopSettings value.
				TArtikelbildPlattform.AddImages( unicorn, wawi, shop, artikel, Convert.ToInt32( shopSettings?.ArticleDetailsFromShop ) );
			}

			AddLinks( artikel, shopSettings );
			if (isParent == false)
			{
				AddQuerverweise( wawi, artikel );
			}

			TArtikelAttribut.AddAttribute( wawi, unicorn, artikel, supportedLanguages, shopSettings );

			// Merkmale load when there are no shop settings or when LoadMerkmale is true.
			if ( (shopSettings == null) || (shopSettings.LoadMerkmale == true))
			{
				TArtikelMerkmal.AddMerkmale( wawi, unicorn, shop, artikel, shopSettings );
			}

			if (isParent == false)
			{
				this.AddMinimumParent( wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, supportedFeatures, maxPictures, steuerRelevantesLand );
			}

			// Runs after AddMinimumParent so that the parent's categories can be added as well.
			if (artikel.Parent != null)
			{
				TKategorie.AddKategorien( wawi, unicorn, artikel, shop, artikel.Parent, shopSettings );
			}

			if (isParent == false)
			{
				this.AddMinimumChildren( wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, supportedFeatures, shopSettings, steuerRelevantesLand );
			}


			if (isParent == false)
			{
				// Runs after AddMinimumChildren, once the children are in place.
				UVariant.AssumeMinPriceFromVariant( artikel );
			}

			artikel.ApplyArtikelBildAttributes();
			TArtikelShop.FindAllJTLShopsForArticle( wawi, artikel );

			if (Filter != null)
			{
				foreach (var filter in Filter)
					filter.Apply( artikel );
			}

			// Read fresh: the user's choices (forced active/inactive, ...) are saved by the configuration program,
			// which the services' cache does not see.
			var artikelSettings = SettingsConnector.LoadSettings( unicorn, shop, artikel, true );
			// Applied last, so these per-article choices override the filters and every earlier
			// step.
			artikelSettings.Apply( artikel );
		}
		
		/// <summary>
		/// Does nothing if a parent with a positive WawiId is already set or the row has no
		/// VaterArtikel (0 or less). A parent already in knownArtikel is reused. A failed load is
		/// only logged and leaves Parent unset.
		/// </summary>
		private void AddMinimumParent( DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, Dictionary<long, Artikel> knownArtikel, Artikel artikel, List<Features> supportedFeatures, int maxPictures, Land steuerRelevantesLand )
		{
			if ( (artikel.Parent != null && artikel.Parent.WawiId > 0) || (this.VaterArtikel <= 0))
			{
				return;
			}

			if ( knownArtikel.ContainsKey( this.VaterArtikel ) )
			{
				artikel.Parent = knownArtikel[this.VaterArtikel];
				return;
			}

			try
			{
				var t_vateralatikels = wawi.Select<TArtikel>().Where( Wawi.JTL.NewTable.TArtikel.Columns.ID, this.VaterArtikel ).ExecuteFirst();
				if (t_vateralatikels != null)
				{
					Artikel vaterartikel = new Artikel();
					// Built with isParent true so the parent does not load its own images,
					// children or further parents.
					t_vateralatikels.UpdateArtikel( wawi, unicorn, shop, supportedLanguages, knownArtikel, vaterartikel, supportedFeatures, maxPictures, steuerRelevantesLand, false, true );
					artikel.Parent = vaterartikel;
					// The parent is registered here for later siblings.
					if (!knownArtikel.ContainsKey( vaterartikel.WawiId ))
					{
						knownArtikel.Add( vaterartikel.WawiId, vaterartikel );
					}
				}
			}
			catch (Exception ex)
			{
				Log.Warning( ex.Message );
			}
		}

		/// <summary>
		/// Chooses the kind of child data. Eigenschaft rows plus child articles means Vakos.
		/// Eigenschaft rows without children means variation properties. No Eigenschaft rows means
		/// Konfigartikel. Only the minimal form is loaded here, so VakoDetailsLoaded is reset to
		/// false for LoadVakoDetails.
		/// </summary>
		private void AddMinimumChildren( DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, Dictionary<long, Artikel> knownArtikel, Artikel artikel, List<Features> supportedFeatures, ShopSettings shopSettings, Land steuerRelevantesLand )
		{
			if (wawi.Select<TEigenschaft>().Where( Wawi.JTL.NewTable.TEigenschaft.Columns.Artikel, artikel.WawiId ).ExecuteFirst() != null)
			{
				if (wawi.Select<TArtikel>().Where( Wawi.JTL.NewTable.TArtikel.Columns.VaterArtikel, artikel.WawiId ).ExecuteFirst() != null)
				{
					AddMinimumVakos( wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, supportedFeatures, shopSettings, steuerRelevantesLand );
				}
				else
				{
					this.AddMinimumVariationsEigenschaften( unicorn, wawi, shop, artikel );
				}
			}
			else
			{
				this.AddMinimumKonfigartikel( wawi, unicorn, shop, artikel, supportedFeatures, shopSettings);
			}

			InheritCategories( wawi, shop, artikel);
			artikel.VakoDetailsLoaded = false;
		}
		
		/// <summary>
		/// Uses the same three-way choice as AddMinimumChildren but with the full loaders. It
		/// returns immediately once VakoDetailsLoaded is true, so repeated calls do nothing.
		/// </summary>
		public static void LoadVakoDetails(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, Dictionary<long, Artikel> knownArtikel, Artikel artikel, List<Features> supportedFeatures, ShopSettings shopSettings, int maxPictures, Land steuerRelevantesLand)
		{
			if (artikel.VakoDetailsLoaded)
			{
				return;
			}
			
			if (wawi.Select<TEigenschaft>().Where( Wawi.JTL.NewTable.TEigenschaft.Columns.Artikel, artikel.WawiId ).ExecuteFirst() != null)
			{
				if (wawi.Select<TArtikel>().Where( Wawi.JTL.NewTable.TArtikel.Columns.VaterArtikel, artikel.WawiId ).ExecuteFirst() != null)
				{
					AddVakos( wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, supportedFeatures, maxPictures, steuerRelevantesLand, shopSettings );
				}
				else
				{
					AddVariationsEigenschaften( unicorn, wawi, shop, artikel, supportedFeatures );
				}
			}
			else
			{
				AddKonfigartikel( wawi, unicorn, shop, artikel, supportedFeatures, shopSettings );
			}
			var settings = SettingsConnector.LoadSettings( unicorn, shop, artikel );
			// Settings loaded for the parent article are applied to each child as well.
			artikel.VakoArtikel.ForEach(x => settings.Apply(x));
			InheritCategories( wawi, shop, artikel );
			artikel.VakoDetailsLoaded = true;

		}
	}
}
