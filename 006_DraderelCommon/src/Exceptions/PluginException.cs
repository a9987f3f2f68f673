namespace Draderel.Common.Exceptions
{
    using System;
    using Logging;

    /// <summary>
    /// Die PluginException-Exception ist eine allgemeine Hilfsklasse, um Fehlermeldungen abzusetzen, welche im Anschluss geloggt werden können bzw auch in entsprechende Fehlerobjekte gewrappt werden können.
    /// </summary>
    [Serializable]
    public class PluginException : Exception
    {
        /// <summary>
        /// Shared base for plugin errors so callers can catch all plugin failures with one catch
        /// block.
        /// </summary>
        public PluginException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the underlying cause attached for logging.
        /// </summary>
        public PluginException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
