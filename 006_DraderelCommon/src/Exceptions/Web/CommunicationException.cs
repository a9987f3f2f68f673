using System;

namespace Draderel.Common.Exceptions.Web
{
    /// <summary>
    /// Wird geworfen, wenn innerhalb der Kommunikation mit der Api ein schwerwiegender Fehler aufgetreten ist, welcher den Rest des laufenden Plugins verhindert.
    /// </summary>
    public class CommunicationException : WebPluginException
    {
        /// <summary>
        /// Meant for failures that stop the running plugin; callers should not simply retry on it.
        /// </summary>
        public CommunicationException(string message) : base(message)
        {
        }

        public CommunicationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
