// Stand-in for the call into the host's Windows-only 32-bit JTLwawiExtern.dll (the merchandise
// system's workflow trigger). That library cannot be loaded here, so a call is only checked and
// logged: the Wawi workflow itself does not run.
using System;
using Draderel.Common.Logging;

namespace Draderel.Wawi.JTL.Workflow
{
    public static class X86Caller
    {
        /// <summary>
        /// args as passed to the library: assembly path, instance, database, user, password, user id,
        /// object id, event id.
        /// </summary>
        public static object Call(string className, string method, object[] args)
        {
            if (string.IsNullOrEmpty(className) || string.IsNullOrEmpty(method))
                throw new ArgumentException("class and method are needed");
            if (args == null || args.Length < 8)
                throw new ArgumentException($"{className}.{method} takes 8 arguments");
            Log.Info("Wawi workflow {0}.{1} not run (no JTLwawiExtern here): user {2}, object {3}, event {4}",
                className, method, args[5], args[6], args[7]);
            return null;
        }
    }
}
