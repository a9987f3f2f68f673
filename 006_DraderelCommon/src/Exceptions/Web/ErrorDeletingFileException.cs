using System;

namespace Draderel.Common.Exceptions.Web
{
    /// <summary>
    /// Wird geworfen, wenn versucht wird innerhalb des Cloud-Plugins eine Datei zu löschen, welche nicht (mehr) vorhanden und/oder blockiert ist.
    /// </summary>
    public class ErrorDeletingFileException : Exception
    {
        /// <summary>
        /// Derives directly from Exception, not PluginException, so a catch of PluginException does
        /// not catch it.
        /// </summary>
        public ErrorDeletingFileException()
        {
        }

        public ErrorDeletingFileException(string message) : base(message)
        {
        }

        public ErrorDeletingFileException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
