/*
 * Database connection settings kept as named entries in SettingsBase storage behind typed
 * properties with defaults. The constructor writes a full default set, and Clear restores that set
 * in place. Equality and hashing cover the same eleven values, so two distinct objects with equal
 * settings compare equal. Load reads the access from the stored shop settings.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.Common.Settings.Access
{
    public class JTLAccess : SettingsBase, ILogin, IEquatable<JTLAccess>
    {
        public string Instance
        {
            get { return GetSetting("Instance"); }
            set { SetSetting("Instance", value); }
        }

        public string User
        {
            get { return GetSetting("User", true); }
            set { SetSetting("User", value, true); }
        }

        public string Password
        {
            get { return GetSetting("Password", true); }
            set { SetSetting("Password", value, true); }
        }

        public string Database
        {
            get { return GetSetting("Database"); }
            set { SetSetting("Database", value); }
        }

        public long Company
        {
            get { return GetIntSetting("Company"); }
            set { SetSetting("Company", value); }
        }

        /// <summary>
        /// The constructor does not write this, so until it is set it reads as the getter default
        /// true.
        /// </summary>
        public bool Mars
        {
            get { return GetBoolSetting("Mars", true); }
            set { SetSetting("Mars", value); }
        }

        public bool Pooling
        {
            get { return GetBoolSetting("Pooling", true); }
            set { SetSetting("Pooling", value); }
        }

        /// <summary>
        /// The pool and timeout getters fall back to the same numbers the constructor writes: 5,
        /// 100, 30 and 60.
        /// </summary>
        public int MinPoolSize
        {
            get { return Convert.ToInt32(GetIntSetting("MinPoolSize", 5)); }
            set { SetSetting("MinPoolSize", Convert.ToInt32(value)); }
        }

        public int MaxPoolSize
        {
            get { return Convert.ToInt32(GetIntSetting("MaxPoolSize", 100)); }
            set { SetSetting("MaxPoolSize", Convert.ToInt32(value)); }
        }

        public int ConnectionTimeout
        {
            get { return Convert.ToInt32(GetIntSetting("ConnectionTimeout", 30)); }
            set { SetSetting("ConnectionTimeout", Convert.ToInt32(value)); }
        }

        /// <summary>
        /// Capped at 60 on read: a stored 120 still reads as 60, while 45 passes unchanged. The
        /// setter stores the raw value, so the cap applies only in the getter.
        /// </summary>
        public int CommandTimeout
        {
            get { return Math.Min(Convert.ToInt32(GetIntSetting("CommandTimeout", 60)), 60); }
            set { SetSetting("CommandTimeout", Convert.ToInt32(value)); }
        }

        /// <summary>
        /// Plain concatenation without separators, e.g. Instance "srv", Database "db" and User "u"
        /// give "srvdbu".
        /// </summary>
        public string ConnectionIdentifier
        {
            get { return Instance + Database + User; }
        }

        public List<string> Companies
        {
            get { return null; }
        }

        /// <summary>
        /// SetData gives the instance empty settings data first, and the property setters then
        /// write each default into it. Mars is skipped, so its getter default applies.
        /// </summary>
        public JTLAccess()
        {
            SetData(new Dictionary<String, Dictionary<String, String>>());
            Instance = @"localhost\JTLWAWI";
            User = "sa";
            Password = "sa04jT14";
            Database = "eazybusiness";
            Company = 0;
            Pooling = true;
            MinPoolSize = 5;
            MaxPoolSize = 100;
            ConnectionTimeout = 30;
            CommandTimeout = 60;
        }

        /// <summary>
        /// A detached copy of the connection values.
        /// </summary>
        public JTLAccess Clone() => CloneAs<JTLAccess>();

        /// <summary>
        /// True when server, user or password is missing, so no connection can be made.
        /// </summary>
        public bool IsNullOrEmpty() => string.IsNullOrEmpty(Instance) || string.IsNullOrEmpty(User) || string.IsNullOrEmpty(Password);

        /// <summary>
        /// Forgets the connection values of this access: it holds a new access's defaults again (the
        /// wizards format them and keep the mandant group locked, so none may be null).
        /// </summary>
        public void Clear()
        {
            // A throwaway JTLAccess supplies the defaults. Clearing first removes any keys the
            // defaults lack, and the loop then copies each default entry back.
            var defaults = new JTLAccess().GetSettings();
            GetSettings().Clear();
            foreach (var value in defaults) GetSettings()[value.Key] = value.Value;
        }

        /// <summary>
        /// Server, user, password and database are all given (whether they work is not checked).
        /// </summary>
        public bool IsFormallyValid() => !IsNullOrEmpty() && !string.IsNullOrEmpty(Database);

        /// <summary>
        /// Delegates to ShopSettings.Load for the shop and returns its JtlAccess part.
        /// </summary>
        public static JTLAccess Load(DatabaseConnector unicorn, UShop shop)
        {
            return ShopSettings.Load(unicorn, shop).JtlAccess;
        }

        /// <summary>
        /// Compares all eleven settings, credentials included. A null argument is unequal, and the
        /// same reference is equal without further comparison.
        /// </summary>
        public bool Equals(JTLAccess other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Instance.Equals(other.Instance) &&
                    User.Equals(other.User) && Password.Equals(other.Password) && Database.Equals(other.Database) &&
                    Company.Equals(other.Company) &&
                    Mars.Equals(other.Mars) &&
                    Pooling.Equals(other.Pooling) && MinPoolSize.Equals(other.MinPoolSize) &&
                    MaxPoolSize.Equals(other.MaxPoolSize) && ConnectionTimeout.Equals(other.ConnectionTimeout) &&
                    CommandTimeout.Equals(other.CommandTimeout);
        }

        /// <summary>
        /// Requires the exact runtime type, so a subclass instance never equals a plain JTLAccess
        /// here.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (GetType() != obj.GetType()) return false;
            return Equals((JTLAccess) obj);
        }

        public override int GetHashCode()
        {
            // Hashes the same eleven values that Equals compares, so equal accesses give equal
            // hash codes.
            return (int)(HashCode.Of(Instance).And(User).And(Password).And(Database).And(Company).And(Mars).And(Pooling).And(MinPoolSize).And(MaxPoolSize).And(ConnectionTimeout).And(CommandTimeout));
        }

        /// <summary>
        /// The reference checks run first, so two nulls are equal and a single null is unequal
        /// before Equals runs.
        /// </summary>
        public static bool operator ==(JTLAccess lhs, JTLAccess rhs)
        {
            if (ReferenceEquals(lhs, rhs)) return true;
            if (ReferenceEquals(lhs, null)) return false;
            if (ReferenceEquals(rhs, null)) return false;
            return lhs.Equals(rhs);
        }

        public static bool operator !=(JTLAccess lhs, JTLAccess rhs)
        {
            return !(lhs == rhs);
        }

        public override string ToString()
        {
            // Prints Database@Instance, e.g. "db@srv", leaving out the credentials.
            return Database + "@" + Instance;
        }
    }
}
