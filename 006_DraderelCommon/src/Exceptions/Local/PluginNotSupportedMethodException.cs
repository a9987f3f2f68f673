using System;

namespace Draderel.Common.Exceptions.Local
{
    /// <summary>
    /// Wird geworfen wenn innerhalb eines Plugins versucht wird auf einer nicht-unterstützte Funktion innerhalb eines anderen Plugins zuzugreifen.
    /// </summary>
    public class PluginNotSupportedMethodException : LocalPluginException
    {
        /// <summary>
        /// Carries only a message; the requested function's name has to be put into that text.
        /// </summary>
        public PluginNotSupportedMethodException(string message) : base(message)
        {
        }

        public PluginNotSupportedMethodException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
