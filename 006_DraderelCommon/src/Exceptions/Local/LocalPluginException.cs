/*
 * Base type for local plugin exceptions with no members of its own; both constructors pass message
 * and optional inner exception to PluginException.
 */
using System;
using Draderel.Common.Enums;

namespace Draderel.Common.Exceptions.Local
{
    /// <summary>
    /// Oberklasse der lokalen Pluginexceptions. (<see cref="PluginException"/>)
    /// </summary>
    public class LocalPluginException : PluginException
    {
        public LocalPluginException(string message) : base(message)
        {
        }

        public LocalPluginException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
