using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Exceptions;
using Draderel.Utils;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// Shop category of the merchandise system. Name, description, active flag and portal category
	/// are MultiValues, so user and filter values override the merchandise-system value.
	/// </summary>
	[Serializable]
	public class Kategorie : MappingObject, Initializable<Kategorie>
	{
		public Kategorie()
		{
			MultiName = new MultiValue<string>();
			MultiBeschreibung = new MultiValue<string>();
			MultiMetaTitle = new MultiValue<string>();
			MultiAktiv = new MultiStructValue<bool>(true);
			MultiPortalId = new MultiValue<string>(() => LookUp("portal"));
			MultiPortalName = new MultiValue<string>();
			SubCategories = new List<Kategorie>();
			FunktionsAttribute = new Dictionary<string, string>();
			Init(null);
		}

		public void Init(Kategorie kategorie)
		{
			base.Init(kategorie);
			if (kategorie == null)
				return;
			MultiName.ValueWawi = kategorie.MultiName.ValueWawi;
			MultiBeschreibung.ValueWawi = kategorie.MultiBeschreibung.ValueWawi;
			MultiMetaTitle.ValueWawi = kategorie.MultiMetaTitle.ValueWawi;
			MultiAktiv.ValueWawi = kategorie.MultiAktiv.ValueWawi;
			OberKategorie = kategorie.OberKategorie;
			SubCategories = new List<Kategorie>(kategorie.SubCategories);
			FunktionsAttribute = new Dictionary<string, string>(kategorie.FunktionsAttribute);
		}

		public MultiValue<string> MultiName { get; set; }
		public MultiValue<string> MultiBeschreibung { get; set; }
		public MultiValue<string> MultiMetaTitle { get; set; }
		public MultiStructValue<bool> MultiAktiv { get; set; }
		public MultiValue<string> MultiPortalId { get; set; }
		public MultiValue<string> MultiPortalName { get; set; }

		public string Name => MultiName.Value;
		public string Beschreibung => MultiBeschreibung.Value;
		public string MetaTitle => MultiMetaTitle.Value;
		public bool Aktiv => MultiAktiv.Value;
		public string PortalId => MultiPortalId.Value;
		public string PortalName => MultiPortalName.Value;

		public string InaktivGrund { get; set; }
		public string Hash { get; set; }
		public long Sort { get; set; }
		public int SubCategoryCount { get; set; }
		public int KategoriePosition { get; set; }
		public string MappingShopkategorieName { get; set; }
		public string PortalkategorieName { get; set; }
		public string ParentPortalcategory { get; set; }
		public PortalCategory Portalkategorie { get; set; }

		public Kategorie OberKategorie { get; set; }
		public List<Kategorie> SubCategories { get; set; }
		public Dictionary<string, string> FunktionsAttribute { get; set; }

		/// <summary>
		/// Names from the top category down to this one, joined with " > ".
		/// </summary>
		public string Pfad => OberKategorie == null ? Name : OberKategorie.Pfad + " > " + Name;

		public int Depth => OberKategorie == null ? 0 : OberKategorie.Depth + 1;

		/// <summary>
		/// Function attribute of this category, else of the nearest parent that has it.
		/// </summary>
		public virtual string LookUp(string key)
		{
			if (FunktionsAttribute != null && FunktionsAttribute.ContainsKey(key))
				return FunktionsAttribute[key];
			return OberKategorie?.LookUp(key);
		}

		/// <summary>
		/// Own portal id, else (with onlyActive only from active parents) the nearest parent's.
		/// </summary>
		public string FindPortalId(bool onlyActive = false)
		{
			if (PortalId.HasContent())
				return PortalId;
			if (OberKategorie == null || (onlyActive && !OberKategorie.Aktiv))
				return null;
			return OberKategorie.FindPortalId(onlyActive);
		}

		public string FindPortalName(bool onlyActive = false)
		{
			if (PortalName.HasContent())
				return PortalName;
			if (OberKategorie == null || (onlyActive && !OberKategorie.Aktiv))
				return null;
			return OberKategorie.FindPortalName(onlyActive);
		}

		/// <summary>
		/// True when root is this category or one of its parents. With deactivate set, a category
		/// outside the root is marked inactive.
		/// </summary>
		public bool CheckRoot(Kategorie root, bool deactivate = false)
		{
			if (root == null)
				return true;
			for (var kategorie = this; kategorie != null; kategorie = kategorie.OberKategorie)
			{
				if (kategorie.WawiId == root.WawiId)
					return true;
			}
			if (deactivate)
				MultiAktiv.ValueWawi = false;
			return false;
		}

		/// <summary>
		/// Removes the root itself from the article's categories. The category objects are shared
		/// between articles, so their parent links stay as they are.
		/// </summary>
		public static void RemoveRoot(Artikel artikel, Kategorie root)
		{
			if (root == null || artikel?.Kategorien == null)
				return;
			artikel.Kategorien.RemoveAll(k => k.WawiId == root.WawiId);
		}

		/// <summary>
		/// Checks the fields the marketplace requires; every failed check becomes the inactive reason.
		/// </summary>
		public List<ItemError> Assert(List<KategorieFields> fields)
		{
			var errors = new List<ItemError>();
			foreach (var field in fields)
			{
				if (field == KategorieFields.Name)
					errors.Assert(ItemError.Kategorien.CategoryHasNoName, Name);
			}
			foreach (var error in errors)
				InaktivGrund = error.Message;
			return errors;
		}

		public static List<Kategorie> OrderByDepthDesc(List<Kategorie> kategorien) => kategorien.OrderByDescending(k => k.Depth).ToList();

		/// <summary>
		/// Calls the action for this category and then for every subcategory, depth first.
		/// </summary>
		public void Visit(Action<Kategorie> action)
		{
			action(this);
			foreach (var sub in SubCategories)
				sub.Visit(action);
		}

		public override string ToString() => $"Kategorie({WawiId}, {Name})";
	}
}
