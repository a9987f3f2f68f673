/*
 * Plugin exception that carries a LicenceError beside its message; both constructors store it,
 * with or without an inner exception.
 */
using System;

namespace Draderel.Common.Exceptions
{
    public class LicenceException : PluginException
    {
        public LicenceException(LicenceError error, string message) : base(message)
        {
            LicenceError = error;
        }

        public LicenceException(LicenceError error, string message, Exception innerException) : base(message, innerException)
        {
            LicenceError = error;
        }

        public LicenceError LicenceError { get; private set; }
    }
}
