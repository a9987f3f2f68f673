/*
 * Keeps a local plugin's name, licence key, author and version as plain settings. It also keeps a
 * key/value map as numbered settings "1", "2", … in the true-flag overload, each holding the key
 * and the value joined by "|$uni2$|".
 */
using System;
using System.Collections.Generic;

namespace Draderel.Common.Settings.Access
{
    public class ApiLokalAccess : MarketAccess
    {
      public string Pluginname
      {
        get
        {
          return GetSetting("pluginName");
        }
        set
        {
          SetSetting("pluginName", value);
        }
      }

      public string LicenceKey
      {
        get
        {
          return GetSetting("licenceKey");
        }
        set
        {
          SetSetting("licenceKey", value);
        }
      }

      public String Herausgeber
      {
        get
        {
          return GetSetting("author");
        }
        set
        {
          SetSetting("author", value);
        }
      }

      public String Version
      {
        get
        {
          return GetSetting("version");
        }
        set
        {
          SetSetting("version", value);
        }
      }

      public Dictionary<String, String> Variables
      {
        get
        {
          var result = new Dictionary<String, String>();

          // Reading starts at "1" and stops at the first number whose setting is null, so a gap
          // ends the map. For example, with "1" and "2" set and "3" null, the result holds two
          // pairs. Dictionary.Add throws if two lines carry the same key.
          int count = 1;
          while (true)
          {
            var line = GetSetting( (count++).ToString(), true );
            if (line == null)
              break;

            var varPair = line.Split(new[] { "|$uni2$|" }, StringSplitOptions.None);
            result.Add(varPair[ 0 ], varPair[1]);
          }

          return result;
        }
        set
        {
          // Numbering restarts at 1; entries beyond the new count are cleared, so a shorter
          // set leaves no old entries readable.
          int count = 1;
          foreach (var line in value)
          {
            // With two entries this writes "1" and "2", and the loop below then checks "3" onward.
            SetSetting((count++).ToString(), string.Format("{0}|$uni2$|{1}", line.Key, line.Value), true);
          }
          while (GetSetting(count.ToString(), true) != null)
          {
            SetSetting((count++).ToString(), null, true);
          }
        }
      }
    }
}
