using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Draderel.Common
{
    /// <summary>
    /// String values of one installation in the registry, under
    /// SOFTWARE\telmevik software\unicorn 2\{instance}: HKEY_LOCAL_MACHINE on Windows, the current
    /// user's (file-backed) registry elsewhere. A missing value reads as null; reading from an
    /// installation without a key (no logins stored yet) throws KeyNotFoundException.
    /// </summary>
    public class RegistryAccess
    {
        private readonly string path;

        private readonly bool writeAccess;

        // Mono's file-backed registry drops a key's loaded values while another thread opens it.
        private static readonly object locker = new object();

        private RegistryAccess(string path, bool writeAccess)
        {
            this.path = path;
            this.writeAccess = writeAccess;
        }

        private static RegistryKey Root => Environment.OSVersion.Platform == PlatformID.Win32NT ? Registry.LocalMachine : Registry.CurrentUser;

        public static RegistryAccess Get(string instanceFolder, bool writeAccess)
        {
            return new RegistryAccess($@"SOFTWARE\telmevik software\unicorn 2\{instanceFolder}", writeAccess);
        }

        public string this[string name]
        {
            get
            {
                lock (locker)
                using (var key = Root.OpenSubKey(path, false) ?? throw new KeyNotFoundException($"Registry {path} not found"))
                {
                    return key.GetValue(name)?.ToString();
                }
            }
            set
            {
                if (!writeAccess)
                {
                    throw new UnauthorizedAccessException($"Registry {path} was opened read-only");
                }

                lock (locker)
                using (var key = Root.CreateSubKey(path))
                {
                    key.SetValue(name, value ?? string.Empty);
                }
            }
        }
    }
}
