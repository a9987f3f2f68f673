namespace Draderel.Common.Database
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using Draderel.Utils;

    /// <summary>
    /// Builds table-valued SQL parameters from lists of objects whose type carries the SqlType
    /// attribute.
    /// </summary>
    public static class CustomTypeGeneration
    {
        /// <summary>
        /// Generiert einen CustomType (instanzierter <see cref="DataSet"/>) aus einer Liste bestehend aus POCO-Objekten.
        /// Um diese allerdings verwenden zu können, müssen die Objekte mittels des Custom-<see cref="Attribute"/>s markiert sein.
        /// </summary>
        /// <typeparam name="T">der Typ/Container</typeparam>
        /// <param name="inputList">die Liste mit den POCO-Objekten, welche nach <see cref="DataSet"/> umgewandelt werden soll.</param>
        /// <returns>einen neuen <see cref="Parameter"/> object, welcher direkt in die Datenbankquery verwendet wird. Ob das Objekt <c>NULL</c> ist, ist vom Eingabetyp abhängig.</returns>
        /// <exception cref="Exception"> wird geworfen, wenn der Typ nicht nicht markiert ist.</exception>
        public static Parameter GenerateParameter<T>(List<T> inputList)
        {
            // in case of no values are found - return nothing
            if (inputList == null || inputList.Count == 0)
                return null;

            // CreateDataTable returns null for a type without SqlType, and the property access
            // below then throws a NullReferenceException instead of a clear error.
            var output = CreateDataTable(inputList);
            // Structured is the ADO.NET type for a table-valued parameter; TypeName has to match
            // the user-defined table type in the database.
            return new Parameter
            {
                Name = output.sqlType.ParamName,
                TypeName = output.sqlType.TypeName,
                Value = output.dataTable,
                Type = SqlDbType.Structured
            };
        }

        /// <summary>
        /// Generiert einen CustomType (instanzierter <see cref="DataSet"/>) aus einer Liste bestehend aus POCO-Objekten.
        /// Um diese allerdings verwenden zu können, müssen die Objekte mittels des Custom-<see cref="Attribute"/>s markiert sein.
        /// </summary>
        /// <typeparam name="T">der Typ/Container</typeparam>
        /// <param name="input">das POCO-Objekt, welches nach <see cref="DataSet"/> umgewandelt werden soll.</param>
        /// <returns>einen neuen <see cref="Parameter"/> object, welcher direkt in die Datenbankquery verwendet wird. Ob das Objekt <c>NULL</c> ist, ist vom Eingabetyp abhängig.</returns>
        /// <exception cref="Exception"> wird geworfen, wenn der Typ nicht nicht markiert ist.</exception>
        public static Parameter GenerateParameter<T>(T input)
        {
            // A null single item gives a null parameter, the same as an empty list.
            if (input == null)
                return null;
            // Wraps the item so it passes through the list path, giving a one-row table.
            return GenerateParameter(new List<T> { input });
        }

        /// <summary>
        /// Erstellt die Tabelle und fügt die Werte einer übergebenen Liste in die Tabelle ein.
        /// Zuvor wird geprüft ob der Datentyp ein Bearbeiter enthält ansonsten wird ein Bearbeiter automatisch ermittelt.
        /// Im Anschluss wird der DataTable mit den Werten gefüllt.
        /// </summary>
        /// <typeparam name="T">der Typ/Container</typeparam>
        /// <param name="list">die Liste mit den POCO-Objekten, welche nach <see cref="DataSet"/> umgewandelt werden soll.</param>
        /// <returns>den erstellten Tabelle als <see cref="object "/></returns>
        private static SqlDataTableCacheObject CreateDataTable<T>(IEnumerable<T> list)
        {
            // Uses the static type T, not the runtime type of the items, so a subclass's extra
            // properties are not added as columns.
            Type type = typeof(T);// Type of Model/Container
            PropertyInfo[] properties = type.GetProperties(); // Array of Properties

            SqlDataTableCacheObject output;
            // Column layout is built once per type and cached; the cache is a plain Dictionary
            // guarded by a lock.
            lock (sqlDataTableCache)
            {
            if (sqlDataTableCache.ContainsKey(type))
            {
                output = sqlDataTableCache[type];
            }
            else
            {
                // Only the attribute declared on T itself counts; inherited is false.
                var sqlType = type.GetCustomAttributes(typeof(SqlType), false).Cast<SqlType>().FirstOrDefault();
                if (sqlType == null)
                {
                    return null;
                }
                var dataTable = new DataTable(); // create new DataTable

                // next we need to check and generate the columns for the dataTable
                foreach (var prop in properties)
                {
                    // Column order follows GetProperties, which must match the column order of the
                    // database table type. Nullable properties get the underlying type, because
                    // DataColumn cannot take a Nullable<T> type.
                    dataTable.Columns.Add(new DataColumn(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType));
                }

                output = new SqlDataTableCacheObject
                {
                    sqlType = sqlType,
                    dataTable = dataTable
                };

                // Only types with the attribute are cached; a type without it is looked up again
                // on each call.
                sqlDataTableCache[type] = output;
            }
            }

            // Each call fills a copy so the cached empty table never gets rows. The copy has to
            // give a separate DataTable, otherwise rows would pile up across calls.
            var clönedOutput = output.Clone();
            clönedOutput.dataTable = FillDataTable(type, clönedOutput.dataTable, list);
            return clönedOutput;
        }
        private static readonly Dictionary<Type, SqlDataTableCacheObject> sqlDataTableCache = new Dictionary<Type, SqlDataTableCacheObject>();

        /// <summary>
        /// Diese Methode wird von <see cref="CreateDataTable{T}(IEnumerable{T})"/> aufgerufen und fügt die Daten der Liste in die DataTable ein.
        /// </summary>
        /// <typeparam name="T">der Typ/Container</typeparam>
        /// <param name="type"></param>
        /// <param name="dataTable">die <see cref="DataTable"/>, welches mit der Liste gefüllt werden soll.</param>
        /// <param name="list">die Liste mit den POCO-Objekten, welche nach <see cref="DataSet"/> umgewandelt werden soll.</param>
        /// <returns>gefüllte <see cref="DataTable"/></returns>
        private static DataTable FillDataTable<T>(Type type, DataTable dataTable, IEnumerable<T> list)
        {
            // Same GetProperties order as the columns were built in, so values[i] goes into column
            // i.
            PropertyInfo[] properties = type.GetProperties(); // Array of Properties

            // now loop over every item (aka foreach each)
            foreach (var item in list)
            {
                var values = new object[properties.Length];
                for (var i = 0; i < properties.Length; i++)
                {
                    // A null property value leaves the cell empty; for the database it counts as
                    // NULL.
                    values[i] = properties[i].GetValue(item);
                }
                dataTable.Rows.Add(values);
            }

            return dataTable;
        }

        /// <summary>
        /// Cached per type: the parameter's SQL type name together with an empty DataTable schema.
        /// </summary>
        [Serializable]
        private class SqlDataTableCacheObject
        {
            public SqlType sqlType { get; set; }
            public DataTable dataTable { get; set; }
        }

        /// <summary>
        /// Das CustomTypeGeneration.SqlType-<see cref="Attribute"/> dient innerhalb des POCO-Models um selbigen beim Hinzufügen von <see cref="Parameter"/> mitzugeben.
        /// </summary>
        [Serializable]
        public class SqlType : Attribute
        {
            /// <summary>
            /// Name of the user-defined table type in the database.
            /// </summary>
            public string TypeName { get; set; }
            /// <summary>
            /// Defaults to "Daten" if not given in the attribute.
            /// </summary>
            public string ParamName { get; set; }

            /// <summary>
            /// erstellt ein neuen
            /// </summary>
            /// <param name="typeName">Der Name des Typs in der Datenbank, wo der Typ/Container erstellt wurde.</param>
            /// <param name="paramName">Der Name des Parameters an sich.</param>
            public SqlType(string typeName, string paramName = "Daten")
            {
                TypeName = typeName;
                ParamName = paramName;
            }
        }
    }
}
