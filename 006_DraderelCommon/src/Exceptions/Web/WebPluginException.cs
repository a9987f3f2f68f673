/*
 * Base type for web plugin exceptions; both constructors hand message and optional inner exception
 * unchanged to PluginException.
 */
namespace Draderel.Common.Exceptions.Web
{
    using System;

    public class WebPluginException : PluginException
    {
        public WebPluginException(string message) : base(message)
        {
        }

        public WebPluginException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
