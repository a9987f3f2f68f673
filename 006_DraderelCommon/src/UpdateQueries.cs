/*
 * Applies one-time SQL upgrade statements, grouped by program version, to several databases and
 * records in the application settings which versions have been handled. Two static tables map a
 * version string to an ordered list of statements. CheckUnicorn sends the unicorn table to three
 * connectors (unicorn, master, licence), and CheckWawi sends the wawi table to one connector. Both
 * walk VersionUtils.Versions from oldest to newest and run the statements of every version not yet
 * recorded, plus the one named by excludingVersion; they log each failure, record the version and
 * write the list back. When CheckUnicorn has attempted at least one statement, it then runs a
 * script that GetUnicornSql builds from embedded resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;

using Draderel.Utils;
using UnicornProperties = Draderel.Common.Properties;

namespace Draderel.Common
{
    /// <summary>
    /// Has only static members: two read-only tables and the methods that read them, so callers
    /// never need an instance. The tables are built once, when the type is first used, and the
    /// shown code never changes them; CheckUnicorn and CheckWawi only look up keys and enumerate
    /// lists. Each public method reads and writes its own finished list in ApplicationSettings, so
    /// the two can run in either order. The same version string can be finished on one side and
    /// pending on the other.
    /// </summary>
    public class UpdateQueries
    {
        #region Instance

        /// <summary>
        /// Updates the unicorn, master and licence databases with unicornVersionQueries. Each
        /// statement of a pending version goes to all three connectors in turn. A statement that
        /// starts with "exec" is reduced to a bare procedure name for ExecuteProcedure. Every
        /// database failure is logged and never rethrown. A version counts as finished once its
        /// statements have been attempted, whatever the outcome. If any statement was attempted,
        /// the GetUnicornSql script runs on unicorn, and then the finished list is stored. A null
        /// connector only produces logged warnings, because each use sits inside a try block. A
        /// null applicationSettings or finished list throws before anything is recorded.
        /// </summary>
        public static void CheckUnicorn(  ApplicationSettings applicationSettings
                                        , DatabaseConnector master
                                        , DatabaseConnector unicorn
                                        , DatabaseConnector licence  
                                        , string excludingVersion = null)
        {
            // This list is both the input filter and the output record. Versions are added to it
            // during the loop and it is assigned back to the settings at the end. If an exception
            // escapes before that assignment, for example from a null list at the first Contains,
            // the assignment does not happen.
            var finishedQueries = applicationSettings.FinishedVersionQueriesUnicorn;
            // Decides whether the resource script from GetUnicornSql runs after the loop. It stays
            // false when no version is pending, or when every pending version has no table entry
            // or an empty list. In that case a call that records new versions can still leave the
            // script untouched.
            bool restartSql = false;

            foreach (Version version in VersionUtils.Versions.OrderBy(v => v))
            {
                string versionString = version.ToString();

                if (!finishedQueries.Contains(versionString) || (excludingVersion.HasContent() && excludingVersion.Equals(versionString)))
                {
                    // A version that VersionUtils knows but the table lacks falls through to the
                    // bookkeeping below and is still marked finished. Statements added later under
                    // an already recorded version therefore never run on that installation unless
                    // the version is forced through excludingVersion.
                    if (unicornVersionQueries.ContainsKey(versionString))
                    {
                        foreach (var query in unicornVersionQueries[versionString])
                        {
                            // Set only when the list has at least one entry, and before any
                            // attempt, so the flag is true even if the statement then fails on
                            // every connector.
                            restartSql = true;

                            // This outer handler catches what the text rewriting can throw, such
                            // as a null list entry failing at ToLower. Database errors never reach
                            // it, because the three inner handlers log them. In either case the
                            // loop continues with the next statement of the same version.
                            try
                            {
                                // Copied into a local because a foreach iteration variable cannot
                                // be assigned, and the procedure branch below replaces the text.
                                var q = query;

                                // Counts as a procedure call only when the first characters are
                                // "exec" after lowercasing, which also covers "EXECUTE". Leading
                                // whitespace, or a wrapper such as "IF NOT EXISTS ...
                                // EXEC('...')", does not match, so such text goes through Execute
                                // as a plain batch. In unicornVersionQueries only the "EXEC
                                // [dbo].[draderel_spTempSwitchInterface]" entries take this path.
                                var isProcedure = q.ToLower().StartsWith("exec");

                                // The keyword is removed so that only the object name reaches
                                // ExecuteProcedure, while the flag keeps choosing the call type
                                // for all three connectors.
                                if (isProcedure)
                                {
                                    // The order matters. Removing "exec" first would turn "EXECUTE
                                    // dbo.x" into "UTE dbo.x", which the second pass could not
                                    // repair. Both passes ignore case and remove every occurrence
                                    // anywhere in the text, not only the leading keyword.
                                    q = System.Text.RegularExpressions.Regex.Replace(q, "execute", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                                    // Removes the short form, so "EXEC [dbo].[x]" becomes "
                                    // [dbo].[x]"; the leading space left here is dropped by the
                                    // next step.
                                    q = System.Text.RegularExpressions.Regex.Replace(q, "exec", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                                    // After this step only the bare procedure name is left. For
                                    // example, "EXEC [dbo].[draderel_spTempSwitchInterface]"
                                    // becomes "[dbo].[draderel_spTempSwitchInterface]". Because
                                    // all spaces are removed, no arguments can be passed this way.
                                    q = q.Replace(";", string.Empty).Replace(" ", string.Empty);
                                }

                                // Each connector has its own try block, so a failure on unicorn
                                // does not stop the same statement from being tried on master and
                                // licence. Every statement is sent to all three, whichever
                                // database it targets, so one that names an object absent from a
                                // database fails there and is only logged.
                                try
                                {
                                    // Uses the flag computed once per statement, so all three
                                    // connectors take the same kind of call for the same text.
                                    if (isProcedure)
                                    {
                                        // Logged before the call, so the attempted text appears in
                                        // the log even when the call throws.
                                        Log.Info($"Execute as unicorn procedure: {q}");
                                        // The same argument list, with two nulls and 5, is used
                                        // for master and licence below; a change here should be
                                        // mirrored in both.
                                        unicorn.ExecuteProcedure(q, null, null, 5);
                                    } else
                                    {
                                        // Non-procedure text is logged unchanged, including
                                        // multi-line trigger bodies.
                                        Log.Info($"Execute as unicorn query: {q}");
                                        // Receives the whole statement as one batch, including
                                        // multi-line CREATE TRIGGER bodies and text with several
                                        // parts separated by semicolons.
                                        unicorn.Execute(q);
                                    }
                                } catch (Exception ex)
                                {
                                    // The label naming the connector is written first, so the
                                    // following exception entry can be tied to unicorn.
                                    Log.Warning("Executing as unicorn throw some exception:");
                                    Log.Warning(ex);
                                }
                                
                                // master is tried second, and whether it runs does not depend on
                                // the outcome for unicorn.
                                try
                                {
                                    if (isProcedure)
                                    {
                                        // Logs the same bare name that was sent to unicorn,
                                        // because q was rewritten once for all three connectors.
                                        Log.Info($"Execute as master procedure: {q}");
                                        // Same call shape as the unicorn branch, so a procedure
                                        // created only in another database fails here and is
                                        // logged.
                                        master.ExecuteProcedure(q, null, null, 5);
                                    } else
                                    {
                                        Log.Info($"Execute as master query: {q}");
                                        // A plain statement such as "DROP TABLE tLog" is attempted
                                        // on master too and fails there when that table does not
                                        // exist.
                                        master.Execute(q);
                                    }
                                } catch (Exception ex)
                                {
                                    // The label tells master failures apart from those of the
                                    // other two connectors.
                                    Log.Warning("Executing as master throw some exception:");
                                    Log.Warning(ex);
                                }

                                // licence is tried last. For each statement the order is unicorn,
                                // master, licence, and the next statement starts only after all
                                // three attempts.
                                try
                                {
                                    if (isProcedure)
                                    {
                                        Log.Info($"Execute as licence procedure: {q}");
                                        // Same argument list as the two calls above.
                                        licence.ExecuteProcedure(q, null, null, 5);
                                    } else
                                    {
                                        Log.Info($"Execute as licence query: {q}");
                                        // Plain statements reach licence unchanged, as they did
                                        // for the other connectors.
                                        licence.Execute(q);
                                    }
                                } catch (Exception ex)
                                {
                                    // Same two-entry pattern as the other handlers, with a licence
                                    // label.
                                    Log.Warning("Executing as licence throw some exception:");
                                    Log.Warning(ex);
                                }
                            } catch (Exception ex)
                            {
                                // Written without a label, unlike the connector-specific warnings.
                                // A warning with no label before it therefore comes from the
                                // rewriting step and not from a database call.
                                Log.Warning(ex);
                            }
                        }
                    }

                    // Marks the version finished whether or not its statements succeeded, so a
                    // failed statement is not retried on a later call unless the version is
                    // forced. The Contains check stops a forced re-run from adding the string a
                    // second time.
                    if (!finishedQueries.Contains(versionString))
                    {
                        finishedQueries.Add(versionString);
                    }
                }
            }
            
            // The resource script runs only when at least one versioned statement was attempted in
            // this call. A call where every version is already recorded, or no pending version has
            // statements, skips it.
            if(restartSql)
            {
                try
                {
                    // Joins three embedded scripts into one string and sends it as a single
                    // Execute, to the unicorn connector only, not to master or licence. This runs
                    // after all versioned statements, so it sees the schema they left behind.
                    unicorn.Execute(GetUnicornSql());
                }
                catch (Exception ex)
                {
                    // A failure in the script is logged and the method goes on to store the
                    // finished list, so versions handled in the loop stay recorded even if this
                    // script failed.
                    Log.Warning(ex);
                }
            }

            // Assigned back even when nothing changed. It is reached only after the loop and the
            // script step, so every version visited in this call is included.
            applicationSettings.FinishedVersionQueriesUnicorn = finishedQueries;
        }
        #endregion Instance

        #region Methods
        /// <summary>
        /// Follows the same version walk as CheckUnicorn, but uses wawiVersionQueries and one
        /// connector. Statements are sent exactly as written through Execute, with no EXEC
        /// detection or rewriting. Each failure is logged and skipped, and no resource script runs
        /// afterwards. excludingVersion forces a re-run of that one version, as in CheckUnicorn.
        /// Only FinishedVersionQueriesWawi is read and written, so this record is kept apart from
        /// the unicorn record.
        /// </summary>
        public static void CheckWawi(ApplicationSettings applicationSettings
            , DatabaseConnector wawi
            , string excludingVersion = null)
        {
            // A null applicationSettings throws here, and a null list throws at the first
            // Contains. Neither is caught, and nothing is recorded.
            var finishedQueries = applicationSettings.FinishedVersionQueriesWawi;
            foreach (Version version in VersionUtils.Versions.OrderBy(v => v))
            {
                // Must produce the same four-part text as the keys of wawiVersionQueries for any
                // statement to run.
                string versionString = version.ToString();

                // Same rule as CheckUnicorn: unrecorded versions, plus the one exactly equal to
                // excludingVersion.
                if (!finishedQueries.Contains(versionString) || (excludingVersion.HasContent() && excludingVersion.Equals(versionString)))
                {
                    // A version without an entry skips this block but is still recorded below.
                    if (wawiVersionQueries.ContainsKey(versionString))
                    {
                        foreach (var query in wawiVersionQueries[versionString])
                        {
                            // One try per statement, so one failure never stops the rest of the
                            // list or later versions.
                            try
                            {
                                // Logs the full text before the call, which for the view and
                                // procedure bodies spans many lines.
                                Log.Info("Execute " + query);
                                // Sent unchanged. Entries that begin with "USE master;" switch
                                // that batch to the master database before their DROP PROCEDURE or
                                // sp_procoption call, so the same object name is handled in both
                                // databases.
                                wawi.Execute(query);
                            }
                            catch (Exception ex)
                            {
                                // Only the exception is logged here, because the statement text
                                // was logged just before the call.
                                Log.Warning(ex);
                            }
                        }
                    }

                    // As in CheckUnicorn, the version is recorded even if every statement failed.
                    // The check avoids a duplicate entry on a forced re-run.
                    if (!finishedQueries.Contains(versionString))
                    {
                        // After this the version is skipped on later calls until it is forced.
                        finishedQueries.Add(versionString);
                    }
                }
            }

            // Assigned back so that later calls see the updated record.
            applicationSettings.FinishedVersionQueriesWawi = finishedQueries;
        }

        /// <summary>
        /// Builds the unicorn resource script by appending three embedded resource strings in the
        /// order procedure, trigger, view. AppendLine ends each part with Environment.NewLine, so
        /// the last line of one resource never runs into the first line of the next. CheckUnicorn
        /// sends the result to the unicorn connector as a single batch.
        /// </summary>
        private static string GetUnicornSql()
        {
            // A new builder on every call, so the resources are read again each time the script is
            // built.
            var sqlBuilder = new StringBuilder();

            // AppendLine with a null string appends only the line terminator, so a missing
            // resource would leave an empty line rather than throw.
            sqlBuilder.AppendLine(UnicornProperties.Resources.unicornProcedure);

            // Appended after the procedure text. The order of the three parts is kept exactly in
            // the returned string.
            sqlBuilder.AppendLine(UnicornProperties.Resources.draderelTrigger);
            
            // Last part; it is also followed by a line break.
            sqlBuilder.AppendLine(UnicornProperties.Resources.draderelView);

            // Returns a new string holding all three parts and their separating line breaks.
            return sqlBuilder.ToString();
        }

        /// <summary>
        /// Builds a script from four embedded resources in the order function, procedure, trigger,
        /// view, each followed by a line break, and returns it as one string. It works the same way
        /// as GetUnicornSql; only the resource set differs.
        /// </summary>
        private static string GetWawiSql()
        {
            // A fresh builder per call, as in GetUnicornSql.
            var sqlBuilder = new StringBuilder();

            // First part. As above, a null resource adds only a line break.
            sqlBuilder.AppendLine(UnicornProperties.Resources.wawiFunction);

            // Follows the function text in the result.
            sqlBuilder.AppendLine(UnicornProperties.Resources.wawiProcedure);
            
            // Third part, placed before the view text.
            sqlBuilder.AppendLine(UnicornProperties.Resources.wawiTrigger);
            
            // Last part, also terminated by a line break.
            sqlBuilder.AppendLine(UnicornProperties.Resources.wawiView);

            // Returns the joined text of all four resources.
            return sqlBuilder.ToString();
        }

        #endregion

        #region Queries

        private static readonly Dictionary<string, List<string>> wawiVersionQueries = new Dictionary<string, List<string>>
        {
            {
                "2.1.0.35", new List<string>
                {
                    "DROP PROCEDURE draderel_spSetAllArticleUnicornShopInactive",
                    "DROP PROCEDURE draderel_spSetAllArticleUnicornShopActive",
                    "DROP PROCEDURE draderel_spSetAllArticleShopActive",
                    "DROP PROCEDURE draderel_spSetAllArticleShopInactive",
                    "DROP PROCEDURE draderel_spSetSpecificArticleShopActive",
                    "DROP PROCEDURE draderel_spSetSpecificArticleShopInactive",
                    "DROP PROCEDURE draderel_BackgroundWorker",
                    "USE master; DROP PROCEDURE draderel_BackgroundWorker",
                    "IF EXISTS (SELECT 1 FROM sys.procedures WHERE name = 'draderel_BackgroundWorker') BEGIN EXEC sp_procoption @ProcName = 'draderel_BackgroundWorker' , @OptionName = 'startup', @OptionValue = 'off' END",
                    "USE master; IF EXISTS (SELECT 1 FROM sys.procedures WHERE name = 'draderel_BackgroundWorker') BEGIN EXEC sp_procoption @ProcName = 'draderel_BackgroundWorker' , @OptionName = 'startup', @OptionValue = 'off' END",
                    "DROP VIEW draderel_vUnicornLagerbestandEx",
                    "IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vUnicornShop')\r\nEXEC('\r\n    CREATE VIEW draderel_vUnicornShop \r\n    AS\r\n        SELECT \r\n\t\t\tkShop,\r\n\t\t\tcName\r\n\t\tFROM\r\n\t\t\ttShop\r\n\t\tWHERE\r\n\t\t\tcAPIKey = ''draderel'';\r\n');",
                    "IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vUnicornArtikelShop')\r\nEXEC('\r\n    CREATE VIEW draderel_vUnicornArtikelShop \r\n    AS\r\n        \r\n        SELECT \r\n\t\t\ttArtikelShop.kArtikel AS kArtikel, \r\n\t\t\ttArtikel.cArtNr AS cArtNr,\r\n\t\t\ttArtikelShop.kShop AS kShop\t\t\t\r\n\t\tFROM \r\n\t\t\ttArtikelShop \r\n\t\tINNER JOIN \r\n\t\t\tdraderel_vUnicornShop \r\n\t\tON \r\n\t\t\ttArtikelShop.kShop = draderel_vUnicornShop.kShop\r\n\t\tINNER JOIN\r\n\t\t\ttArtikel\r\n\t\tON \r\n\t\t\ttArtikel.kArtikel = tArtikelShop.kArtikel;\r\n\r\n');",
                    "IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vUnicornLagerbestandEx')\r\nEXEC('\r\n    CREATE VIEW draderel_vUnicornLagerbestandEx \r\n    AS    \r\n        SELECT \r\n\t\t\tdraderel_vUnicornArtikelShop.kArtikel AS kArtikel, \r\n\t\t\ttArtikel.kVaterArtikel AS kVaterArtikel,\r\n\t\t\tdraderel_vUnicornArtikelShop.cArtNr AS cArtNr, \r\n\t\t\tdraderel_vUnicornArtikelShop.kShop AS kShop, \r\n\t\t\tvLagerbestandEx.fVerfuegbar AS fVerfuegbar,\r\n\t\t\ttArtikel.cLagerAktiv AS cLagerAktiv,\r\n\t\t\ttArtikel.cLagerKleinerNull AS cLagerKleinerNull\r\n\t\tFROM \r\n\t\t\tvLagerbestandEx \r\n\t\tINNER JOIN \r\n\t\t\tdraderel_vUnicornArtikelShop \r\n\t\tON \r\n\t\t\tdraderel_vUnicornArtikelShop.kArtikel = vLagerbestandEx.kArtikel\r\n\t\tINNER JOIN\r\n\t\t\ttArtikel\r\n\t\tON \r\n\t\t\ttArtikel.kArtikel = draderel_vUnicornArtikelShop.kArtikel;\r\n');"
                }
            },
            {
                "2.1.0.34", new List<string>
                {
                    "DROP PROCEDURE draderel_spSetAllArticleUnicornShopInactive",
                    "DROP PROCEDURE draderel_spSetAllArticleUnicornShopActive",
                    "DROP PROCEDURE draderel_spSetAllArticleShopActive",
                    "DROP PROCEDURE draderel_spSetAllArticleShopInactive",
                    "DROP PROCEDURE draderel_spSetSpecificArticleShopActive",
                    "DROP PROCEDURE draderel_spSetSpecificArticleShopInactive",
                    "DROP PROCEDURE draderel_BackgroundWorker",
                    "USE master; DROP PROCEDURE draderel_BackgroundWorker",
                    "IF EXISTS (SELECT 1 FROM sys.procedures WHERE name = 'draderel_BackgroundWorker') BEGIN EXEC sp_procoption @ProcName = 'draderel_BackgroundWorker' , @OptionName = 'startup', @OptionValue = 'off' END",
                    "USE master; IF EXISTS (SELECT 1 FROM sys.procedures WHERE name = 'draderel_BackgroundWorker') BEGIN EXEC sp_procoption @ProcName = 'draderel_BackgroundWorker' , @OptionName = 'startup', @OptionValue = 'off' END",
                    "DROP VIEW draderel_vUnicornLagerbestandEx",
                    "IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vUnicornShop')\r\nEXEC('\r\n    CREATE VIEW draderel_vUnicornShop \r\n    AS\r\n        SELECT \r\n\t\t\tkShop,\r\n\t\t\tcName\r\n\t\tFROM\r\n\t\t\ttShop\r\n\t\tWHERE\r\n\t\t\tcAPIKey = ''draderel'';\r\n');",
                    "IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vUnicornArtikelShop')\r\nEXEC('\r\n    CREATE VIEW draderel_vUnicornArtikelShop \r\n    AS\r\n        \r\n        SELECT \r\n\t\t\ttArtikelShop.kArtikel AS kArtikel, \r\n\t\t\ttArtikel.cArtNr AS cArtNr,\r\n\t\t\ttArtikelShop.kShop AS kShop\t\t\t\r\n\t\tFROM \r\n\t\t\ttArtikelShop \r\n\t\tINNER JOIN \r\n\t\t\tdraderel_vUnicornShop \r\n\t\tON \r\n\t\t\ttArtikelShop.kShop = draderel_vUnicornShop.kShop\r\n\t\tINNER JOIN\r\n\t\t\ttArtikel\r\n\t\tON \r\n\t\t\ttArtikel.kArtikel = tArtikelShop.kArtikel;\r\n\r\n');",
                    "IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vUnicornLagerbestandEx')\r\nEXEC('\r\n    CREATE VIEW draderel_vUnicornLagerbestandEx \r\n    AS    \r\n        SELECT \r\n\t\t\tdraderel_vUnicornArtikelShop.kArtikel AS kArtikel, \r\n\t\t\ttArtikel.kVaterArtikel AS kVaterArtikel,\r\n\t\t\tdraderel_vUnicornArtikelShop.cArtNr AS cArtNr, \r\n\t\t\tdraderel_vUnicornArtikelShop.kShop AS kShop, \r\n\t\t\tvLagerbestandEx.fVerfuegbar AS fVerfuegbar,\r\n\t\t\ttArtikel.cLagerAktiv AS cLagerAktiv,\r\n\t\t\ttArtikel.cLagerKleinerNull AS cLagerKleinerNull\r\n\t\tFROM \r\n\t\t\tvLagerbestandEx \r\n\t\tINNER JOIN \r\n\t\t\tdraderel_vUnicornArtikelShop \r\n\t\tON \r\n\t\t\tdraderel_vUnicornArtikelShop.kArtikel = vLagerbestandEx.kArtikel\r\n\t\tINNER JOIN\r\n\t\t\ttArtikel\r\n\t\tON \r\n\t\t\ttArtikel.kArtikel = draderel_vUnicornArtikelShop.kArtikel;\r\n');"
                }
            },
            {
                "2.1.0.33", new List<string>
                {
                    "DROP PROCEDURE draderel_spSetAllArticleShopInactive",
                    "DROP PROCEDURE draderel_spSetAllArticleShopActive",
                    "DROP PROCEDURE draderel_spSetSpecificArticleShopInactive",
                    "UPDATE tShop SET nTyp = 3 WHERE cAPIKEY = 'draderel'",
                    "ALTER VIEW draderel_vKategorieStruktur \r\n                        AS\r\n\t                     WITH ebeneCTE (kKategorie, kEbene)\r\n\t                     AS\r\n\t                     (\r\n\t\t                    SELECT kKategorie, 0 AS Ebene FROM tKategorie WHERE kOberkategorie=0\r\n\t\t                    UNION ALL\r\n\t\t                    SELECT tKategorie.kKategorie, kEbene + 1 \r\n\t\t                    FROM tKategorie \r\n\t\t                    INNER JOIN ebeneCTE ON tKategorie.kOberkategorie = ebeneCTE.kKategorie\r\n\t                     )\r\n                            SELECT\t\t\t\r\n\t\t\t                    vStandardKategorie.kKategorie AS kKategorie, \r\n\t\t\t                    vStandardKategorie.kOberKategorie AS kOberKategorie,\r\n\t\t\t                    ROW_NUMBER() OVER(ORDER BY ebeneCTE.kEbene, vStandardKategorie.nSort, vStandardKategorie.cName) AS kUnicornSort,\r\n\t\t\t                    vStandardKategorie.cName AS cName,\r\n\t\t\t                    ebeneCTE.kEbene AS kEbene,\r\n\t\t\t                    vStandardKategorie.cAktiv AS cAktiv\r\n\t\t                    FROM vStandardKategorie \r\n\t\t                    LEFT JOIN ebeneCTE \r\n\t\t\t                    ON ebeneCTE.kKategorie = vStandardKategorie.kKategorie\r\n\t\t                    WHERE ebeneCTE.kEbene IS NOT NULL",
                    "IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vEbayPortalId')\r\nEXEC('\r\n    CREATE VIEW draderel_vEbayPortalId \r\n    AS\r\n        SELECT \r\n\t\t\t''ebay'' AS cMarketplace, \r\n\t\t\ttArtikel.cBarcode AS cEan, \r\n\t\t\tebay_item.PrimaryCategoryId AS cPortalId1, \r\n\t\t\tebay_item.SecondaryCategoryId AS cPortalId2 \r\n\t\tFROM \r\n\t\t\tebay_item \r\n\t\tJOIN \r\n\t\t\ttArtikel \r\n\t\tON \r\n\t\t\ttArtikel.kArtikel = ebay_item.kArtikel \r\n\t\tWHERE \r\n\t\t\ttArtikel.cBarcode IS NOT NULL AND \r\n\t\t\ttArtikel.cBarcode != '''' AND \r\n\t\t\t(ebay_item.PrimaryCategoryId > 0 OR ebay_item.SecondaryCategoryId > 0)\r\n\t\tGROUP BY \r\n\t\t\ttArtikel.cBarcode, \r\n\t\t\tebay_item.PrimaryCategoryId, \r\n\t\t\tebay_item.SecondaryCategoryId;\r\n');",
                    "IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vAmazonPortalId')\r\nEXEC('\r\n    CREATE VIEW draderel_vAmazonPortalId \r\n    AS\r\n        SELECT \r\n\t\t\t''amazon'' as cMarketplace, \r\n\t\t\ttArtikel.cBarcode as cEan, \r\n\t\t\tpf_amazon_ItemMapping.cValue as cPortalId1 \r\n\t\tFROM \r\n\t\t\tpf_amazon_Item \r\n\t\tJOIN\r\n\t\t\tpf_amazon_ItemMapping \r\n\t\tON\r\n\t\t\tpf_amazon_ItemMapping.kItem = pf_amazon_Item.kItem\r\n\t\tJOIN\r\n\t\t\ttArtikel\r\n\t\tON \r\n\t\t\ttArtikel.kArtikel = pf_amazon_Item.kArtikel \r\n\t\tWHERE \r\n\t\t\tpf_amazon_ItemMapping.cKey = ''recommended_browse_nodes'' AND\r\n\t\t\ttArtikel.cBarcode IS NOT NULL AND \r\n\t\t\ttArtikel.cBarcode != '''' AND\r\n\t\t\tpf_amazon_ItemMapping.cValue IS NOT NULL AND \r\n\t\t\tpf_amazon_ItemMapping.cKey != '''' AND \r\n\t\t\tpf_amazon_ItemMapping.cKey != ''0'';\r\n');",
                    "IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_spAddOrUpdateProductText')\r\nEXEC('\r\n    CREATE PROCEDURE draderel_spAddOrUpdateProductText @kWawiArtId INT, @kSprache INT, @kPlattform INT, @kShopId INT, @nArtikelBeschreibungType TINYINT, @cText VARCHAR(MAX) \r\n    AS\r\n\t\t\r\n\t\tDECLARE @kWawiArtIdLocal INT\r\n\t\tDECLARE @kSpracheLocal INT\r\n\t\tDECLARE @kPlattformLocal INT\r\n        DECLARE @kShopIdLocal INT\r\n\t\tDECLARE @nArtikelBeschreibungTypeLocal TINYINT\r\n\t\tDECLARE @cTextLocal VARCHAR(MAX)\t\t\r\n\t\t\r\n\t\tSET @kWawiArtIdLocal = @kWawiArtId\r\n\t\tSET @kSpracheLocal =  @kSprache\r\n\t\tSET @kPlattformLocal = @kPlattform\r\n\t\tSET @kShopIdLocal = @kShopId\r\n\t\tSET @nArtikelBeschreibungTypeLocal = @nArtikelBeschreibungType\r\n\t\tSET @cTextLocal = @cText\r\n\t\t\r\n\t\tBEGIN TRAN\r\n\t\t\tIF EXISTS (SELECT * FROM tArtikelBeschreibung WHERE kArtikel = @kWawiArtIdLocal AND kSprache = @kSpracheLocal AND kPlattform = @kPlattformLocal AND kShop = @kShopIdLocal)\r\n\t\t\t\tBEGIN\r\n\t\t\t\t\tIF(@nArtikelBeschreibungTypeLocal = 1)\r\n\t\t\t\t\t\tBEGIN\r\n\t\t\t\t\t\t\tUPDATE tArtikelBeschreibung SET cName = @cTextLocal WHERE kArtikel = @kWawiArtIdLocal AND kSprache = @kSpracheLocal AND kPlattform = @kPlattformLocal AND kShop = @kShopIdLocal\r\n\t\t\t\t\t\tEND\r\n\t\t\t\t\tIF(@nArtikelBeschreibungTypeLocal = 2)\r\n\t\t\t\t\t\tBEGIN\r\n\t\t\t\t\t\t\tUPDATE tArtikelBeschreibung SET cBeschreibung = @cTextLocal WHERE kArtikel = @kWawiArtIdLocal AND kSprache = @kSpracheLocal AND kPlattform = @kPlattformLocal AND kShop = @kShopIdLocal\r\n\t\t\t\t\t\tEND\r\n\t\t\t\t\tIF(@nArtikelBeschreibungTypeLocal = 3)\r\n\t\t\t\t\t\tBEGIN\r\n\t\t\t\t\t\t\tUPDATE tArtikelBeschreibung SET cKurzBeschreibung = @cTextLocal WHERE kArtikel = @kWawiArtIdLocal AND kSprache = @kSpracheLocal AND kPlattform = @kPlattformLocal AND kShop = @kShopIdLocal\r\n\t\t\t\t\t\tEND\r\n\t\t\t\tEND\r\n\t\t\tELSE\r\n\t\t\t\tBEGIN\r\n\t\t\t\t\tIF(@nArtikelBeschreibungTypeLocal = 1)\r\n\t\t\t\t\t\tBEGIN\r\n\t\t\t\t\t\t\tINSERT INTO tArtikelBeschreibung (kArtikel, kSprache, kPlattform, kShop, cName) VALUES (@kWawiArtIdLocal, @kSpracheLocal, @kPlattformLocal, @kShopIdLocal, @cTextLocal)\r\n\t\t\t\t\t\tEND\r\n\t\t\t\t\tIF(@nArtikelBeschreibungTypeLocal = 2)\r\n\t\t\t\t\t\tBEGIN\r\n\t\t\t\t\t\t\tINSERT INTO tArtikelBeschreibung (kArtikel, kSprache, kPlattform, kShop, cBeschreibung) VALUES (@kWawiArtIdLocal, @kSpracheLocal, @kPlattformLocal, @kShopIdLocal, @cTextLocal)\r\n\t\t\t\t\t\tEND\r\n\t\t\t\t\tIF(@nArtikelBeschreibungTypeLocal = 3)\r\n\t\t\t\t\t\tBEGIN\r\n\t\t\t\t\t\t\tINSERT INTO tArtikelBeschreibung (kArtikel, kSprache, kPlattform, kShop, cKurzBeschreibung) VALUES (@kWawiArtIdLocal, @kSpracheLocal, @kPlattformLocal, @kShopIdLocal, @cTextLocal)\r\n\t\t\t\t\t\tEND\r\n\t\t\t\tEND\r\n\t\tCOMMIT TRAN\t\r\n');"
                }
            },
            {
                "2.1.0.32", new List<string>
                {
                    "DROP PROCEDURE draderel_spSetAllArticleShopInactive",
                    "DROP PROCEDURE draderel_spSetAllArticleShopActive",
                    "DROP PROCEDURE draderel_spSetSpecificArticleShopInactive",
                    "UPDATE tShop SET nTyp = 3 WHERE cAPIKEY = 'draderel'",
                    "ALTER VIEW draderel_vKategorieStruktur \r\n                        AS\r\n\t                     WITH ebeneCTE (kKategorie, kEbene)\r\n\t                     AS\r\n\t                     (\r\n\t\t                    SELECT kKategorie, 0 AS Ebene FROM tKategorie WHERE kOberkategorie=0\r\n\t\t                    UNION ALL\r\n\t\t                    SELECT tKategorie.kKategorie, kEbene + 1 \r\n\t\t                    FROM tKategorie \r\n\t\t                    INNER JOIN ebeneCTE ON tKategorie.kOberkategorie = ebeneCTE.kKategorie\r\n\t                     )\r\n                            SELECT\t\t\t\r\n\t\t\t                    vStandardKategorie.kKategorie AS kKategorie, \r\n\t\t\t                    vStandardKategorie.kOberKategorie AS kOberKategorie,\r\n\t\t\t                    ROW_NUMBER() OVER(ORDER BY ebeneCTE.kEbene, vStandardKategorie.nSort, vStandardKategorie.cName) AS kUnicornSort,\r\n\t\t\t                    vStandardKategorie.cName AS cName,\r\n\t\t\t                    ebeneCTE.kEbene AS kEbene,\r\n\t\t\t                    vStandardKategorie.cAktiv AS cAktiv\r\n\t\t                    FROM vStandardKategorie \r\n\t\t                    LEFT JOIN ebeneCTE \r\n\t\t\t                    ON ebeneCTE.kKategorie = vStandardKategorie.kKategorie\r\n\t\t                    WHERE ebeneCTE.kEbene IS NOT NULL",
                    "IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vEbayPortalId')\r\nEXEC('\r\n    CREATE VIEW draderel_vEbayPortalId \r\n    AS\r\n        SELECT \r\n\t\t\t''ebay'' AS cMarketplace, \r\n\t\t\ttArtikel.cBarcode AS cEan, \r\n\t\t\tebay_item.PrimaryCategoryId AS cPortalId1, \r\n\t\t\tebay_item.SecondaryCategoryId AS cPortalId2 \r\n\t\tFROM \r\n\t\t\tebay_item \r\n\t\tJOIN \r\n\t\t\ttArtikel \r\n\t\tON \r\n\t\t\ttArtikel.kArtikel = ebay_item.kArtikel \r\n\t\tWHERE \r\n\t\t\ttArtikel.cBarcode IS NOT NULL AND \r\n\t\t\ttArtikel.cBarcode != '''' AND \r\n\t\t\t(ebay_item.PrimaryCategoryId > 0 OR ebay_item.SecondaryCategoryId > 0)\r\n\t\tGROUP BY \r\n\t\t\ttArtikel.cBarcode, \r\n\t\t\tebay_item.PrimaryCategoryId, \r\n\t\t\tebay_item.SecondaryCategoryId;\r\n');",
                    "IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vAmazonPortalId')\r\nEXEC('\r\n    CREATE VIEW draderel_vAmazonPortalId \r\n    AS\r\n        SELECT \r\n\t\t\t''amazon'' as cMarketplace, \r\n\t\t\ttArtikel.cBarcode as cEan, \r\n\t\t\tpf_amazon_ItemMapping.cValue as cPortalId1 \r\n\t\tFROM \r\n\t\t\tpf_amazon_Item \r\n\t\tJOIN\r\n\t\t\tpf_amazon_ItemMapping \r\n\t\tON\r\n\t\t\tpf_amazon_ItemMapping.kItem = pf_amazon_Item.kItem\r\n\t\tJOIN\r\n\t\t\ttArtikel\r\n\t\tON \r\n\t\t\ttArtikel.kArtikel = pf_amazon_Item.kArtikel \r\n\t\tWHERE \r\n\t\t\tpf_amazon_ItemMapping.cKey = ''recommended_browse_nodes'' AND\r\n\t\t\ttArtikel.cBarcode IS NOT NULL AND \r\n\t\t\ttArtikel.cBarcode != '''' AND\r\n\t\t\tpf_amazon_ItemMapping.cValue IS NOT NULL AND \r\n\t\t\tpf_amazon_ItemMapping.cKey != '''' AND \r\n\t\t\tpf_amazon_ItemMapping.cKey != ''0'';\r\n');",
                    "IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_spAddOrUpdateProductText')\r\nEXEC('\r\n    CREATE PROCEDURE draderel_spAddOrUpdateProductText @kWawiArtId INT, @kSprache INT, @kPlattform INT, @kShopId INT, @nArtikelBeschreibungType TINYINT, @cText VARCHAR(MAX) \r\n    AS\r\n\t\t\r\n\t\tDECLARE @kWawiArtIdLocal INT\r\n\t\tDECLARE @kSpracheLocal INT\r\n\t\tDECLARE @kPlattformLocal INT\r\n      DECLARE @kShopIdLocal INT\r\n\t\tDECLARE @nArtikelBeschreibungTypeLocal TINYINT\r\n\t\tDECLARE @cTextLocal VARCHAR(MAX)\t\t\r\n\t\t\r\n\t\tSET @kWawiArtIdLocal = @kWawiArtId\r\n\t\tSET @kSpracheLocal =  @kSprache\r\n\t\tSET @kPlattformLocal = @kPlattform\r\n\t\tSET @kShopIdLocal = @kShopId\r\n\t\tSET @nArtikelBeschreibungTypeLocal = @nArtikelBeschreibungType\r\n\t\tSET @cTextLocal = @cText\r\n\t\t\r\n\t\tBEGIN TRAN\r\n\t\t\tIF EXISTS (SELECT * FROM tArtikelBeschreibung WHERE kArtikel = @kWawiArtIdLocal AND kSprache = @kSpracheLocal AND kPlattform = @kPlattformLocal AND kShop = @kShopIdLocal)\r\n\t\t\t\tBEGIN\r\n\t\t\t\t\tIF(@nArtikelBeschreibungTypeLocal = 1)\r\n\t\t\t\t\t\tBEGIN\r\n\t\t\t\t\t\t\tUPDATE tArtikelBeschreibung SET cName = @cTextLocal WHERE kArtikel = @kWawiArtIdLocal AND kSprache = @kSpracheLocal AND kPlattform = @kPlattformLocal AND kShop = @kShopIdLocal\r\n\t\t\t\t\t\tEND\r\n\t\t\t\t\tIF(@nArtikelBeschreibungTypeLocal = 2)\r\n\t\t\t\t\t\tBEGIN\r\n\t\t\t\t\t\t\tUPDATE tArtikelBeschreibung SET cBeschreibung = @cTextLocal WHERE kArtikel = @kWawiArtIdLocal AND kSprache = @kSpracheLocal AND kPlattform = @kPlattformLocal AND kShop = @kShopIdLocal\r\n\t\t\t\t\t\tEND\r\n\t\t\t\t\tIF(@nArtikelBeschreibungTypeLocal = 3)\r\n\t\t\t\t\t\tBEGIN\r\n\t\t\t\t\t\t\tUPDATE tArtikelBeschreibung SET cKurzBeschreibung = @cTextLocal WHERE kArtikel = @kWawiArtIdLocal AND kSprache = @kSpracheLocal AND kPlattform = @kPlattformLocal AND kShop = @kShopIdLocal\r\n\t\t\t\t\t\tEND\r\n\t\t\t\tEND\r\n\t\t\tELSE\r\n\t\t\t\tBEGIN\r\n\t\t\t\t\tIF(@nArtikelBeschreibungTypeLocal = 1)\r\n\t\t\t\t\t\tBEGIN\r\n\t\t\t\t\t\t\tINSERT INTO tArtikelBeschreibung (kArtikel, kSprache, kPlattform, kShop, cName) VALUES (@kWawiArtIdLocal, @kSpracheLocal, @kPlattformLocal, @kShopIdLocal, @cTextLocal)\r\n\t\t\t\t\t\tEND\r\n\t\t\t\t\tIF(@nArtikelBeschreibungTypeLocal = 2)\r\n\t\t\t\t\t\tBEGIN\r\n\t\t\t\t\t\t\tINSERT INTO tArtikelBeschreibung (kArtikel, kSprache, kPlattform, kShop, cBeschreibung) VALUES (@kWawiArtIdLocal, @kSpracheLocal, @kPlattformLocal, @kShopIdLocal, @cTextLocal)\r\n\t\t\t\t\t\tEND\r\n\t\t\t\t\tIF(@nArtikelBeschreibungTypeLocal = 3)\r\n\t\t\t\t\t\tBEGIN\r\n\t\t\t\t\t\t\tINSERT INTO tArtikelBeschreibung (kArtikel, kSprache, kPlattform, kShop, cKurzBeschreibung) VALUES (@kWawiArtIdLocal, @kSpracheLocal, @kPlattformLocal, @kShopIdLocal, @cTextLocal)\r\n\t\t\t\t\t\tEND\r\n\t\t\t\tEND\r\n\t\tCOMMIT TRAN\t\r\n');"
                }
            },
            {
                "2.1.0.31", new List<string>
                {
                    "DROP PROCEDURE draderel_spSetAllArticleShopInactive",
                    "UPDATE tShop SET nTyp = 3 WHERE cAPIKEY = 'draderel'"
                }
            },
            {
                "2.1.0.30", new List<string>
                {
                    "DROP PROCEDURE draderel_spSetAllArticleShopInactive",
                    "UPDATE tShop SET nTyp = 3 WHERE cAPIKEY = 'draderel'"
                }
            },
            {
                "2.1.0.29", new List<string>
                {
                    "DROP PROCEDURE draderel_spSetAllArticleShopInactive",
                    "UPDATE tShop SET nTyp = 3 WHERE cAPIKEY = 'draderel'"
                }
            },
            {
                "2.1.0.28", new List<string>
                {
                    "DROP PROCEDURE draderel_spSetAllArticleUnicornShopInactive",
                    "DROP PROCEDURE draderel_spSetAllArticleUnicornShopActive",
                    "DROP PROCEDURE draderel_spSetAllArticleShopActive",
                    "DROP PROCEDURE draderel_spSetAllArticleShopInactive",
                    "DROP PROCEDURE draderel_spSetSpecificArticleShopInactive",
                    "DROP PROCEDURE draderel_spSetSpecificArticleShopActive",
                    "UPDATE tShop SET nTyp = 2 WHERE cAPIKEY = 'draderel'"
                }
            },
            {
                "2.1.0.27", new List<string>
                {
                    "DROP PROCEDURE draderel_spSetAllArticleUnicornShopInactive",
                    "DROP PROCEDURE draderel_spSetAllArticleUnicornShopActive",
                    "DROP PROCEDURE draderel_spSetAllArticleShopActive",
                    "DROP PROCEDURE draderel_spSetAllArticleShopInactive",
                    "DROP PROCEDURE draderel_spSetSpecificArticleShopInactive",
                    "DROP PROCEDURE draderel_spSetSpecificArticleShopActive"
                }
            },
            {
                "2.1.0.22", new List<string>
                {
                    "DROP PROCEDURE draderel_spSetAllArticleShopActive",
                    "DROP PROCEDURE draderel_spSetAllArticleShopInactive",
                    "DROP PROCEDURE draderel_spSetSpecificArticleShopInactive",
                    "DROP PROCEDURE draderel_spSetSpecificArticleShopActive",
                    "IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vKategorieStruktur')\r\nEXEC('\r\n    CREATE VIEW draderel_vKategorieStruktur \r\n    AS\r\n\t WITH ebeneCTE (kKategorie, kEbene)\r\n\t AS\r\n\t (\r\n\t\tSELECT kKategorie, 0 AS Ebene FROM tKategorie WHERE kOberkategorie=0\r\n\t\tUNION ALL\r\n\t\tSELECT tKategorie.kKategorie, kEbene + 1 \r\n\t\tFROM tKategorie \r\n\t\tINNER JOIN ebeneCTE ON tKategorie.kOberkategorie = ebeneCTE.kKategorie\r\n\t )\r\n        SELECT\t\t\t\r\n\t\t\tvStandardKategorie.kKategorie AS kKategorie, \r\n\t\t\tvStandardKategorie.kOberKategorie AS kOberKategorie,\r\n\t\t\tROW_NUMBER() OVER(ORDER BY ebeneCTE.kEbene, vStandardKategorie.nSort, vStandardKategorie.cName) AS kUnicornSort,\r\n\t\t\tvStandardKategorie.cName AS cName,\r\n\t\t\tebeneCTE.kEbene AS kEbene,\r\n\t\t\tvStandardKategorie.cAktiv AS cAktiv\r\n\t\tFROM vStandardKategorie \r\n\t\tLEFT JOIN ebeneCTE \r\n\t\t\tON ebeneCTE.kKategorie = vStandardKategorie.kKategorie\r\n\t\tWHERE ebeneCTE.kEbene IS NOT NULL\r\n');"
                }
            },
            {
                "2.1.0.21", new List<string>
                {
                    "DROP PROCEDURE draderel_spSetAllArticleShopActive",
                    "DROP PROCEDURE draderel_spSetAllArticleShopInactive",
                    "DROP PROCEDURE draderel_spSetSpecificArticleShopInactive",
                    "DROP PROCEDURE draderel_spSetSpecificArticleShopActive",
                    "IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vKategorieStruktur')\r\nEXEC('\r\n    CREATE VIEW draderel_vKategorieStruktur \r\n    AS\r\n\t WITH ebeneCTE (kKategorie, kEbene)\r\n\t AS\r\n\t (\r\n\t\tSELECT kKategorie, 0 AS Ebene FROM tKategorie WHERE kOberkategorie=0\r\n\t\tUNION ALL\r\n\t\tSELECT tKategorie.kKategorie, kEbene + 1 \r\n\t\tFROM tKategorie \r\n\t\tINNER JOIN ebeneCTE ON tKategorie.kOberkategorie = ebeneCTE.kKategorie\r\n\t )\r\n        SELECT\t\t\t\r\n\t\t\tvStandardKategorie.kKategorie AS kKategorie, \r\n\t\t\tvStandardKategorie.kOberKategorie AS kOberKategorie,\r\n\t\t\tROW_NUMBER() OVER(ORDER BY ebeneCTE.kEbene, vStandardKategorie.nSort, vStandardKategorie.cName) AS kUnicornSort,\r\n\t\t\tvStandardKategorie.cName AS cName,\r\n\t\t\tebeneCTE.kEbene AS kEbene,\r\n\t\t\tvStandardKategorie.cAktiv AS cAktiv\r\n\t\tFROM vStandardKategorie \r\n\t\tLEFT JOIN ebeneCTE \r\n\t\t\tON ebeneCTE.kKategorie = vStandardKategorie.kKategorie\r\n\t\tWHERE ebeneCTE.kEbene IS NOT NULL\r\n');"
                }
            },
            {
                "2.0.4.1", new List<string>
                {
                    "ALTER TABLE draderel_tChangeCache ALTER COLUMN cStatus VARCHAR(10) NULL",
                    "ALTER TABLE draderel_tChangeCache ALTER COLUMN cType VARCHAR(50) NULL",
                    "ALTER TABLE draderel_tChangeCache ALTER COLUMN cProperty VARCHAR(50) NULL",
                    "ALTER TABLE draderel_tChangeCache ALTER COLUMN kWawiId INT NULL"
                }
            }
        };

        private static readonly Dictionary<string, List<string>> unicornVersionQueries = new Dictionary<string, List<string>>
        {
            {
                "2.1.0.35", new List<string>
                {
                    "DROP TABLE tLog",
                    "CREATE TABLE tLog (\r\n                    \"kId\" INT PRIMARY KEY NONCLUSTERED IDENTITY,\r\n                    \"kLogType\" TINYINT NOT NULL,\r\n                    \"dOccurred\" DATETIME NOT NULL DEFAULT GETDATE(),\r\n                    \"kMessage\" INT,\r\n                    \"kMarketplaceId\" TINYINT NULL,\r\n                    \"kShopId\" INT NULL,\r\n                    \"cShopName\" VARCHAR(200) NULL,\r\n                    \"bUploaded\" BIT NOT NULL DEFAULT '0'\r\n                    )",
                    "CREATE TABLE tLogMessage (\r\n                    \"kId\" INT PRIMARY KEY NONCLUSTERED IDENTITY,\r\n                    \"cMessage\" VARCHAR(8000) NOT NULL\r\n                    )",
                    "ALTER TABLE tLinkCache ADD \"bJtlShop\" BIT NULL",
                    "CREATE UNIQUE NONCLUSTERED INDEX _dta_index_tLog ON tLog (\r\n                    \"kLogType\" ASC,\r\n                    \"dOccurred\" ASC,\r\n                    \"kMessage\" ASC,\r\n                    \"kMarketplaceId\" ASC,\r\n                    \"kShopId\" ASC,\r\n                    \"cShopName\" ASC\r\n                    );",
                    string.Format("UPDATE tEinstellungen SET cValue = '{0}' WHERE cKey = 'MinPoolSize'", 5),
                    string.Format("UPDATE tEinstellungen SET cValue = '{0}' WHERE cKey = 'MaxPoolSize'", 100),
                    string.Format("UPDATE tEinstellungenShop SET cValue = '{0}' WHERE cKey = 'MinPoolSize'", 5),
                    string.Format("UPDATE tEinstellungenShop SET cValue = '{0}' WHERE cKey = 'MaxPoolSize'", 100),
                    "UPDATE tEinstellungenShop SET cValue = 'True' WHERE cKey = 'Pooling'",
                    "UPDATE tEinstellungenShop SET cValue = 'True' WHERE cKey = 'UseJson'"
                }
            },
            {
                "2.1.0.34", new List<string>
                {
                    "TRUNCATE TABLE tLog",
                    "DROP TABLE tLog",
                    "CREATE TABLE tLog (\r\n                    \"kId\" INT PRIMARY KEY NONCLUSTERED IDENTITY,\r\n                    \"kLogType\" TINYINT NOT NULL,\r\n                    \"dOccurred\" DATETIME NOT NULL DEFAULT GETDATE(),\r\n                    \"kMessage\" INT,\r\n                    \"kMarketplaceId\" TINYINT NULL,\r\n                    \"kShopId\" INT NULL,\r\n                    \"cShopName\" VARCHAR(200) NULL,\r\n                    \"bUploaded\" BIT NOT NULL DEFAULT '0'\r\n                    )",
                    "CREATE TABLE tLogMessage (\r\n\r\n                    \"kId\" INT PRIMARY KEY NONCLUSTERED IDENTITY,\r\n                    \"cMessage\" VARCHAR(8000) NOT NULL\r\n                    )",
                    "ALTER TABLE tLinkCache ADD \"bJtlShop\" BIT NULL",
                    "CREATE UNIQUE NONCLUSTERED INDEX _dta_index_tLog ON tLog (\r\n                    \"kLogType\" ASC,\r\n                    \"dOccurred\" ASC,\r\n                    \"kMessage\" ASC,\r\n                    \"kMarketplaceId\" ASC,\r\n                    \"kShopId\" ASC,\r\n                    \"cShopName\" ASC\r\n                    );",
                    string.Format("UPDATE tEinstellungen SET cValue = '{0}' WHERE cKey = 'MinPoolSize'", 5),
                    string.Format("UPDATE tEinstellungen SET cValue = '{0}' WHERE cKey = 'MaxPoolSize'", 100),
                    string.Format("UPDATE tEinstellungenShop SET cValue = '{0}' WHERE cKey = 'MinPoolSize'", 5),
                    string.Format("UPDATE tEinstellungenShop SET cValue = '{0}' WHERE cKey = 'MaxPoolSize'", 100),
                    "UPDATE tEinstellungenShop SET cValue = 'True' WHERE cKey = 'Pooling'",
                    "UPDATE tEinstellungenShop SET cValue = 'True' WHERE cKey = 'UseJson'"
                }
            },
            {
                "2.1.0.33", new List<string>
                {
                    "DROP PROCEDURE draderel_spOptimizeDatabase",
                    "DROP PROCEDURE draderel_spShrinkDatabase",
                    "DROP TRIGGER trAddVariantArtikelToQueue",
                    "DROP TRIGGER trDeleteOnArtikel",
                    "CREATE TRIGGER trDeleteOnArtikel on tArtikel\r\n                        FOR DELETE\r\n                        AS\r\n                            DECLARE @kPk INT\r\n                            DECLARE @kShopId INT\r\n                            DECLARE @cType VARCHAR(50)\r\n        \r\n                            DECLARE del8 CURSOR READ_ONLY FAST_FORWARD FOR SELECT deleted.kWawiArtId, deleted.kShopId, deleted.cType FROM deleted\r\n    \t\t\r\n                            OPEN del8 \r\n                            FETCH NEXT FROM del8 INTO @kPk, @kShopId, @cType\r\n        \r\n\t\t                        WHILE (@@FETCH_STATUS = 0) \t\t\t\t\t\t\r\n\t\t                            BEGIN              \r\n                                    IF(@cType = 'Artikel')\r\n                                        BEGIN\r\n\t\t\t\t\t\t                    IF NOT EXISTS (SELECT * FROM tArtikel WHERE kWawiArtId = @kPk AND kShopId = @kShopId AND cType = 'Artikel')\r\n\t\t\t\t\t\t\t                    BEGIN\r\n\t\t\t\t\t\t\t\t                    DELETE FROM tArtikel              WHERE kWawiArtId = @kPk AND kShopId = @kShopId AND cType != @cType\r\n\t\t\t\t\t\t\t\t                    DELETE FROM tMapping              WHERE kArtId     = @kPk AND kShopId = @kShopId\r\n\t\t\t\t\t\t\t\t                    DELETE FROM tArtikelbeschreibung  WHERE kWawiArtId = @kPk AND kShopId = @kShopId  \r\n\t\t\t\t\t\t\t\t                    DELETE FROM tVariant              WHERE kWawiArtId = @kPk AND kShopId = @kShopId \r\n\t\t\t\t\t\t\t                    END\r\n                                        END                                                                            \t\t\r\n                                    FETCH NEXT FROM del8 INTO @kPk, @kShopId, @cType\t\t        \r\n\t\t                            END \t\t\t\t            \r\n                    \r\n                            CLOSE del8\r\n                            DEALLOCATE del8",
                    "DROP TRIGGER trAddDeletedArtikelToList",
                    "CREATE TRIGGER trAddDeletedArtikelToList on tArtikel\r\n\t\t                FOR DELETE\r\n\t\t                AS        \r\n\t\t\t                DECLARE @kShopId INT\r\n\t\t\t                DECLARE @bPlayground BIT\r\n\t\t\t                DECLARE @kWawiArtId INT\r\n\t\t\t                DECLARE @kSubWawiArtId INT\r\n\t\t\t\r\n\t\t\t                DECLARE ins CURSOR READ_ONLY FAST_FORWARD FOR SELECT deleted.kShopId, deleted.bPlayground, deleted.kWawiArtId, deleted.kSubWawiArtId FROM deleted WHERE deleted.cType = 'Artikel'\r\n\t\t\t\t\r\n\t\t\t                OPEN ins \r\n\t\t\t                FETCH NEXT FROM ins INTO @kShopId, @bPlayground, @kWawiArtId, @kSubWawiArtId\r\n\t\t\t\r\n\t\t\t\t                WHILE (@@FETCH_STATUS = 0) \t\t\t\t\t\t\r\n\t\t\t\t\t                BEGIN  \r\n\t\t\t\t\t\t                IF NOT EXISTS (SELECT * FROM tArtikel WHERE kWawiArtId = @kWawiArtId AND kShopId = @kShopId AND cType = 'Artikel')\r\n\t\t\t\t\t\t\t                BEGIN\r\n                                                BEGIN TRY\r\n\t\t\t\t\t\t\t\t                    INSERT INTO tDeletedObjects (kShopId, bPlayground, cType, kWawiArtId, kSubWawiArtId, dDeletionDate) VALUES (@kShopId, @bPlayground, 'Artikel', @kWawiArtId, @kSubWawiArtId, GETDATE() )     \r\n                                                END TRY\r\n\t\t\t\t\t\t\t\t                BEGIN CATCH\r\n\t\t\t\t\t\t\t\t                END CATCH\t\t\t\t\t\t\t                \r\n                                            END\t\t\t                    \t\t\r\n\t\t\t\t\t\t                FETCH NEXT FROM ins INTO @kShopId, @bPlayground, @kWawiArtId, @kSubWawiArtId     \r\n\t\t\t\t\t                END \t\t\t\t            \r\n\t\t\t\t\t\t\r\n\t\t\t                CLOSE ins\r\n\t\t\t                DEALLOCATE ins",
                    "DROP TRIGGER trAddDeletedVariantToList",
                    "CREATE TRIGGER trAddDeletedVariantToList on tVariant\r\n\t\t                FOR DELETE\r\n\t\t                AS        \r\n\t\t\t                DECLARE @kShopId INT\r\n\t\t\t                DECLARE @bPlayground BIT\r\n\t\t\t                DECLARE @kWawiArtId INT\r\n\t\t\t                DECLARE @kSubWawiArtId INT\r\n\t\t\t                DECLARE @kSubSubWawiArtId INT\r\n\t\t\t\r\n\t\t\t                DECLARE ins CURSOR READ_ONLY FAST_FORWARD FOR SELECT deleted.kShopId, deleted.bPlayground, deleted.kWawiArtId, deleted.kSubWawiArtId, deleted.kSubSubWawiArtId FROM deleted WHERE deleted.cType = 'VakoArtikel'\r\n\t\t\t\t\r\n\t\t\t                OPEN ins \r\n\t\t\t                FETCH NEXT FROM ins INTO @kShopId, @bPlayground, @kWawiArtId, @kSubWawiArtId, @kSubSubWawiArtId\r\n\t\t\t\r\n\t\t\t\t                WHILE (@@FETCH_STATUS = 0) \t\t\t\t\t\t\r\n\t\t\t\t\t                BEGIN  \r\n\t\t\t\t\t\t                IF NOT EXISTS (SELECT * FROM tVariant WHERE kWawiArtId = @kWawiArtId AND kShopId = @kShopId AND cType = 'VakoArtikel' AND kSubWawiArtId = @kSubWawiArtId)\r\n\t\t\t\t\t\t\t                BEGIN\r\n                                                BEGIN TRY\r\n\t\t\t\t\t\t\t\t                    INSERT INTO tDeletedObjects (kShopId, bPlayground, cType, kWawiArtId, kSubWawiArtId, kSubSubWawiArtId, dDeletionDate) VALUES (@kShopId, @bPlayground, 'VakoArtikel', @kWawiArtId, @kSubWawiArtId, @kSubSubWawiArtId, GETDATE())     \r\n                                                END TRY\r\n\t\t\t\t\t\t\t\t                BEGIN CATCH\r\n\t\t\t\t\t\t\t\t                END CATCH\t\t\t\t\t\t\t                \r\n                                            END\t\t\t                    \t\t\r\n\t\t\t\t\t\t                FETCH NEXT FROM ins INTO @kShopId, @bPlayground, @kWawiArtId, @kSubWawiArtId, @kSubSubWawiArtId      \r\n\t\t\t\t\t                END \t\t\t\t            \r\n\t\t\t\t\t\t\r\n\t\t\t                CLOSE ins\r\n\t\t\t                DEALLOCATE ins",
                    "TRUNCATE TABLE tDeletionQueue",
                    "TRUNCATE TABLE tStorage",
                    "CREATE UNIQUE NONCLUSTERED INDEX tDeletionQueue_Unique ON tDeletionQueue (\"kShopId\", \"cType\", \"kWawiId\", \"kSubWawiId\", \"cOption1\", \"cOption2\")",
                    "CREATE UNIQUE NONCLUSTERED INDEX tArtikel_Unique ON tArtikel (\"kShopId\", \"cType\", \"kWawiArtId\", \"kSubWawiArtId\", \"bPlayground\")",
                    "ALTER TABLE tStorage ALTER COLUMN cLink VARCHAR (150) NULL",
                    "CREATE PROCEDURE [dbo].[draderel_spTempSwitchInterface]\r\n                        AS\r\n                            UPDATE [dbo].[tEinstellungenShop] SET [dbo].[tEinstellungenShop].[cValue] = CAST(REPLACE(CAST([dbo].[tEinstellungenShop].[cValue] AS VARCHAR(MAX)),', Interface',', Common') AS TEXT) WHERE [dbo].[tEinstellungenShop].[cValue] LIKE '%, Interface%'\r\n                            UPDATE [dbo].[tEinstellungenShop] SET [dbo].[tEinstellungenShop].[cValue] = CAST(REPLACE(CAST([dbo].[tEinstellungenShop].[cValue] as VARCHAR(MAX)), 'Draderel.Interface.', 'Draderel.Common.Interface.') AS TEXT) WHERE [dbo].[tEinstellungenShop].[cValue] LIKE '%Draderel.Interface.%'\r\n                            UPDATE [dbo].[tEinstellungen] SET [dbo].[tEinstellungen].[cValue] = CAST(REPLACE(CAST([dbo].[tEinstellungen].[cValue] AS VARCHAR(MAX)),', Interface',', Common') AS TEXT) WHERE [dbo].[tEinstellungen].[cValue] LIKE '%, Interface%'\r\n                            UPDATE [dbo].[tEinstellungen] SET [dbo].[tEinstellungen].[cValue] = CAST(REPLACE(CAST([dbo].[tEinstellungen].[cValue] AS VARCHAR(MAX)), 'Draderel.Interface.', 'Draderel.Common.Interface.') AS TEXT) WHERE [dbo].[tEinstellungen].[cValue] LIKE '%Draderel.Interface.%'",
                    "EXEC [dbo].[draderel_spTempSwitchInterface]",
                    "DROP TRIGGER trAddDeletedArtikelToQueue",
                    "CREATE TRIGGER trAddDeletedArtikelToQueue on tArtikel\r\n\t\t                    FOR UPDATE\r\n\t\t                    AS        \r\n\t\t\t                    DECLARE @kShopId INT\r\n\t\t\t                    DECLARE @cType AS VARCHAR(50)\r\n\t\t\t                    DECLARE @kWawiArtId INT\r\n\t\t\t                    DECLARE @kSubWawiArtId INT\r\n\t\t\t                    DECLARE @cShopArtId AS VARCHAR(255)\r\n\t\t\t\r\n\t\t\t                    DECLARE ins CURSOR READ_ONLY FAST_FORWARD FOR SELECT inserted.kShopId, inserted.cType, inserted.kWawiArtId, inserted.kSubWawiArtId, inserted.cShopArtId FROM inserted WHERE inserted.cType = 'Artikel' AND inserted.cStatus = 'Scheduled' AND (inserted.cAction = 'Del' OR inserted.cAction = 'Inactive')\r\n\t\t\t\t\r\n\t\t\t                    OPEN ins \r\n\t\t\t                    FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId\r\n\t\t\t\r\n\t\t\t\t                    WHILE (@@FETCH_STATUS = 0) \t\t\t\t\t\t\r\n\t\t\t\t\t                    BEGIN      \r\n\t\t\t\t\t\t                    BEGIN TRY\r\n\t\t\t\t\t\t\t                    IF (NOT EXISTS (SELECT * FROM tDeletionQueue WHERE kShopId = @kShopId AND cType = @cType AND kWawiId = @kWawiArtId AND kSubWawiId = @kSubWawiArtId))\r\n\t\t\t\t\t\t\t\t                    BEGIN\r\n\t\t\t\t\t\t\t\t\t                    INSERT INTO tDeletionQueue (kShopId, cType, kWawiId, kSubWawiId, cShopId, dAddedToQueue) VALUES (@kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId, GETDATE()) \t\r\n\t\t\t\t\t\t\t\t                    END\t\t\t\t\t\t \r\n\t\t\t\t\t\t                    END TRY\r\n\t\t\t\t\t\t                    BEGIN CATCH\r\n\t\t\t\t\t\t                    END CATCH\t\t\t\t\t\r\n\t\t\t\t\t                    FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId       \r\n\t\t\t\t\t                    END \t\t\t\t            \r\n\t\t\t\t\t\t\r\n\t\t\t                    CLOSE ins\r\n\t\t\t                    DEALLOCATE ins",
                    "DROP TRIGGER trAddDeletedVariantToQueue",
                    "CREATE TRIGGER trAddDeletedVariantToQueue on tVariant\r\n\t\t                FOR UPDATE\r\n\t\t                AS        \r\n\t\t\t                DECLARE @kShopId INT\r\n\t\t\t                DECLARE @cType AS VARCHAR(50)\r\n\t\t\t                DECLARE @kWawiArtId INT\r\n\t\t\t                DECLARE @kSubWawiArtId INT\r\n\t\t\t                DECLARE @cShopArtId AS VARCHAR(255)\r\n\t\t\t\r\n\t\t\t                DECLARE ins CURSOR READ_ONLY FAST_FORWARD FOR SELECT inserted.kShopId, inserted.cType, inserted.kWawiArtId, inserted.kSubWawiArtId, inserted.cShopArtId FROM inserted WHERE inserted.cType = 'VakoArtikel' AND inserted.cStatus = 'Scheduled' AND (inserted.cAction = 'Del' OR inserted.cAction = 'Inactive')\r\n\t\t\t\t\r\n\t\t\t                OPEN ins \r\n\t\t\t                FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId\r\n\t\t\t\r\n\t\t\t\t                WHILE (@@FETCH_STATUS = 0) \t\t\t\t\t\t\r\n\t\t\t\t\t                BEGIN\r\n\t\t\t\t\t\t                BEGIN TRY\r\n\t\t\t\t\t\t\t                IF (NOT EXISTS (SELECT * FROM tDeletionQueue WHERE kShopId = @kShopId AND cType = @cType AND kWawiId = @kWawiArtId AND kSubWawiId = @kSubWawiArtId))\r\n\t\t\t\t\t\t\t\t                BEGIN\r\n\t\t\t\t\t\t\t\t\t                INSERT INTO tDeletionQueue (kShopId, cType, kWawiId, kSubWawiId, cShopId, dAddedToQueue) VALUES (@kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId, GETDATE()) \r\n\t\t\t\t\t\t\t\t                END\t\t\t\t\t\t \r\n\t\t\t\t\t\t                END TRY\r\n\t\t\t\t\t\t                BEGIN CATCH\r\n\t\t\t\t\t\t                END CATCH\t\t\t\t\t\r\n\t\t\t\t\t                FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId       \r\n\t\t\t\t\t                END \t\t\t\t            \r\n\t\t\t\t\t\t\r\n\t\t\t                CLOSE ins\r\n\t\t\t                DEALLOCATE ins",
                    "DROP TRIGGER trAddDeletedKategorieToQueue",
                    "CREATE TRIGGER trAddDeletedKategorieToQueue on tKategorie\r\n\t\t                FOR UPDATE\r\n\t\t                AS        \r\n\t\t\t                DECLARE @kShopId INT\r\n\t\t\t                DECLARE @cType AS VARCHAR(50)\r\n\t\t\t                DECLARE @kWawiKatId INT\r\n\t\t\t                DECLARE @cShopKatId AS VARCHAR(255)\r\n\t\t\t\r\n\t\t\t                DECLARE ins CURSOR READ_ONLY FAST_FORWARD FOR SELECT inserted.kShopId, inserted.cType, inserted.kWawiKatId, inserted.cShopKatId FROM inserted WHERE inserted.cType = 'Kategorie' AND inserted.cStatus = 'Scheduled' AND (inserted.cAction = 'Del' OR inserted.cAction = 'Inactive')\r\n\t\t\t\t\r\n\t\t\t                OPEN ins \r\n\t\t\t                FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiKatId, @cShopKatId\r\n\t\t\t\r\n\t\t\t\t                WHILE (@@FETCH_STATUS = 0) \t\t\t\t\t\t\r\n\t\t\t\t\t                BEGIN   \r\n\t\t\t\t\t\t                BEGIN TRY\r\n\t\t\t\t\t\t\t                IF (NOT EXISTS (SELECT * FROM tDeletionQueue WHERE kShopId = @kShopId AND cType = @cType AND kWawiId = @kWawiKatId))\r\n\t\t\t\t\t\t\t\t                BEGIN\r\n\t\t\t\t\t\t\t\t\t                INSERT INTO tDeletionQueue (kShopId, cType, kWawiId, cShopId, dAddedToQueue) VALUES (@kShopId, @cType, @kWawiKatId, @cShopKatId, GETDATE()) \r\n\t\t\t\t\t\t\t\t                END\t\t\t\t\t\t \r\n\t\t\t\t\t\t                END TRY\r\n\t\t\t\t\t\t                BEGIN CATCH\r\n\t\t\t\t\t\t                END CATCH\t\t\t\t\t\r\n\t\t\t\t\t                FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiKatId, @cShopKatId     \r\n\t\t\t\t\t                END \t\t\t\t            \r\n\t\t\t\t\t\t\r\n\t\t\t                CLOSE ins\r\n\t\t\t                DEALLOCATE ins",
                    "CREATE UNIQUE NONCLUSTERED INDEX tPortalNeu_Unique ON tPortalNeu\r\n                    (\r\n\t                    \"cMarketplace\",\r\n                        \"cEan\",\r\n                        \"cPortalId\"\r\n                        )",
                    "UPDATE tBestellung SET bFinished = 1 WHERE bCanceled = 1 OR (bPaid = 1 and bSend = 1)",
                    "CREATE TABLE tLog (\r\n\r\n                    \"kId\" INT PRIMARY KEY NONCLUSTERED IDENTITY,\r\n                    \"kLogType\" TINYINT NOT NULL,\r\n                    \"dOccurred\" DATETIME NOT NULL DEFAULT GETDATE(),\r\n                    \"cMessage\" VARCHAR(8000) NOT NULL,\r\n                    \"kMarketplaceId\" TINYINT NULL,\r\n                    \"kShopId\" INT NULL,\r\n                    \"cShopName\" VARCHAR(200) NULL,\r\n                    \"bUploaded\" BIT NOT NULL DEFAULT '0'\r\n                    )"
                }
            },
            {
                "2.1.0.32", new List<string>
                {
                    "DROP PROCEDURE draderel_spOptimizeDatabase",
                    "DROP PROCEDURE draderel_spShrinkDatabase",
                    "DROP TRIGGER trAddVariantArtikelToQueue",
                    "DROP TRIGGER trDeleteOnArtikel",
                    "CREATE TRIGGER trDeleteOnArtikel on tArtikel\r\n                        FOR DELETE\r\n                        AS\r\n                            DECLARE @kPk INT\r\n                            DECLARE @kShopId INT\r\n                            DECLARE @cType VARCHAR(50)\r\n        \r\n                            DECLARE del8 CURSOR READ_ONLY FAST_FORWARD FOR SELECT deleted.kWawiArtId, deleted.kShopId, deleted.cType FROM deleted\r\n    \t\t\r\n                            OPEN del8 \r\n                            FETCH NEXT FROM del8 INTO @kPk, @kShopId, @cType\r\n        \r\n\t\t                        WHILE (@@FETCH_STATUS = 0) \t\t\t\t\t\t\r\n\t\t                            BEGIN              \r\n                                    IF(@cType = 'Artikel')\r\n                                        BEGIN\r\n\t\t\t\t\t\t                    IF NOT EXISTS (SELECT * FROM tArtikel WHERE kWawiArtId = @kPk AND kShopId = @kShopId AND cType = 'Artikel')\r\n\t\t\t\t\t\t\t                    BEGIN\r\n\t\t\t\t\t\t\t\t                    DELETE FROM tArtikel              WHERE kWawiArtId = @kPk AND kShopId = @kShopId AND cType != @cType\r\n\t\t\t\t\t\t\t\t                    DELETE FROM tMapping              WHERE kArtId     = @kPk AND kShopId = @kShopId\r\n\t\t\t\t\t\t\t\t                    DELETE FROM tArtikelbeschreibung  WHERE kWawiArtId = @kPk AND kShopId = @kShopId  \r\n\t\t\t\t\t\t\t\t                    DELETE FROM tVariant              WHERE kWawiArtId = @kPk AND kShopId = @kShopId \r\n\t\t\t\t\t\t\t                    END\r\n                                        END                                                                            \t\t\r\n                                    FETCH NEXT FROM del8 INTO @kPk, @kShopId, @cType\t\t        \r\n\t\t                            END \t\t\t\t            \r\n                    \r\n                            CLOSE del8\r\n                            DEALLOCATE del8",
                    "DROP TRIGGER trAddDeletedArtikelToList",
                    "CREATE TRIGGER trAddDeletedArtikelToList on tArtikel\r\n\t\t                FOR DELETE\r\n\t\t                AS        \r\n\t\t\t                DECLARE @kShopId INT\r\n\t\t\t                DECLARE @bPlayground BIT\r\n\t\t\t                DECLARE @kWawiArtId INT\r\n\t\t\t                DECLARE @kSubWawiArtId INT\r\n\t\t\t\r\n\t\t\t                DECLARE ins CURSOR READ_ONLY FAST_FORWARD FOR SELECT deleted.kShopId, deleted.bPlayground, deleted.kWawiArtId, deleted.kSubWawiArtId FROM deleted WHERE deleted.cType = 'Artikel'\r\n\t\t\t\t\r\n\t\t\t                OPEN ins \r\n\t\t\t                FETCH NEXT FROM ins INTO @kShopId, @bPlayground, @kWawiArtId, @kSubWawiArtId\r\n\t\t\t\r\n\t\t\t\t                WHILE (@@FETCH_STATUS = 0) \t\t\t\t\t\t\r\n\t\t\t\t\t                BEGIN  \r\n\t\t\t\t\t\t                IF NOT EXISTS (SELECT * FROM tArtikel WHERE kWawiArtId = @kWawiArtId AND kShopId = @kShopId AND cType = 'Artikel')\r\n\t\t\t\t\t\t\t                BEGIN\r\n                                                BEGIN TRY\r\n\t\t\t\t\t\t\t\t                    INSERT INTO tDeletedObjects (kShopId, bPlayground, cType, kWawiArtId, kSubWawiArtId, dDeletionDate) VALUES (@kShopId, @bPlayground, 'Artikel', @kWawiArtId, @kSubWawiArtId, GETDATE() )     \r\n                                                END TRY\r\n\t\t\t\t\t\t\t\t                BEGIN CATCH\r\n\t\t\t\t\t\t\t\t                END CATCH\t\t\t\t\t\t\t                \r\n                                            END\t\t\t                    \t\t\r\n\t\t\t\t\t\t                FETCH NEXT FROM ins INTO @kShopId, @bPlayground, @kWawiArtId, @kSubWawiArtId     \r\n\t\t\t\t\t                END \t\t\t\t            \r\n\t\t\t\t\t\t\r\n\t\t\t                CLOSE ins\r\n\t\t\t                DEALLOCATE ins",
                    "DROP TRIGGER trAddDeletedVariantToList",
                    "CREATE TRIGGER trAddDeletedVariantToList on tVariant\r\n\t\t                FOR DELETE\r\n\t\t                AS        \r\n\t\t\t                DECLARE @kShopId INT\r\n\t\t\t                DECLARE @bPlayground BIT\r\n\t\t\t                DECLARE @kWawiArtId INT\r\n\t\t\t                DECLARE @kSubWawiArtId INT\r\n\t\t\t                DECLARE @kSubSubWawiArtId INT\r\n\t\t\t\r\n\t\t\t                DECLARE ins CURSOR READ_ONLY FAST_FORWARD FOR SELECT deleted.kShopId, deleted.bPlayground, deleted.kWawiArtId, deleted.kSubWawiArtId, deleted.kSubSubWawiArtId FROM deleted WHERE deleted.cType = 'VakoArtikel'\r\n\t\t\t\t\r\n\t\t\t                OPEN ins \r\n\t\t\t                FETCH NEXT FROM ins INTO @kShopId, @bPlayground, @kWawiArtId, @kSubWawiArtId, @kSubSubWawiArtId\r\n\t\t\t\r\n\t\t\t\t                WHILE (@@FETCH_STATUS = 0) \t\t\t\t\t\t\r\n\t\t\t\t\t                BEGIN  \r\n\t\t\t\t\t\t                IF NOT EXISTS (SELECT * FROM tVariant WHERE kWawiArtId = @kWawiArtId AND kShopId = @kShopId AND cType = 'VakoArtikel' AND kSubWawiArtId = @kSubWawiArtId)\r\n\t\t\t\t\t\t\t                BEGIN\r\n                                                BEGIN TRY\r\n\t\t\t\t\t\t\t\t                    INSERT INTO tDeletedObjects (kShopId, bPlayground, cType, kWawiArtId, kSubWawiArtId, kSubSubWawiArtId, dDeletionDate) VALUES (@kShopId, @bPlayground, 'VakoArtikel', @kWawiArtId, @kSubWawiArtId, @kSubSubWawiArtId, GETDATE())     \r\n                                                END TRY\r\n\t\t\t\t\t\t\t\t                BEGIN CATCH\r\n\t\t\t\t\t\t\t\t                END CATCH\t\t\t\t\t\t\t                \r\n                                            END\t\t\t                    \t\t\r\n\t\t\t\t\t\t                FETCH NEXT FROM ins INTO @kShopId, @bPlayground, @kWawiArtId, @kSubWawiArtId, @kSubSubWawiArtId      \r\n\t\t\t\t\t                END \t\t\t\t            \r\n\t\t\t\t\t\t\r\n\t\t\t                CLOSE ins\r\n\t\t\t                DEALLOCATE ins",
                    "TRUNCATE TABLE tDeletionQueue",
                    "TRUNCATE TABLE tStorage",
                    "CREATE UNIQUE NONCLUSTERED INDEX tDeletionQueue_Unique ON tDeletionQueue (\"kShopId\", \"cType\", \"kWawiId\", \"kSubWawiId\", \"cOption1\", \"cOption2\")",
                    "CREATE UNIQUE NONCLUSTERED INDEX tArtikel_Unique ON tArtikel (\"kShopId\", \"cType\", \"kWawiArtId\", \"kSubWawiArtId\", \"bPlayground\")",
                    "ALTER TABLE tStorage ALTER COLUMN cLink VARCHAR (150) NULL",
                    "CREATE PROCEDURE [dbo].[draderel_spTempSwitchInterface]\r\n                        AS\r\n                            UPDATE [dbo].[tEinstellungenShop] SET [dbo].[tEinstellungenShop].[cValue] = CAST(REPLACE(CAST([dbo].[tEinstellungenShop].[cValue] AS VARCHAR(MAX)),', Interface',', Common') AS TEXT) WHERE [dbo].[tEinstellungenShop].[cValue] LIKE '%, Interface%'\r\n                            UPDATE [dbo].[tEinstellungenShop] SET [dbo].[tEinstellungenShop].[cValue] = CAST(REPLACE(CAST([dbo].[tEinstellungenShop].[cValue] as VARCHAR(MAX)), 'Draderel.Interface.', 'Draderel.Common.Interface.') AS TEXT) WHERE [dbo].[tEinstellungenShop].[cValue] LIKE '%Draderel.Interface.%'\r\n                            UPDATE [dbo].[tEinstellungen] SET [dbo].[tEinstellungen].[cValue] = CAST(REPLACE(CAST([dbo].[tEinstellungen].[cValue] AS VARCHAR(MAX)),', Interface',', Common') AS TEXT) WHERE [dbo].[tEinstellungen].[cValue] LIKE '%, Interface%'\r\n                            UPDATE [dbo].[tEinstellungen] SET [dbo].[tEinstellungen].[cValue] = CAST(REPLACE(CAST([dbo].[tEinstellungen].[cValue] AS VARCHAR(MAX)), 'Draderel.Interface.', 'Draderel.Common.Interface.') AS TEXT) WHERE [dbo].[tEinstellungen].[cValue] LIKE '%Draderel.Interface.%'",
                    "EXEC [dbo].[draderel_spTempSwitchInterface]",
                    "DROP TRIGGER trAddDeletedArtikelToQueue",
                    "CREATE TRIGGER trAddDeletedArtikelToQueue on tArtikel\r\n\t\t                    FOR UPDATE\r\n\t\t                    AS        \r\n\t\t\t                    DECLARE @kShopId INT\r\n\t\t\t                    DECLARE @cType AS VARCHAR(50)\r\n\t\t\t                    DECLARE @kWawiArtId INT\r\n\t\t\t                    DECLARE @kSubWawiArtId INT\r\n\t\t\t                    DECLARE @cShopArtId AS VARCHAR(255)\r\n\t\t\t\r\n\t\t\t                    DECLARE ins CURSOR READ_ONLY FAST_FORWARD FOR SELECT inserted.kShopId, inserted.cType, inserted.kWawiArtId, inserted.kSubWawiArtId, inserted.cShopArtId FROM inserted WHERE inserted.cType = 'Artikel' AND inserted.cStatus = 'Scheduled' AND (inserted.cAction = 'Del' OR inserted.cAction = 'Inactive')\r\n\t\t\t\t\r\n\t\t\t                    OPEN ins \r\n\t\t\t                    FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId\r\n\t\t\t\r\n\t\t\t\t                    WHILE (@@FETCH_STATUS = 0) \t\t\t\t\t\t\r\n\t\t\t\t\t                    BEGIN      \r\n\t\t\t\t\t\t                    BEGIN TRY\r\n\t\t\t\t\t\t\t                    IF (NOT EXISTS (SELECT * FROM tDeletionQueue WHERE kShopId = @kShopId AND cType = @cType AND kWawiId = @kWawiArtId AND kSubWawiId = @kSubWawiArtId))\r\n\t\t\t\t\t\t\t\t                    BEGIN\r\n\t\t\t\t\t\t\t\t\t                    INSERT INTO tDeletionQueue (kShopId, cType, kWawiId, kSubWawiId, cShopId, dAddedToQueue) VALUES (@kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId, GETDATE()) \t\r\n\t\t\t\t\t\t\t\t                    END\t\t\t\t\t\t \r\n\t\t\t\t\t\t                    END TRY\r\n\t\t\t\t\t\t                    BEGIN CATCH\r\n\t\t\t\t\t\t                    END CATCH\t\t\t\t\t\r\n\t\t\t\t\t                    FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId       \r\n\t\t\t\t\t                    END \t\t\t\t            \r\n\t\t\t\t\t\t\r\n\t\t\t                    CLOSE ins\r\n\t\t\t                    DEALLOCATE ins",
                    "DROP TRIGGER trAddDeletedVariantToQueue",
                    "CREATE TRIGGER trAddDeletedVariantToQueue on tVariant\r\n\t\t                FOR UPDATE\r\n\t\t                AS        \r\n\t\t\t                DECLARE @kShopId INT\r\n\t\t\t                DECLARE @cType AS VARCHAR(50)\r\n\t\t\t                DECLARE @kWawiArtId INT\r\n\t\t\t                DECLARE @kSubWawiArtId INT\r\n\t\t\t                DECLARE @cShopArtId AS VARCHAR(255)\r\n\t\t\t\r\n\t\t\t                DECLARE ins CURSOR READ_ONLY FAST_FORWARD FOR SELECT inserted.kShopId, inserted.cType, inserted.kWawiArtId, inserted.kSubWawiArtId, inserted.cShopArtId FROM inserted WHERE inserted.cType = 'VakoArtikel' AND inserted.cStatus = 'Scheduled' AND (inserted.cAction = 'Del' OR inserted.cAction = 'Inactive')\r\n\t\t\t\t\r\n\t\t\t                OPEN ins \r\n\t\t\t                FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId\r\n\t\t\t\r\n\t\t\t\t                WHILE (@@FETCH_STATUS = 0) \t\t\t\t\t\t\r\n\t\t\t\t\t                BEGIN\r\n\t\t\t\t\t\t                BEGIN TRY\r\n\t\t\t\t\t\t\t                IF (NOT EXISTS (SELECT * FROM tDeletionQueue WHERE kShopId = @kShopId AND cType = @cType AND kWawiId = @kWawiArtId AND kSubWawiId = @kSubWawiArtId))\r\n\t\t\t\t\t\t\t\t                BEGIN\r\n\t\t\t\t\t\t\t\t\t                INSERT INTO tDeletionQueue (kShopId, cType, kWawiId, kSubWawiId, cShopId, dAddedToQueue) VALUES (@kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId, GETDATE()) \r\n\t\t\t\t\t\t\t\t                END\t\t\t\t\t\t \r\n\t\t\t\t\t\t                END TRY\r\n\t\t\t\t\t\t                BEGIN CATCH\r\n\t\t\t\t\t\t                END CATCH\t\t\t\t\t\r\n\t\t\t\t\t                FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiArtId, @kSubWawiArtId, @cShopArtId       \r\n\t\t\t\t\t                END \t\t\t\t            \r\n\t\t\t\t\t\t\r\n\t\t\t                CLOSE ins\r\n\t\t\t                DEALLOCATE ins",
                    "DROP TRIGGER trAddDeletedKategorieToQueue",
                    "CREATE TRIGGER trAddDeletedKategorieToQueue on tKategorie\r\n\t\t                FOR UPDATE\r\n\t\t                AS        \r\n\t\t\t                DECLARE @kShopId INT\r\n\t\t\t                DECLARE @cType AS VARCHAR(50)\r\n\t\t\t                DECLARE @kWawiKatId INT\r\n\t\t\t                DECLARE @cShopKatId AS VARCHAR(255)\r\n\t\t\t\r\n\t\t\t                DECLARE ins CURSOR READ_ONLY FAST_FORWARD FOR SELECT inserted.kShopId, inserted.cType, inserted.kWawiKatId, inserted.cShopKatId FROM inserted WHERE inserted.cType = 'Kategorie' AND inserted.cStatus = 'Scheduled' AND (inserted.cAction = 'Del' OR inserted.cAction = 'Inactive')\r\n\t\t\t\t\r\n\t\t\t                OPEN ins \r\n\t\t\t                FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiKatId, @cShopKatId\r\n\t\t\t\r\n\t\t\t\t                WHILE (@@FETCH_STATUS = 0) \t\t\t\t\t\t\r\n\t\t\t\t\t                BEGIN   \r\n\t\t\t\t\t\t                BEGIN TRY\r\n\t\t\t\t\t\t\t                IF (NOT EXISTS (SELECT * FROM tDeletionQueue WHERE kShopId = @kShopId AND cType = @cType AND kWawiId = @kWawiKatId))\r\n\t\t\t\t\t\t\t\t                BEGIN\r\n\t\t\t\t\t\t\t\t\t                INSERT INTO tDeletionQueue (kShopId, cType, kWawiId, cShopId, dAddedToQueue) VALUES (@kShopId, @cType, @kWawiKatId, @cShopKatId, GETDATE()) \r\n\t\t\t\t\t\t\t\t                END\t\t\t\t\t\t \r\n\t\t\t\t\t\t                END TRY\r\n\t\t\t\t\t\t                BEGIN CATCH\r\n\t\t\t\t\t\t                END CATCH\t\t\t\t\t\r\n\t\t\t\t\t                FETCH NEXT FROM ins INTO @kShopId, @cType, @kWawiKatId, @cShopKatId     \r\n\t\t\t\t\t                END \t\t\t\t            \r\n\t\t\t\t\t\t\r\n\t\t\t                CLOSE ins\r\n\t\t\t                DEALLOCATE ins",
                    "CREATE UNIQUE NONCLUSTERED INDEX tPortalNeu_Unique ON tPortalNeu\r\n                    (\r\n\t                    \"cMarketplace\",\r\n                        \"cEan\",\r\n                        \"cPortalId\"\r\n                        )",
                    "UPDATE tBestellung SET bFinished = 1 WHERE bCanceled = 1 OR (bPaid = 1 AND bSend = 1)",
                    "CREATE TABLE tLog (\r\n\r\n                    \"kId\" INT PRIMARY KEY NONCLUSTERED IDENTITY,\r\n                    \"kLogType\" TINYINT NOT NULL,\r\n                    \"dOccurred\" DATETIME NOT NULL DEFAULT GETDATE(),\r\n                    \"cMessage\" VARCHAR(8000) NOT NULL,\r\n                    \"kMarketplaceId\" TINYINT NULL,\r\n                    \"kShopId\" INT NULL,\r\n                    \"cShopName\" VARCHAR(200) NULL,\r\n                    \"bUploaded\" BIT NOT NULL DEFAULT '0'\r\n                    )"
                }
            },
            {
                "2.1.0.22", new List<string>
                {
                    "DROP TRIGGER trDeleteOnArtikel",
                    "DELETE FROM tArtikel WHERE cAction IS NULL",
                    "DELETE FROM tKategorie WHERE cAction IS NULL",
                    "DELETE FROM tVariant WHERE cAction IS NULL",
                    "DROP TRIGGER trDeleteOnArtikel",
                    "CREATE TRIGGER trDeleteOnArtikel on tArtikel\r\n                        FOR DELETE\r\n                        AS\r\n                            DECLARE @kPk INT\r\n                            DECLARE @kShopId INT\r\n                            DECLARE @cType VARCHAR(50)\r\n\r\n                            DECLARE del8 CURSOR READ_ONLY FAST_FORWARD FOR SELECT deleted.kWawiArtId, deleted.kShopId, deleted.cType FROM deleted\r\n\r\n                            OPEN del8\r\n                            FETCH NEXT FROM del8 INTO @kPk, @kShopId, @cType\r\n\r\n                                WHILE (@@FETCH_STATUS = 0)\r\n                                    BEGIN\r\n                                    IF(@cType = 'Artikel')\r\n                                        BEGIN\r\n                                            DELETE FROM tArtikel              WHERE kWawiArtId = @kPk AND kShopId = @kShopId AND cType != @cType\r\n                                            DELETE FROM tMapping              WHERE kArtId     = @kPk AND kShopId = @kShopId\r\n                                            DELETE FROM tArtikelbeschreibung  WHERE kWawiArtId = @kPk AND kShopId = @kShopId\r\n                                            DELETE FROM tVariant              WHERE kWawiArtId = @kPk AND kShopId = @kShopId\r\n                                        END\r\n                                    FETCH NEXT FROM del8 INTO @kPk, @kShopId, @cType\r\n                                    END\r\n\r\n                            CLOSE del8\r\n                            DEALLOCATE del8",
                    "DELETE FROM tEinstellungen WHERE kId IN\r\n                                  (\r\n                                    SELECT T1.kId FROM tEinstellungen T1, tEinstellungen T2\r\n                                    WHERE T1.cGroup = T2.cGroup AND T1.cKey = T2.cKey AND T1.kId > T2.kId\r\n                                  )",
                    "DELETE FROM tEinstellungenShop WHERE kId IN\r\n                                  (\r\n                                    SELECT T1.kId FROM tEinstellungenShop T1, tEinstellungenShop T2\r\n                                    WHERE T1.kShopId = T2.kShopId AND T1.cGroup = T2.cGroup AND T1.cKey = T2.cKey AND T1.cGroup != 'ShopAccess' AND T1.kId > T2.kId\r\n                                  )",
                    "DELETE FROM tEinstellungenArtikel WHERE kId IN\r\n                                  (\r\n                                    SELECT T1.kId FROM tEinstellungenArtikel T1, tEinstellungenArtikel T2\r\n                                    WHERE T1.kShopId = T2.kShopId AND T1.kWawiArtId = T2.kWawiArtId AND T1.cGroup = T2.cGroup AND T1.cKey = T2.cKey AND T1.kId > T2.kId\r\n                                  )",
                    "DELETE FROM tEinstellungenKategorie WHERE kId IN\r\n                                  (\r\n                                    SELECT T1.kId FROM tEinstellungenKategorie T1, tEinstellungenKategorie T2\r\n                                    WHERE T1.kShopId = T2.kShopId AND T1.kWawiKatId = T2.kWawiKatId AND T1.cGroup = T2.cGroup AND T1.cKey = T2.cKey AND T1.kId > T2.kId\r\n                                  )",
                    "DELETE FROM tEinstellungenMarketplace WHERE kId IN\r\n                                  (\r\n                                    SELECT T1.kId FROM tEinstellungenMarketplace T1, tEinstellungenMarketplace T2\r\n                                    WHERE T1.kMarketplaceId = T2.kMarketplaceId AND T1.cGroup = T2.cGroup AND T1.cKey = T2.cKey AND T1.kId > T2.kId\r\n                                  )"
                }
            },
            {
                "2.1.0.21", new List<string>
                {
                    "DROP TRIGGER trDeleteOnArtikel",
                    "DELETE FROM tArtikel WHERE cAction IS NULL",
                    "DELETE FROM tKategorie WHERE cAction IS NULL",
                    "DELETE FROM tVariant WHERE cAction IS NULL",
                    "DROP TRIGGER trDeleteOnArtikel",
                    "CREATE TRIGGER trDeleteOnArtikel on tArtikel\r\n                        FOR DELETE\r\n                        AS\r\n                            DECLARE @kPk INT\r\n                            DECLARE @kShopId INT\r\n                            DECLARE @cType VARCHAR(50)\r\n\r\n                            DECLARE del8 CURSOR READ_ONLY FAST_FORWARD FOR SELECT deleted.kWawiArtId, deleted.kShopId, deleted.cType FROM deleted\r\n\r\n                            OPEN del8\r\n                            FETCH NEXT FROM del8 INTO @kPk, @kShopId, @cType\r\n\r\n                                WHILE (@@FETCH_STATUS = 0)\r\n                                    BEGIN\r\n                                    IF(@cType = 'Artikel')\r\n                                        BEGIN\r\n                                            DELETE FROM tArtikel              WHERE kWawiArtId = @kPk AND kShopId = @kShopId AND cType != @cType\r\n                                            DELETE FROM tMapping              WHERE kArtId     = @kPk AND kShopId = @kShopId\r\n                                            DELETE FROM tArtikelbeschreibung  WHERE kWawiArtId = @kPk AND kShopId = @kShopId\r\n                                            DELETE FROM tVariant              WHERE kWawiArtId = @kPk AND kShopId = @kShopId\r\n                                        END\r\n                                    FETCH NEXT FROM del8 INTO @kPk, @kShopId, @cType\r\n                                    END\r\n\r\n                            CLOSE del8\r\n                            DEALLOCATE del8",
                    "DELETE FROM tEinstellungen WHERE kId IN\r\n                                  (\r\n                                    SELECT T1.kId FROM tEinstellungen T1, tEinstellungen T2\r\n                                    WHERE T1.cGroup = T2.cGroup AND T1.cKey = T2.cKey AND T1.kId > T2.kId\r\n                                  )",
                    "DELETE FROM tEinstellungenShop WHERE kId IN\r\n                                  (\r\n                                    SELECT T1.kId FROM tEinstellungenShop T1, tEinstellungenShop T2\r\n                                    WHERE T1.kShopId = T2.kShopId AND T1.cGroup = T2.cGroup AND T1.cKey = T2.cKey AND T1.cGroup != 'ShopAccess' AND T1.kId > T2.kId\r\n                                  )",
                    "DELETE FROM tEinstellungenArtikel WHERE kId IN\r\n                                  (\r\n                                    SELECT T1.kId FROM tEinstellungenArtikel T1, tEinstellungenArtikel T2\r\n                                    WHERE T1.kShopId = T2.kShopId AND T1.kWawiArtId = T2.kWawiArtId AND T1.cGroup = T2.cGroup AND T1.cKey = T2.cKey AND T1.kId > T2.kId\r\n                                  )",
                    "DELETE FROM tEinstellungenKategorie WHERE kId IN\r\n                                  (\r\n                                    SELECT T1.kId FROM tEinstellungenKategorie T1, tEinstellungenKategorie T2\r\n                                    WHERE T1.kShopId = T2.kShopId AND T1.kWawiKatId = T2.kWawiKatId AND T1.cGroup = T2.cGroup AND T1.cKey = T2.cKey AND T1.kId > T2.kId\r\n                                  )",
                    "DELETE FROM tEinstellungenMarketplace WHERE kId IN\r\n                                  (\r\n                                    SELECT T1.kId FROM tEinstellungenMarketplace T1, tEinstellungenMarketplace T2\r\n                                    WHERE T1.kMarketplaceId = T2.kMarketplaceId AND T1.cGroup = T2.cGroup AND T1.cKey = T2.cKey AND T1.kId > T2.kId\r\n                                  )"
                }
            },
            {
                "2.1.0.15", new List<string>
                {
                    "ALTER TABLE tStorage ALTER COLUMN cHash VARCHAR(255) NULL"
                }
            },
            {
                "2.1.0.14", new List<string>
                {
                    "ALTER TABLE tStorage ALTER COLUMN cHash VARCHAR(255) NULL"
                }
            },
            {
                "2.1.0.7", new List<string>
                {
                    "ALTER TABLE tArtikel ALTER COLUMN cAction VARCHAR(20) NULL",
                    "ALTER TABLE tVariant ALTER COLUMN cAction VARCHAR(20) NULL",
                    "ALTER TABLE tKategorie ALTER COLUMN cAction VARCHAR(20) NULL"
                }
            },
            {
                "2.1.0.6", new List<string>
                {
                    "ALTER TABLE tBestellung ALTER COLUMN cShopArtIds VARCHAR(5000)"
                }
            },
            {
                "2.1.0.4", new List<string>
                {
                    "CREATE NONCLUSTERED INDEX _dta_index_tTask_nc1 ON tTask\r\n                    (\r\n\t                    \"kShopId\" ASC,\r\n                        \"cType\" ASC,\r\n                        \"cSyncType\" ASC,\r\n                        \"cModulo\" ASC\r\n                    )\r\n                    WITH\r\n                    (\r\n                        SORT_IN_TEMPDB = OFF,\r\n                        IGNORE_DUP_KEY = OFF,\r\n                        DROP_EXISTING = OFF,\r\n                        ONLINE = OFF\r\n                    ) ON [PRIMARY]",
                    "CREATE NONCLUSTERED INDEX _dta_index_tVariant_nc1 ON tVariant\r\n                    (\r\n\t                    \"bPlayground\" ASC,\r\n                        \"kWawiArtId\" ASC,\r\n                        \"kSubWawiArtId\" ASC,\r\n                        \"kSubSubWawiArtId\" ASC,\r\n                        \"kShopId\" ASC,\r\n                        \"cType\" ASC\r\n                    )\r\n                    INCLUDE\r\n                    (\r\n                        \"kId\",\r\n                        \"cShopArtId\",\r\n                        \"cMessage\",\r\n                        \"dLastCheck\",\r\n                        \"dLatestNextCheck\",\r\n                        \"cHash\",\r\n                        \"kBestand\",\r\n                        \"fFinalPreis\",\r\n                        \"cAction\",\r\n                        \"cError\",\r\n                        \"dSuppressUntil\",\r\n                        \"kErrorCount\",\r\n                        \"cErrorCodes\",\r\n                        \"cFlags\"\r\n                    )\r\n                    WITH\r\n                    (\r\n                        SORT_IN_TEMPDB = OFF,\r\n                        IGNORE_DUP_KEY = OFF,\r\n                        DROP_EXISTING = OFF,\r\n                        ONLINE = OFF\r\n                    ) ON [PRIMARY]",
                    "CREATE CLUSTERED INDEX _dta_index_tEinstellungenShop ON tEinstellungenShop\r\n                    (\r\n\t                    \"kShopId\" ASC\r\n                    )",
                    "DROP INDEX _dta_index_tArtikel ON tArtikel",
                    "CREATE CLUSTERED INDEX _dta_index_tArtikel ON tArtikel\r\n                    (\r\n                        \"kWawiArtId\" ASC,\r\n                        \"kShopId\" ASC,\r\n                        \"bPlayground\" ASC,\r\n                        \"cStatus\" ASC,\r\n                        \"cType\" ASC,\r\n                        \"dLatestNextCheck\" ASC\r\n                    )",
                    "CREATE NONCLUSTERED INDEX _dta_index_tArtikel_nc1 ON tArtikel\r\n                    (\r\n\t                    \"bPlayground\" ASC,\r\n                        \"kSubWawiArtId\" ASC,\r\n                        \"kShopId\" ASC,\r\n                        \"cArtNr\" ASC,\r\n                        \"cType\" ASC,\r\n                        \"cStatus\" ASC\r\n                    )\r\n                    INCLUDE\r\n                    (\r\n                        \"kId\",\r\n                        \"kWawiArtId\",\r\n                        \"cShopArtId\",\r\n                        \"cMessage\",\r\n                        \"dLastCheck\",\r\n                        \"dLatestNextCheck\",\r\n                        \"cHash\",\r\n                        \"kBestand\",\r\n                        \"fFinalPreis\",\r\n                        \"cAction\",\r\n                        \"cError\",\r\n                        \"kPosition\",\r\n                        \"dSuppressUntil\",\r\n                        \"dLastProcess\",\r\n                        \"kErrorCount\",\r\n                        \"cEan\",\r\n                        \"cErrorCodes\",\r\n                        \"cHashArtikel\",\r\n                        \"cFlags\",\r\n                        \"dLastError\"\r\n                    )\r\n                    WITH\r\n                    (\r\n                        SORT_IN_TEMPDB = OFF,\r\n                        IGNORE_DUP_KEY = OFF,\r\n                        DROP_EXISTING = OFF,\r\n                        ONLINE = OFF\r\n                    ) ON [PRIMARY];"
                }
            },
            {
                "2.0.4.1", new List<string>
                {
                    "ALTER TABLE tEinstellungen ALTER COLUMN cValue TEXT NULL"
                }
            }
        };

        #endregion
    }
}
