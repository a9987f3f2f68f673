namespace Draderel.Common.Exceptions.Web
{
    using System;

    /// <summary>
    /// Die <see cref="WorklockException"/> Exception wird geworfen, wenn versucht wird, auf die Api zuzugreifen, allerdings bereits ein anderer Request gerade verarbeitet wird.
    /// </summary>
    public class WorklockException : Exception
    {
        /// <summary>
        /// Derives directly from Exception, so catch blocks for PluginException or
        /// WebPluginException do not catch it.
        /// </summary>
        public WorklockException() : base()
        {
        }

        public WorklockException(string message) : base(message)
        {
        }

        public WorklockException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
