/*
 * Pairs a licence key with a named table of Var values that starts empty and is filled in place.
 */
using System.Collections.Generic;

namespace Draderel.Common.Interface
{
    public class Access
    {
        public Access()
        {
            Variables = new Dictionary<string, Var>();
        }

        public string LicenceKey { get; set; }
        public Dictionary<string, Var> Variables { get; private set; }
    }
}
