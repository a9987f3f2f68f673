/*
 * Searches the wawi database for articles whose name or manufacturer matches a text, turns each
 * row into a Common.Artikel and, when a candidate list is given, keeps only rows whose WawiId is
 * in it. Both methods share the same conversion and filter loop. A row that fails to convert is
 * logged and skipped, so the others still come back. Only the name search retries after an access
 * error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;

namespace Draderel.Wawi.JTL.NewTable
{
    public partial class TArtikel : WawiTable 
    {
        /// <summary>
        /// The result list is never null; errors yield an empty or partial list.
        /// </summary>
        public static List<Common.Artikel> GetArtikelByName(DatabaseConnector wawi, DatabaseConnector unicorn, UShop uShop, string name, List<Common.Artikel> candidates = null, bool explicitName = false, bool addParent = true, bool retry = true)
        {
            List<Common.Artikel> result = new List<Common.Artikel>();

            try
            {
                // Artikel holen
                List<VStandardArtikel> artikels = new List<VStandardArtikel>();

                // explicitName asks for an exact match; otherwise a LIKE '%name%' pattern is built
                // with single quotes doubled, so O'Neil becomes O''Neil inside the SQL literal. A
                // null name interpolates as empty, giving '%%', which matches every non-null name.
                if (explicitName)
                    artikels = wawi.Select<VStandardArtikel>()
                        .Where(VStandardArtikel.Columns.Name, name)
                        .Execute();
                else
                    artikels = wawi.Select<VStandardArtikel>()
                        .WhereRaw(VStandardArtikel.Columns.Name, $"LIKE '%{name?.Replace("'", "''")}%'")
                        .Execute();

                // No matching rows returns the empty list rather than null.
                if (artikels == null || artikels.Count == 0) return result;

                foreach (VStandardArtikel wArtikel in artikels)
                {
                    try
                    {
                        // Zum Unicorn Objekt konvertieren
                        Common.Artikel artikel = wArtikel.ToArtikel(addParent);
                        // Wenn keine Kandidaten übergeben wurden, zur Liste hinzufügen
                        if (candidates == null || candidates.Count == 0)
                            result.Add(artikel);
                        // Ansonsten checken, ob Kandidat vorhanden ist
                        else
                        {
                            // Candidates act only as a WawiId filter, so duplicates in that list
                            // do not duplicate results.
                            if (candidates.Any(candidate => candidate.WawiId == artikel.WawiId))
                                result.Add(artikel);
                        }
                    }
                    catch (Exception ex)
                    {
                        Common.Logging.Log.Warning(ex);
                    }
                }
            }
            // Zugriffsfehler -> erneut versuchen
            catch (Utils.AccessException)
            {
                // The retry passes retry=false, so there are at most two attempts. The recursive
                // call's list replaces anything gathered here, and a second access error returns
                // that call's empty or partial list.
                if (retry)
                    return GetArtikelByName(wawi, unicorn, uShop, name, candidates, explicitName, addParent, false);
            }
            catch (Exception ex)
            {
                // Any other failure is logged, and whatever was added before it is returned.
                Common.Logging.Log.Warning(ex);
            }

            return result;
        }

        /// <summary>
        /// Works like GetArtikelByName but always uses a substring match. An access error here is
        /// only logged, with no retry.
        /// </summary>
        public static List<Common.Artikel> GetArtikelByHersteller(DatabaseConnector wawi, DatabaseConnector unicorn, UShop uShop, string hersteller, bool addParent = true, List<Common.Artikel> candidates = null)
        {
            List<Common.Artikel> result = new List<Common.Artikel>();

            // Quotes are doubled as in the name search. A null manufacturer matches every non-null
            // value.
            try
            {
                // Artikel holen
                List<VStandardArtikel> artikels = wawi.Select<VStandardArtikel>()
                    .WhereRaw(VStandardArtikel.Columns.Hersteller, $"LIKE '%{hersteller?.Replace("'", "''")}%'")
                    .Execute();

                if (artikels == null || artikels.Count == 0) return result;

                foreach (VStandardArtikel wArtikel in artikels)
                {
                    try
                    {
                        // Zum Unicorn Objekt konvertieren
                        Common.Artikel artikel = wArtikel.ToArtikel(addParent);
                        // Wenn keine Kandidaten übergeben wurden, zur Liste hinzufügen
                        if (candidates == null || candidates.Count == 0)
                            result.Add(artikel);
                        // Ansonsten checken, ob Kandidat vorhanden ist
                        else
                        {
                            if (candidates.Any(candidate => candidate.WawiId == artikel.WawiId))
                                result.Add(artikel);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A bad row is skipped so the remaining rows are still converted.
                        Common.Logging.Log.Warning(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Logging.Log.Warning(ex);
            }

            return result;
        }
    }
}
