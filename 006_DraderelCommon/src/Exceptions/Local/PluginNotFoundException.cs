namespace Draderel.Common.Exceptions.Local
{
    using System;

    /// <summary>
    /// Wird geworfen wenn innerhalb eines Plugins versucht wird auf ein Nicht-Vorhandenes Plugin zuzugreifen. 
    /// </summary>
    public class PluginNotFoundException : LocalPluginException
    {
        /// <summary>
        /// Carries only a message; the name of the missing plugin has to be put into that text.
        /// </summary>
        public PluginNotFoundException(string message) : base(message)
        {
        }

        public PluginNotFoundException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
