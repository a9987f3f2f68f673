using System;

namespace Draderel.Common.Exceptions.Web
{
    /// <summary>
    /// Wird geworfen, wenn versucht wird mit fehlerhaften Api-Identifikationsdaten (Benutzername + Passwort) zu interagieren.
    /// </summary>
    public class AuthenticationException : WebPluginException
    {
        /// <summary>
        /// Carries only a message; no credentials are stored on the exception.
        /// </summary>
        public AuthenticationException(string message) : base(message)
        {
        }

        public AuthenticationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
