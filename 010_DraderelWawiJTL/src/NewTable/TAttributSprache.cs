/*
 * Maps rows of tAttributSprache, which hold an attribute's name and value list per language, and
 * adds helpers around them. InsertOrUpdate finds a row by the attribute id together with the
 * language id before choosing between update and insert. CreateEigenesFeldIfNotExist writes a
 * TAttribut row first and the language row second, because the language row needs the id the first
 * insert produced. The GetSprachenTitels overloads map stored language ids back onto the caller's
 * Sprache objects by WawiId.
 */
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Wawi.JTL.NewTable
{
    [System.Serializable]
    public sealed class TAttributSprache : WawiTable
    {
        #region Columns

        /// <summary>
        /// Attribut is position 0; the order must match RegisterColumns.
        /// </summary>
        public enum Columns
        {
            Attribut = 0,
            Sprache,
            Name,
            WertListe
        }

        #endregion

        public TAttributSprache()
            : base(typeof(Columns))
        {
        }

        public static List<string> GetNamesByAttributIds(DatabaseConnector wawi, List<long> attributIds)
        {
            // A null or empty id list returns at once, so WhereIn is never called with an empty
            // list.
            if (attributIds == null || attributIds.Count == 0)
                return new List<string>();
            // Null names are dropped and duplicates merged, so a name stored for two languages
            // appears once.
            return wawi.Select<TAttributSprache>().WhereIn(Columns.Attribut, attributIds).Execute().Select(a => a.Name).Where(n => n != null).Distinct().ToList();
        }

        /// <summary>
        /// The id of the article custom field (free field) in which the marketplace messages of a shop are shown,
        /// created when missing; null when it cannot be made.
        /// </summary>
        public static int? CreateEigenesFeldIfNotExist(DatabaseConnector wawi, string marketplace, string shopName)
        {
            // Trim removes only outer spaces. For example, an empty shopName leaves a trailing
            // space after the marketplace text, and Trim removes it.
            string name = $"unicorn 2 {marketplace} {shopName}".Trim();
            // An existing field is recognised only by its name in language 0, the same language
            // the new row is written with below.
            TAttributSprache existing = wawi.Select<TAttributSprache>().Where(Columns.Name, name).Where(Columns.Sprache, 0).ExecuteFirst();
            if (existing != null)
                return existing.Attribut;
            // Here IstFreifeld and ReadOnly are 1 and the other flags are 0. Bezugstyp 0 with
            // IstFreifeld 1 keeps this row out of TAttribut.GetAttributId results.
            var attribut = new TAttribut { IstMehrsprachig = 0, IstFreifeld = 1, Sortierung = 0, Beschreibung = name, Bezugstyp = 0, Ausgabeweg = 0, IstStandard = 0, FeldTyp = 1, GruppeName = "unicorn 2", ReadOnly = 1 };
            wawi.Insert(attribut);
            // An id of zero or less after the insert means none was obtained; then no language row
            // is written and null is returned.
            if (attribut.Id <= 0)
                return null;
            wawi.Insert(new TAttributSprache { Attribut = (int)attribut.Id, Sprache = 0, Name = name });
            return (int)attribut.Id;
        }


        public override string TableName
        {
            get { return "tAttributSprache"; }
        }

        public override bool HasId
        {
            get { return true; }
        }

        public int Attribut
        {
            get { return GetValue<int>((int)Columns.Attribut); }
            set { this[(int)Columns.Attribut] = value; }
        }

        public int Sprache
        {
            get { return GetValue<int>((int)Columns.Sprache); }
            set { this[(int)Columns.Sprache] = value; }
        }
        public string Name
        {
            get { return (string)this[(int)Columns.Name]; }
            set { this[(int)Columns.Name] = value; }
        }
        public string WertListe
        {
            get { return (string)this[(int)Columns.WertListe]; }
            set { this[(int)Columns.WertListe] = value; }
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Attribut, "kAttribut");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.WertListe, "cWertListe");
        }

        public static void InsertOrUpdate(DatabaseConnector wawi, TAttribut tAttribut, int spracheUsedId, string text, string werteliste = null, bool allowUpdate = false)
        {
            InsertOrUpdate(wawi, tAttribut.Id, spracheUsedId, text, werteliste, allowUpdate);
        }
        /// <summary>
        /// The lookup by attribute and language decides the path. A found row gets the new name and
        /// value list but is written back only when allowUpdate is true, so with false the stored
        /// row stays as it was. Otherwise a new row is inserted.
        /// </summary>
        public static void InsertOrUpdate(DatabaseConnector wawi, long tAttributId, int spracheUsedId, string text, string werteliste = null, bool allowUpdate = false)
        {
            var tAttributSprache = new TAttributSprache();
            // Any database error is logged as a warning and not rethrown, so the caller gets no
            // sign that nothing was written.
            try
            {
                tAttributSprache = wawi.Select<TAttributSprache>()
                    .Where(Columns.Attribut, tAttributId)
                    .Where(Columns.Sprache, spracheUsedId)
                    .ExecuteFirst();
                if (tAttributSprache != null)
                {
                    tAttributSprache.Sprache = spracheUsedId;
                    tAttributSprache.Name = text;
                    tAttributSprache.WertListe = werteliste;
                    if (allowUpdate)
                    {
                        wawi.Update(tAttributSprache).Execute();
                    }
                }
                else
                {
                    tAttributSprache = new TAttributSprache
                    {
                        Attribut = System.Convert.ToInt32(tAttributId),
                        Sprache = spracheUsedId,
                        Name = text,
                        WertListe = werteliste,
                    };
                    wawi.Insert(tAttributSprache);
                }
            }
            catch (System.Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Returns one name per requested language for a single attribute, skipping null and empty
        /// names. Each key is the first Sprache whose WawiId equals the row's language;
        /// ToDictionary throws if two rows map to the same Sprache.
        /// </summary>
        public static Dictionary<Sprache, string> GetSprachenTitels(DatabaseConnector wawi, List<Sprache> sprachen, long attributId)
        {
            return wawi.Select<TAttributSprache>()
                .Where(Columns.Attribut, attributId)
                .WhereIn(Columns.Sprache, sprachen.Select(s => s.WawiId))
                .WhereRaw(Columns.Name, "is not null").WhereRaw(Columns.Name, "!= ''")
                .Execute().ToDictionary(k => sprachen.First(s => s.WawiId == k.Sprache), v => v.Name);
        }

        /// <summary>
        /// Collects the names of all attributes per requested language, skipping null and empty
        /// names; languages without rows get no key. On error, the warning is logged and whatever
        /// was gathered so far is returned.
        /// </summary>
        public static Dictionary<Sprache, List<string>> GetSprachenTitels(DatabaseConnector wawi, List<Sprache> sprachen)
        {
            var result = new Dictionary<Sprache, List<string>>();
            try
            {
                var select = wawi.Select<TAttributSprache>();
                select.WhereIn(Columns.Sprache, sprachen.Select(s => s.WawiId)).WhereRaw(Columns.Name, "is not null").WhereRaw(Columns.Name, "!= ''");
                foreach (var attributSprache in select.Execute())
                {
                    // Rows whose language matches none of the given Sprache objects are skipped.
                    var sprache = sprachen.FirstOrDefault(s => s.WawiId == attributSprache.Sprache);
                    if (sprache == null)
                    {
                        continue;
                    }

                    if (!result.ContainsKey(sprache))
                    {
                        result.Add(sprache, new List<string>());
                    }

                    result[sprache].Add(attributSprache.Name);
                }
            }
            catch (System.Exception e)
            {
                Log.Warning(e);
            }

            return result;
        }
    }
}
