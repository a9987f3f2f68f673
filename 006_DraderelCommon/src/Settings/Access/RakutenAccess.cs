/*
 * Keeps a pool of keys as MarketAccess settings. A null or empty value marks a key as usable, and
 * a timestamp marks one as set aside. GetValidKey picks a usable key and releases keys that have
 * been set aside for over 24 hours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Exceptions;

namespace Draderel.Common.Settings.Access
{
    public class RakutenAccess : MarketAccess
    {
        public List<String> Keys
        {
            get { return GetSettings().Keys.ToList(); }
        }

        public void Add(String key)
        {
            SetSetting(key, null);
        }

        public void Remove(String key)
        {
            RemoveSetting(key);
        }

        public void SetValid(String key, bool valid)
        {
            SetSetting(key, valid ? null : DateTime.Now.ToString());
        }

        public String GetValidKey()
        {
            foreach (KeyValuePair<string, string> pair in GetSettings())
            {
                if (pair.Value == null) return pair.Key;
                if (pair.Value.Equals(String.Empty)) return pair.Key;

                try
                {
                    DateTime validDate = DateTime.Parse(pair.Value);

                    // A key set aside 25 hours ago is reset to usable and returned; one set aside
                    // 23 hours ago is skipped.
                    if ((DateTime.Now - validDate).TotalHours > 24.0)
                    {
                        SetValid(pair.Key, true);
                        // Returning right after the write ends the loop, so enumeration never
                        // resumes over the changed settings.
                        return pair.Key;
                    }
                }
                catch (FormatException)
                {
                    // A stored value that is not a parseable date counts as usable.
                    return pair.Key;
                }
            }
            // Reached when every key was set aside within the last 24 hours or when no key exists.
            throw new ItemException(ItemError.Sonstiges.Authentifizierung.ApiKeyExhaustedToday);
        }
    }
}
