/*
 * Maps rows of the tArtikelAttributSprache table, where each row holds one article attribute's
 * value for one language in typed columns for text, integer, decimal and date. The Columns enum
 * names the fields, RegisterColumns pairs each with its database column name, and the properties
 * read and write through the base class indexer. Static helpers work through a DatabaseConnector:
 * one keeps a language-0 text row up to date, one writes text for a chosen language, and one
 * collects non-empty texts per language. Equality compares all six column values, not just the
 * attribute and language pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TArtikelAttributSprache : WawiTable, IEquatable<TArtikelAttributSprache>
    {
        /// <summary>
        ///     Describes the Table (tArtikelAttributSprache)
        /// </summary>
        public enum Columns
        {
            ArtikelAttribut,
            
            Sprache,
            
            WertVarchar,
            
            WertInt,
            
            WertDecimal,
            
            WertDateTime
        }

        /// <summary>
        /// The Columns enum type goes to the base class; RegisterColumns below gives each of its
        /// members a database column name.
        /// </summary>
        public TArtikelAttributSprache() : base(typeof(Columns))
        {
        }

        /// <summary>
        /// Sets the message text of an article's custom field entry (language-independent row), creating it when missing.
        /// </summary>
        public static void CreateErrorEntryIfNotExist(DatabaseConnector wawi, int artikelAttribut, string text)
        {
            // Rows are found by the attribute and language pair, with language 0 used here; a null
            // result means no such row exists yet.
            TArtikelAttributSprache entry = wawi.Select<TArtikelAttributSprache>().Where(Columns.ArtikelAttribut, artikelAttribut).Where(Columns.Sprache, 0).ExecuteFirst();
            if (entry == null)
            {
                wawi.Insert(new TArtikelAttributSprache { ArtikelAttribut = artikelAttribut, Sprache = 0, WertVarchar = text });
            }
            else if (entry.WertVarchar != text)
            {
                // This branch writes only when the stored text differs, so calling it again with
                // the same text sends no update.
                entry.WertVarchar = text;
                wawi.Update(entry).Execute();
            }
        }


        public override string TableName => "tArtikelAttributSprache";

        /// <summary>
        /// The class has no id of its own, so the helpers in this class find rows by the attribute
        /// and language pair instead.
        /// </summary>
        public override bool HasId => false;

        /// <summary>
        ///     Gets/Sets the kArtikelAttribut of the table (kArtikelAttribut)
        /// </summary>
        public int ArtikelAttribut
        {
            get => GetValue<int>(Columns.ArtikelAttribut);
            set => this[Columns.ArtikelAttribut] = value;
        }
        
        /// <summary>
        ///     Gets/Sets the kSprache of the table (kSprache)
        /// </summary>
        public int Sprache
        {
            get => GetValue<int>(Columns.Sprache);
            set => this[Columns.Sprache] = value;
        }

        /// <summary>
        ///     Gets/Sets the cWertVarchar of the table (cWertVarchar)
        /// </summary>
        public string WertVarchar
        {
            // Read by a direct cast rather than GetValue, so a null stored value comes back as
            // null.
            get => (string)this[Columns.WertVarchar];
            set => this[Columns.WertVarchar] = value;
        }

        /// <summary>
        ///     Gets/Sets the nWertInt of the table (nWertInt)
        /// </summary>
        public int WertInt
        {
            get => GetValue<int>(Columns.WertInt);
            set => this[Columns.WertInt] = value;
        }

        /// <summary>
        ///     Gets/Sets the fWertDecimal of the table (fWertDecimal)
        /// </summary>
        public decimal WertDecimal
        {
            get => GetValue<decimal>(Columns.WertDecimal);
            set => this[Columns.WertDecimal] = value;
        }

        /// <summary>
        ///     Gets/Sets the dWertDateTime of the table (dWertDateTime)
        /// </summary>
        public DateTime? WertDateTime
        {
            // The nullable cast lets a null stored date come back as null.
            get => (DateTime?)this[Columns.WertDateTime];
            set => this[Columns.WertDateTime] = value;
        }
        
        protected override void RegisterColumns()
        {
            RegisterColumn(Columns.ArtikelAttribut, "kArtikelAttribut");
            RegisterColumn(Columns.Sprache, "kSprache");
            RegisterColumn(Columns.WertVarchar, "cWertVarchar");
            RegisterColumn(Columns.WertInt, "nWertInt");
            RegisterColumn(Columns.WertDecimal, "fWertDecimal");
            RegisterColumn(Columns.WertDateTime, "dWertDateTime");
        }

        public bool Equals(TArtikelAttributSprache other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Every column takes part, so two rows with the same attribute and language but
            // different values are not equal.
            return ArtikelAttribut.Equals(other.ArtikelAttribut) && 
                   Sprache.Equals(other.Sprache) && 
                   string.Equals(WertVarchar, other.WertVarchar) && 
                   WertInt.Equals(other.WertInt) && 
                   WertDecimal.Equals(other.WertDecimal) && 
                   WertDateTime.Equals(other.WertDateTime);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type check, so only another TArtikelAttributSprache reaches the typed
            // Equals below.
            if (GetType() != obj.GetType())
            {
                return false;
            }

            return Equals((TArtikelAttributSprache)obj);
        }
        
        public override int GetHashCode()
        {
            // Hashes the same six values that Equals compares, so objects that are equal also hash
            // alike.
            return HashCode
                .Of(ArtikelAttribut)
                .And(Sprache)
                .And(WertVarchar)
                .And(WertInt)
                .And(WertDecimal)
                .And(WertDateTime)                
                ;
        }
        
        public static bool operator ==(TArtikelAttributSprache lhs, TArtikelAttributSprache rhs)
        {
            if (ReferenceEquals(lhs, rhs))
            {
                return true;
            }

            // The casts to object make these null checks skip this operator, so they do not call
            // back into it.
            if ((object)lhs == null)
            {
                return false;
            }

            if ((object)rhs == null)
            {
                return false;
            }

            return lhs.Equals(rhs);
        }

        public static bool operator !=(TArtikelAttributSprache lhs, TArtikelAttributSprache rhs)
        {
            return !(lhs == rhs);
        }
        
        /// <summary>
        /// Writes text into the row for one attribute and language. It inserts a new row when none
        /// exists, and it changes an existing row in the database only when allowUpdate is true.
        /// </summary>
        public static void InsertOrUpdateArtikelAttributText(DatabaseConnector wawi, TArtikelAttribut tArtikelAttribut, int spracheUsedId, string text, bool allowUpdate = false)
        {
            try
            {
                var tAA2S =
                    wawi.Select<TArtikelAttributSprache>()
                        .Where(TArtikelAttributSprache.Columns.ArtikelAttribut, tArtikelAttribut.Id)
                        .Where(TArtikelAttributSprache.Columns.Sprache, spracheUsedId)
                        .ExecuteFirst();
                if (tAA2S != null)
                {
                    // The other typed values are cleared so that the text is the row's only value.
                    // With allowUpdate false these changes stay on the loaded object and are never
                    // written.
                    tAA2S.WertVarchar = text;
                    tAA2S.WertInt = 0;
                    tAA2S.WertDecimal = 0;
                    tAA2S.WertDateTime = null;
                    if (allowUpdate)
                    {
                        wawi.Update(tAA2S).Execute();
                    }
                }
                else
                {
                    // Convert.ToInt32 throws on an id outside the int range; the catch below then
                    // logs the exception and nothing is inserted.
                    tAA2S = new TArtikelAttributSprache
                    {
                        ArtikelAttribut = Convert.ToInt32(tArtikelAttribut.Id),
                        Sprache = spracheUsedId,
                        WertVarchar = text,
                        WertInt = 0,
                        WertDecimal = 0
                    };
                    wawi.Insert(tAA2S);
                }
            }
            catch (Exception ex)
            {
                // Every failure, whether in the query, the insert or the update, is logged as a
                // warning and not rethrown, so the caller gets no sign that the write failed.
                Log.Warning(ex);
            }
        }

        public static Dictionary<Sprache, string> GetSprachenWerte(DatabaseConnector wawi, List<Sprache> sprachen, long artikelAttributId)
        {
            // Returns one entry per requested language that has non-null, non-empty text. For
            // example, with languages whose WawiIds are 1 and 2 and a single row for language 1
            // holding "Rot", the result is {language 1: "Rot"}. Each key is the first Sprache in
            // the list whose WawiId matches the row, so two rows that resolve to the same Sprache
            // make ToDictionary throw.
            return wawi.Select<TArtikelAttributSprache>()
                .Where(Columns.ArtikelAttribut, artikelAttributId)
                .WhereIn(Columns.Sprache, sprachen.Select(s => s.WawiId))
                .WhereRaw(Columns.WertVarchar, "is not null")
                .WhereRaw(Columns.WertVarchar, "!= ''")
                .Execute().ToDictionary(k => sprachen.First(s => s.WawiId == k.Sprache), v => v.WertVarchar);
        }
    }
}
