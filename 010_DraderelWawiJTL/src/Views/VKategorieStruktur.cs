/*
 * Reads category rows from draderel_vKategorieStruktur, based on NewTable.WawiTable rather than
 * the old-schema base. It either converts a row into a TKategorie or searches categories by name.
 * Caching is switched off for this view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Wawi.JTL.Views
{
    /// <summary>
    /// The program's category view: active flag, parent and a sort position by level, sort number and name.
    /// </summary>
    [Serializable]
    public sealed class VKategorieStruktur : NewTable.WawiTable
    {
        public enum Columns
        {
            ID,
            OberKategorie,
            UnicornSort,
            Name,
            Ebene,
            Aktiv,
        }

        public VKategorieStruktur() : base(typeof(Columns))
        {
        }

        public override string TableName => "draderel_vKategorieStruktur";

        public long OberKategorie => GetValue<long>((int)Columns.OberKategorie);
        public int UnicornSort => GetValue<int>((int)Columns.UnicornSort);
        public string Name => GetValue<string>((int)Columns.Name);
        public int Ebene => GetValue<int>((int)Columns.Ebene);
        /// <summary>
        /// The flag stays raw text here; ToTKategorie turns it into a bool.
        /// </summary>
        public string Aktiv => GetValue<string>((int)Columns.Aktiv);

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kKategorie");
            RegisterColumn((int)Columns.OberKategorie, "kOberKategorie");
            RegisterColumn((int)Columns.UnicornSort, "kUnicornSort");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Ebene, "kEbene");
            RegisterColumn((int)Columns.Aktiv, "cAktiv");
        }

        /// <summary>
        /// Caching is switched off for this view.
        /// </summary>
        public override bool AllowCaching => false;

        public TKategorie ToTKategorie()
        {
            // Only "Y" counts as active; any other text, including null, gives false. Ebene is not
            // copied into the TKategorie.
            return new TKategorie { Id = Id, OberKategorie = OberKategorie, Aktiv = Aktiv == "Y", UnicornSort = UnicornSort, Name = Name };
        }

        /// <summary>
        /// Ids of the categories whose name contains the text.
        /// </summary>
        public static List<long> SearchKategorie(DatabaseConnector wawi, string needle)
        {
            // The needle is wrapped in % without escaping, so any % or _ it contains acts as a
            // wildcard. A null or empty needle gives "%%", which matches every category whose name
            // is not null.
            return wawi.Select<VKategorieStruktur>().Where(Columns.Name, "LIKE", "%" + needle + "%").Execute().Select(k => k.Id).ToList();
        }
    }
}
