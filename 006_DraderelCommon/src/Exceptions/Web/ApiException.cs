/*
 * Web plugin exception carrying an ApiError; both constructors store it in the LicenceError
 * property, which only they can set.
 */
using System;

namespace Draderel.Common.Exceptions.Web
{
    public class ApiException : WebPluginException
    {
        public ApiException(ApiError error, string message) : base(message)
        {
            LicenceError = error;
        }

        public ApiException(ApiError error, string message, Exception innerException) : base(message, innerException)
        {
            LicenceError = error;
        }

        public ApiError LicenceError { get; private set; }
    }
}
