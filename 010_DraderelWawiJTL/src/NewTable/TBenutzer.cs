/*
 * Maps rows of the tbenutzer user table and provides a dedicated application user in the database
 * reached through a shop's stored settings. GetOrCreateUnicornBenutzer connects with those
 * settings and returns the user with the fixed login if it exists. Otherwise it inserts the user
 * with a fresh salt, a rights row, a company link per TMandant row and an admin group assignment.
 * Finally it sets the password hash through RestoreUnicornBenutzerpass, which must run after the
 * insert because the hash is computed from the salt stored in the row.
 */
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Utils;
using System;

namespace Draderel.Wawi.JTL.NewTable
{
    [System.Serializable]
    public sealed class TBenutzer : WawiTable
    {
        #region Columns

        /// <summary>
        /// ID is position 0; the order must match RegisterColumns.
        /// </summary>
        public enum Columns
        {
            ID = 0,
            Login,
            Passwort,
            Name,
            Firma,
            Tel,
            EMail,
            Abteilung,
            Fax,
            Mobil,
            Hinweis,
            Salt
        }

        #endregion

        #region Constants

        /// <summary>
        /// The fixed login is how both GetOrCreateUnicornBenutzer and the password update find the
        /// row.
        /// </summary>
        private const string unicornBenutzerName = "Unicorn 2";
        private const string unicornBenutzerLogin = "Draderel";
        /// <summary>
        /// Clear password from which RestoreUnicornBenutzerpass computes the stored hash; it is
        /// sent as a SQL parameter.
        /// </summary>
        private const string unicornBenutzerPass = "USER_PASSWORD_PLACEHOLDER";

        #endregion

        public TBenutzer()
            : base(typeof(Columns))
        {
        }

        public override string TableName
        {
            get { return "tbenutzer"; }
        }

        public string Login
        {
            get { return (string)this[(int)Columns.Login]; }
            set { this[(int)Columns.Login] = value; }
        }

        public string Passwort
        {
            get { return (string)this[(int)Columns.Passwort]; }
            set { this[(int)Columns.Passwort] = value; }
        }

        public string Name
        {
            get { return (string)this[(int)Columns.Name]; }
            set { this[(int)Columns.Name] = value; }
        }

        public int Firma
        {
            get { return GetValue<int>((int)Columns.Firma); }
            set { this[(int)Columns.Firma] = value; }
        }

        public string Tel
        {
            get { return (string)this[(int)Columns.Tel]; }
            set { this[(int)Columns.Tel] = value; }
        }

        public string EMail
        {
            get { return (string)this[(int)Columns.EMail]; }
            set { this[(int)Columns.EMail] = value; }
        }

        public string Abteilung
        {
            get { return (string)this[(int)Columns.Abteilung]; }
            set { this[(int)Columns.Abteilung] = value; }
        }

        public string Fax
        {
            get { return (string)this[(int)Columns.Fax]; }
            set { this[(int)Columns.Fax] = value; }
        }

        public string Mobil
        {
            get { return (string)this[(int)Columns.Mobil]; }
            set { this[(int)Columns.Mobil] = value; }
        }

        public string Hinweis
        {
            get { return (string)this[(int)Columns.Hinweis]; }
            set { this[(int)Columns.Hinweis] = value; }
        }

        /// <summary>
        /// Nullable Guid. The SQL hash converts it to text, so under SQL Server's default null
        /// handling a null salt makes the concatenation, and so the stored hash, null.
        /// </summary>
        public Guid? Salt
        {
            get { return (Guid?)this[(int)Columns.Salt]; }
            set { this[(int)Columns.Salt] = value; }
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kBenutzer");
            RegisterColumn((int)Columns.Login, "cLogin");
            RegisterColumn((int)Columns.Passwort, "cPasswort");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Firma, "kFirma");
            RegisterColumn((int)Columns.Tel, "cTel");
            RegisterColumn((int)Columns.EMail, "cEMail");
            RegisterColumn((int)Columns.Abteilung, "cAbteilung");
            RegisterColumn((int)Columns.Fax, "cFax");
            RegisterColumn((int)Columns.Mobil, "cMobil");
            RegisterColumn((int)Columns.Hinweis, "cHinweis");
            RegisterColumn((int)Columns.Salt, "iSalt");
        }

        /// <summary>
        /// Loads the shop's settings, builds a connection to a fixed database name and recomputes
        /// the password hash in SQL. Errors are logged as warnings and not rethrown, so a failed
        /// run leaves cPasswort as it was.
        /// </summary>
        public static void RestoreUnicornBenutzerpass(DatabaseConnector unicorn, UShop ushop)
        {
            try
            {
                var setting = unicorn.LoadSettings(ushop);
                // Every connection field is copied from the loaded settings except Database.
                // GetOrCreateUnicornBenutzer builds the same object, so the two must be changed
                // together.
                var wawiAccess = new JTLAccess
                {
                    CommandTimeout = setting.JtlAccess.CommandTimeout,
                    Company = setting.JtlAccess.Company,
                    Database = "eazybusiness",
                    Instance = setting.JtlAccess.Instance,
                    MaxPoolSize = setting.JtlAccess.MaxPoolSize,
                    MinPoolSize = setting.JtlAccess.MinPoolSize,
                    Password = setting.JtlAccess.Password,
                    Pooling = setting.JtlAccess.Pooling,
                    User = setting.JtlAccess.User,
                };
                // The hash uses the iSalt already in the row, so the user must be inserted with a
                // salt before this runs. The password comes as a parameter (nvarchar); CONVERT keeps the
                // hashed text varchar, as it was with the password written into the SQL.
                DatabaseConnector.DoWith(wawi => wawi.ExecuteWithParameters("UPDATE tBenutzer SET cPasswort=master.dbo.fn_varbintohexsubstring(0, HASHBYTES('SHA1', CONVERT(varchar(255), iSalt)+'JTL'+CONVERT(varchar(255), @p0)), 1, 0) WHERE cLogin=@p1", unicornBenutzerPass, unicornBenutzerLogin), wawiAccess);
            }
            catch (System.Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// The result is assigned inside the DoWith callback and read after DoWith returns. This
        /// method has no catch of its own around the lookup or the inserts.
        /// </summary>
        public static TBenutzer GetOrCreateUnicornBenutzer(DatabaseConnector unicorn, UShop ushop)
        {
            TBenutzer result = null;
            var setting = unicorn.LoadSettings(ushop);
            var wawiAccess = new JTLAccess
            {
                CommandTimeout = setting.JtlAccess.CommandTimeout,
                Company = setting.JtlAccess.Company,
                Database = "eazybusiness",
                Instance = setting.JtlAccess.Instance,
                MaxPoolSize = setting.JtlAccess.MaxPoolSize,
                MinPoolSize = setting.JtlAccess.MinPoolSize,
                Password = setting.JtlAccess.Password,
                Pooling = setting.JtlAccess.Pooling,
                User = setting.JtlAccess.User,
            };
            DatabaseConnector.DoWith(wawi =>
            {
                var appUser = wawi.Select<TBenutzer>()
                    .Where(Columns.Login, unicornBenutzerLogin)
                    .ExecuteFirst();
                // Creation runs only when no row with the login exists. An existing user is
                // returned as is; its rights, links and password are not checked.
                if (appUser == null)
                {
                    // Passwort gets an initial value that RestoreUnicornBenutzerpass overwrites at
                    // the end. Salt gets a new Guid here because that hash reads it from the row.
                    appUser = new TBenutzer
                    {
                        Login = unicornBenutzerLogin,
                        Passwort = "PASSWORD_HASH_PLACEHOLDER",
                        Name = unicornBenutzerName,
                        Firma = 0,
                        Tel = CompanyConstants.marcossoftwareTelephone,
                        EMail = CompanyConstants.marcossoftwareMail,
                        Abteilung = "telmevik software",
                        Fax = CompanyConstants.marcossoftwareFax,
                        Hinweis = "JTL Wawi - Benutzer für Unicorn 2",
                        Salt = Guid.NewGuid(),
                    };
                    // The insert must come first, because appUser.Id, used after it, is the user
                    // key in the rights, company and group rows below.
                    wawi.Insert(appUser);

                    var rights = new TBenutzerrechte
                    {
                        Benutzer = (int)appUser.Id,
                        Rechte = 1008889
                    };
                    wawi.Insert(rights);
                    // The company defaults to id 1. A failed lookup is logged and keeps that
                    // default; a lookup that finds nothing sets firma to null, and the link below
                    // falls back to id 1.
                    var firma = new TFirma { Id = 1 };
                    try
                    {
                        // Settings are loaded again inside the guarded block, so a failure here
                        // only affects the company choice.
                        var jtlAccess = unicorn.LoadSettings(ushop).JtlAccess;
                        firma = wawi.Select<TFirma>().Where(TFirma.Columns.ID, jtlAccess.Company).ExecuteFirst();
                    }
                    catch (System.Exception e)
                    {
                        Log.Warning(e);
                    }
                    // Writes one TBenutzerFirma row per TMandant row, all with the same company;
                    // with no TMandant rows, no link is written.
                    foreach (var mandant in wawi.Select<Table.TMandant>().Execute())
                    {
                        var benutzerfirma = new Table.TBenutzerFirma
                        {
                            Benutzer = (int)appUser.Id,
                            Firma = (int)(firma?.Id ?? new TFirma { Id = 1 }.Id),
                            Mandant = (int)mandant.Id
                        };
                        wawi.Insert(benutzerfirma);
                    }

                    // Assigns the user to the first group with nIsAdmin = 1. DoCatched keeps a
                    // failure here, for example when no such group exists, from stopping the
                    // method.
                    ExceptionUtils.DoCatched(()=> wawi.Execute("INSERT INTO tRechtBenutzerGruppenZuordnung (kRechtBenutzerGruppe, kBenutzer) VALUES ((SELECT TOP 1 kRechtBenutzerGruppe FROM tRechtBenutzerGruppe WHERE nIsAdmin = 1), "+appUser.Id+")"));

                    // Runs last so the hash uses the salt stored by the insert; it opens its own
                    // connection built from the same settings.
                    RestoreUnicornBenutzerpass(unicorn, ushop);
                }
                result = appUser;

            }, wawiAccess);

            return result;
        }
    }
}
