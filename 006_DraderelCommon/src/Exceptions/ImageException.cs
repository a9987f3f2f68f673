/*
 * Exception for image failures, carrying a message and optionally the exception that caused it.
 */
using System;

namespace Draderel.Common.Exceptions
{
    [Serializable]
    public class ImageException : Exception
    {
        public ImageException(string message) : base(message)
        { }

        public ImageException(string message, Exception innerException) : base(message, innerException)
        { }
    }
}
