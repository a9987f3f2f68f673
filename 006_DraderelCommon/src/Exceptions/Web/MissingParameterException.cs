using System;

namespace Draderel.Common.Exceptions.Web
{
    /// <summary>
    /// Wird geworfen, wenn innerhalb der Api ein Fehler aufgetreten ist, der auf fehlende Parameter zurückzuführen ist. Die Exception wird darüberhinaus nie nach außen geleitet und wird stets innerhalb des Plugin selbst abgefangen.
    /// </summary>
    public class MissingParameterException : WebPluginException
    {
        /// <summary>
        /// Carries only a message; the name of the missing parameter has to be put into that text.
        /// </summary>
        public MissingParameterException(string message) : base(message)
        {
        }

        public MissingParameterException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
