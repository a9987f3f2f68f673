using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;

namespace Draderel.Common.Settings
{
    /// <summary>
    /// Settings kept as strings in group -&gt; key -&gt; value maps, as the UEinstellungen* tables
    /// store them. A settings object reads and writes one group ("Settings" unless a subclass or
    /// To&lt;T&gt; says otherwise); values marked encrypt go through Crypter. Lists, mappings and
    /// custom values are stored as JSON, other values in invariant culture.
    /// </summary>
    [Serializable]
    public class SettingsBase
    {
        public const string DefaultGroup = "Settings";

        private Dictionary<string, Dictionary<string, string>> data = new Dictionary<string, Dictionary<string, string>>();

        private string group = DefaultGroup;

        /// <summary>
        /// Takes a copy of the map, so the caller's (possibly cached) dictionary stays untouched.
        /// </summary>
        public void SetData(Dictionary<string, Dictionary<string, string>> newData)
        {
            data = Copy(newData);
        }

        /// <summary>
        /// A copy of all groups, for saving.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> GetData() => Copy(data);

        private static Dictionary<string, Dictionary<string, string>> Copy(Dictionary<string, Dictionary<string, string>> source)
        {
            return source == null
                ? new Dictionary<string, Dictionary<string, string>>()
                : source.Where(g => g.Value != null).ToDictionary(g => g.Key, g => new Dictionary<string, string>(g.Value));
        }

        /// <summary>
        /// The same settings viewed as T, sharing this object's data; writes through either show in
        /// both.
        /// </summary>
        public T To<T>() where T : SettingsBase, new()
        {
            return new T { data = data, group = group };
        }

        /// <summary>
        /// A settings object of type T on another group of the same data.
        /// </summary>
        protected T GetGroup<T>(string groupName) where T : SettingsBase, new()
        {
            return new T { data = data, group = groupName };
        }

        /// <summary>
        /// Replaces the group with the values of the given settings' current group.
        /// </summary>
        protected void SetGroup(string groupName, SettingsBase settings)
        {
            data[groupName] = settings == null ? new Dictionary<string, string>() : new Dictionary<string, string>(settings.GetSettings());
        }

        /// <summary>
        /// A new T holding a copy of this object's group as its own settings.
        /// </summary>
        protected T CloneAs<T>() where T : SettingsBase, new()
        {
            var copy = new T();
            copy.SetData(new Dictionary<string, Dictionary<string, string>> { { DefaultGroup, GetSettings() } });
            return copy;
        }

        /// <summary>
        /// The item's Multi* values (MultiValue / MultiStructValue properties) with their
        /// ValueUser property; the setting key is the property name without "Multi".
        /// </summary>
        private static IEnumerable<Tuple<string, object, System.Reflection.PropertyInfo>> UserValues(object item)
        {
            foreach (var property in item.GetType().GetProperties().Where(p => p.Name.StartsWith("Multi") && p.PropertyType.IsGenericType && p.GetIndexParameters().Length == 0))
            {
                var definition = property.PropertyType.GetGenericTypeDefinition();
                if (definition != typeof(Interface.MultiValue<>) && definition != typeof(Interface.MultiStructValue<>))
                {
                    continue;
                }

                var multi = property.GetValue(item);
                var user = multi?.GetType().GetProperty("ValueUser");
                if (user != null)
                {
                    yield return Tuple.Create(property.Name.Substring(5), multi, user);
                }
            }
        }

        /// <summary>
        /// Stores the values the user set on the item; a value the user took back (null) is cleared.
        /// </summary>
        protected void SetUserValues(object item)
        {
            foreach (var value in UserValues(item))
            {
                var user = value.Item3.GetValue(value.Item2);
                SetSetting(value.Item1, user == null ? null : user as string ?? JsonConvert.SerializeObject(user));
            }
        }

        /// <summary>
        /// Puts the stored user values back on the item.
        /// </summary>
        protected void ApplyUserValues(object item)
        {
            foreach (var value in UserValues(item))
            {
                var text = GetSetting(value.Item1);
                if (text != null)
                {
                    var type = value.Item3.PropertyType;
                    value.Item3.SetValue(value.Item2, type == typeof(string) ? text : JsonConvert.DeserializeObject(text, type));
                }
            }
        }

        /// <summary>
        /// The key/value pairs of this object's group (live, not a copy).
        /// </summary>
        public Dictionary<string, string> GetSettings()
        {
            if (!data.TryGetValue(group, out var values) || values == null)
            {
                values = new Dictionary<string, string>();
                data[group] = values;
            }

            return values;
        }

        public void RemoveSetting(string key)
        {
            GetSettings().Remove(key);
        }

        /// <summary>
        /// The stored text of a key in the given group, or null when it is not set.
        /// </summary>
        public string GetValue(string groupName, string key)
        {
            return data.TryGetValue(groupName, out var values) && values != null && values.TryGetValue(key, out var text) ? text : null;
        }

        public void SetSetting(string key, object value, bool encrypt = false)
        {
            string text = value == null ? null
                : value is DateTime date ? date.ToString("o", CultureInfo.InvariantCulture)
                : value is Enum ? value.ToString()
                : Convert.ToString(value, CultureInfo.InvariantCulture);
            GetSettings()[key] = encrypt && text != null ? Crypter.Encrypt(text) : text;
        }

        /// <summary>
        /// The stored text, or null when the key is not set.
        /// </summary>
        public string GetSetting(string key, bool encrypt = false)
        {
            if (!GetSettings().TryGetValue(key, out var text) || text == null)
            {
                return null;
            }

            return encrypt ? Crypter.Decrypt(text) : text;
        }

        public string GetSetting(string key, string defaultValue)
        {
            return GetSetting(key) ?? defaultValue;
        }

        public bool GetBoolSetting(string key, bool defaultValue = false)
        {
            var text = GetSetting(key);
            if (bool.TryParse(text, out var value))
            {
                return value;
            }

            return text == "1" || text == "Y" ? true : text == "0" || text == "N" ? false : defaultValue;
        }

        public long GetIntSetting(string key, long defaultValue = 0)
        {
            return long.TryParse(GetSetting(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;
        }

        public double GetDoubleSetting(string key, double defaultValue = 0)
        {
            return double.TryParse(GetSetting(key), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;
        }

        public DateTime GetDateTimeSettings(string key, DateTime defaultValue = default(DateTime))
        {
            return DateTime.TryParse(GetSetting(key), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var value) ? value : defaultValue;
        }

        public TEnum GetEnumSetting<TEnum>(string key, TEnum defaultValue = default(TEnum)) where TEnum : struct
        {
            return Enum.TryParse(GetSetting(key), out TEnum value) ? value : defaultValue;
        }

        public List<object> GetListSetting(string key)
        {
            return GetCustomSetting<List<object>>(key) ?? new List<object>();
        }

        public void SetListSetting(string key, List<object> value)
        {
            SetCustomSetting(key, value);
        }

        public T GetCustomSetting<T>(string key)
        {
            var text = GetSetting(key);
            return string.IsNullOrEmpty(text) ? default(T) : JsonConvert.DeserializeObject<T>(text);
        }

        public void SetCustomSetting<T>(string key, T value)
        {
            SetSetting(key, value == null ? null : JsonConvert.SerializeObject(value));
        }

        public void SetMapping(string key, Dictionary<long, string> value) => SetCustomSetting(key, value);

        public void SetMapping(string key, Dictionary<string, long> value) => SetCustomSetting(key, value);

        public void SetMapping(string key, Dictionary<long, long> value) => SetCustomSetting(key, value);

        public void SetMapping(string key, Dictionary<string, string> value) => SetCustomSetting(key, value);

        /// <summary>
        /// long -&gt; string mapping; empty when not set.
        /// </summary>
        public Dictionary<long, string> GetIsMapping(string key) => GetCustomSetting<Dictionary<long, string>>(key) ?? new Dictionary<long, string>();

        public Dictionary<string, long> GetSiMapping(string key) => GetCustomSetting<Dictionary<string, long>>(key) ?? new Dictionary<string, long>();

        public Dictionary<long, long> GetIiMapping(string key) => GetCustomSetting<Dictionary<long, long>>(key) ?? new Dictionary<long, long>();

        public Dictionary<string, string> GetSsMapping(string key) => GetCustomSetting<Dictionary<string, string>>(key) ?? new Dictionary<string, string>();
    }
}
