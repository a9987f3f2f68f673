using Draderel.Common.Database;

namespace Draderel.Common.Exceptions
{
    /// <summary>
    /// Base for errors carried with an ItemError value; every constructor stores that value in
    /// Error so handlers can branch on the error kind rather than on message text.
    /// </summary>
    public class ItemException : PluginException
    {
        /// <summary>
        /// die ItemException-Exception ist eine Exception, die u.a. innerhalb des <see cref="CacheManager.CacheSQLManager"/> oder den <see cref="DatabaseObject"/>-Objekten geworfen wird und darüber hinaus direkt innerhalb eines Plugins geworfen wird.
        /// Bei den Fehlern selbst handelt es sich um Probleme der Formatierung respektive Validität von z.B. ZeitParametern wie <see cref="Unit"/> als auch bei der Ausführung von SQL-Querys wie z.b. Verbindungsabbrüchen oder Objekt-nichtvorhandensein. Als auch wird die Exceptions bei Aufrufen von nicht erlaubten Funktionen innerhalb von Plugins geworfen im Zusammenhang mit dem Thema Lizenzierung
        /// </summary>
        /// <param name="error">übergibt den Error-Typ ableitend von <see cref="UnicornBaseErrors"/></param>
        public ItemException(ItemError error) : base(error.Message)
        {
            // The message comes from the ItemError itself, so the error object must not be null
            // here or the base call fails before this line.
            Error = error;
        }

        /// <summary>
        /// Use when the text should differ from the ItemError's own message.
        /// </summary>
        public ItemException(ItemError error, string message) : base(message)
        {
            Error = error;
        }

        public ItemException(ItemError error, string message, System.Exception innerException) : base(message, innerException)
        {
            Error = error;
        }

        public ItemError Error { get; private set; }
    }
}
