/*
 * Holds an OAuth-style token response. The DataMember names map the snake_case wire fields onto
 * these properties.
 */
using System.Runtime.Serialization;

namespace Draderel.Fernwartung.DataType
{
    [DataContract]
    public class Token
    {
        [DataMember(Name = "access_token")]
        internal string AccessToken { get; set; }
        [DataMember(Name = "refresh_token")]
        internal string RefreshToken { get; set; }
        [DataMember(Name = "token_type")]
        internal string TokenTypeOAuth { get; set; }
        [DataMember(Name = "expires_in")]
        internal int ExpiresIn { get; set; }

        /// <summary>
        /// Not a DataMember, so it is neither read from nor written to the serialized form.
        /// </summary>
        internal TokenType TokenType { get; set; }
    }
}
